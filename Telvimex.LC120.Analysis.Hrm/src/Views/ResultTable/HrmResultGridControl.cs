/*
 * Sets the color of each selected HRM row in the grid. A given color is applied as is, while null
 * resets each row to its group type's color from HrmDataModel.GetGroupColor.
 */
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using System.Drawing;

namespace Telvimex.LC120.Analysis.Hrm.Views.ResultTable
{
	public class HrmResultGridControl : ResultGridControl
	{
		protected override void SetColorValueForAll(Color? value)
		{
			IEnumerable<HrmDataSource> hrmDataSources = GetSelectedRows().OfType<HrmDataSource>();

			foreach (HrmDataSource hrmDataSource in hrmDataSources)
			{
				if (value.HasValue)
				{
					hrmDataSource.Color = value.Value;
				}
				else
				{
					hrmDataSource.Color = HrmDataModel.GetGroupColor(hrmDataSource.Group.GroupType);
				}
			}
		}
	}
}
