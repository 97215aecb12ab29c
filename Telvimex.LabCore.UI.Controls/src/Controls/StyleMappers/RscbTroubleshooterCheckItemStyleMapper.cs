/*
 * Maps a troubleshooter check item and, when it finishes, decides whether it is a final one. If
 * the element holds no question div, a RscbTroubleshooterFinishedChoices control is appended to
 * the container. That control is registered with the content box as a permanent context under a
 * configured identifier. The finished-choices style is resolved once in the constructor and reused
 * for every item.
 */
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTroubleshooterCheckItemStyleMapper : RscbContentControlStyleMapper
    {
        #region Fields

        private Style finishedChoicesStyle;
        private string finishedPermanentContext;

        #endregion Fields

        #region Initialization

        /// <summary>
        /// Initializes a new instance of RscbTroubleshooterCheckItemStyleMapper
        /// </summary>
        /// <param name="styleName">The name ot the style to use</param>
        /// <param name="finishedChoicesStyleName">The name of the style used for the finished choices</param>
        /// <param name="finishedPermanentContext">Name of the finished permanent context</param>
        public RscbTroubleshooterCheckItemStyleMapper(string styleName, string finishedChoicesStyleName, string finishedPermanentContext) : 
            base(styleName)
        {
            // The style resource is resolved here once rather than per item; the identifier string
            // is stored as given.
            finishedChoicesStyle = ResourceTools.GetStyleResource(finishedChoicesStyleName);
            this.finishedPermanentContext = finishedPermanentContext;
        }

        #endregion Initialization

        #region Processing

        public override void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(container, () => container);
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);

            XElement xElement = node as XElement;
            if (xElement != null)
            {
                // Searches all descendants for an XHTML-namespace div whose class attribute equals
                // 'ciquestion' exactly and case-sensitively; a class list such as 'ciquestion x'
                // does not match.
                XElement xElementDivCiQuestion = xElement.Descendants(XName.Get("div", "http://www.w3.org/1999/xhtml")).FirstOrDefault(div => XmlTools.AttributeValue(div, "class") == "ciquestion");
                if (xElementDivCiQuestion == null)
                {
                    RscbTroubleshooterFinishedChoices choices = new RscbTroubleshooterFinishedChoices();
                    choices.Style = finishedChoicesStyle;
                    choices.ContentActionOccurredCommand = new DelegateCommand<ContentActionEventArgs>(structuredContentBox.TriggerContentActionOccurredCommand);
                    container.AddContentToControl(choices);

                    // A new control and permanent context are created on every finish of an item
                    // without a question, so each such item registers its own entry.
                    structuredContentBox.AddPermanentContext(new RscbPermanentContext { Identifier = finishedPermanentContext, AssociatedControl = choices });
                }
            }

            base.FinishContent(node, contextStack, structuredContentBox, container);
        }
        #endregion Processing
    }
}
