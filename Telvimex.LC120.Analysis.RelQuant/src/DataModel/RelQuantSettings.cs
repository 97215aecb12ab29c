#region Using Directives
using System;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
#endregion

namespace Telvimex.LC120.Analysis.RelQuant.DataModel
{
	/// <summary>
	/// Container for the RelQuant settings.
	/// </summary>
	public class RelQuantSettings : AnalysisSettings<RelQuantGeneSettings, RelQuantSampleSettings>
	{
        #region Fields
        private BindingList<RelQuantConditionSettings> conditionSettings = new BindingList<RelQuantConditionSettings>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the condition settings.
        /// </summary>
        /// <value>The condition settings.</value>
        public BindingList<RelQuantConditionSettings> ConditionSettings
        {
            get { return this.conditionSettings; }
        }
        #endregion

        #region Methods
        /// <summary>
		/// Creates a copy of the settings container.
		/// </summary>
		/// <returns>A copy of the settings container.</returns>
		public override object Clone()
		{
			RelQuantSettings clone = new RelQuantSettings();

			foreach (RelQuantGeneSettings settings in this.GeneSettings)
			{
                // Each gene, sample and condition entry is cloned, so edits on the copy never
                // reach the original entries.
                clone.GeneSettings.Add((RelQuantGeneSettings)settings.Clone());
			}

			foreach (RelQuantSampleSettings settings in this.SampleSettings)
			{
                clone.SampleSettings.Add((RelQuantSampleSettings)settings.Clone());
			}

            foreach (RelQuantConditionSettings settings in this.ConditionSettings)
            {
                clone.ConditionSettings.Add((RelQuantConditionSettings)settings.Clone());
            }

			return clone;
		}

		/// <summary>
		/// Fills the current instance with the content of the provided container.
		/// </summary>
		/// <param name="settings">The container, containing the data to be filled in.</param>
		public override void Fill(AnalysisSettings<RelQuantGeneSettings, RelQuantSampleSettings> settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			// Clear current content
			this.GeneSettings.Clear();
			// Unlike Clone, Fill adds the same instances, so afterwards both containers share and
			// mutate the same setting objects.
			foreach (RelQuantGeneSettings genessetting in settings.GeneSettings)
			{
				this.GeneSettings.Add(genessetting);
			}

            this.SampleSettings.Clear();
            foreach (RelQuantSampleSettings sampleSetting in settings.SampleSettings)
            {
                this.SampleSettings.Add(sampleSetting);
            }

            // Condition settings are cleared even when the source is a plain AnalysisSettings; in
            // that case this container ends with no conditions.
            this.ConditionSettings.Clear();
            // Only a RelQuantSettings source carries condition settings; any other
            // AnalysisSettings type leaves the list empty.
            RelQuantSettings innerSettings = settings as RelQuantSettings;
            if (innerSettings != null)
            {
                foreach (var conditionSettings in innerSettings.ConditionSettings)
                {
                    this.ConditionSettings.Add(conditionSettings);
                }
            }
		}
		#endregion
	}
}
