using System;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Resources;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Wrappers;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.UI
{
    /// <summary>
    /// Details of the result selected in an overview: reads it from the archive part its index
    /// points to and prints its detail report into the folder the user picks.
    /// </summary>
    public class GenericDetailsViewModel : ObservableObject
    {
        private const string InvalidLoadDataMessageIdentifier = "urn:telvimex:labcore:archiveviewer:genericdetails:invalidloaddata";
        private const string InvalidSaveFileMessageIdentifier = "urn:telvimex:labcore:archiveviewer:genericdetails:invalidsavefile";

        private readonly IArchiveEntityProvider<Result> archiveEntityProvider;
        private readonly ISaveFileWrapper saveFileWrapper;
        private readonly ICalloutService calloutService;
        private Result result;

        public GenericDetailsViewModel(IArchiveEntityProvider<Result> archiveEntityProvider, ISaveFileWrapper saveFileWrapper, ICalloutService calloutService)
        {
            Guard.ArgumentIsNotNull(archiveEntityProvider, () => archiveEntityProvider);
            Guard.ArgumentIsNotNull(saveFileWrapper, () => saveFileWrapper);
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);

            this.archiveEntityProvider = archiveEntityProvider;
            this.saveFileWrapper = saveFileWrapper;
            this.calloutService = calloutService;
            this.saveFileWrapper.OnSaveFile += this.OnSaveFileRequest;
        }

        /// <summary>
        /// Gets the result shown, null while nothing is selected.
        /// </summary>
        public Result Result
        {
            get { return this.result; }
            private set
            {
                this.result = value;
                this.OnPropertyChanged("Result");
            }
        }

        /// <summary>
        /// Reads the result the index points to; a null index clears the details.
        /// </summary>
        public void SetModel(ArchiveIndex archiveIndex)
        {
            try
            {
                this.Result = archiveIndex == null ? null : this.archiveEntityProvider.GetEntity(archiveIndex);
            }
            catch (Exception)
            {
                this.Result = null;
                this.calloutService.ShowErrorCallout(InvalidLoadDataMessageIdentifier, ErrorMessages.GenericDetailsErrorTitle, ErrorMessages.GenericDetailsInvalidLoadData);
            }
        }

        /// <summary>
        /// Asks for the folder to print the detail report into.
        /// </summary>
        public void PrintDetailReport()
        {
            if (this.Result != null)
            {
                this.saveFileWrapper.CreateFileDialog(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            }
        }

        private void OnSaveFileRequest(object sender, FileDataEventArgs e)
        {
            try
            {
                this.archiveEntityProvider.ExportReport(new[] { this.Result }, e.FilePath);
            }
            catch (Exception)
            {
                this.calloutService.ShowErrorCallout(InvalidSaveFileMessageIdentifier, ErrorMessages.GenericDetailsErrorTitle, ErrorMessages.GenericDetailsInvalidSaveFile);
            }
        }
    }
}
