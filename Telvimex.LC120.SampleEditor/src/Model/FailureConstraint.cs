/*
 * Holds an editable copy of seven optional numeric thresholds read from a DimExperiment, and
 * writes them back on request. Initialize copies the experiment's values straight into the backing
 * fields, so loading raises no PropertyChanged. The public setters and SetDefaultValues go through
 * the properties and notify bound listeners. Edits stay local until SaveToDomainModel copies every
 * field back to the experiment. Clone yields a separate holder bound to the same experiment that
 * carries the current, possibly unsaved, values.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// Each threshold is a nullable double where null means no value is set; the setters accept any
    /// value, including null, without range checks.
    /// </summary>
    public class FailureConstraint : IFailureConstraint, ICloneable, INotifyPropertyChanged
    {
        public FailureConstraint(DimExperiment experiment)
        {
            // The null check keeps the experiment field non-null from the start, and Initialize
            // also skips null, so the parameterless Initialize, SaveToDomainModel and Clone always
            // have an experiment to use.
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment", "Argumnet can not be null.");
            } 
            Initialize(experiment);
        }
        #region Private members   
        /// <summary>
        /// Initialize and Clone assign these backing fields directly, which bypasses change
        /// notification.
        /// </summary>
        private double? minCqForNRC;
        private double? maxCqForPositive;
        private double? minCqForNegative;
        private double? minEfficiencyForStdCurve;
        private double? maxEfficiencyForStdCurve;
        private double? maxErrorForStdCurve;
        private double? maxCqErrorForReplicateGroup;

        /// <summary>
        /// The default load and save target; only Initialize with a non-null argument replaces it.
        /// </summary>
        private DimExperiment experiment;
        #endregion

        #region Public properties
        public double? MaxCqErrorForReplicateGroup
        {
            get
            {
                return maxCqErrorForReplicateGroup;
            }
            set
            {
                // The field is written before the event fires, so a handler that reads the
                // property sees the new value.
                maxCqErrorForReplicateGroup = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MaxCqErrorForReplicateGroup"));
                }
            }
        }
        public double? MaxCqForPositive
        {
            get
            {
                return maxCqForPositive;
            }
            set
            {
                maxCqForPositive = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MaxCqForPositive"));
                }
            }
        }
        public double? MaxEfficiencyForStdCurve
        {
            get
            {
                return maxEfficiencyForStdCurve;
            }
            set
            {
                maxEfficiencyForStdCurve = value;
                 if (PropertyChanged != null)
                 {
                     this.PropertyChanged(this, new PropertyChangedEventArgs("MaxEfficiencyForStdCurve"));
                 }
            }
        }
        public double? MaxErrorForStdCurve
        {
            get
            {
                return maxErrorForStdCurve;
            }
            set
            {
                maxErrorForStdCurve = value;
                 if (PropertyChanged != null)
                 {
                     this.PropertyChanged(this, new PropertyChangedEventArgs("MaxErrorForStdCurve"));
                 }
            }
        }
        public double? MinCqForNRC
        {
            get
            {
                return minCqForNRC;
            }
            set
            {
                minCqForNRC = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MinCqForNRC"));
                }
            }
        }
        public double? MinCqForNegative
        {
            get
            {
                return minCqForNegative;
            }
            set
            {
                minCqForNegative = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MinCqForNegative"));
                }
            }
        }
        public double? MinEfficiencyForStdCurve
        {
            get
            {
                return minEfficiencyForStdCurve;
            }
            set
            {
                minEfficiencyForStdCurve = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MinEfficiencyForStdCurve"));
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Clears all seven thresholds through their setters, so seven PropertyChanged events fire;
        /// the experiment is unchanged until SaveToDomainModel runs.
        /// </summary>
        public void SetDefaultValues()
        {
            MaxCqForPositive = null;
            MinCqForNegative = null;
            MinCqForNRC = null;
            MinEfficiencyForStdCurve = null;
            MaxEfficiencyForStdCurve = null;
            MaxErrorForStdCurve = null;
            MaxCqErrorForReplicateGroup = null;
        }
        /// <summary>
        /// Reloads from the bound experiment, discarding unsaved edits without raising
        /// PropertyChanged.
        /// </summary>
        public void Initialize()
        {
            this.Initialize(this.experiment);
        }
        /// <summary>
        /// A null argument is ignored and leaves the values and binding as they were. Otherwise all
        /// seven values are copied and this instance is rebound to exp, so the parameterless
        /// SaveToDomainModel writes to exp afterwards.
        /// </summary>
        public void Initialize(DimExperiment exp)
        {
            if (exp != null)
            {
                this.maxCqErrorForReplicateGroup = exp.MaxCqErrorForReplicateGroup;
                this.maxCqForPositive = exp.MaxCqForPositive;
                this.maxEfficiencyForStdCurve = exp.MaxEfficiencyForStdCurve;
                this.maxErrorForStdCurve = exp.MaxErrorForStdCurve;
                this.minCqForNegative = exp.MinCqForNegative;
                this.minCqForNRC = exp.MinCqForNRC;
                this.minEfficiencyForStdCurve = exp.MinEfficiencyForStdCurve;
                this.experiment = exp;
            }
        }
        public void SaveToDomainModel()
        {
            this.SaveToDomainModel(this.experiment);
        }
        /// <summary>
        /// Unlike Initialize, this does not rebind, so saving to another experiment leaves the
        /// default target unchanged; a null argument does nothing.
        /// </summary>
        public void SaveToDomainModel(DimExperiment exp)
        {
            if (exp != null)
            {
                exp.MaxCqErrorForReplicateGroup = this.maxCqErrorForReplicateGroup;
                exp.MaxCqForPositive = this.maxCqForPositive;
                exp.MaxEfficiencyForStdCurve = this.maxEfficiencyForStdCurve;
                exp.MaxErrorForStdCurve = this.maxErrorForStdCurve;
                exp.MinCqForNegative = this.minCqForNegative;
                exp.MinCqForNRC = this.minCqForNRC;
                exp.MinEfficiencyForStdCurve = this.minEfficiencyForStdCurve;
            }
        }
        public object Clone()
        {
            // The constructor first loads the experiment's stored values, then the initializer
            // overwrites them with this instance's fields. If MaxCqForPositive was set to 35 but
            // not saved, the clone has 35, not the experiment's value. Subscribers to
            // PropertyChanged are not carried over.
            FailureConstraint c = new FailureConstraint(this.experiment)
            {
                maxCqForPositive = this.maxCqForPositive,
                minCqForNegative = this.minCqForNegative,
                minCqForNRC = this.minCqForNRC,
                minEfficiencyForStdCurve = this.minEfficiencyForStdCurve,
                maxEfficiencyForStdCurve = this.maxEfficiencyForStdCurve,
                maxErrorForStdCurve = this.maxErrorForStdCurve,
                maxCqErrorForReplicateGroup = this.maxCqErrorForReplicateGroup,
            };
            return c;
        }
        #endregion

        #region Public event
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
