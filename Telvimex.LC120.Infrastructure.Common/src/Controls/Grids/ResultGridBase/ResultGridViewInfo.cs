namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase 
{
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    /// <summary>
    /// ResultGridViewInfo class.
    /// </summary>
    public class ResultGridViewInfo : GridViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultGridViewInfo"/> class.
        /// </summary>
        /// <param name="gridView">The grid view.</param>
        public ResultGridViewInfo(GridView gridView)
            : base(gridView)
        {
        }
    }
}
