using System;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Answers about an experiment: where it comes from, its plate, whether it has run, its dyes.
    /// </summary>
    public class ExperimentInformationService : IExperimentInformationService
    {
        /// <summary>
        /// An experiment is third party when its project names another publisher than this
        /// program (e.g. an RDML file written by other software).
        /// </summary>
        public bool IsThirdParty(DomainModelContainer domainModelContainer, string experimentFilePath)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            DimExperiment experiment = domainModelContainer.Experiment;
            string publisher = experiment != null && experiment.DimProject != null ? experiment.DimProject.Publisher : null;
            return !string.IsNullOrEmpty(publisher) && !string.Equals(publisher, Settings.Default.Publisher, StringComparison.Ordinal);
        }

        public string GetPlateId(DomainModelContainer domainModelContainer)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            DimExperiment experiment = domainModelContainer.Experiment;
            return experiment != null && experiment.DimPlate != null ? experiment.DimPlate.PlateId : null;
        }

        /// <summary>True once the experiment has been run (it holds raw data).</summary>
        public bool HasExperimentData(DomainModelContainer domainModelContainer)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }
            return domainModelContainer.HasRawData;
        }

        /// <summary>The number of dyes of the detection format.</summary>
        public int GetDyeCount(DimExperiment experiment)
        {
            return this.GetDyeNames(experiment).Length;
        }

        /// <summary>The dyes of the detection format, in the order they were added.</summary>
        public string[] GetDyeNames(DimExperiment experiment)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }
            return experiment.FactDetectionFormat
                .Where(f => f.DimCategory != null)
                .Select(f => f.DimCategory.Name)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// The given dyes ordered by the channel of their category (the channel number in the
        /// category's Qualifier, shorter wave lengths first), dyes of one channel by BusinessKey;
        /// dyes the experiment does not know come last, in the given order.
        /// </summary>
        public string[] OrderDyesByWaveLength(DimExperiment experiment, string[] dyeNames)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }
            if (dyeNames == null)
            {
                throw new ArgumentNullException("dyeNames");
            }
            DimCategory[] dyes = experiment.FactDetectionFormat.Select(f => f.DimCategory).Where(c => c != null).ToArray();
            return dyeNames
                .Select((name, index) => new { Name = name, Index = index, Category = dyes.FirstOrDefault(c => c.Name == name) })
                .OrderBy(d => d.Category == null ? 1 : 0)
                .ThenBy(d => d.Category == null ? 0 : Channel(d.Category))
                .ThenBy(d => d.Category == null ? 0 : d.Category.BusinessKey ?? 0)
                .ThenBy(d => d.Index)
                .Select(d => d.Name)
                .ToArray();
        }

        private static int Channel(DimCategory dye)
        {
            int channel;
            return int.TryParse(dye.Qualifier, NumberStyles.Integer, CultureInfo.InvariantCulture, out channel) ? channel : int.MaxValue;
        }
    }
}
