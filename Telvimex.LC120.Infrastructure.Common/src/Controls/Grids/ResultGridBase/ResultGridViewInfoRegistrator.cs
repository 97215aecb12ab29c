namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase 
{
    using System.Diagnostics.CodeAnalysis;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Registrator;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Base.Handler;
    using DevExpress.XtraGrid.Views.Base.ViewInfo;

    /// <summary>
    /// ResultGridViewInfoRegistrator class.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Registrator", Justification = "Naming given by devexpress.")]
    public class ResultGridViewInfoRegistrator : GridInfoRegistrator
    {
        /// <summary>
        /// Gets the view name.
        /// </summary>
        public override string ViewName
        {
            // This must equal ResultGridView.ViewName so the grid pairs this registrator with that
            // view.
            get
            {
                return "ResultGridView";
            }
        }

        /// <summary>
        /// Creates the handler.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>The base view handler.</returns>
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            // If the view is not a ResultGridView, the as-cast passes null on to the handler.
            return new ResultGridHandler(view as ResultGridView);
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>The base view.</returns>
        public override BaseView CreateView(GridControl grid)
        {
            // Every view this registrator creates gets the fixed result columns and default sort.
            return new ResultGridView(grid);
        }

        /// <summary>
        /// Creates the view info.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>The base view info.</returns>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // If the view is not a ResultGridView, the as-cast passes null on to the view info.
            return new ResultGridViewInfo(view as ResultGridView);
        }
    }
}
