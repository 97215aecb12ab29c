#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using grs = Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using gec = Telvimex.LC120.Analysis.RelQuant.Properties.Settings;
#endregion

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// Statistical results for one sample/gene combination.
	/// </summary>
    public class RelQuantStatisticalRow : QuantStatisticalRow<RelQuantDataSource, RelQuantGeneSettings, RelQuantSampleSettings>
	{
		#region Fields
		private string condition;
		private IEnumerable<GeneReferenceData> geneReferenceData;
		private bool isCalibrator;
		private bool isReference;
        private bool isStudyCalibrator;
		private double? normalizedRatio;
		private double? normalizedRatioError;
        private IEnumerable<RelQuantDataSource> referenceDataSources;
		private double? relativeRatio;
		private double? relativeRatioError;
        private RelQuantStatisticalRow runCalibratorStatisticalRow;
		private double? scaledRatio;
		private double? scaledRatioError;
        private RelQuantStatisticalRow studyCalibratorStatisticalRow;
		#endregion

		#region Properties
        /// <summary>
        /// Gets or sets the condition.
        /// </summary>
        /// <value>The condition.</value>
        [XmlIgnore]
        public string Condition
        {
            get { return this.condition; }
            set
            {
                // Raises the change notice on every set, even when the value is unchanged.
                this.condition = value; this.RaisePropertyChanged("Condition");
            }
        }

        /// <summary>
        /// Gets the type of the condition.
        /// </summary>
        /// <value>The type of the condition.</value>
        [XmlIgnore]
        public string ConditionType
        {
            get
            {
                // Caption follows the flag; the IsStudyCalibrator setter raises ConditionType so
                // bound views refresh.
                if (isStudyCalibrator)
                {
                    return gec.Default.StudyCalibratorCaption;
                }
                else
                {
                    return gec.Default.NotStudyCalibratorCaption;
                }
            }
        }

		/// <summary>
		/// Gets the relative expression value which is used for display in the output grid. Use <see cref="RelativeRatio"/> to get the unmodified value.
		/// </summary>
		[XmlIgnore]
        public double? DisplayRelativeRatio
		{
			get
			{
				double? result = this.RelativeRatio;

                // Throws when the stored sample type text matches no SampleType description.
                var sampleType = this.GetSampleType();
                // Only Unknown and Standard targets are overridden; other sample types and
                // reference genes always show RelativeRatio unchanged.
                if (sampleType == Infrastructure.Interface.Constants.SampleType.Unknown ||
                    sampleType == Infrastructure.Interface.Constants.SampleType.Standard)
                {
                    if (!this.IsReference)
                    {
						// Display a target's value as 0 if all data sources were called invalid.
                        if (this.DataSources.All(d => d.Call == CallValues.Invalid))
                        {
                            result = 0d;
                        }
                    }
                }

				return result;
			}
		}

		/// <summary>
		/// Gets the gene reference data.
		/// </summary>
		/// <value>The gene reference data.</value>
        [XmlIgnore]
        public IEnumerable<GeneReferenceData> GeneReferenceData
        {
            get { return this.geneReferenceData; }
            set
            {
				this.geneReferenceData = value;
                this.RaisePropertyChanged("GeneReferenceData");
            }
        }

        /// <summary>
        /// Gets the type of the gene.
        /// </summary>
        /// <value>The type of the gene.</value>
        [XmlIgnore]
        public string GeneType
        {
            get 
			{
                // Caption follows the flag; the IsReference setter raises GeneType so bound views
                // refresh.
                if (isReference)
                {
                    return gec.Default.ReferenceGeneCaption;
                }
                else
                {
                    return gec.Default.NotReferenceGeneCaption;
                }
            }
        }
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is calibrator.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is calibrator; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		public bool IsCalibrator
		{
			get { return this.isCalibrator; }
			set
			{
				this.isCalibrator = value;
			    this.RaisePropertyChanged("IsCalibrator");
                // SampleRole is derived from this flag and has no setter, so its notice must be
                // raised here.
                this.RaisePropertyChanged("SampleRole");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is reference.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is reference; otherwise, <c>false</c>.
		/// </value>
        [XmlIgnore]
		public bool IsReference
		{
			get { return this.isReference; }
			set
			{
				this.isReference = value;
                this.RaisePropertyChanged("IsReference");
                // GeneType is derived from this flag and has no setter, so its notice must be
                // raised here.
                this.RaisePropertyChanged("GeneType");
			}
		}
		
        /// <summary>
        /// Gets or sets a value indicating whether this instance is study calibrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is study calibrator; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool IsStudyCalibrator
        {
            get { return this.isStudyCalibrator; }
            set
            {
                this.isStudyCalibrator = value;
                this.RaisePropertyChanged("IsStudyCalibrator");
                // ConditionType is derived from this flag and has no setter, so its notice must be
                // raised here.
                this.RaisePropertyChanged("ConditionType");
            }
        }

		/// <summary>
		/// Gets or sets the normalized ratio.
		/// </summary>
		/// <value>The normalized ratio.</value>
		public double? NormalizedRatio
		{
			get { return this.normalizedRatio; }
			set
			{
				this.normalizedRatio = value;
				this.RaisePropertyChanged("NormalizedRatio");
			}
		}
		/// <summary>
		/// Gets or sets the normalized ratio error.
		/// </summary>
		/// <value>The normalized ratio error.</value>
		public double? NormalizedRatioError
		{
			get { return this.normalizedRatioError; }
			set
			{
				this.normalizedRatioError = value;
				this.RaisePropertyChanged("NormalizedRatioError");
			}
		}
        
        /// <summary>
        /// Gets the reference highly reliable data sources.
        /// </summary>
        /// <value>The reference highly reliable data sources.</value>
        [XmlIgnore]
		public IEnumerable<RelQuantDataSource> ReferenceDataSources
        {
            get { return this.referenceDataSources; }
            set
            {
				this.referenceDataSources = value;
                this.RaisePropertyChanged("ReferenceDataSources");
            }
        }
        
		/// <summary>
		/// Gets or sets the relative ratio.
		/// </summary>
		/// <value>The relative ratio.</value>
		public double? RelativeRatio
		{
			get { return this.relativeRatio; }
			set
			{
				this.relativeRatio = value;
				this.RaisePropertyChanged("RelativeRatio");
			}
		}
		/// <summary>
		/// Gets or sets the relative ratio error.
		/// </summary>
		/// <value>The relative ratio error.</value>
		public double? RelativeRatioError
		{
			get { return this.relativeRatioError; }
			set
			{
				this.relativeRatioError = value;
				this.RaisePropertyChanged("RelativeRatioError");
			}
		}
        
        /// <summary>
        /// Gets or Sets the run calibrator's statistical row.
        /// </summary>
        /// <value>The run calibrator's statistical row.</value>
        [XmlIgnore]
        public RelQuantStatisticalRow RunCalibratorStatisticalRow
        {
            get { return this.runCalibratorStatisticalRow; }
            // Raises no change notice, unlike the other settable properties; bound views are not
            // told when it changes.
            set { this.runCalibratorStatisticalRow = value; }
        }
        
        /// <summary>
        /// Gets the type of the sample.
        /// </summary>
        /// <value>The type of the sample.</value>
        [XmlIgnore]
        public string SampleRole
        {
            get 
			{
                // Caption follows the flag; the IsCalibrator setter raises SampleRole so bound
                // views refresh.
                if (isCalibrator)
                {
                    return gec.Default.CalibratorSampleCaption;
                }
                else
                {
                    return gec.Default.NotCalibratorSampleCaption;
                }
            }
        }

		/// <summary>
		/// Gets or sets the scaled ratio.
		/// </summary>
		/// <value>The scaled ratio.</value>
		public double? ScaledRatio
		{
			get { return this.scaledRatio; }
			set
			{
				this.scaledRatio = value;
				this.RaisePropertyChanged("ScaledRatio");
			}
		}
		/// <summary>
		/// Gets or sets the scaled ratio error.
		/// </summary>
		/// <value>The scaled ratio error.</value>
		public double? ScaledRatioError
		{
			get { return this.scaledRatioError; }
			set
			{
				this.scaledRatioError = value;
				this.RaisePropertyChanged("ScaledRatioError");
			}
		}
        
        /// <summary>
        /// Gets or Sets the study calibrator's statistical row.
        /// </summary>
        /// <value>The study calibrator's statistical row.</value>
        [XmlIgnore]
        public RelQuantStatisticalRow StudyCalibratorStatisticalRow
        {
            get { return this.studyCalibratorStatisticalRow; }
            // Raises no change notice, so views bound to this row are not told when the study
            // calibrator row changes.
            set { this.studyCalibratorStatisticalRow = value; }
        }
		#endregion
		
		#region Methods
        /// <summary>
        /// Fills the current instance with the result replicates
        /// </summary>
        /// <param name="replicates">Result samples/Result Replicates</param>
        public override void FillByReplicates(IEnumerable<RelQuantDataSource> replicates)
        {
            if (replicates == null)
            {
                throw new ArgumentNullException("replicates");
            }

            // Count() walks a lazy sequence once here, and First() below enumerates it again.
            if (replicates.Count() == 0)
            {
                throw new ArgumentException("At least one replicate has to be provided.", "replicates");
            }

            base.FillByReplicates(replicates);

            // The condition is taken from the first replicate only; replicates of one row are
            // assumed to share a condition.
            RelQuantDataSource firstReplicate = replicates.First();
			this.Condition = firstReplicate.ConditionName;
        }

		/// <summary>
		/// Updates the setting dependent properties.
		/// </summary>
		/// <param name="dataSources">The data sources the settings should be derived from.</param>
        protected override void UpdateSettingDependentProperties(IEnumerable<RelQuantDataSource> dataSources)
        {
            if (dataSources == null)
            {
                throw new ArgumentNullException("dataSources");
            }

            // Checked before calling base, so the base class is never handed an empty sequence.
            if (dataSources.Count() == 0)
            {
                throw new ArgumentException("At least one replicate has to be provided.", "dataSources");
            }

            base.UpdateSettingDependentProperties(dataSources);

            // All three flags come from the first data source only; sources are assumed to agree
            // on them.
            RelQuantDataSource item0 = dataSources.First();
            this.IsCalibrator = item0.IsCalibrator;
            this.IsReference = item0.IsReference;
            this.IsStudyCalibrator = item0.IsStudyCalibrator;
        }
		#endregion
	}
}
