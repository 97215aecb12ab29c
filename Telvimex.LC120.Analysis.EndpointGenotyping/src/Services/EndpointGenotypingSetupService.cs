namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;

    using Telvimex.LC120.Analysis.EndpointGenotyping.Controls;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// The Setup Service for the EndpointGenotyping Analysis
    /// </summary>
    public class EndpointGenotypingSetupService : AnalysisSetupProvider, IEndpointGenotypingSetupService
    {
        #region Service Dependencies

        /// <summary>
        /// Gets or sets the EXPERIMENTRESULTINFORMATIONSERVICE
        /// </summary>
        [ServiceDependency]
        public IExperimentInformationService ExperimentInformationService { get; set; }

        #endregion

        /// <summary>
        /// Gets the dyes for analysis.
        /// </summary>
        /// <param name="experiment">
        /// The experiment.
        /// </param>
        /// <param name="dyes">
        /// The dyes.
        /// </param>
        /// <returns>
        /// True if there were dyes returned OR if no dyes were able to be returned. False if the dyes chosen by the user were canceled, and no* dyes were selected.
        /// </returns>
        public bool GetDyesForAnalysis(DimExperiment experiment, out string[] dyes)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            if (this.ExperimentInformationService == null)
            {
                throw new ArgumentException("ExperimentInformationService");
            }

            var retVal = true;

            // Anything outside this branch and the two-dye branch, zero, one, or a negative count,
            // falls through and yields null dyes while still returning true.
            var dyeCount = this.ExperimentInformationService.GetDyeCount(experiment);

            // With more than two dyes the user must choose which pair to measure, so a modal
            // picker is shown.
            if (dyeCount > 2)
            {
                // more than two dyes in this experiment, need to find out which ones
                // should be measured
                string[] possibleDyes = this.ExperimentInformationService.GetDyeNames(experiment);
                var endpointGenotypingDyePicker = new EndpointGenotypingDyePicker(possibleDyes);

                // Any dialog result other than OK, including closing the window, counts as a
                // cancel.
                if (endpointGenotypingDyePicker.ShowDialog() == DialogResult.OK)
                {
                    // Dyes are handed back ordered by wavelength, not in the order they were
                    // picked, so callers can rely on a fixed order.
                    dyes = this.ExperimentInformationService.OrderDyesByWaveLength(experiment, endpointGenotypingDyePicker.SelectedDyes);
                }
                else
                {
                    dyes = null;
                    // False is returned only on cancel, and callers can tell a cancel apart from
                    // an experiment with too few dyes, which returns true with null dyes.
                    retVal = false;
                }
            }
            else if (dyeCount == 2)
            {
                // no need to change anything - we are measuring both dyes
                var dyeNames = this.ExperimentInformationService.GetDyeNames(experiment);
                // Both dyes are used as they are but still ordered by wavelength, so the result
                // matches the picker branch.
                dyes = this.ExperimentInformationService.OrderDyesByWaveLength(experiment, dyeNames);
            }
            else
            {
                dyes = null;
            }

            return retVal;
        }
    }
}
