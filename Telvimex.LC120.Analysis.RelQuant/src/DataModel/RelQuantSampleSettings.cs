using System;
using System.ComponentModel;
using System.Linq;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// Container for sample results weighting settings.
	/// </summary>
	public class RelQuantSampleSettings : SampleSettings
	{
		#region Fields
        private string[] conditions;
		private bool isRunCalibrator;
		private SampleType[] sampleTypes;
		#endregion

		#region Properties
        /// <summary>
        /// Gets or sets the conditions.
        /// </summary>
        /// <value>The conditions.</value>
        public string[] Conditions
        {
            get { return this.conditions; }
            set
            {
                // Reference comparison only; changing elements inside the same array is not
                // detected.
                if (this.conditions != value)
                {
                    this.conditions = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Conditions"));
                }
            }
        }
        
		/// <summary>
		/// Gets a value indicating whether the current conditions are able to be used in a calibrator sample.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has valid calibrator conditions; otherwise, <c>false</c>.
		/// </value>
		public bool HasValidCalibratorConditions
		{
			get
			{
				// Null or no conditions count as valid, so a sample without conditions may still
				// be a run calibrator.
				if (this.conditions == null || this.conditions.Length == 0)
				{
					return true;
				}

				// A run-calibrator may only have 1 condition.
				if (this.conditions.Length == 1)
				{
					return true;
				}

				return false;
			}
		}
		
        /// <summary>
        /// Gets a value indicating whether the current sample types are able to be used in a calibrator sample.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has valid calibrator sample types; otherwise, <c>false</c>.
        /// </value>
		public bool HasValidCalibratorSampleTypes
        {
        	get
        	{
        		// Null or no sample types count as valid calibrator input.
        		if (this.sampleTypes == null || this.sampleTypes.Length == 0)
        		{
        			return true;
        		}
				// A run-calibrator/calibrator/study calibrator may only have sample types Standard resp. Unkown.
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
		/// Gets or sets a value indicating whether this instance is the calibrator used for concentration raw quant analysis.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is calibrator; otherwise, <c>false</c>.
		/// </value>
		public bool IsRunCalibrator
		{
			get { return this.isRunCalibrator; }
			set 
			{
				if (this.isRunCalibrator != value)
				{
					this.isRunCalibrator = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IsRunCalibrator"));
				}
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
				if (this.sampleTypes != value)
				{
					this.sampleTypes = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("SampleTypes"));
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			RelQuantSampleSettings clone = (RelQuantSampleSettings)base.Clone();

			clone.IsRunCalibrator = this.IsRunCalibrator;
			// Null arrays are left null on the clone; non-null arrays are copied so the two
			// instances never share them.
			if (this.sampleTypes != null)
			{
				clone.SampleTypes = (SampleType[])this.sampleTypes.Clone();
			}
			if (this.conditions != null)
			{
				clone.Conditions = (string[])this.conditions.Clone();
			}

			return clone;
		}
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <returns>A new instance.</returns>
		protected override object CreateNewInstance()
		{
			// Must return this exact type or the cast in Clone fails.
			return new RelQuantSampleSettings();
		}
        
        /// <summary>
        /// Validates the instance.
        /// </summary>
        public void Validate()
        {
            // If it is set to be a calibrator and that is not valid, update options
            if (this.isRunCalibrator)
            {
                // Either invalid types or several conditions clear the flag; Validate never sets
                // it back on.
                if (!this.HasValidCalibratorSampleTypes || !this.HasValidCalibratorConditions)
                {
                    this.IsRunCalibrator = false;
                }
            }
        }
        #endregion
	}
}
