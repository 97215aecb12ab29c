/*
 * Settings for this analysis: a gene-settings list and a sample-settings list. Clone builds an
 * independent copy by cloning every entry into a new object. Fill instead replaces this object's
 * contents with the entries of another settings object, adding the same instances rather than
 * copies.
 */
using System;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.AbsQuant.DataModel
{
    public class AbsQuantSettings : AnalysisSettings<AbsQuantGeneSettings, AbsQuantSampleSettings>
    {
        #region Overrides

        /// <summary>
        /// Performs a deep copy of the Settings-Object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Each gene and sample entry is cloned and cast, so later edits to the copy do not
            // affect the original.
            AbsQuantSettings absQuantSettings = new AbsQuantSettings();
            foreach (AbsQuantGeneSettings geneSettings in GeneSettings)
            {
                absQuantSettings.GeneSettings.Add((AbsQuantGeneSettings) geneSettings.Clone());
            }
            foreach (AbsQuantSampleSettings sampleSetting in SampleSettings)
            {
                absQuantSettings.SampleSettings.Add((AbsQuantSampleSettings) sampleSetting.Clone());
            }
            return absQuantSettings;
        }

        /// <summary>
        /// After Fill, both objects hold references to the same entries, so an edit made through
        /// one shows in the other. A null argument throws ArgumentNullException before anything is
        /// cleared.
        /// </summary>
        public override void Fill(AnalysisSettings<AbsQuantGeneSettings, AbsQuantSampleSettings> settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Each list is cleared before refilling, so the result matches the source exactly; an
            // empty source leaves an empty list.
            GeneSettings.Clear();
            foreach (AbsQuantGeneSettings geneSetting in settings.GeneSettings)
            {
                GeneSettings.Add(geneSetting);
            }

            SampleSettings.Clear();
            foreach (AbsQuantSampleSettings sampleSetting in settings.SampleSettings)
            {
                SampleSettings.Add(sampleSetting);
            }
        }

        #endregion
    }
}
