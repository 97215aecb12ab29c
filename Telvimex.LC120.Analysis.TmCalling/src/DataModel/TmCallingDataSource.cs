/*
 * Represents one row of a Tm calling analysis, extending AnalysisDataSource with a calibrator Tm
 * and up to five Tm values, and acting as a heat map, plate, Tm count and removable item. The
 * FactGraph constructors let the base build the series data, then derive calibrator data by
 * negating the Y of the melting first derivative. TmCount reports how many Tm slots are filled,
 * and NumberOfCycles reports how many amplification points exist. Each Tm setter raises
 * PropertyChanged on every assignment, even when the value does not change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Core;
using System.Linq;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel
{
    public class TmCallingDataSource : AnalysisDataSource<GeneSettings, SampleSettings>, IHeatMapItem, IPlateItem, ITmCountProvider, IRemovableItem
    {
        #region Fields 
        private double? cTm;
        private IEnumerable<DoublePoint> meltingFirstDerivativesCalibratorData;
        private double? tm1;
        private double? tm2;
        private double? tm3;
        private double? tm4;
        private double? tm5;

        #endregion

        #region Properties 
        public double? CTm
        {
            get { return cTm; }
            set
            {
                cTm = value;
                RaisePropertyChanged("CTm");
            }
        }
        /// <summary>
        /// Not written to XML; an instance from the parameterless constructor starts with an empty
        /// list.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<DoublePoint> MeltingFirstDerivativesCalibratorData
        {
            get { return meltingFirstDerivativesCalibratorData; }
            set { meltingFirstDerivativesCalibratorData = value; }
        }
        public double? Tm1
        {
            get { return tm1; }
            set
            {
                tm1 = value;
                RaisePropertyChanged("Tm1");
            }
        }
        public double? Tm2
        {
            get { return tm2; }
            set
            {
                tm2 = value;
                RaisePropertyChanged("Tm2");
            }
        }
        public double? Tm3
        {
            get { return tm3; }
            set
            {
                tm3 = value;
                RaisePropertyChanged("Tm3");
            }
        }
        public double? Tm4
        {
            get { return tm4; }
            set
            {
                tm4 = value;
                RaisePropertyChanged("Tm4");
            }
        }
        public double? Tm5
        {
            get { return tm5; }
            set
            {
                tm5 = value;
                RaisePropertyChanged("Tm5");
            }
        }

        #endregion
        #region Constructor
        public TmCallingDataSource()
        {
            // Empty rather than null, so callers such as ToArray in the model get an empty array.
            meltingFirstDerivativesCalibratorData = new List<DoublePoint>();
        }
        public TmCallingDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        {
            // The base constructor has already run, so the derivative data built from the
            // FactGraph is available to negate.
            FillCalibratorData();
        }

        public TmCallingDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        {
            FillCalibratorData();
        }

        /// <summary>
        /// Turns the data around, so that the peak calibrator maximum is looking upward
        /// </summary>
        private void FillCalibratorData()
        {
            var data = new List<DoublePoint>();

            // With no derivative data the calibrator list ends up empty, not null.
            if (MeltingFirstDerivativesSeriesPointsData != null)
            {
                foreach (DoublePoint doublePoint in MeltingFirstDerivativesSeriesPointsData)
                {
                    // X and XTime are copied and Y is negated; for example, a point with Y = -0.4
                    // becomes Y = 0.4, so a downward dip turns into an upward peak.
                    DoublePoint point = new DoublePoint()
                    {
                        X = doublePoint.X,
                        XTime = doublePoint.XTime,
                        Y = doublePoint.Y * -1
                    };
                    data.Add(point);
                }
            }

            // Replaces the whole list with the new one.
            meltingFirstDerivativesCalibratorData = data;
        }

        #endregion
        #region ITmCountProvider Properties 
        public int NumberOfCycles
        {
            get
            {
                // Count() enumerates the amplification points on every read.
                return AmplificationSeriesPointsData.Count();
            }
        }
        #endregion
        #region ITmCountProvider Methods 
        public int TmCount
        {
            get
            {
                // Counts filled slots regardless of position; for example, Tm1 and Tm3 set gives
                // 2.
                int tmCount = 0;

                if (tm1.HasValue)
                {
                    tmCount++;
                }
                if (tm2.HasValue)
                {
                    tmCount++;
                }
                if (tm3.HasValue)
                {
                    tmCount++;
                }
                if (tm4.HasValue)
                {
                    tmCount++;
                }
                if (tm5.HasValue)
                {
                    tmCount++;
                }

                return tmCount;
            }
        }
        #endregion
    }
}
