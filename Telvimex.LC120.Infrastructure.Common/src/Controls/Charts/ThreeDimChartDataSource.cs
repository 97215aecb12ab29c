using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Telvimex.LC120.Infrastructure.Common.Controls.Charts._3_DimensionalBarChart;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
	/// <summary>
	/// Represents the main data source for a three-dimensional bar chart.
	/// </summary>
	public class ThreeDimChartDataSource : IDisposable
	{
		/// <summary>
		/// Indexed by DimensionOrder; the entry says which role (A, B, C) that dimension list plays
		/// in the chart. It starts as all default values, so the roles must be set before the data
		/// is processed.
		/// </summary>
		private DimensionOrder[] dimOrder = new DimensionOrder[3];
		private List<DimItem>[] dims = new List<DimItem>[3];
		private List<BarValue> values = new List<BarValue>();

		private class BarInfo : IBarInfo 
		{
			private double barValue;
			private double errorBarValue;
			private IEnumerable<Guid> ids;
			private string xAxisValue;

			public BarInfo(string xAxisValue, double barValue, double errorBarValue, IEnumerable<Guid> ids)
			{
				this.xAxisValue = xAxisValue;
				this.barValue = barValue;
				this.errorBarValue = errorBarValue;
				this.ids = ids;
			}

			public double BarValue
			{
				get { return barValue; }
				set { barValue = value; }
			}

			public double ErrorBarValue
			{
				get { return errorBarValue; }
				set { errorBarValue = value; }
			}

			public IEnumerable<Guid> IDs
			{
				get { return ids; }
			}

			public string XAxisValue
			{
				get { return xAxisValue; }
				set { xAxisValue = value; }
			}
		}

		private class BarSeriesInfo : IBarSeriesInfo
		{
			private List<IBarInfo> bars;
			private string seriesName;

			public BarSeriesInfo(string seriesName)
			{
				this.seriesName = seriesName;
				this.bars = new List<IBarInfo>();
			}

			public IEnumerable<IBarInfo> Bars
			{
				get { return bars; }
			}

			public string SeriesName
			{
				get { return seriesName; }
				set { seriesName = value; }
			}

			public void AddBar(BarInfo bar)
			{
				bars.Add(bar);
			}

			public void RemoveBar(BarInfo bar)
			{
				bars.Remove(bar);
			}

			/// <summary>
			/// A null argument gives an empty bar list rather than a null one.
			/// </summary>
			public void SetBars(IEnumerable<IBarInfo> bars)
			{
				if (bars != null)
				{
					this.bars = new List<IBarInfo>(bars);
				}
				else
				{
					this.bars = new List<IBarInfo>();
				}
			}
		}

		/// <summary>
		/// Gets the data table containing the chart data.
		/// </summary>
		/// <remarks>
		/// It contains rows for each category on the X-Axis and columns for each series.
		/// In the first column of the X-Axis categories are stored.
		/// </remarks>
		public DataTable Data
		{
			get { return data; }
		}

		/// <summary>
		/// Gets or sets the values of the first dimension.
		/// </summary>
		public IEnumerable<DimItem> DimensionA
		{
			get { return dims[(int)DimensionOrder.A]; }
			set
			{
				if (value != null)
				{
					dims[(int)DimensionOrder.A] = new List<DimItem>(value);
				}
				else
				{
					dims[(int)DimensionOrder.A] = new List<DimItem>(new DimItem[] { });
				}
			}
		}

		/// <summary>
		/// Gets or sets the order of the dimensions.
		/// </summary>
		public DimensionOrder DimensionAOrder
		{
			get { return dimOrder[(int)DimensionOrder.A]; }
			set { dimOrder[(int)DimensionOrder.A] = value; }
		}

		/// <summary>
		/// Gets or sets the values of the second dimension.
		/// </summary>
		public IEnumerable<DimItem> DimensionB
		{
			get { return dims[(int)DimensionOrder.B]; }
			set
			{
				if (value != null)
				{
					dims[(int)DimensionOrder.B] = new List<DimItem>(value);
				}
				else
				{
					dims[(int)DimensionOrder.B] = new List<DimItem>(new DimItem[] { });
				}
			}
		}

		/// <summary>
		/// Gets or sets the order of the dimensions.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "BOrder", Justification = "BOrder does not mean border, but order in B dimension.")]
		public DimensionOrder DimensionBOrder
		{
			get { return dimOrder[(int)DimensionOrder.B]; }
			set { dimOrder[(int)DimensionOrder.B] = value; }
		}

		/// <summary>
		/// Gets or sets the values of the third dimension.
		/// </summary>
		public IEnumerable<DimItem> DimensionC
		{
			get { return dims[(int)DimensionOrder.C]; }
			set {
				if (value != null)
				{
					dims[(int)DimensionOrder.C] = new List<DimItem>(value);
				}
				else
				{
					dims[(int)DimensionOrder.C] = new List<DimItem>(new DimItem[] { });
				}
			}
		}

		/// <summary>
		/// Gets or sets the order of the dimensions.
		/// </summary>
		public DimensionOrder DimensionCOrder
		{
			get { return dimOrder[(int)DimensionOrder.C]; }
			set { dimOrder[(int)DimensionOrder.C] = value; }
		}

		/// <summary>
		/// Gets the data for the bar chart.
		/// </summary>
		public IEnumerable<IBarSeriesInfo> SeriesInfoCollection
		{
			get { return seriesInfos; }
		}

		/// <summary>
		/// Gets the flat values for all bars.
		/// </summary>
		public IEnumerable<BarValue> Values
		{
			get { return values; }
		}

		/// <summary>
		/// Sets the data source with new data and builds the new data for the chart.
		/// </summary>
		/// <param name="dimA">The first dimension data.</param>
		/// <param name="dimB">The second dimension data.</param>
		/// <param name="dimC">The third dimension data.</param>
		/// <param name="values">The values.</param>
		public void SetValues(IEnumerable<DimItem> dimA, IEnumerable<DimItem> dimB, IEnumerable<DimItem> dimC, IEnumerable<BarValue> values)
		{
			DimensionA = dimA;
			DimensionB = dimB;
			DimensionC = dimC;

			if (values != null)
			{
				this.values = new List<BarValue>(values);
			}
			else
			{
				this.values = new List<BarValue>(new BarValue[] {});
			}
			ProcessData();
		}

		/// <summary>
		/// Updates the data after a dimension value has changed.
		/// </summary>
		public void Update()
		{
			ProcessData();
		}

		/// <summary>
		/// Rebuilds the table and the series from the current dimensions, order and values. All
		/// three dimension lists must be set first, because a null list throws here.
		/// </summary>
		private void ProcessData()
		{
			// Maps each logical role (A, B, C) to the dimension list that plays it. Each role must
			// appear exactly once in the order array: a duplicate makes Add throw, and a missing
			// role makes the later lookup throw KeyNotFoundException.
			Dictionary<int, int> orderedDimensionMapping = new Dictionary<int, int>(3);
			for (int dimIndex = 0; dimIndex < dimOrder.Length; dimIndex++)
			{
				orderedDimensionMapping.Add((int)dimOrder[dimIndex], dimIndex);
			}

			// A new table is built on every call. The previous table is not disposed here, so only
			// the last one is released by Dispose.
			data = new DataTable();
			data.Locale = CultureInfo.InvariantCulture;

			data.Columns.Add("XAxisLabel");
			// B + A are X Axis
			int undefinedDimensionItemCount = 0;
			List<BarSeriesInfo> tmpSeriesInfos = new List<BarSeriesInfo>();

			//Add value colums
			for (int i = 0; i < dims[orderedDimensionMapping[(int)DimensionOrder.C]].Count; i++)
			{
				DimItem cItem = dims[orderedDimensionMapping[(int)DimensionOrder.C]][i];
				
				if (cItem != null && (!string.IsNullOrWhiteSpace(cItem.Value)))
				{
					// DataTable rejects duplicate column names, so two C items with the same Value
					// make this throw.
					data.Columns.Add(cItem.Value);
					tmpSeriesInfos.Add(new BarSeriesInfo(cItem.Value));
				}
				else
				{
					// Blank or null C items get numbered labels that count only the unnamed items.
					// For C items "x", "", null the columns become "x", "Unknown 1", "Unknown 2".
					// This also keeps the DataTable column names unique.
					undefinedDimensionItemCount++;
					data.Columns.Add(
						string.Format(
							CultureInfo.InvariantCulture,
							"{0} {1}",
							"Unknown",
							undefinedDimensionItemCount.ToString(CultureInfo.InvariantCulture)
							)
						);
					tmpSeriesInfos.Add(new BarSeriesInfo(string.Format(CultureInfo.InvariantCulture, "{0} {1}", "Unknown", undefinedDimensionItemCount.ToString(CultureInfo.InvariantCulture))));
				}
			}
			for (int a = 0; a < dims[orderedDimensionMapping[(int)DimensionOrder.A]].Count; a++)
			{
				for (int b = 0; b < dims[orderedDimensionMapping[(int)DimensionOrder.B]].Count; b++)
				{
					//Add new row for series item
					System.Data.DataRow newRow = data.NewRow();
					// The row label is the B item, a newline, then the A item. Rows run A-outer,
					// B-inner, so with 2 A items and 3 B items there are 6 rows, and each A value
					// appears three times in a row.
					newRow[0] = dims[orderedDimensionMapping[(int)DimensionOrder.B]][b].Value + "\n" + dims[orderedDimensionMapping[(int)DimensionOrder.A]][a].Value;
					data.Rows.Add(newRow);
					for (int i = 0; i < dims[orderedDimensionMapping[(int)DimensionOrder.C]].Count; i++)
					{
						// Takes the first value whose three dimension items match by reference
						// (DimItem is compared with ==). Later duplicates are ignored. A value
						// with no match leaves the cell as DBNull.
						BarValue surchedValue = values.Where(v => v != null &&
							v.GetDimensionAt(orderedDimensionMapping[(int)DimensionOrder.C]) == dims[orderedDimensionMapping[(int)DimensionOrder.C]][i]
							&& v.GetDimensionAt(orderedDimensionMapping[(int)DimensionOrder.B]) == dims[orderedDimensionMapping[(int)DimensionOrder.B]][b]
							&& v.GetDimensionAt(orderedDimensionMapping[(int)DimensionOrder.A]) == dims[orderedDimensionMapping[(int)DimensionOrder.A]][a]
							).FirstOrDefault();
						if (surchedValue != null)
						{
							newRow[i + 1] = surchedValue.Value;
							tmpSeriesInfos[i].AddBar(new BarInfo(Convert.ToString(newRow[0], CultureInfo.InvariantCulture), surchedValue.Value, surchedValue.Error, surchedValue.IDs));
						}
						else
						{
							// A null placeholder keeps every series the same length as the row
							// count, so bar i of each series lines up with row i of the table.
							tmpSeriesInfos[i].AddBar(null);
						}
					}
				}
			}
			// The series are assigned only after the whole build succeeds. If it fails part way,
			// the old series stay in place, though the data table has already been replaced.
			seriesInfos = tmpSeriesInfos;
		}

		private DataTable data;
		private List<BarSeriesInfo> seriesInfos;
		private bool disposed = false;

		#region IDisposable Members

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases resources used by the object.
		/// </summary>
		/// <param name="disposing">True for explicit disposal, false for destructor path.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (data != null)
					{
						data.Dispose();
					}
				}
				disposed = true;
			}
		}

		/// <summary>
		/// Leaves no resources pending destruction in case of a missing Dispose call.
		/// </summary>
		~ThreeDimChartDataSource()
		{
			Dispose(false);
		}

		#endregion
	}
}
