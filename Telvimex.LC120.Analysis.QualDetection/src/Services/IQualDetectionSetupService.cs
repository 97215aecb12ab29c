namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    using System.Windows.Forms;

    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Qual Detection setup service.
    /// </summary>
    public interface IQualDetectionSetupService
    {
        /// <summary>
        /// Asks for the internal control dye of a new analysis of the experiment.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="dye">The internal control dye, null when none is chosen.</param>
        /// <returns>OK when the analysis may be created, Cancel when the user cancelled.</returns>
        DialogResult GetIcDyeForAnalysis(DimExperiment experiment, out string dye);
    }
}
