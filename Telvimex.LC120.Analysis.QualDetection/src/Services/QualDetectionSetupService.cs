/*
 * Lets the user pick a dye for an analysis in a dialog when the experiment has more than one dye.
 * The injected experiment information service counts, lists and orders the dyes.
 */
namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    using System;
    using System.Windows.Forms;

    using Dialogs;

    using Microsoft.Practices.CompositeUI;

    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    public class QualDetectionSetupService : AnalysisSetupProvider, IQualDetectionSetupService
    {
        [ServiceDependency]
        public IExperimentInformationService ExperimentInformationService { get; set; }

        /// <summary>
        /// With one dye or none, no dialog opens and the result is OK with a null dye. With more
        /// dyes, the picker lists them ordered by wavelength. OK returns OK and sets the dye only
        /// when UseDefaultAssignment is true, so otherwise the dye stays null. Any other dialog
        /// result returns Cancel.
        /// </summary>
        public DialogResult GetIcDyeForAnalysis(DimExperiment experiment, out string dye)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            var result = DialogResult.OK;
            dye = null;

            var dyeCount = this.ExperimentInformationService.GetDyeCount(experiment);
            if (dyeCount > 1)
            {
                var dyeOrder = this.ExperimentInformationService.OrderDyesByWaveLength(experiment, this.ExperimentInformationService.GetDyeNames(experiment));
                var icDyePicker = new QualDetectionDyePicker(dyeOrder);
                
                if (icDyePicker.ShowDialog() == DialogResult.OK)
                {
                    if (icDyePicker.UseDefaultAssignment)
                    {
                        dye = icDyePicker.SelectedDye;
                    }
                }
                else
                {
                    result = DialogResult.Cancel;
                }
            }

            return result;
        }
    }
}
