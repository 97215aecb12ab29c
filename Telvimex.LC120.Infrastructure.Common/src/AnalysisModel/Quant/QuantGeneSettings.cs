using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant
{
    /// <summary>
    /// Represents the settings of a quant gene
    /// </summary>
    public class QuantGeneSettings : ThresholdGeneSettings, IGeneStatisticalData, IGeneInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Stores the correlation coefficent of the gene settings
        /// </summary>
        private double correlationCoefficent;
        /// <summary>
        /// Stores if the EffFrozen Flag is set
        /// </summary>
        private bool isEfficiencyFrozen;
        /// <summary>
        /// Stores if the eff is user defined
        /// </summary>
        private bool isEfficiencyUserDefined;
        /// <summary>
        /// Stores the point
        /// </summary>
        private StandardPointData[] pointsData;
        /// <summary>
        /// Stores the slope of the gene settings
        /// </summary>
        private double slope;
        /// <summary>
        /// Stores the Standard Error of Estimate of the settings
        /// </summary>
        private double standardErrorOfEstimate;
        /// <summary>
        /// Stores points of the gene settings
        /// </summary>
        private StandardPoint[] standardPoints;
        /// <summary>
        /// Stores the trend line of the gene settings
        /// </summary>
        private StandardCurveSerieData trendLine;
        /// <summary>
        /// Stores trend line points of the gene settings
        /// </summary>
        private DoublePoint[] trendLinePoints;
        /// <summary>
        /// Stores the Y-Intercept of the gene settings
        /// </summary>
        private double yIntercept;

        #region IQuantGeneSettings Members

        /// <summary>
        /// Get or sets a value indicating whether the efficiency is frozen or not
        /// </summary>
        [XmlIgnore]
        public bool IsEfficiencyFrozen
        {
            // The property is marked XmlIgnore, so it is not serialized, unlike
            // IsEfficiencyUserDefined. After deserialization it is false.
            get { return isEfficiencyFrozen; }
            set
            {
                // Notification is raised only when the value changes, so assigning the current
                // value again is silent. The other scalar setters follow the same rule.
                if (isEfficiencyFrozen != value)
                {
                    isEfficiencyFrozen = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsEfficiencyFrozen"));
                }
            }
        }

        /// <summary>
        /// Get or sets the CorrelationCoefficent of this gene setting
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Coefficent",
            Justification = "Coefficent does not mean a hungarian notation but a part of Correlation Coefficent")]
        public double CorrelationCoefficent
        {
            get { return correlationCoefficent; }
            set
            {
                // The doubles are compared exactly, so even a tiny difference from rounding raises
                // the event.
                if (correlationCoefficent != value)
                {
                    correlationCoefficent = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CorrelationCoefficent"));
                }
            }
        }

        /// <summary>
        /// Starts at NaN rather than 0, so an efficiency that was never set can be told apart from
        /// a computed zero.
        /// </summary>
        private double efficiency = Double.NaN;

        /// <summary>
        /// Get or sets the Efficiency of this gene setting
        /// </summary>
        public double Efficiency
        {
            get
            {
                return efficiency;
            }
            set
            {
                // NaN is never equal to itself. Assigning NaN while the value is already NaN
                // therefore passes this check and raises Efficiency again each time.
                if (efficiency != value)
                {
                    efficiency = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Efficiency"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is efficiency user defined
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is efficiency user defined; otherwise, <c>false</c>.
        /// </value>
        public bool IsEfficiencyUserDefined
        {
            get
            {
                return isEfficiencyUserDefined;
            }

            set
            {
                if (isEfficiencyUserDefined != value)
                {
                    isEfficiencyUserDefined = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsEfficiencyUserDefined"));
                }
            }
        }

        /// <summary>
        /// Get or sets the Slope of this gene setting
        /// </summary>
        public double Slope
        {
            get { return slope; }
            set
            {
                if (slope != value)
                {
                    slope = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Slope"));
                }
            }
        }

        /// <summary>
        /// Get or sets the Standard Error of Estimate of this gene setting
        /// </summary>
        public double StandardErrorOfEstimate
        {
            get { return standardErrorOfEstimate; }
            set
            {
                if (standardErrorOfEstimate != value)
                {
                    standardErrorOfEstimate = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("StandardErrorOfEstimate"));
                }
            }
        }

        /// <summary>
        /// Get or sets the Y-Intercept of this gene setting
        /// </summary>
        public double YIntercept
        {
            get { return yIntercept; }
            set
            {
                if (yIntercept != value)
                {
                    yIntercept = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("YIntercept"));
                }
            }
        }

        /// <summary>
        /// Get or sets the StandardPoints of this gene setting
        /// </summary>
        public StandardPoint[] StandardPoints
        {
            get { return standardPoints; }
            set
            {
                // Arrays are compared by reference. A new array with identical contents still
                // raises the event, while changing elements of the current array raises nothing.
                if (standardPoints != value)
                {
                    standardPoints = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("StandardPoints"));
                }
            }
        }

        /// <summary>
        /// Get or sets the trend line points of this gene setting
        /// </summary>
        public DoublePoint[] TrendLinePoints
        {
            get { return trendLinePoints; }
            set
            {
                if (trendLinePoints != value)
                {
                    trendLinePoints = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("TrendLinePoints"));
                }
            }
        }

        #endregion IQuantGeneSettings Members

        /// <summary>
        /// Clones the instance of QuantGeneSettings
        /// </summary>
        /// <returns>a dereived clone of the actual instance type</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Clone")]
        public override object Clone()
        {
            // The cast throws InvalidCastException if base.Clone returns anything other than a
            // QuantGeneSettings. CreateNewInstance is overridden below to return this type.
            QuantGeneSettings clone = (QuantGeneSettings)base.Clone();
            // Values are copied through the public setters, so each value that differs from the
            // new instance's default raises PropertyChanged on the clone while it is being filled.
            clone.CorrelationCoefficent = CorrelationCoefficent;
            clone.Efficiency = Efficiency;
            clone.Removed = Removed;
            clone.GeneName = GeneName;
            clone.IsEfficiencyFrozen = IsEfficiencyFrozen;
            clone.IsEfficiencyUserDefined = IsEfficiencyUserDefined;
            
            // Array.Clone gives the clone its own array but copies only the elements themselves,
            // so any reference-type elements are shared with the original. When the source array
            // is null, the clone's array is left as the new instance had it.
            if (StandardPoints!= null)
            {
                clone.StandardPoints = (StandardPoint[]) StandardPoints.Clone();
            }
            clone.Slope = Slope;
            clone.StandardErrorOfEstimate = StandardErrorOfEstimate;
            if (TrendLinePoints != null)
            {
                clone.TrendLinePoints = (DoublePoint[])TrendLinePoints.Clone();
            }
            clone.YIntercept = YIntercept;

            // The inherited threshold values are also copied here, after the statistics.
            clone.CqMax = CqMax;
            clone.EPFMin = EPFMin;
            clone.SlopeMin = SlopeMin;
            return clone;
        }

        /// <summary>
        /// Creates a new instance of the QuantGeneSettings 
        /// </summary>
        /// <returns>a new instance of QuantGeneSettings</returns>
        protected override object CreateNewInstance()
        {
            // Returns this concrete type so that the instance being cloned keeps its class. A
            // further derived class needs its own override to keep its type.
            return new QuantGeneSettings();
        }
    }
}
