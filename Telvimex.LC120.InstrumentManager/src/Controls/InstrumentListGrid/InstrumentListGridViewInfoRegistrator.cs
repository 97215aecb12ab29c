namespace Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Registrator;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Base.Handler;
    using DevExpress.XtraGrid.Views.Base.ViewInfo;
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>
    /// Registers the instrument list view with the grid under the name
    /// <see cref="InstrumentListGridControl"/> asks for.
    /// </summary>
    public class InstrumentListGridViewInfoRegistrator : GridInfoRegistrator
    {
        /// <summary>
        /// Gets the view name; it equals InstrumentListGridView's view name.
        /// </summary>
        public override string ViewName
        {
            get { return "InstrumentListGridView"; }
        }

        /// <summary>
        /// Creates the handler.
        /// </summary>
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new InstrumentListGridHandler(view as GridView);
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        public override BaseView CreateView(GridControl grid)
        {
            return new InstrumentListGridView(grid);
        }

        /// <summary>
        /// Creates the view info.
        /// </summary>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new InstrumentListGridViewInfo(view as GridView);
        }
    }
}
