/*
 * Stores the settings for one HRM analysis: melting region bounds, temperature shift mode and
 * manual shift, Tm and morphology sensitivities, a positive threshold, gliding-average width,
 * normalization mode and reference sample positions. Percent-style values are stored in one scale
 * and exposed in two: the manual shift is stored as a percentage and read as a fraction, while the
 * sensitivities are stored as fractions and read as percentages. Each setter notifies for the
 * views derived from it. Clone and Fill write fields directly and raise no property notifications.
 * GetValidReferenceDataSources links these settings to HrmDataSource objects by picking the usable
 * sources at the reference positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Common.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmSettings : AnalysisSettings<GeneSettings, SampleSettings>
    {
        #region Read-only Fields

        /// <summary>
        /// Used only to sort positions for ReferenceSamplePositionText.
        /// </summary>
        private readonly PositionComparer positionComparer = new PositionComparer(ComparingUtils.PositionCompareType.ByRow);
        /// <summary>
        /// Exposed without a setter, so callers edit this list in place; Clone and Fill copy its
        /// items one by one.
        /// </summary>
        private BindingList<string> referenceSamplePositions = new BindingList<string>();
        private BindingList<TemperatureShiftType> temperatureShiftTypes = new BindingList<TemperatureShiftType>();

        #endregion

        #region Fields

        /// <summary>
        /// "n0" rounds to a whole number with culture group separators; a fraction of 0.127 becomes
        /// 12.7 and shows as "13 %".
        /// </summary>
        private const string SensitivityFormat = "{0:n0} %";
        private const string ReferenceSamplesDelimiter = ", ";
        
        private bool isEmpty;
        private double preMeltingRegionStart;
        private double activeMeltingRegionStart;
        private double activeMeltingRegionEnd;
        private double postMeltingRegionEnd;
        private TemperatureShiftType temperatureShiftType;
        private double manualShiftPercentage;
        private double? positiveThreshold;
        private double sensitivityTm;
        private double sensitivityMorph;
        /// <summary>
        /// Copied as an array snapshot by Clone and Fill, so later changes to the source sequence
        /// do not reach the copy.
        /// </summary>
        private IEnumerable<string> removedPositions;
        private double glidingAverageWidth;
        /// <summary>
        /// Starts at NormalizingBetweenUserDefinedPoints instead of the enum's zero value.
        /// </summary>
        private NormalizationMode normalizationMode = NormalizationMode.NormalizingBetweenUserDefinedPoints;

        #endregion

        #region Properties

        public double PreMeltingRegionStart
        {
            get
            {
                return this.preMeltingRegionStart;
            }
            set
            {
                if (this.preMeltingRegionStart != value)
                {
                    this.preMeltingRegionStart = value;
                    this.RaisePropertyChanged("PreMeltingRegionStart");
                }
            }
        }

        public double ActiveMeltingRegionStart
        {
            get
            {
                return this.activeMeltingRegionStart;
            }
            set
            {
                if (this.activeMeltingRegionStart != value)
                {
                    this.activeMeltingRegionStart = value;
                    this.RaisePropertyChanged("ActiveMeltingRegionStart");
                }
            }
        }

        public double ActiveMeltingRegionEnd
        {
            get
            {
                return this.activeMeltingRegionEnd;
            }
            set
            {
                if (this.activeMeltingRegionEnd != value)
                {
                    this.activeMeltingRegionEnd = value;
                    this.RaisePropertyChanged("ActiveMeltingRegionEnd");
                }
            }
        }

        public double PostMeltingRegionEnd
        {
            get
            {
                return this.postMeltingRegionEnd;
            }
            set
            {
                if (this.postMeltingRegionEnd != value)
                {
                    this.postMeltingRegionEnd = value;                    
                    this.RaisePropertyChanged("PostMeltingRegionEnd");
                }
            }
        }

        public TemperatureShiftType TemperatureShiftType
        {
            get
            {
                return this.temperatureShiftType;
            }
            set
            {
                if (this.temperatureShiftType != value)
                {
                    this.temperatureShiftType = value;
                    // The type name and the conditional manual shift both depend on the shift
                    // type, so their notifications are raised here.
                    this.RaisePropertyChanged("TemperatureShiftType");
                    this.RaisePropertyChanged("TemperatureShiftTypeName");
                    this.RaisePropertyChanged("ManualShiftConditional");
                }
            }
        }

        public string TemperatureShiftTypeName
        {
            get
            {
                return this.temperatureShiftType.GetDescription();
            }
        }

        /// <summary>
        /// Fraction view of the stored percentage: 2.5 percent reads as 0.025. The setter goes
        /// through ManualShiftPercentage, so that setter's notifications fire; XmlIgnore keeps only
        /// the percentage in XML.
        /// </summary>
        [XmlIgnore]
        public double ManualShift
        {
            get
            {
                return this.manualShiftPercentage / 100d;
            }
            set
            {
                this.ManualShiftPercentage = value * 100d;
            }
        }   

        /// <summary>
        /// Null unless the shift type is ManualShift; in that mode a stored 50 percent gives 0.5.
        /// </summary>
        public double? ManualShiftConditional
        {
            get
            {
                var shift = (double?)null;
                if(this.temperatureShiftType == TemperatureShiftType.ManualShift)
                {
                    shift = this.ManualShift;
                }
                return shift;
            }
        }

        public double ManualShiftPercentage
        {
            get
            {
                return this.manualShiftPercentage;
            }
            set
            {
                // This is the only stored form of the manual shift, so it also notifies both
                // derived views.
                if (this.manualShiftPercentage != value)
                {
                    this.manualShiftPercentage = value;
                    this.RaisePropertyChanged("ManualShiftPercentage");
                    this.RaisePropertyChanged("ManualShift");
                    this.RaisePropertyChanged("ManualShiftConditional");
                }
            }
        }

        public double? PositiveThreshold
        {
            get
            {
                return this.positiveThreshold;
            }
            set
            {
                if (this.positiveThreshold != value)
                {
                    this.positiveThreshold = value;                    
                    this.RaisePropertyChanged("PositiveThreshold");
                }
            }
        }

        public double SensitivityTm
        {
            get
            {
                return this.sensitivityTm;
            }
            set
            {
                if (this.sensitivityTm != value)
                {
                    this.sensitivityTm = value;
                    this.RaisePropertyChanged("SensitivityTm");
                    this.RaisePropertyChanged("SensitivityTmPercentage");
                    this.RaisePropertyChanged("SensitivityTmPercentageString");
                }
            }
        }

        /// <summary>
        /// Percentage view of the stored fraction: 0.05 reads as 5, and setting 5 stores 0.05
        /// through SensitivityTm, which raises the notifications.
        /// </summary>
        [XmlIgnore]
        public double SensitivityTmPercentage
        {
            get
            {
                return this.SensitivityTm * 100d;
            }
            set
            {
                this.SensitivityTm = value / 100d;
            }
        }

        public string SensitivityTmPercentageString
        {
            get
            {
                // Reads the field directly and formats it with SensitivityFormat, so 0.05 shows as
                // "5 %".
                return string.Format(CultureInfo.CurrentCulture,
                                     SensitivityFormat,
                                     this.sensitivityTm * 100d);
            }
        }

        public double SensitivityMorph
        {
            get
            {
                return this.sensitivityMorph;
            }
            set
            {
                if (this.sensitivityMorph != value)
                {
                    this.sensitivityMorph = value;
                    this.RaisePropertyChanged("SensitivityMorph");
                    this.RaisePropertyChanged("SensitivityMorphPercentage");
                    this.RaisePropertyChanged("SensitivityMorphPercentageString");
                }
            }
        }

        /// <summary>
        /// Same conversion as SensitivityTmPercentage, applied to the morphology sensitivity.
        /// </summary>
        [XmlIgnore]
        public double SensitivityMorphPercentage
        {
            get
            {
                return this.SensitivityMorph * 100d;
            }
            set
            {
                this.SensitivityMorph = value / 100d;
            }
        }

        public string SensitivityMorphPercentageString
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture,
                                     SensitivityFormat,
                                     this.sensitivityMorph * 100d);
            }
        }

        /// <summary>
        /// Holds position strings that GetValidReferenceDataSources compares with
        /// HrmDataSource.Position by exact, case-sensitive string equality.
        /// </summary>
        public BindingList<string> ReferenceSamplePositions
        {
            get
            {
                return this.referenceSamplePositions;
            }
        }

        public string ReferenceSamplePositionText
        {
            get
            {
                // Sorts with the row-wise comparer and joins with ", "; an empty list gives an
                // empty string. No notification is raised for this property when the list changes.
                return String.Join(ReferenceSamplesDelimiter,
                                   this.referenceSamplePositions.OrderBy(s => s, this.positionComparer));
            }
        }

        /// <summary>
        /// XmlIgnore leaves this flag out of XML, but Clone and Fill still copy it.
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
            set
            {
                if (this.isEmpty != value)
                {
                    this.isEmpty = value;
                    this.RaisePropertyChanged("IsEmpty");
                }
            }
        }

        public BindingList<TemperatureShiftType> TemperatureShiftTypes
        {
            get
            {
                return this.temperatureShiftTypes;
            }
        }

        public double GlidingAverageWidth
        {
            get
            {
                return this.glidingAverageWidth;
            }
            set
            {
                if (this.glidingAverageWidth != value)
                {
                    this.glidingAverageWidth = value;
                    this.RaisePropertyChanged("GlidingAverageWidth");
                }
            }
        }

        public NormalizationMode NormalizationMode
        {
            get
            {
                return this.normalizationMode;
            }
            set
            {
                if (this.normalizationMode != value)
                {
                    this.normalizationMode = value;
                    this.RaisePropertyChanged("NormalizationMode");
                }
            }
        }
        #endregion

        #region Methods
        public override object Clone()
        {
            // Fields are assigned directly, so no PropertyChanged is raised on the new object.
            var settings = new HrmSettings();
            settings.isEmpty = this.isEmpty;
            settings.preMeltingRegionStart = this.preMeltingRegionStart;
            settings.activeMeltingRegionStart = this.activeMeltingRegionStart;
            settings.activeMeltingRegionEnd = this.activeMeltingRegionEnd;
            settings.postMeltingRegionEnd = this.postMeltingRegionEnd;
            settings.temperatureShiftType = this.temperatureShiftType;
            settings.manualShiftPercentage = this.manualShiftPercentage;
            settings.positiveThreshold = this.positiveThreshold;
            settings.sensitivityTm = this.sensitivityTm;
            settings.sensitivityMorph = this.sensitivityMorph;
            settings.glidingAverageWidth = this.glidingAverageWidth;
            settings.normalizationMode = this.normalizationMode;
            foreach (string value in this.referenceSamplePositions)
            {
                settings.ReferenceSamplePositions.Add(value);
            }

            foreach (var gs in this.GeneSettings)
            {
                // Each gene and sample setting is cloned here, whereas Fill adds the source's
                // items by reference.
                settings.GeneSettings.Add((GeneSettings)gs.Clone());
            }

            foreach (var ss in this.SampleSettings)
            {
                settings.SampleSettings.Add((SampleSettings)ss.Clone());
            }
            foreach (TemperatureShiftType shiftType in this.TemperatureShiftTypes)
            {
                settings.TemperatureShiftTypes.Add(shiftType);
            }
            // A null removedPositions stays null in the clone.
            if (this.removedPositions != null)
            {
                settings.removedPositions = this.removedPositions.ToArray();
            }
            return settings;
        }

        /// <summary>
        /// Copies the given settings into this instance. The HRM-specific fields are copied only
        /// when the argument is an HrmSettings; any other AnalysisSettings replaces only the gene
        /// and sample settings. Fields are written directly, so no PropertyChanged is raised,
        /// though the BindingList Clear and Add calls raise ListChanged. Passing this instance
        /// empties its lists, because each list is cleared before it is read.
        /// </summary>
        public override void Fill(AnalysisSettings<GeneSettings, SampleSettings> settings)
        {
            if (settings == null)
            {
                throw new System.ArgumentNullException("settings");
            }

            var hrmSettings = settings as HrmSettings;
            if(hrmSettings != null)
            {
                this.isEmpty = hrmSettings.isEmpty;
                this.preMeltingRegionStart = hrmSettings.preMeltingRegionStart;
                this.activeMeltingRegionStart = hrmSettings.activeMeltingRegionStart;
                this.activeMeltingRegionEnd = hrmSettings.activeMeltingRegionEnd;
                this.postMeltingRegionEnd = hrmSettings.postMeltingRegionEnd;
                this.temperatureShiftType = hrmSettings.temperatureShiftType;
                this.manualShiftPercentage = hrmSettings.manualShiftPercentage;
                this.positiveThreshold = hrmSettings.positiveThreshold;
                this.sensitivityTm = hrmSettings.sensitivityTm;
                this.sensitivityMorph = hrmSettings.sensitivityMorph;
                this.glidingAverageWidth = hrmSettings.glidingAverageWidth;
                this.normalizationMode = hrmSettings.normalizationMode;
                this.referenceSamplePositions.Clear();
                foreach (string value in hrmSettings.referenceSamplePositions)
                {
                    this.referenceSamplePositions.Add(value);
                }

                this.temperatureShiftTypes.Clear();
                foreach(TemperatureShiftType shiftType in hrmSettings.TemperatureShiftTypes)
                {
                    this.temperatureShiftTypes.Add(shiftType);
                }
                // Reset first, so a source without removed positions clears any that this instance
                // held.
                this.removedPositions = null;
                if(hrmSettings.removedPositions != null)
                {
                    this.removedPositions = hrmSettings.removedPositions.ToArray();
                }
            }
            

            // Items are added by reference, so after Fill both settings objects share the same
            // GeneSettings and SampleSettings instances.
            this.GeneSettings.Clear();
            foreach (var gs in settings.GeneSettings)
            {
                this.GeneSettings.Add(gs);
            }

            this.SampleSettings.Clear();
            foreach (var ss in settings.SampleSettings)
            {
                this.SampleSettings.Add(ss);
            }
        }
      
        /// <summary>
        /// Returns, in input order, the sources that are not removed, have the calibrator in range,
        /// belong to a group whose type is not Excluded, have at least one shifted melting point,
        /// and sit at a reference position. With reference positions "A1" and "B1", where A1 is
        /// removed, only B1 can be returned. An empty reference list gives an empty array. Because
        /// &amp;&amp; stops at the first false test, the Group check runs only for sources that are
        /// neither removed nor out of range, and each of those must have a non-null Group.
        /// </summary>
        public HrmDataSource[] GetValidReferenceDataSources(IEnumerable<HrmDataSource> dataSources)
        {
            if (dataSources == null)
            {
                throw new System.ArgumentNullException("dataSources");
            }

            var pmds = dataSources.Where(d =>
                                        d.Removed == false && d.CalibratorOutOfRange == false &&
                                        d.Group.GroupType != GroupingEnum.Excluded &&
                                        d.ShiftedMeltingPoints != null && d.ShiftedMeltingPoints.Any())
                                 .Where(d => this.referenceSamplePositions.Contains(d.Position))
                                 .ToArray();
            return pmds;
        }
        #endregion
    }
}
