using System;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;

namespace Telvimex.LC120.RawData.Constants
{
	/// <summary>
	/// Type which allows to specify list of supported view user setting types.
	/// </summary>
	static class ViewUserSettingTypes
	{
		/// <summary>
		/// Returns supported types
		/// </summary>
		public static Type[] SupportedTypes
		{
			get
			{
				// A new array is built on every get, so a caller that changes the returned array
				// never alters the list other callers see.
				return new Type[] {
						typeof(LcChartUserSettings)
						,typeof(GridUserSettings)
						};
			}
		}
	}
}
