/*
 * Turns a content node into a new WPF ContentControl whose Style comes from the mapper's Style
 * property, and wraps it in an RscbContentControlStyleMapperResult. The base DoCreateContent runs
 * first with the same arguments.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

    using System.Xml.Linq;

    public class RscbContentControlStyleMapper : RscbNamedStyleMapperBase
    {
        public RscbContentControlStyleMapper(string styleName)
            : base(styleName)
        {
        }

        /// <summary>
        /// This overload also passes a text-properties context to the base class, while the other
        /// passes only the style name.
        /// </summary>
        public RscbContentControlStyleMapper(string styleName, RscbTextPropertiesContext textProperties)
            : base(styleName, textProperties)
        {
        }

        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node, 
            TelvimexStructuredContentBoxContextStack contextStack, 
            ITelvimexStructuredContentBoxAccess structuredContentBox, 
            RscbStyleMapperResultBase container)
        {
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            return new RscbContentControlStyleMapperResult(new ContentControl { Style = this.Style });
        }
    }
}
