/*
 * Ends a table row by updating the RscbTableContext that RscbTableStyleMapper pushed. It resets
 * the column position and advances the row. When needed, it grows the grid by an auto-height row
 * and draws a banded, bottom-bordered background behind the finished row, unless a row style
 * context is on the stack. The base FinishContent runs last.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Linq;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTableRowStyleMapper : RscbStyleMapperBase
    {
        public override void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            RscbTableContext tableContext = contextStack.DeepPeek<RscbTableContext>();
            if (tableContext != null)
            {
                tableContext.ColumnIndex = 0;
                tableContext.RowIndex++;

                // A row is added only when the new RowIndex has no definition yet, e.g. one
                // definition and RowIndex going from 0 to 1; the background below is drawn only in
                // that case.
                if (tableContext.RowIndex >= tableContext.Grid.RowDefinitions.Count)
                {
                    RowDefinition rowDefinition = new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) };
                    tableContext.Grid.RowDefinitions.Add(rowDefinition);

                    RscbStyleContext<RscbTableRowStyleMapper> styleContext = contextStack.DeepPeek<RscbStyleContext<RscbTableRowStyleMapper>>();
                    if (styleContext == null)
                    {
                        // use background color to enhance readability
                        Border border = new Border();
                        border.BorderThickness = new Thickness(0, 0, 0, VsgParameterMapping.Instance.L);
                        border.BorderBrush = ColorExtension.ProvideValue<Brush>(Vsg2015Color.R30);
                        // Parity is taken after the increment, so the finished row 0 gets R80
                        // (RowIndex 1 is odd) and row 1 gets R5.
                        border.Background = ColorExtension.ProvideValue<Brush>(tableContext.RowIndex % 2 == 0 ? Vsg2015Color.R5 : Vsg2015Color.R80);

                        // RowIndex - 1 is the row that just finished; the large column span covers
                        // every column and the negative Z-index keeps the border behind the cell
                        // content.
                        border.SetValue(Grid.RowProperty, tableContext.RowIndex - 1);
                        border.SetValue(Grid.ColumnSpanProperty, 1000);
                        Panel.SetZIndex(border, -1);
                        tableContext.Grid.Children.Add(border);
                    }
                }
            }

            base.FinishContent(node, contextStack, structuredContentBox, container);
        }
    }
}
