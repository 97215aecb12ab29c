/*
 * Lets the report presenter drive its screen: it fills in the default directory and report name,
 * switches between definition, generating, failed and completed states, and steps a progress bar.
 */
namespace Telvimex.LC120.Reports.Views.ReportsView
{
    public interface IReportsView
    {
        void SetDefualtDirectory(string directoryPath);
        
        void SetDefualtRepotName(string reportName);

        void HandleReportDefinitionState();

        void HandleReportGeneratingState();

        void HandleReportGenerationFailedState(string failureMessage);

        void HandleReportGeneratioCompletedState();

        void SetGenerationProgressMaximum(int maxProgress);

        void PerformProgressStep();
    }
}
