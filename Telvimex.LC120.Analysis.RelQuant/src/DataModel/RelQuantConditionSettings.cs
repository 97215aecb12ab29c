using System;
using System.ComponentModel;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// Contains data of one condition.
	/// </summary>
    public class RelQuantConditionSettings : NotificationObject, ICloneable
    {
        #region Fields
		private string conditionName;
        private bool isStudyCalibrator;
		private bool removed;
		private SampleType[] sampleTypes;
        #endregion

        #region Properties
		/// <summary>
		/// Gets or sets the name of the condition.
		/// </summary>
		/// <value>The name of the condition.</value>
		public string ConditionName
		{
			get { return this.conditionName; }
			set
			{
				// Notifies only on real change; this uses string value equality.
				if (value != this.conditionName)
				{
					this.conditionName = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ConditionName"));
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is study calibrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is study calibrator; otherwise, <c>false</c>.
        /// </value>
        public bool IsStudyCalibrator
        {
            get { return this.isStudyCalibrator; }
            set
            {
                if (this.isStudyCalibrator != value)
                {
                    this.isStudyCalibrator = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsStudyCalibrator"));
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="RelQuantConditionSettings"/> is removed.
		/// </summary>
		/// <value><c>true</c> if removed; otherwise, <c>false</c>.</value>
        public bool Removed
        {
            get { return this.removed; }
            set
            {
                this.removed = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Removed"));
            }
        }
		
        /// <summary>
        /// Gets a value indicating whether the current sample types are able to be used in a calibrator condition.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has valid calibrator sample types; otherwise, <c>false</c>.
        /// </value>
		public bool HasValidCalibratorSampleTypes
		{
			get
			{
				// Null or no sample types count as valid, so an empty condition may still be a
				// study calibrator.
				if (this.sampleTypes == null || this.sampleTypes.Length == 0)
				{
					return true;
				}
				// A calibrator condition/calibrator/study calibrator may only have sample types Standard resp. Unkown.
				if (this.sampleTypes.Length == 1)
				{
					SampleType type = this.sampleTypes.Single();
					if (type == SampleType.Standard || type == SampleType.Unknown)
					{
						return true;
					}
				}

				return false;
			}
		}
        
		/// <summary>
		/// Gets or sets the sample types.
		/// </summary>
		/// <value>The sample types.</value>
		public SampleType[] SampleTypes
		{
			get { return this.sampleTypes; }
			set
			{
				// Reference comparison: changing elements inside the same array raises no notice
				// and is not detected.
				if (this.sampleTypes != value)
				{
					this.sampleTypes = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("SampleTypes"));
				}
			}
		}
        
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            RelQuantConditionSettings clone = new RelQuantConditionSettings();

            // Fields are set directly so the clone raises no change notices while it is built.
            clone.conditionName = this.conditionName;
            clone.isStudyCalibrator = this.isStudyCalibrator;
            clone.removed = this.removed;

            if (this.sampleTypes != null)
            {
                // The array is copied so editing the clone's types cannot alter this instance.
                clone.SampleTypes = (SampleType[])this.sampleTypes.Clone();
            }

            return clone;
        }

        /// <summary>
        /// Validates the instance.
        /// </summary>
        public void Validate()
        {
            // Only clears the flag and never sets it; repeat calls are harmless.
            if (this.IsStudyCalibrator == true && !this.HasValidCalibratorSampleTypes)
            {
                this.IsStudyCalibrator = false;
            }
        }
        #endregion
    }   
}
