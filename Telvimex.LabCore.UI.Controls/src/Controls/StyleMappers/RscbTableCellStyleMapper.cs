/*
 * Turns a markup node into a table cell control. The base inline mapper builds the content, then a
 * cell style from the context stack is applied, alignment keywords are read from the element's
 * class attribute, and the control is placed in the grid at the table context's current row and
 * column. Each call advances that context's column index and adds grid columns when needed, so
 * cells of a row must be mapped in document order.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTableCellStyleMapper
        : RscbInlineStyleMapper
    {
        public RscbTableCellStyleMapper(string styleName)
            : base(styleName)
        {
        }

        public RscbTableCellStyleMapper(string styleName, RscbTextPropertiesContext textProperties)
            : base(styleName, textProperties)
        {
        }

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);
            Guard.ArgumentIsNotNull(container, () => container);

            // Only contextStack and container are guarded; node and structuredContentBox go to the
            // base mapper unchecked.
            var result = base.DoCreateContent(node, contextStack, structuredContentBox, container);
            var styleContext = contextStack.DeepPeek<RscbStyleContext<RscbTableCellStyleMapper>>();
            if (styleContext != null)
            {
                // A style from the nearest table-cell style context replaces any style the base
                // mapper set.
                result.Control.Style = styleContext.Style;
            }

            var cc = result.Control as ContentControl;
            var element = node as XElement;
            if (element != null && cc != null)
            {
                var classAttribute = element.GetAttribute("class");
                if (!string.IsNullOrEmpty(classAttribute))
                {
                    // Splitting on single spaces yields empty entries for doubled spaces; they
                    // match no keyword and are harmless.
                    var classes = classAttribute.Split(' ');
                    cc.HorizontalContentAlignment = GetHorizontalAlignment(classes);
                    cc.VerticalContentAlignment = GetVerticalAlignment(classes);
                }
            }

            var tableContext = contextStack.DeepPeek<RscbTableContext>();
            if (tableContext != null)
            {
                result.Control.SetValue(Grid.RowProperty, tableContext.RowIndex);
                result.Control.SetValue(Grid.ColumnProperty, tableContext.ColumnIndex);
                // The cell's MaxWidth follows the container control's CellMaxWidth property.
                result.Control.Bind(FrameworkElement.MaxWidthProperty, container.Control, RscbTableControl.CellMaxWidthProperty);

                tableContext.ColumnIndex++;

                // Ensures a column exists for the next cell. With 2 columns, a cell at index 1
                // moves the index to 2, and 2 >= 2 adds a third Auto-width column. The row index
                // is never advanced here.
                if (tableContext.ColumnIndex >= tableContext.Grid.ColumnDefinitions.Count)
                {
                    var cd = new ColumnDefinition { Width = new GridLength(0, GridUnitType.Auto) };
                    tableContext.Grid.ColumnDefinitions.Add(cd);
                }
            }
            return result;
        }

        private static VerticalAlignment GetVerticalAlignment(ICollection<string> classes)
        {
            // Keywords are checked in this order, so "middle bottom" gives Center; no keyword
            // gives Stretch.
            if (classes.Contains("top")) return VerticalAlignment.Top;
            if (classes.Contains("middle")) return VerticalAlignment.Center;
            if (classes.Contains("bottom")) return VerticalAlignment.Bottom;
            return VerticalAlignment.Stretch;
        }

        private static HorizontalAlignment GetHorizontalAlignment(ICollection<string> classes)
        {
            // The first match wins, so "center right" yields Center.
            if (classes.Contains("left")) return HorizontalAlignment.Left;
            if (classes.Contains("center")) return HorizontalAlignment.Center;
            if (classes.Contains("right")) return HorizontalAlignment.Right;
            return HorizontalAlignment.Stretch;
        }
    }
}
