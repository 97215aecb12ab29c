/*
 * Holds the gene and sample settings of an endpoint genotyping analysis that are saved in the data
 * file, using the list handling of the generic AnalysisSettings base. Clone builds an independent
 * copy by cloning every entry. Fill replaces this instance's lists with the entries of another
 * settings object and shares those entries rather than copying them.
 */
using System;

using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    /// <summary>
    /// Settings that are saved in data file.
    /// </summary>
    public class EndpointGenotypingSettings : Infrastructure.Common.AnalysisModel.AnalysisSettings<Infrastructure.Common.AnalysisModel.GeneSettings, Infrastructure.Common.AnalysisModel.SampleSettings>
    {
        /// <summary>
        /// The casts expect each element's Clone to return its own settings type; any other
        /// returned type throws InvalidCastException.
        /// </summary>
        public override object Clone()
        {
            var result = new EndpointGenotypingSettings();

            foreach (var gene in GeneSettings)
            {
                result.GeneSettings.Add((Infrastructure.Common.AnalysisModel.GeneSettings)gene.Clone());
            }

            foreach (var sample in SampleSettings)
            {
                result.SampleSettings.Add((Infrastructure.Common.AnalysisModel.SampleSettings)sample.Clone());
            }

            return result;
        }

        /// <summary>
        /// A null argument throws ArgumentNullException before anything is cleared, so the current
        /// lists are left as they were.
        /// </summary>
        public override void Fill(Infrastructure.Common.AnalysisModel.AnalysisSettings<Infrastructure.Common.AnalysisModel.GeneSettings, Infrastructure.Common.AnalysisModel.SampleSettings> settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            GeneSettings.Clear();

            foreach (var gene in settings.GeneSettings)
            {
                GeneSettings.Add(gene);
            }

            SampleSettings.Clear();

            foreach (var sample in settings.SampleSettings)
            {
                SampleSettings.Add(sample);
            }
        }
    }
}
