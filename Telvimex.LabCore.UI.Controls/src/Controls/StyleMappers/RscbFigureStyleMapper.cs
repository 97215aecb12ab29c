/*
 * Builds a figure control for a figure node and sets up the styling that the figure's nested
 * content is mapped with. DoCreateContent runs the base step and creates an RscbFigure with the
 * mapper's style. It then pushes five contexts: style names for legend tables, legend table cells,
 * legend table rows and the caption, plus text properties with the Font6 size and a zero margin.
 * FinishContent pops those five contexts before handing off to the base, so both calls must come
 * in pairs for each figure node.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbFigureStyleMapper : RscbNamedStyleMapperBase
    {
        #region Construction
        public RscbFigureStyleMapper(string styleName)
          : base(styleName)
        { }
        #endregion

        #region IXamlContentMapper
        protected override StyleMapperResults.RscbStyleMapperResultBase DoCreateContent(System.Xml.Linq.XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
        {
            Guard.ArgumentIsNotNull( contextStack, "contextStack" );

            // The base result is discarded; the figure result built below is returned instead.
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            var gui = new RscbFigure();
            gui.Style = Style;

            contextStack.Push( new Contexts.RscbStyleContext<RscbTableStyleMapper>( "RSCBFigureLegendTableStyle" ) );
            contextStack.Push( new Contexts.RscbStyleContext<RscbTableCellStyleMapper>( "RSCBFigureLegendTableCellStyle" ) );
            contextStack.Push(new Contexts.RscbStyleContext<RscbTableRowStyleMapper>( "RSCBFigureLegendTableRowStyle" ) );
            contextStack.Push(new Contexts.RscbStyleContext<RscbCaptionStyleMapper>( "RSCBFigureCaptionStyle" ) );

            // The size is resolved once per figure and goes into the text-properties context,
            // which is pushed last and so sits on top of the stack.
            double fontSize6 = MarkupExtensions.FontExtension.ProvideValue<double>(Parameterization.Vsg2015Font.Font6);
            contextStack.Push(new Contexts.RscbTextPropertiesContext()
            {
                FontSize = fontSize6,
                Margin = new System.Windows.Thickness( 0, 0, 0, 0 )
            } );

            var result = new StyleMapperResults.RscbFigureStyleMapperResult(gui, node);

            return result;
        }

        public override void FinishContent(System.Xml.Linq.XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
        {
            Guard.ArgumentIsNotNull( contextStack, () => contextStack );

            // Five pops match the five pushes in DoCreateContent; a different count would leave
            // figure styles on the stack for following content, or remove contexts that belong to
            // an outer element.
            contextStack.Pop();
            contextStack.Pop();
            contextStack.Pop();
            contextStack.Pop();
            contextStack.Pop();

            base.FinishContent(node, contextStack, structuredContentBox, container);
        }
        #endregion
    }
}
