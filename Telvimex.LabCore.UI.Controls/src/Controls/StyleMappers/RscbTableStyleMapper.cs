/*
 * Maps a table element to a RscbTableControl and makes its grid available to nested row mappers.
 * DoCreateContent pushes a RscbTableContext for the grid and FinishContent pops it, so the two
 * calls must come in pairs around the table's rows.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbTableStyleMapper : RscbNamedStyleMapperBase
    {
        #region Initialization

        public RscbTableStyleMapper(string styleName) :
            base(styleName)
        { }

        #endregion Initialization

        #region Processing

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            RscbTableControl table = new RscbTableControl();
            RscbStyleContext<RscbTableStyleMapper> tableStyleContext = contextStack.DeepPeek<RscbStyleContext<RscbTableStyleMapper>>();
            // A table style set by an enclosing RscbStyleContext for this mapper takes precedence
            // over the mapper's own Style.
            table.Style = tableStyleContext != null ? tableStyleContext.Style : Style;

            RscbTableContext tableContext = new RscbTableContext(table.Grid);
            contextStack.Push(tableContext);

            return new RscbGridStyleMapperResult(table, table.Grid);
        }

        public override void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // Pop takes whatever is on top, so any context pushed inside the table must already
            // have been popped.
            contextStack.Pop();
            base.FinishContent(node, contextStack, structuredContentBox, container);
        }

        #endregion Processing
    }
}
