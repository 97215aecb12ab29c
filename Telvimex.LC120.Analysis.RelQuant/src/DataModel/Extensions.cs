using System;
using System.Globalization;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// Provides a number of extension methods for data related XXQuant specific types.
	/// </summary>
	public static class Extensions
	{
		#region QuantDataSource-typed Extensions
		/// <summary>
		/// Obtains the sample type from the specified result data source.
		/// </summary>
        public static SampleType GetSampleType(this RelQuantDataSource dataSource)
        {
            if (dataSource == null)
            {
				throw new ArgumentNullException("dataSource");
            }
            // Matches the stored text against each enum member's description, not its name, so a
            // renamed description breaks lookup of stored data.
            foreach (SampleType item in Enum.GetValues(typeof(SampleType)))
            {
                if (item.GetDescription() == dataSource.SampleType)
                {
                    return item;
                }
            }
			// No member's description matched, including a null or empty stored sample type; this
			// is raised rather than falling back to a default.
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid sample type: \"{0}\".", dataSource.SampleType));
        }
		#endregion

		#region RelQuantStatisticalRow-typed Extensions
		/// <summary>
		/// Obtains the sample type from the specified statistical data source.
		/// </summary>
        public static SampleType GetSampleType(this RelQuantStatisticalRow statisticalRow)
        {
            if (statisticalRow == null)
            {
				throw new ArgumentNullException("statisticalRow");
            }
            // Same description-based lookup as for data sources; both overloads must stay in step
            // if the matching rule changes.
            foreach (SampleType item in Enum.GetValues(typeof(SampleType)))
            {
                if (item.GetDescription() == statisticalRow.SampleType)
                {
                    return item;
                }
            }
			// Any text that no description matches ends here, so callers such as the display
			// getters throw on unrecognized stored sample types.
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Invalid sample type: \"{0}\".", statisticalRow.SampleType));
        }
		#endregion
	}
}
