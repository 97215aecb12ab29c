/*
 * Maps a troubleshooter choice to a radio button. The first link in the element supplies the
 * choice path as command parameter and is turned into a span. The button's command writes that
 * path into the enclosing choices control found on the context stack.
 */
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTroubleshooterChoiceStyleMapper : RscbNamedStyleMapperBase
    {
        #region Initialization

        public RscbTroubleshooterChoiceStyleMapper(string styleName) : 
            base(styleName)
        { }

        #endregion Initialization

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            TelvimexRadioButton choice = new TelvimexRadioButton();
            choice.Style = Style;
            
            XElement xElement = node as XElement;
            if (xElement != null)
            {
                // Only the first XHTML-namespace <a> among all descendants is used; further links
                // are left as they are.
                XElement xElementATag = xElement.Descendants(XName.Get("a", "http://www.w3.org/1999/xhtml")).FirstOrDefault();
                if (xElementATag != null)
                {
                    string hrefValue = XmlTools.AttributeValue(xElementATag, "href");
                    if (!string.IsNullOrEmpty(hrefValue))
                    {
                        choice.CommandParameter = hrefValue;
                    }
                    // The rename happens even when href is missing or empty, so that element is
                    // later treated as a span rather than a link.
                    xElementATag.Name = XName.Get("span", "http://www.w3.org/1999/xhtml");
                }
            }

            // The context is the one RscbTroubleshooterChoicesStyleMapper pushes; without it the
            // button gets no command.
            RscbTroubleshooterChoicesContext choices = contextStack.DeepPeek<RscbTroubleshooterChoicesContext>();
            if (choices != null)
                choice.Command = new DelegateCommand<string>(hrefValue => choices.TroubleshooterChoices.CurrentChoicePath = hrefValue);

            return new RscbContentControlStyleMapperResult(choice);
        }

        #endregion Processing
    }
}
