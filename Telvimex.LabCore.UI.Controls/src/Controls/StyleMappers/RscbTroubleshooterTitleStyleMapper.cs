/*
 * Maps a troubleshooter title to a RscbTroubleshooterTitle control with the mapper's style. The
 * given text properties go to the base along with the style name, and the control is returned as a
 * text content result laid out horizontally.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTroubleshooterTitleStyleMapper : RscbNamedStyleMapperBase
    {
        #region Initialization

        public RscbTroubleshooterTitleStyleMapper(RscbTextPropertiesContext textProperties, string styleName) :
            base(styleName, textProperties)
        { }

        #endregion Initialization

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            // The base call's return value is not used; the title control below becomes the
            // result.
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            RscbTroubleshooterTitle troubleshooterTitle = new RscbTroubleshooterTitle();
            troubleshooterTitle.Style = Style;

            RscbTextContentControlStyleMapperResult result = new RscbTextContentControlStyleMapperResult(troubleshooterTitle);
            result.Orientation = System.Windows.Controls.Orientation.Horizontal;
            return result;
        }

        #endregion Processing
    }
}
