/*
 * Maps an element to a RscbToolStart control with the mapper's style, whose content actions are
 * forwarded to the structured content box. Before returning, a trailing paragraph with class xref
 * is removed from the source element.
 */
using System;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using System.Linq;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbToolStartStyleMapper : RscbNamedStyleMapperBase
    {
        public RscbToolStartStyleMapper(string styleName) :
            base(styleName)
        { }

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            RscbToolStart toolStart = new RscbToolStart();
            toolStart.Style = Style;
            toolStart.ContentActionOccurredCommand = new DelegateCommand<ContentActionEventArgs>(structuredContentBox.TriggerContentActionOccurredCommand);

           
            XElement xElement = node as XElement;
            if (xElement != null)
            {
                // Only the last child element is checked, by local name 'p' regardless of
                // namespace; the class match ignores case, so 'XRef' also qualifies.
                XElement xElementLast = xElement.Elements().LastOrDefault();
                if (xElementLast != null && xElementLast.Name.LocalName == "p")
                {
                    string classAttributeValue = XmlTools.AttributeValue(xElementLast, XName.Get("class"));
                    if (string.Equals(classAttributeValue, "xref", StringComparison.OrdinalIgnoreCase))
                    {
                        // Remove changes the source XML itself, so later processing of this
                        // element's children no longer sees the paragraph.
                        xElementLast.Remove();
                    }
                }
            }

            return new RscbContentControlStyleMapperResult(toolStart);
        }
    }
}
