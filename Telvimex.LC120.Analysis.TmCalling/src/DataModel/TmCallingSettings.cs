using System;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.TmCalling.DataModel
{
    /// <summary>
    /// The gene and sample settings of a Tm Calling analysis.
    /// </summary>
    public class TmCallingSettings : AnalysisSettings<GeneSettings, SampleSettings>
    {
        #region Overrides

        /// <summary>
        /// Performs a deep copy of the Settings-Object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Each gene and sample entry is cloned, so edits to the copy do not reach this object.
            TmCallingSettings tmCallingSettings = new TmCallingSettings();
            foreach (GeneSettings geneSettings in GeneSettings)
            {
                tmCallingSettings.GeneSettings.Add((GeneSettings) geneSettings.Clone());
            }
            foreach (SampleSettings sampleSetting in SampleSettings)
            {
                tmCallingSettings.SampleSettings.Add((SampleSettings) sampleSetting.Clone());
            }
            return tmCallingSettings;
        }

        public override void Fill(AnalysisSettings<GeneSettings, SampleSettings> settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Replaces rather than merges; the entries are added by reference, not copied.
            GeneSettings.Clear();
            foreach (GeneSettings geneSetting in settings.GeneSettings)
            {
                GeneSettings.Add(geneSetting);
            }

            SampleSettings.Clear();
            foreach (SampleSettings sampleSetting in settings.SampleSettings)
            {
                SampleSettings.Add(sampleSetting);
            }
        }

        #endregion
    }
}
