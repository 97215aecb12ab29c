namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase 
{
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.Handler;

    /// <summary>
    /// ResultGridHandler class.
    /// </summary>
    public class ResultGridHandler : GridHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultGridHandler"/> class.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public ResultGridHandler(GridView gridView)
            : base(gridView)
        {
        }
    }
}
