/*
 * Holds one well's HRM analysis state: the melting curves derived from its data (smoothed,
 * normalized, shifted, difference and first-derivative series, plus the calibrator series), its
 * group, its failure state and its plate number. Every setter raises a change notification only
 * when the new value differs from the stored one. Some setters also raise notifications for
 * read-only properties computed from the same field (Failure, FailureFull, GroupName, ToolTip), so
 * bound views refresh them. All point series and several scalars are marked XmlIgnore, so
 * XmlSerializer leaves them out. Clone builds a new instance with fresh point arrays but shares
 * the Group and settings objects with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmDataSource
        : AnalysisDataSource<GeneSettings, SampleSettings>, IHeatMapItem, IPlateItem
    {

        #region Fields

        /// <summary>
        /// Gives the tooltip as position, then group name in brackets; position "A1" with group
        /// "G1" gives "A1 (G1)".
        /// </summary>
        private const string ToolTipFormat = "{0} ({1})";

        private int numberOnPlate;
        private bool removed;
        /// <summary>
        /// GetValidReferenceDataSources in HrmSettings rejects any source with this flag set, so it
        /// decides whether the well can serve as a reference.
        /// </summary>
        private bool calibratorOutOfRange;
        /// <summary>
        /// Nullable; the value is passed unchanged to FailureHelper by both Failure and
        /// FailureFull.
        /// </summary>
        private FailureTypes? failureType;
        /// <summary>
        /// May be null; GroupName and ToolTip both test for null before reading the group's name.
        /// </summary>
        private HrmGroup group;
        private IEnumerable<DoublePoint> smoothMeltingPoints;
        private IEnumerable<DoublePoint> calibratorMeltingSeriesPoints;
        private IEnumerable<DoublePoint> smoothCalibratorMeltingSeriesPoints;
        private IEnumerable<DoublePoint> calibratorMeltingFirstDerivativesPoints;
        private IEnumerable<DoublePoint> normalizedMeltingPoints;
        private IEnumerable<DoublePoint> shiftedMeltingPoints;
        private IEnumerable<DoublePoint> differenceMeltingPoints;
        private IEnumerable<DoublePoint> shiftedMeltingFirstDerivativePoints;
        private double deltaTemperature;
        private bool isInvalid;

        #endregion

        #region Properties

        /// <summary>
        /// XmlIgnore keeps the plate number out of XML output, so it must be set again on objects
        /// read back from XML.
        /// </summary>
        [XmlIgnore]
        public int NumberOnPlate
        {
            get
            {
                return this.numberOnPlate;
            }
            set
            {
                if (this.numberOnPlate != value)
                {
                    this.numberOnPlate = value;
                    this.RaisePropertyChanged("NumberOnPlate");
                }
            }
        }

        /// <summary>
        /// Also backs RemovedBySettings, which reads the same field.
        /// </summary>
        public bool Removed
        {
            get
            {
                return this.removed;
            }
            set
            {
                if (this.removed != value)
                {
                    this.removed = value;
                    this.RaisePropertyChanged("Removed");
                }
            }
        }

        public bool CalibratorOutOfRange
        {
            get
            {
                return this.calibratorOutOfRange;
            }
            set
            {
                if (this.calibratorOutOfRange != value)
                {
                    this.calibratorOutOfRange = value;
                    base.RaisePropertyChanged("CalibratorOutOfRange");
                }
            }
        }

        /// <summary>
        /// Overrides the base member to report the Removed flag directly; there is no separate
        /// field, so setting Removed changes both at once.
        /// </summary>
        public override bool RemovedBySettings
        {
            get
            {
                return this.removed;
            }
        }

        /// <summary>
        /// Failure and FailureFull are computed on every read from failureType and differ only in
        /// the boolean passed to FailureHelper (true here, false there). Neither value is stored,
        /// which is why the FailureType setter raises notifications for both.
        /// </summary>
        [XmlIgnore]
        public string Failure
        {
            get
            {
                return FailureHelper.TranslateFailures(this.failureType, true);
            }
        }

        [XmlIgnore]
        public string FailureFull
        {
            get
            {
                return FailureHelper.TranslateFailures(this.failureType, false);
            }
        }

        public FailureTypes? FailureType
        {
            get
            {
                return this.failureType;
            }
            set
            {
                // On nullable values, != compares presence and value, so going from null to a
                // value, or from a value to null, counts as a change and notifies.
                if (this.failureType != value)
                {
                    this.failureType = value;
                    this.RaisePropertyChanged("FailureType");
                    this.RaisePropertyChanged("FailureFull");
                    this.RaisePropertyChanged("Failure");
                }
            }
        }

        public HrmGroup Group
        {
            get
            { 
                return this.group; 
            }
            set
            {
                // GroupName and ToolTip are computed from the group, so their notifications are
                // raised here as well; nothing else notifies for them.
                if (this.group != value)
                {
                    this.group = value;
                    this.RaisePropertyChanged("Group");
                    this.RaisePropertyChanged("GroupName");
                    this.RaisePropertyChanged("ToolTip");
                }
            }
        }

        [XmlIgnore]
        public string GroupName
        {
            get 
            {
                // Returns null when no group is assigned, instead of throwing.
                string groupName = null;
                if (this.group != null)
                {
                    groupName = this.group.GroupName;
                }
                return groupName; 
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> SmoothMeltingSeriesPoints
        {
            get
            {
                return this.smoothMeltingPoints;
            }
            set
            {
                // On IEnumerable, != is a reference comparison. Assigning a new sequence with
                // equal points still notifies, while changing the items of the sequence already
                // assigned raises nothing.
                if (this.smoothMeltingPoints != value)
                {
                    this.smoothMeltingPoints = value;
                    base.RaisePropertyChanged("SmoothMeltingSeriesPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> CalibratorMeltingSeriesPoints
        {
            get
            {
                return this.calibratorMeltingSeriesPoints;
            }
            set
            {
                if (this.calibratorMeltingSeriesPoints != value)
                {
                    this.calibratorMeltingSeriesPoints = value;
                    base.RaisePropertyChanged("CalibratorMeltingSeriesPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> SmoothCalibratorMeltingSeriesPoints
        {
            get
            {
                return this.smoothCalibratorMeltingSeriesPoints;
            }
            set
            {
                if (this.smoothCalibratorMeltingSeriesPoints != value)
                {
                    this.smoothCalibratorMeltingSeriesPoints = value;
                    base.RaisePropertyChanged("SmoothCalibratorMeltingSeriesPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> CalibratorMeltingFirstDerivativesPoints
        {
            get
            {
                return this.calibratorMeltingFirstDerivativesPoints;
            }
            set
            {
                if (this.calibratorMeltingFirstDerivativesPoints != value)
                {
                    this.calibratorMeltingFirstDerivativesPoints = value;
                    base.RaisePropertyChanged("CalibratorMeltingFirstDerivativesPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> NormalizedMeltingSeriesPoints
        {
            get
            {
                return this.normalizedMeltingPoints;
            }
            set
            {
                if (this.normalizedMeltingPoints != value)
                {
                    this.normalizedMeltingPoints = value;
                    base.RaisePropertyChanged("NormalizedMeltingSeriesPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> ShiftedMeltingPoints
        {
            get
            {
                return this.shiftedMeltingPoints;
            }
            set
            {
                if (this.shiftedMeltingPoints != value)
                {
                    this.shiftedMeltingPoints = value;
                    base.RaisePropertyChanged("ShiftedMeltingPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> DifferenceMeltingPoints
        {
            get
            {
                return this.differenceMeltingPoints;
            }
            set
            {
                if (this.differenceMeltingPoints != value)
                {
                    this.differenceMeltingPoints = value;
                    base.RaisePropertyChanged("DifferenceMeltingPoints");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> ShiftedMeltingFirstDerivativePoints
        {
            get
            {
                return this.shiftedMeltingFirstDerivativePoints;
            }
            set
            {
                if (this.shiftedMeltingFirstDerivativePoints != value)
                {
                    this.shiftedMeltingFirstDerivativePoints = value;
                    base.RaisePropertyChanged("ShiftedMeltingFirstDerivativePoints");
                }
            }
        }

        [XmlIgnore]
        public double DeltaTemperature
        {
            get
            {
                return this.deltaTemperature;
            }
            set
            {
                // Exact floating-point comparison; because NaN != NaN is true, assigning NaN again
                // raises the notification each time.
                if (this.deltaTemperature != value)
                {
                    this.deltaTemperature = value;
                    base.RaisePropertyChanged("DeltaTemperature");
                }
            }
        }

        [XmlIgnore]
        public int NumberOfCycles
        {
            // Counts the amplification points on every read (Count() enumerates the sequence
            // unless it is a collection). A series of 45 points gives 45; a null series gives 0.
            get
            {
                int numberOfCycles = 0;
                if (base.AmplificationSeriesPointsData != null)
                {
                    numberOfCycles = base.AmplificationSeriesPointsData.Count();
                }
                return numberOfCycles;
            }
        }
    
        [XmlIgnore]
        public override string ToolTip
        {
            get
            {
                // string.Format renders a null argument as empty text, so a well at "A1" with no
                // group shows "A1 ()".
                return string.Format(CultureInfo.CurrentCulture,
                                     ToolTipFormat, 
                                     this.Position,
                                     this.group == null ? null : this.@group.GroupName);
            }
        }

        public bool IsInvalid
        {
            get
            {
                return this.isInvalid;
            }
            set
            {
                if (this.isInvalid != value)
                {
                    this.isInvalid = value;
                    this.RaisePropertyChanged("IsInvalid");
                }
            }
        }

        #endregion
        #region Ctr

        /// <summary>
        /// Needed by XmlSerializer and by Clone; every curve starts null, every flag false and
        /// every number zero.
        /// </summary>
        public HrmDataSource()
        { }

        /// <summary>
        /// These constructors only forward their arguments to the base class and set no
        /// HRM-specific state; the curves, group and failure keep their defaults until set.
        /// </summary>
        public HrmDataSource(FactGraph factGraph, Guid? meltingStepId, int? lastAmplificationCycle)
            : base(factGraph, meltingStepId, lastAmplificationCycle)
        {
        }

        public HrmDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, lastAmplificationCycle)
        {
        }

        #endregion 
        #region Methods

        /// <summary>
        /// Point series go through CopyIfNotNull, so the clone gets its own arrays of new points.
        /// Group, GeneSettings and SampleSettings are reference types assigned directly, so both
        /// objects share them. Most values go through property setters, which raise PropertyChanged
        /// on the new object before any handler can be attached. calibratorOutOfRange is written to
        /// its field directly and raises nothing.
        /// </summary>
        public object Clone()
        {
            return new HrmDataSource
            {
                CalibratorMeltingFirstDerivativesPoints = this.CopyIfNotNull(this.CalibratorMeltingFirstDerivativesPoints),
                CalibratorMeltingSeriesPoints = this.CopyIfNotNull(this.CalibratorMeltingSeriesPoints),
                calibratorOutOfRange = this.CalibratorOutOfRange,
                DeltaTemperature = this.DeltaTemperature,
                DifferenceMeltingPoints = this.CopyIfNotNull(this.DifferenceMeltingPoints),
                FailureType = this.FailureType,
                IsInvalid = this.IsInvalid,
                Group = this.Group,
                NormalizedMeltingSeriesPoints = this.CopyIfNotNull(this.NormalizedMeltingSeriesPoints),
                NumberOnPlate = this.NumberOnPlate,
                Removed = this.Removed,
                ShiftedMeltingFirstDerivativePoints = this.CopyIfNotNull(this.ShiftedMeltingFirstDerivativePoints),
                ShiftedMeltingPoints = this.CopyIfNotNull(this.ShiftedMeltingPoints),
                SmoothCalibratorMeltingSeriesPoints = this.CopyIfNotNull(this.SmoothCalibratorMeltingSeriesPoints),
                SmoothMeltingSeriesPoints = this.CopyIfNotNull(this.SmoothMeltingSeriesPoints),
                GeneSettings = this.GeneSettings,
                SampleSettings = this.SampleSettings,
                AmplificationSeriesPointsData = this.CopyIfNotNull(this.AmplificationSeriesPointsData),
                ColumnIndex = this.ColumnIndex,
                DashStyle = this.DashStyle,
                DyeName = this.DyeName,
                MeltingFirstDerivativesSeriesPointsData = this.CopyIfNotNull(this.MeltingFirstDerivativesSeriesPointsData),
                MeltingSeriesPointsData = this.CopyIfNotNull(this.MeltingSeriesPointsData),
                RowIndex = this.RowIndex,
                SeriesColor = this.SeriesColor,
                Color = this.Color,
                DefaultColor = this.DefaultColor,
                Dye = this.Dye,
                Excluded = this.Excluded,
                GeneName = this.GeneName,
                GraphId = this.GraphId,
                Notes = this.Notes,
                Number = this.Number,
                Position = this.Position,
                PreparationNote = this.PreparationNote,
                SampleName = this.SampleName,
                SampleType = this.SampleType,
                SampleTypeColor = this.SampleTypeColor,
                SampleTypeKey = this.SampleTypeKey
            };
        }

        /// <summary>
        /// Keeps null as null. Otherwise it enumerates the source once and builds an array of new
        /// DoublePoint objects holding only X, Y and XTime; an empty source gives an empty array.
        /// Later changes to the original points do not reach the copy, and the copy does not re-run
        /// a lazy source query.
        /// </summary>
        private IEnumerable<DoublePoint> CopyIfNotNull(IEnumerable<DoublePoint> enumerable)
        {
            IEnumerable<DoublePoint> result = null;
            if(enumerable != null)
            {
                result = enumerable.Select(d =>
                    new DoublePoint
                    {
                        X = d.X,
                        Y = d.Y,
                        XTime = d.XTime
                    })
                    .ToArray();
            }

            return result;
        }

        #endregion

    }
}
