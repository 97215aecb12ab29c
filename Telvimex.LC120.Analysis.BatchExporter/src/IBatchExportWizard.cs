using System.Collections.Generic;
using System;
using System.IO;
using Telvimex.LC120.Analysis.BatchExporter.DataModel;
using Telvimex.LC120.Analysis.BatchExporter.Interface;

namespace Telvimex.LC120.Analysis.BatchExporter
{
    /// <summary>
    /// View contract for the batch export wizard; the presenter drives file selection, result type,
    /// output path and progress reporting through it.
    /// </summary>
    public interface IBatchExportWizard
    {
        /// <summary>
        /// Gets or sets the batch information list.
        /// </summary>
        /// <value>The batch information list.</value>
        IEnumerable<AnalysisBatchInformation> AnalysisBatchInformationList { get; set; }

        /// <summary>
        /// Current step of the running progress, between zero and the step count last set.
        /// </summary>
        int CurrentProgress { get; }

        /// <summary>
        /// Gets the files to export.
        /// </summary>
        /// <value>The files to export.</value>
        IEnumerable<FileInfo> FilesToExport { get; }

        /// <summary>
        /// When true the export page settings cannot be edited.
        /// </summary>
        bool IsExportPageReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the output file path.
        /// </summary>
        /// <value>The output file path.</value>
        string OutputFilePath { get; set; }

        /// <summary>
        /// Gets the selected <see cref="IBatchResultType"/>.
        /// </summary>
        /// <value>The selected <see cref="IBatchResultType"/>.</value>
        IBatchResultType SelectedBatchResultType { get; }

        /// <summary>
        /// Gets the selected analysis files in the <c>FileSystemBrowser</c>.
        /// </summary>
        /// <value>The selected files in <c>FileSystemBrowser</c>.</value>
        IEnumerable<FileInfo> SelectedBrowserFiles { get; }

        /// <summary>
        /// Gets the selected analysis files in the exports list
        /// </summary>
        /// <value>Selected analysis files.</value>
        IEnumerable<FileInfo> SelectedFiles { get; }

        /// <summary>
        /// Adds the files to export.
        /// </summary>
        /// <param name="files">The files.</param>
        void AddFilesToExport(IEnumerable<FileInfo> files);

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        void CloseDialog();

        /// <summary>
        /// Ends the progress run started by InitializeProgress.
        /// </summary>
        void FinishProgress();

        /// <summary>
        /// Reports the collected failures of a batch on the UI with a summary message, so errors
        /// can be shown per experiment.
        /// </summary>
        void HandleExceptionOnUI(AggregateException exception, string message);

        /// <summary>
        /// Starts a progress run of stepsCount steps; CurrentProgress and UpdateProgress values are
        /// read against this count.
        /// </summary>
        void InitializeProgress(int stepsCount, string description);

        /// <summary>
        /// Removes the files to export.
        /// </summary>
        /// <param name="files">The files.</param>
        void RemoveFilesToExport(IEnumerable<FileInfo> files);

        /// <summary>
        /// Sets the type of the analysis result.
        /// </summary>
        /// <param name="analysisResultTypes">The analysis result types.</param>
        void SetAnalysisResultTypes(IEnumerable<IBatchResultType> analysisResultTypes);

        /// <summary>
        /// Sets the default experiments directory.
        /// </summary>
        /// <param name="path">The path.</param>
        void SetDefaultExperimentsDirectory(string path);

        /// <summary>
        /// Moves progress to value and replaces the shown description.
        /// </summary>
        void UpdateProgress(int value, string description);
    }
}
