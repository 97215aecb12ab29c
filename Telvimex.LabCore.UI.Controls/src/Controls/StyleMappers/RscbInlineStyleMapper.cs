using System;
using System.Windows.Controls;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    /// <summary>
    /// StyleMapper for wrapping a text into a ContentControl
    /// </summary>
    public class RscbInlineStyleMapper : RscbNamedStyleMapperBase
    {
        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        public RscbInlineStyleMapper(string styleName)
            : base(styleName)
        {
        }

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        public RscbInlineStyleMapper(string styleName, RscbTextPropertiesContext textProperties)
            : base(styleName, textProperties)
        {
        }


        /// <inheritdoc />
        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(node, () => node);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            var content = new ContentControl();

            // Assigned before the margin is read, so the copy below keeps the style's left, top
            // and right values.
            content.Style = Style;


            // Counts as last when there is no next sibling, or the only next sibling is a text
            // node holding nothing but whitespace. Trailing whitespace followed by any further
            // node does not count.
            if (node.NextNode == null || (node.NextNode.NextNode == null && node.NextNode is XText && string.IsNullOrEmpty(((XText)node.NextNode).Value.Trim())))
            {
                // remove Bottom Margin if this is the last element in the structured content box.
                var args = content.Margin;
                // Thickness is a struct, so the copy must be changed and assigned back.
                args.Bottom = 0;
                content.Margin = args;
            }

            return new RscbTextContentControlStyleMapperResult(content)
            {
                Orientation = Orientation.Horizontal
            };
        }
    }
}
