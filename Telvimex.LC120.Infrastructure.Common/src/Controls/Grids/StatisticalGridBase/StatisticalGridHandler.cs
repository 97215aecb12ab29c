/*
 * Key handler for grid views that lets the base handle each key first, then deletes the focused
 * row on Delete if the view is in its normal state rather than, for example, editing a cell.
 */
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase
	{
	public class StatisticalGridHandler : GridHandler
		{
		public StatisticalGridHandler(GridView gridView)
			: base(gridView)
			{
			}

		protected override void OnKeyDown(KeyEventArgs e)
			{
			if (e != null)
				{
				base.OnKeyDown(e);
				if (e.KeyData == Keys.Delete)
					{
					if (View.State == GridState.Normal)
						{
						View.DeleteRow(View.FocusedRowHandle);
						}
					}
				}
			}
		}
	}
