/*
 * Maps a troubleshooter choices element to a RscbTroubleshooterChoices control and shares it with
 * nested choice mappers. DoCreateContent pushes a RscbTroubleshooterChoicesContext holding the
 * control and FinishContent pops it, so the two calls must be paired around the element's
 * children.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTroubleshooterChoicesStyleMapper : RscbNamedStyleMapperBase
    {
        #region Initialization

        public RscbTroubleshooterChoicesStyleMapper(string styleName) : 
            base(styleName)
        { }

        #endregion Initialization

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            RscbTroubleshooterChoices troubleshooterChoices = new RscbTroubleshooterChoices();
            troubleshooterChoices.Style = Style;
            troubleshooterChoices.ContentActionOccurredCommand = new DelegateCommand<ContentActionEventArgs>(structuredContentBox.TriggerContentActionOccurredCommand);

            // Nested RscbTroubleshooterChoiceStyleMapper instances find this context and set
            // CurrentChoicePath on the control when their radio button's command runs.
            contextStack.Push(new RscbTroubleshooterChoicesContext { TroubleshooterChoices = troubleshooterChoices });

            return new RscbContentControlStyleMapperResult(troubleshooterChoices);
        }

        public override void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // Pop removes the top entry, which is this context only if everything pushed inside
            // the element was popped first.
            contextStack.Pop();
            base.FinishContent(node, contextStack, structuredContentBox, container);
        }

        #endregion Processing
    }
}
