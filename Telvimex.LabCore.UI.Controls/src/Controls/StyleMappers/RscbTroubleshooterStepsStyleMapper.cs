/*
 * Maps a troubleshooter steps element either to a RscbTroubleshooterSteps control or, by default,
 * to whatever the base mapper creates. The steps control is used only in a
 * TelvimexTroubleshooterContentBox and only when the element's text contains the executed-steps
 * placeholder.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTroubleshooterStepsStyleMapper : RscbNamedStyleMapperBase
    {
        #region Constants

        private const string ExecutedStepsPlaceholder = "{{ExecutedTroubleshooterSteps}}";

        #endregion Constants

        #region Initialization

        public RscbTroubleshooterStepsStyleMapper(string styleName) : 
            base(styleName)
        { }

        #endregion Initialization

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            XElement xElement = node as XElement;
            TelvimexTroubleshooterContentBox troubleShooterContentBox = structuredContentBox as TelvimexTroubleshooterContentBox;
            // Value joins all descendant text, so the placeholder may sit in any nested element,
            // and the match ignores case.
            if (troubleShooterContentBox != null && xElement != null && xElement.Value.IndexOf(ExecutedStepsPlaceholder, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The whole element is replaced and the base mapper is not called on this path.
                RscbTroubleshooterSteps steps = new RscbTroubleshooterSteps(structuredContentBox);
                steps.Style = Style;
                return new RscbContentControlStyleMapperResult(steps);
            }

            return base.DoCreateContent(node, contextStack, structuredContentBox, container);
        }

        #endregion Processing
    }
}
