/*
 * Sets up styling for the legend of a fullscreen image and then lets the base mapper build the
 * content. DoCreateContent pushes four contexts, then calls the base. The contexts are a
 * fullscreen legend table style, the shared legend cell and row styles, and text properties at the
 * Font6 size. FinishContent pops the same four contexts before the base finish runs.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbFullScreenImageStyleMapper : RscbStyleMapperBase
    {
        protected override StyleMapperResults.RscbStyleMapperResultBase DoCreateContent(System.Xml.Linq.XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
        {
            Guard.ArgumentIsNotNull( contextStack, () => contextStack);

            contextStack.Push( new Contexts.RscbStyleContext<RscbTableStyleMapper>( "RSCBFigureLegendTableFullscreenStyle" ) );
            contextStack.Push( new Contexts.RscbStyleContext<RscbTableCellStyleMapper>( "RSCBFigureLegendTableCellStyle" ) );
            contextStack.Push( new Contexts.RscbStyleContext<RscbTableRowStyleMapper>( "RSCBFigureLegendTableRowStyle" ) );

            var fontSize6 = MarkupExtensions.FontExtension.ProvideValue<double>(Parameterization.Vsg2015Font.Font6);
            contextStack.Push(new Contexts.RscbTextPropertiesContext()
            {
                FontSize = fontSize6
            } );

            // The pushes happen before the base call, so the base step already sees the legend
            // styles, and its result is returned as is.
            return base.DoCreateContent(node, contextStack, structuredContentBox, container);
        }

        public override void FinishContent(System.Xml.Linq.XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
        {
            Guard.ArgumentIsNotNull( contextStack, () => contextStack);

            // Four pops, one for each push in DoCreateContent, in reverse order.
            contextStack.Pop();
            contextStack.Pop();
            contextStack.Pop();
            contextStack.Pop();

            base.FinishContent(node, contextStack, structuredContentBox, container);
        }
    }
}
