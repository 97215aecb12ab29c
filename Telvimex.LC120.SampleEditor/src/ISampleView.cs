using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvimex.LC120.Core;
using Telvimex.LC120.SampleEditor.Configuration;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor
{
    /// <summary>
    /// View contract of the sample editor. Events report user actions, and the Set methods feed
    /// data into the view.
    /// </summary>
    public interface ISampleView
    {
        /// <summary>
        /// Notifies that the user changed the gene name
        /// </summary>
        event EventHandler<GeneEditedEventArgs> GeneEdited;

        /// <summary>
        /// Notifies that the user pasted samples
        /// </summary>
        event EventHandler<PasteEventArgs> PasteCommandExecuted;

        /// <summary>
        /// Notifies that a sample selection change occurred in the plate
        /// </summary>
        event EventHandler<SamplesSelectionChangedEventArgs> PlateSamplesSelectionChanged;

        /// <summary>
        /// Notifies that a replicate group selection has changed.
        /// </summary>
        event EventHandler<ReplicateNameSelectionChangedEventArgs> ReplicateNameSelectionChanged;

        /// <summary>
        /// Notifies that sample concentrations list changed.
        /// </summary>
        event EventHandler<SamplePropertyValuesListChangedEventArgs<double>> SampleConcentrationsListChanged;

        /// <summary>
        /// Raised when the list of entered sample conditions changes.
        /// </summary>
        event EventHandler<SamplePropertyValuesListChangedEventArgs<string>> SampleConditionsListChanged;

        /// <summary>
        /// Raised when the list of entered sample names changes.
        /// </summary>
        event EventHandler<SamplePropertyValuesListChangedEventArgs<string>> SampleNamesListChanged;

        /// <summary>
        /// Notifies that the user edited a sample using the common editor cabs
        /// </summary>
        event EventHandler<SamplesEditEventArgs> SamplesEdited;

        /// <summary>
        /// Notify that has been pressed the Import from Delimited Text.
        /// </summary>
        event EventHandler<ImportDelimitedTextEventArgs> ImportDelimitedTextExecuted;
        
        /// <summary>
        /// Gets or sets whether the sample view supports sample replication.
        /// </summary>
        bool EnableSampleReplication
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the presenter associated with the view
        /// </summary>
        SampleViewPresenter MyPresenter
        {
            get;
        }

        /// <summary>
        /// Asks the user to confirm which operation on the sample layout they want to carry out 
        /// </summary>
        /// <returns>the operation to perform on the samples</returns>
        SampleLayoutChanged AskUserSampleLayoutChanged();

        /// <summary>
        /// Confirmation of import operation should be asked with the show of samples which should be merged if the import proceeds.
        /// </summary>
        /// <returns>True if the import is confirmed else false</returns>
        bool ConfirmImportOperation(IEnumerable<ISampleRow> mergedSamples, IEnumerable<string> statusMessages);

        /// <summary>
        /// Displays the information passed as parameter.
        /// </summary>
        /// <param name="text">The text message to be displayed.</param>
        /// <param name="caption">The caption title.</param>
        /// <param name="messageType">The type of the information that should be displayed.</param>
        void DisplayMessage(string text, string caption, MessageBoxIcon messageType);

        /// <summary>
        /// Gets all the samples currently selected in the plate
        /// </summary>
        /// <returns>a collection of samples</returns>
        IEnumerable<ISample> GetSamplesSelectedInPlate();

        /// <summary>
        /// Handles the case that the sample view look its focus
        /// </summary>
        void HandleLoosingFocus();

        /// <summary>
        /// To select the replicate group name based on the available one.
        /// </summary>
        /// <param name="replicateGroupName">The replicate group name.</param>
        void SelectReplicateGroupName(string replicateGroupName);

        /// <summary>
        /// Selects samples in the plate
        /// </summary>
        /// <param name="samplesToSelect">A collection of samples to select</param>
        void SelectSamples(IEnumerable<ISample> samplesToSelect);

        /// <summary>
        /// Sets the datasource to show in the plate
        /// </summary>
        /// <param name="data">the container with the samples</param>
        void SetDataSource(IEnumerable<ISample> data);

        /// <summary>
        /// Sets the datasource to show in the plate
        /// </summary>
        /// <param name="data">the container with the samples</param>
        /// <param name="dyeComparer">dye comparison type</param>
        void SetDataSource(IEnumerable<ISample> data, PredefinedStringComparer dyeComparer);

        /// <summary>
        /// Sets the default gene name which should be used when creating a new sample.
        /// </summary>
        /// <param name="defualtGene">The default gene name.</param>
        void SetDefaultGeneName(string defualtGene);

        /// <summary>
        /// Sets the available dyes to draw reactions
        /// </summary>
        /// <param name="dyes">a collection of dyes</param>
        void SetDyes(IEnumerable<IDye> dyes);

        /// <summary>
        /// Sets the constraints to identify the invalid experiments.
        /// </summary>
        /// <param name="constraints">The constraints to be set.</param>
        void SetFailureConstraints(Model.FailureConstraint constraints);

        /// <summary>
        /// Sets the genes which are possible for the specific dye.
        /// </summary>
        /// <param name="dye">The dye to be corresponded for the genes.</param>
        /// <param name="genesList">The available genes to enter in sample view.</param>
        void SetGenesList(IDye dye, IEnumerable<string> genesList);

        /// <summary>
        /// Sets the plate configuration to use when editing this sample
        /// </summary>
        /// <param name="plateConfigAdapter">The specific adapter placed over the plate configuration</param>
        void SetPlateConfiguration(PlateConfigAdapter plateConfigAdapter);

        /// <summary>
        /// Sets the replicate group names which are available in the file.
        /// </summary>
        /// <param name="replicateGroupNames">The replicate group names to be set.</param>
        void SetReplicateGroupNames(IEnumerable<string> replicateGroupNames);

        /// <summary>
        /// Sets the sample concentrations list which are previously entered in the file.
        /// </summary>
        /// <param name="concentrationList">The previously entered concentration in the given file.</param>
        void SetSampleConcentrationsList(IEnumerable<string> concentrationList);

        /// <summary>
        /// Sets the previously entered sample conditions offered for reuse.
        /// </summary>
        void SetSampleConditionsList(IEnumerable<string> conditionList);

        /// <summary>
        /// Sets the previously entered sample names offered for reuse.
        /// </summary>
        void SetSampleNamesList(IEnumerable<string> namesList);

        /// <summary>
        /// Sets the available sample types to assign to samples
        /// </summary>
        /// <param name="sampleTypes">a collection of sample types</param>
        void SetSampleTypes(IEnumerable<ISampleType> sampleTypes);

        /// <summary>
        /// Setup the plate to show.
        /// </summary>
        /// <param name="plate"> plate set to be shown on the plate.</param>
        void SetupPlate(IPlate plate);

        /// <summary>
        /// Set up the view based on instrument type(96-well or 384-well)
        /// </summary>
        void SetupPlateView(System.Drawing.Size plateSize);
        /// <summary>
        /// Uses the same argument type as SamplesEdited.
        /// </summary>
        event EventHandler<SamplesEditEventArgs> SamplesEditing;
    }

    /// <summary>
    /// The operation that can be performed on the layout when the user changes plate or saves 
    /// </summary>
    public enum SampleLayoutChanged
    {
        Recalculate, //keep data changes and save on the current experiment
        RecalculateAndSaveAsNew, //keep data changes and save on a new experiment
        Discard, //don't keep data changes and revert back the previous experiment values
        Cancel //don't execute an action for now
    }
}
