/*
 * Maps an element to a content control that holds only its text. The base creates the control,
 * then the element's combined text is whitespace-collapsed, trimmed and set as the content, and
 * the result is laid out horizontally.
 */
using System;
using System.Xml.Linq;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTextOnlyStyleMapper : RscbContentControlStyleMapper
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of RscbTextOnlyStyleMapper
        /// </summary>
        /// <param name="styleName">The name ot the style to use</param>
        public RscbTextOnlyStyleMapper(string styleName) :
            base(styleName)
        { }

        #endregion Initialization 

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            RscbStyleMapperResultBase result = base.DoCreateContent(node, contextStack, structuredContentBox, container);

            XElement xElement = node as XElement;
            ContentControl contentControl = result.Control as ContentControl;
            // XElement.Value joins the text of all descendants, so nested markup is flattened to
            // plain text; if either cast fails, the content stays as the base set it.
            if (contentControl != null && xElement != null)
                contentControl.Content = XhtmlTools.CollapseWhitespaces(xElement.Value).Trim();

            result.Orientation = System.Windows.Controls.Orientation.Horizontal;
            // The children are flagged as handled because their text is already in the content.
            result.AreChildNodesProcessed = true;

            return result;
        }

        #endregion Processing
    }
}
