using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraPrinting;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

namespace Telvimex.LC120.Infrastructure.Common.DataModel
{
    /// <summary>
	/// DataSourceBase is a base class for all types of rows that are used in grid.
    /// It inherited from the ResultRowBase so it has all properties that should be shown in result grid.
    /// It implements IPlateItem interface for drawing on the plate
	/// </summary>
	public class DataSourceBase : Controls.Grids.ResultGridBase.ResultRowBase, IPlateItem, INotifyPropertyChanged, IRemovableItem
	{
		#region Private fields

		/// <summary>
		/// Amplification series data
		/// </summary>
		private IEnumerable<DoublePoint> amplificationSeriesPointsData;

        /// <summary>
        /// Series column index on the plate
        /// </summary>
        private int columnIndex = -1;

        /// <summary>
        /// Series row index on the plate
        /// </summary>
        private int rowIndex = -1;

		/// <summary>
		/// Melting series style
		/// </summary>
		private DashStyle dashStyle;

		/// <summary>
		/// Melting first derivative series data
		/// </summary>
		private IEnumerable<DoublePoint> meltingFirstDerivativesSeriesPointsData;

		/// <summary>
		/// Melting series data
		/// </summary>
		private IEnumerable<DoublePoint> meltingSeriesPointsData;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates new instance of DataSourceBase class
		/// </summary>
		public DataSourceBase()
			: base()
		{
		}

		/// <summary>
		/// Creates new instance of DataSourceBase class from measurement
		/// </summary>
		/// <param name="factGraph">measurement source</param>
		/// <param name="useRawData">undefined parameter</param>
		/// <param name="meltingStepId">corresponding melting step if exists</param>
		/// <param name="lastAmplificationCycle">take into account only cycles less or equal to this parameter for amplification series</param>
		public DataSourceBase(
			FactGraph factGraph,
			bool useRawData,
			Guid? meltingStepId,
            int? lastAmplificationCycle)
		{
            // The melting step filter is on here; a null meltingStepId still lets every step
            // through.
            Initialize(factGraph, useRawData, true, meltingStepId, lastAmplificationCycle);
		}

		/// <summary>
		/// Creates new instance of DataSourceBase class from measurement.
		/// Inherited classes should call this constructor to take into account only cycles less or equal to lastAmplificationCycle parameter
		/// </summary>
		/// <param name="factGraph">measurement source</param>
		/// <param name="useRawData">undefined parameter</param>
        /// <param name="lastAmplificationCycle">take into account only cycles less or equal to this parameter for amplification series</param>
		public DataSourceBase(
			FactGraph factGraph,
            bool useRawData,
            int? lastAmplificationCycle)
		{
            // Melting filtering is off here, so points from every step are kept.
            Initialize(factGraph, useRawData, false, null, lastAmplificationCycle);
		}

		#endregion

        #region Public properties

        /// <summary>
        /// Column index - should be setuped outside
        /// </summary>
        [XmlIgnore]
        public int ColumnIndex
        {
            // Defaults to -1 until the caller places the item on the plate.
            get { return columnIndex; }
            set
            {
                columnIndex = value;
                RaisePropertyChanged("ColumnIndex");
            }
        }

        /// <summary>
        /// Row index - should be setuped outside
        /// </summary>
        [XmlIgnore]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                RaisePropertyChanged("RowIndex");
            }
        }

		/// <summary>
		/// Draws plate item in specified area using Graphics
		/// </summary>
		/// <param name="graphic">Graphic</param>
		/// <param name="drawingArea">Drawing area</param>
		/// <param name="font">Font</param>
		/// <param name="isSelected">Draw item as selected</param>
		public virtual void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected)
		{
		}

		/// <summary>
		/// Prints plate item in specified area
		/// </summary>
		/// <param name="graphic">Printing graphics</param>
		/// <param name="drawingArea">Printing area</param>
		/// <param name="font">Font</param>
		public virtual void PrintItem(IGraphics graphic, RectangleF drawingArea, Font font)
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Amplification series data
		/// </summary>
		[XmlIgnore]
        public IEnumerable<DoublePoint> AmplificationSeriesPointsData
		{
			get { return amplificationSeriesPointsData; }
			set { amplificationSeriesPointsData = value; }
		}

		/// <summary>
		/// Melting series style
		/// </summary>
		public DashStyle DashStyle
		{
			get { return dashStyle; }
			set { dashStyle = value; }
		}

		/// <summary>
		/// Dye's name
		/// </summary>
		[XmlIgnore]
		public string DyeName
		{
            // DyeName and Dye share one value, so setting either one changes both.
            get { return Dye; }
            set { Dye = value; }
		}

		/// <summary>
        /// Melting first derivative series data
		/// </summary>
		[XmlIgnore]
		public IEnumerable<DoublePoint> MeltingFirstDerivativesSeriesPointsData
		{
			get { return meltingFirstDerivativesSeriesPointsData; }
			set { meltingFirstDerivativesSeriesPointsData = value; }
		}

		/// <summary>
		/// Melting series data
		/// </summary>
		[XmlIgnore]
		public IEnumerable<DoublePoint> MeltingSeriesPointsData
		{
			get { return meltingSeriesPointsData; }
			set { meltingSeriesPointsData = value; }
		}

        /// <summary>
        /// Indication whether this item should be shown
        /// </summary>
        public virtual bool RemovedBySettings
        {
            // The base row is never hidden; AnalysisDataSource overrides this to use its settings.
            get { return false; }
        }
        
        /// <summary>
		/// Series color
		/// </summary>
		[XmlIgnore]
		public Color SeriesColor
		{
            // SeriesColor and Color share one value, so setting it raises a "Color" change, not
            // "SeriesColor".
            get { return Color; }
            set { Color = value; }
		}

		/// <summary>
		/// Series name
		/// </summary>
		[XmlIgnore]
		public string SeriesName
		{
            // Derived from GraphId, so rows that share a GraphId get the same series name.
            get { return GraphId.ToString(); }
		}

        /// <summary>
        /// Returns tootip for series in Analyze chart
        /// </summary>
        [XmlIgnore]
        public virtual string ToolTip
        {
            get { return Position; }
        }

		#endregion

        #region Protected methods

        /// <summary>
        /// Returns List of amplification points for specified measurement
        /// </summary>
        /// <param name="factGraph">measurement</param>
        /// <returns>amplification points</returns>
        protected IEnumerable<DoublePoint> GetAmplificationPoints(FactGraph factGraph, int? lastAmplificationCycle)
        {
            List<DoublePoint> amplificationPoints = new List<DoublePoint>();
            // If no point has a fluorescence value the result is an empty list, not a list of zero
            // points.
            if (factGraph.FactAmplificationValue.Any(a => a.Fluorescence.HasValue))
            {
                // With a limit of 40, only cycles 1 to 40 are kept. A point with no cycle gives a
                // null comparison, which is false, so it is dropped whenever a limit is set.
                foreach (FactAmplificationValue fav in factGraph.FactAmplificationValue.Where(a => !lastAmplificationCycle.HasValue ? true : a.Cycle <= lastAmplificationCycle))
                {
                    DoublePoint point = new DoublePoint();
                    // Once at least one value exists, missing cycles or fluorescence become 0.0
                    // rather than skipping the point.
                    point.X = fav.Cycle.HasValue ? fav.Cycle.Value : 0.0;
                    point.Y = fav.Fluorescence.HasValue ? fav.Fluorescence.Value : 0.0;
                    if (fav.Time != null)
                    {
                        point.XTime = TimeSpan.FromSeconds(fav.Time.Value);
                    }
                    amplificationPoints.Add(point);
                }
            }
            return amplificationPoints;
        }

        /// <summary>
        /// Returns List of normalized amplification points for specified measurement
        /// </summary>
        /// <param name="factGraph">measurement</param>
        /// <returns>normalized amplification points</returns>
        protected IEnumerable<DoublePoint> GetNormalizedAmplificationPoints(FactGraph factGraph, int? lastAmplificationCycle)
        {
            List<DoublePoint> amplificationPoints = new List<DoublePoint>();
            // The presence test is on normalized values, so raw-only data gives an empty series.
            if (factGraph.FactAmplificationValue.Any(a => a.NormalizedFluorescence.HasValue))
            {
                foreach (FactAmplificationValue fav in factGraph.FactAmplificationValue.Where(a => !lastAmplificationCycle.HasValue ? true : a.Cycle <= lastAmplificationCycle))
                {
                    DoublePoint point = new DoublePoint();
                    point.X = fav.Cycle.HasValue ? fav.Cycle.Value : 0.0;
                    point.Y = fav.NormalizedFluorescence.HasValue ? fav.NormalizedFluorescence.Value : 0.0;
                    if (fav.Time != null)
                    {
                        point.XTime = TimeSpan.FromSeconds(fav.Time.Value);
                    }
                    amplificationPoints.Add(point);
                }
            }
            return amplificationPoints;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A null measurement leaves all three series null, not empty.
        /// </summary>
        private void Initialize(
            FactGraph factGraph,
            bool useRawData,
            bool filterMelting,
            Guid? meltingStepId, 
            int? lastAmplificationCycle)
        {

            if (factGraph != null)
            {
                InitializeAmplificationSeries(factGraph, useRawData, lastAmplificationCycle);
                InitializeMeltingSeries(factGraph, filterMelting, meltingStepId);
                InitializeMeltingFirstDerivativesSeries(factGraph, filterMelting, meltingStepId);
            }
        }

        /// <summary>
        /// Initializes dAt series
        /// </summary>
        /// <param name="factGraph">measurement data with fAt</param>
        /// <param name="useRawData">undefined parameter</param>
        /// <param name="lastAmplificationCycle">only cycles less or equal to this cycle will be taken into account for amplification series</param>
        protected virtual void InitializeAmplificationSeries(
            FactGraph factGraph,
            bool useRawData,
            int? lastAmplificationCycle)
        {
            // Both branches replace this list, so the stored series is always a new list.
            IEnumerable<DoublePoint> amplificationPointsData = new List<DoublePoint>();
            if (useRawData)
            {
                amplificationPointsData = this.GetAmplificationPoints(factGraph, lastAmplificationCycle);
            }
            else
            {
                amplificationPointsData = this.GetNormalizedAmplificationPoints(factGraph, lastAmplificationCycle);
            }
            this.amplificationSeriesPointsData = amplificationPointsData;
        }

        /// <summary>
        /// Initializes dFt/dT series
        /// </summary>
        /// <param name="factGraph">measurement data with fFt/dT</param>
        /// <param name="filterMelting">indication whether to filter step from fAt</param>
        /// <param name="meltingStepId">step's id</param>
        protected virtual void InitializeMeltingFirstDerivativesSeries(
            FactGraph factGraph, bool filterMelting, Guid? meltingStepId)
        {
            List<DoublePoint> derivativesPointsData = new List<DoublePoint>();
            // Points are kept when filtering is off, when no step is given, or when the step
            // matches; a point with a null StepID fails the match.
            foreach (FactMeltingFirstDerivativeValue mfdv in factGraph.FactMeltingFirstDerivativeValue.Where(
                completeMelting => !filterMelting || !meltingStepId.HasValue || completeMelting.StepID == meltingStepId))
            {
                // Missing temperature or value becomes 0.0 instead of dropping the point.
                DoublePoint point = new DoublePoint
                {
                    X = mfdv.Temperature.HasValue ? mfdv.Temperature.Value : 0.0,
                    Y = mfdv.YValue.HasValue ? mfdv.YValue.Value : 0.0
                };
                derivativesPointsData.Add(point);
            }
            this.meltingFirstDerivativesSeriesPointsData = derivativesPointsData;
        }

        /// <summary>
        /// Initializes fAt series
        /// </summary>
        /// <param name="factGraph">measurement with fAt</param>
        /// <param name="filterMelting">indication whether to filter step from fAt</param>
        /// <param name="meltingStepId">step's id</param>
        protected virtual void InitializeMeltingSeries(
            FactGraph factGraph, bool filterMelting, Guid? meltingStepId)
        {
            meltingSeriesPointsData = factGraph.ExtractMeltingCurve(filterMelting, meltingStepId);
        }


        #endregion
    }
}
