using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using Telvimex.LC120.Analysis.EndpointGenotyping.Properties;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    /// <summary>
    /// Settings form.
    /// </summary>
    public partial class SettingsForm : XtraForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsForm"/> class.
        /// </summary>
        /// <param name="genes">The genes.</param>
        /// <param name="dyeNames">The dye names.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="settingsModel">The settings model.</param>
        /// <param name="windowsProvider">The windows provider.</param>
        public SettingsForm(BindingList<EndpointGenotypingGene> genes, IEnumerable<string> dyeNames, IScatterPlotSettings settings, EndpointGenotypingSettings settingsModel, IWindowsProviderService windowsProvider)
        {
            // Validation failures are reported through this service, so it is required, while the
            // other arguments are optional.
            if (windowsProvider == null)
            {
                throw new ArgumentNullException("windowsProvider");
            }

            this.windowsProvider = windowsProvider;

            InitializeComponent();
            geneBindingSource = new BindingSource();
            if (settings != null)
            {
                scatterPlotSettings = settings;
                // Editor ranges come from the scatter plot settings. When settings is null, no
                // ranges are set and the validation methods would fail because they read
                // scatterPlotSettings.
                SetSettings(settings);
            }

            if (genes != null)
            {
                // The editors work on cloned genes; the caller's list is only replaced on commit,
                // so Cancel leaves it untouched.
                copyOfGenes = CopyGenes(genes);
                originalGenes = genes;
                SubscribeToEvents();
                InitData();
            }

            if (dyeNames != null)
            {
                var apDyeNames = dyeNames.ToArray();
                // Group headers are named after the dyes only when exactly two dye names are
                // supplied; otherwise the designer text stays.
                if (apDyeNames.Count() == 2)
                {
                    grpPnlDye1.Text = string.Concat(Settings.Default.SettingsAngleGroupHeaderFirstPart, apDyeNames.First());
                    grpPnlDye2.Text = string.Concat(Settings.Default.SettingsAngleGroupHeaderFirstPart, apDyeNames.Skip(1).First());
                }
            }

            InitializeSettings(settingsModel);

            gridControlSamples.RemoveColumn = colSampleRemoved;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridView1.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            // This handler serves the samples grid; the field is overwritten below for the genes
            // grid, but both handlers stay alive through their event subscriptions.
            multiRowEditHandler = new MultiRowEditHandler(gridView1, colSampleRemoved);
            repItemCheckEditSampleRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;


            gridControlGenes.RemoveColumn = colRemoved;
            gridViewGenes.OptionsSelection.MultiSelect = true;
            gridViewGenes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            gridViewGenes.MouseDown += GridMultiSelectionHelper.GridViewMouseDown;
            multiRowEditHandler = new MultiRowEditHandler(gridViewGenes, colRemoved);
            repItemCheckEditRemoved.EditValueChanged += multiRowEditHandler.CheckEditValueChanged;
        }

        /// <summary>
        /// Copies the genes from the genes list.
        /// </summary>
        /// <param name="genes">The genes.</param>
        /// <returns>A copied genes list from genes.</returns>
        public BindingList<EndpointGenotypingGene> CopyGenes(BindingList<EndpointGenotypingGene> genes)
        {
            var copiedGenes = new BindingList<EndpointGenotypingGene>();
            if (genes != null)
            {
                genes.ToList().ForEach((gene) => copiedGenes.Add((EndpointGenotypingGene)gene.Clone()));
            }

            return copiedGenes;
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        private void BindData()
        {
            // Binding to the type first gives the editors a schema with no current item, so the
            // bindings can be created before any gene is selected.
            geneBindingSource.DataSource = typeof(EndpointGenotypingGene);

            spinEditThreshold.DataBindings.Add("Value", geneBindingSource, "ThresholdValue", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditValidDye1.DataBindings.Add("Value", geneBindingSource, "MarkArea1Angle1", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditUnknownDye1.DataBindings.Add("Value", geneBindingSource, "UnknownArea1", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditValidDye2.DataBindings.Add("Value", geneBindingSource, "MarkArea2Angle1", false, DataSourceUpdateMode.OnPropertyChanged);
            spinEditUnknownDye2.DataBindings.Add("Value", geneBindingSource, "UnknownArea2", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Builds the error text of area1 angle1.
        /// </summary>
        /// <returns>The error text of area1 angle1.</returns>
        private string BuildErrorTextArea1Angle1()
        {
            return "The angle has to be lower than or equal to unknown dye 1.";
        }

        /// <summary>
        /// Builds the error text of area1 angle2.
        /// </summary>
        /// <returns>The error text of area1 angle2.</returns>
        private string BuildErrorTextArea1Angle2()
        {
            return "The angle has to be higher than or equal to homozygote dye 1 and smaller than or equal to homozygote dye 2 minus 1.";
        }

        /// <summary>
        /// Builds the error text of area2 angle1.
        /// </summary>
        /// <returns>The error text of area2 angle1.</returns>
        private string BuildErrorTextArea2Angle1()
        {
            return "The angle has to be lower than or equal to unknown dye 2 and higher than or equal to unknown dye 1 plus 1.";
        }

        /// <summary>
        /// Builds the error text of area2 angle2.
        /// </summary>
        /// <returns>The error text of area2 angle2.</returns>
        private string BuildErrorTextArea2Angle2()
        {
            return "The angle has to be higher than or equal to homozygote dye 2.";
        }

        /// <summary>
        /// Commits changes of genes.
        /// </summary>
        private void CommitChanges()
        {
            // Nothing is written back while any copied gene breaks the angle rules; the user only
            // gets a notification and the dialog stays open.
            if (!ValidateGenes())
            {
                ShowSettingsNotValidNotification();
                return;
            }

            // Change events are muted while the original list is cleared and refilled, so
            // listeners never see it empty or half filled; one ResetBindings at the end announces
            // the whole change.
            originalGenes.RaiseListChangedEvents = false;
            originalGenes.Clear();
            // Clones are stored so later edits in the dialog do not reach the committed genes
            // until the next commit.
            copyOfGenes.ToList().ForEach((x) => originalGenes.Add((EndpointGenotypingGene)x.Clone()));

            originalSettingsModel.GeneSettings.RaiseListChangedEvents = false;
            originalSettingsModel.SampleSettings.RaiseListChangedEvents = false;
            foreach (var gene in settingsModel.GeneSettings)
            {
                // First throws if a gene or sample in the working copy has no match by name in the
                // original settings; the copy is cloned from the original, so names are expected
                // to match.
                var settingsGene = originalSettingsModel.GeneSettings.First(x => x.GeneName == gene.GeneName);
                settingsGene.Removed = gene.Removed;
            }

            foreach (var sample in settingsModel.SampleSettings)
            {
                var settingsSample = originalSettingsModel.SampleSettings.First(x => x.SampleName == sample.SampleName);
                settingsSample.Removed = sample.Removed;
            }

            originalSettingsModel.GeneSettings.RaiseListChangedEvents = true;
            originalSettingsModel.SampleSettings.RaiseListChangedEvents = true;
            // A single change notification follows all Removed flags being copied, instead of one
            // per row.
            originalSettingsModel.NotifySettingsChanged(new AnalysisSettings<GeneSettings, SampleSettings>.SettingsChangedEventArgs(AnalysisSettingsChangeType.NotSpecified));

            originalGenes.RaiseListChangedEvents = true;
            originalGenes.ResetBindings();

            // Rebuilds the working clone from the just committed settings so later Apply or Cancel
            // starts from the saved state.
            InitializeSettings(originalSettingsModel);
        }

        /// <summary>
        /// Inits the data.
        /// </summary>
        private void InitData()
        {
            BindData();
            cmbGene.Properties.Items.Clear();

            if (copyOfGenes.Count > 0)
            {
                cmbGene.Properties.Items.AddRange(copyOfGenes.ToArray());
                // Selecting the first gene raises SelectedIndexChanged, which puts that gene into
                // the binding source and validates the editors.
                cmbGene.SelectedIndex = 0;
            }
            else
            {
                // With no genes there is nothing to edit, so the whole content area is disabled,
                // and the Load handler skips validation.
                contentPanel.Enabled = false;
            }
        }

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        /// <param name="settingsModel">The settings model.</param>
        private void InitializeSettings(EndpointGenotypingSettings settingsModel)
        {
            originalSettingsModel = settingsModel;
            // The grids bind to a clone, so Removed ticks only reach the caller's settings through
            // CommitChanges.
            this.settingsModel = (EndpointGenotypingSettings)originalSettingsModel.Clone();
            geneSettingsBindingSource.DataSource = this.settingsModel.GeneSettings;
            sampleSettingsBindingSource.DataSource = this.settingsModel.SampleSettings;
        }

        /// <summary>
        /// Sets the settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void SetSettings(IScatterPlotSettings settings)
        {
            spinEditThreshold.Properties.MinValue = (decimal)settings.MinThreshold;
            spinEditThreshold.Properties.MaxValue = decimal.MaxValue;
            spinEditValidDye1.Properties.MinValue = (decimal)settings.MinAngle;
            spinEditValidDye1.Properties.MaxValue = (decimal)settings.MaxAngle;
            spinEditValidDye2.Properties.MinValue = (decimal)settings.MinAngle;
            spinEditValidDye2.Properties.MaxValue = (decimal)settings.MaxAngle;
            spinEditUnknownDye1.Properties.MinValue = (decimal)settings.MinAngle;
            spinEditUnknownDye1.Properties.MaxValue = (decimal)settings.MaxAngle;
            spinEditUnknownDye2.Properties.MinValue = (decimal)settings.MinAngle;
            spinEditUnknownDye2.Properties.MaxValue = (decimal)settings.MaxAngle;
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        private void SubscribeToEvents()
        {
            // The handlers are removed again when the form is disposed, so the copied gene list
            // keeps no reference to the form.
            this.Disposed += new EventHandler(EndpointGenotypingSettings_Disposed);
            cmbGene.SelectedIndexChanged += new EventHandler(CmbGene_SelectedIndexChanged);
            copyOfGenes.ListChanged += new ListChangedEventHandler(ListChanged);
        }

        /// <summary>
        /// Unsubscribes from the events.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            cmbGene.SelectedIndexChanged -= new EventHandler(CmbGene_SelectedIndexChanged);
            copyOfGenes.ListChanged -= new ListChangedEventHandler(ListChanged);
        }

        /// <summary>
        /// Determines whether [area1 angle1 valid] value is valid.
        /// </summary>
        /// <returns>true if [area1 angle1 valid] value is valid; otherwise, false.</returns>
        private bool IsArea1Angle1Valid()
        {
            // Dye 1 homozygote limit must sit at least MinUnknownAreaAngle below the dye 1 unknown
            // limit. Example: unknown 40, MinUnknownAreaAngle 5 gives a highest valid value of 35;
            // equality passes.
            return spinEditValidDye1.Value > spinEditUnknownDye1.Value - (decimal)scatterPlotSettings.MinUnknownAreaAngle ? false : true;
        }

        /// <summary>
        /// Determines whether [area1 angle2 valid] value is valid.
        /// </summary>
        /// <returns>true if [area1 angle2 valid] value is valid; otherwise, false.</returns>
        private bool IsArea1Angle2Valid()
        {
            // The dye 1 unknown limit is boxed in from both sides: at least MinUnknownAreaAngle
            // above the dye 1 homozygote limit and at least MinHeterozygoteAreaAngle below the dye
            // 2 homozygote limit, keeping a heterozygote band between them.
            return spinEditUnknownDye1.Value < spinEditValidDye1.Value + (decimal)scatterPlotSettings.MinUnknownAreaAngle ||
               spinEditUnknownDye1.Value > spinEditValidDye2.Value - (decimal)scatterPlotSettings.MinHeterozygoteAreaAngle ? false : true;
        }

        /// <summary>
        /// Determines whether [area2 angle1 valid] value is valid.
        /// </summary>
        /// <returns>true if [area2 angle1 valid] value is valid; otherwise, false.</returns>
        private bool IsArea2Angle1Valid()
        {
            // Mirror of the dye 1 unknown rule. The dye 2 homozygote limit needs
            // MinHeterozygoteAreaAngle of room above the dye 1 unknown limit and
            // MinUnknownAreaAngle below the dye 2 unknown limit.
            return spinEditValidDye2.Value < spinEditUnknownDye1.Value + (decimal)scatterPlotSettings.MinHeterozygoteAreaAngle ||
                spinEditValidDye2.Value > spinEditUnknownDye2.Value - (decimal)scatterPlotSettings.MinUnknownAreaAngle ? false : true;
        }

        /// <summary>
        /// Determines whether [area2 angle2 valid] value is valid.
        /// </summary>
        /// <returns>true if [area2 angle2 valid] value is valid; otherwise, false.</returns>
        private bool IsArea2Angle2Valid()
        {
            // Same inequality as the right half of IsArea2Angle1Valid, seen from the other editor,
            // so both editors show an error when that gap is too small.
            return spinEditUnknownDye2.Value < spinEditValidDye2.Value + (decimal)scatterPlotSettings.MinUnknownAreaAngle ? false : true;
        }

        /// <summary>
        /// Shows settings not valid notification.
        /// </summary>
        private void ShowSettingsNotValidNotification()
        {
            windowsProvider.ShowDetailedErrorMessage(
                Settings.Default.InvalidValueUserNotification,
                string.Empty);
        }

        /// <summary>
        /// Validates the dYE editors.
        /// </summary>
        private void ValidateEditors()
        {
            // Each editor's error text is set or cleared on every call, so a stale message never
            // survives a correction made in another editor.
            if (!IsArea1Angle1Valid())
            {
                spinEditValidDye1.ErrorText = BuildErrorTextArea1Angle1();
            }
            else
            {
                spinEditValidDye1.ErrorText = string.Empty;
            }

            if (!IsArea1Angle2Valid())
            {
                spinEditUnknownDye1.ErrorText = BuildErrorTextArea1Angle2();
            }
            else
            {
                spinEditUnknownDye1.ErrorText = string.Empty;
            }

            if (!IsArea2Angle1Valid())
            {
                spinEditValidDye2.ErrorText = BuildErrorTextArea2Angle1();
            }
            else
            {
                spinEditValidDye2.ErrorText = string.Empty;
            }

            if (!IsArea2Angle2Valid())
            {
                spinEditUnknownDye2.ErrorText = BuildErrorTextArea2Angle2();
            }
            else
            {
                spinEditUnknownDye2.ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// Validates the a gene.
        /// </summary>
        /// <param name="endpointGenotypingGene">The endpoint genotyping gene.</param>
        /// <returns>true if gene is valid; otherwise, false.</returns>
        private bool ValidateGene(EndpointGenotypingGene endpointGenotypingGene)
        {
            bool isValid = true;
            // These four checks repeat the editor rules on the stored gene values, so genes not
            // currently shown in the combo box are also checked before committing. Comparisons are
            // done in double here but in decimal in the editor checks.
            if (endpointGenotypingGene.MarkArea1Angle1 > endpointGenotypingGene.UnknownArea1 - scatterPlotSettings.MinUnknownAreaAngle)
            {
                isValid = false;
            }

            if (endpointGenotypingGene.UnknownArea1 > endpointGenotypingGene.MarkArea2Angle1 - scatterPlotSettings.MinHeterozygoteAreaAngle)
            {
                isValid = false;
            }

            if (endpointGenotypingGene.MarkArea2Angle1 > endpointGenotypingGene.UnknownArea2 - scatterPlotSettings.MinUnknownAreaAngle)
            {
                isValid = false;
            }

            // This is the same condition as the previous check, written the other way round.
            if (endpointGenotypingGene.UnknownArea2 < endpointGenotypingGene.MarkArea2Angle1 + scatterPlotSettings.MinUnknownAreaAngle)
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Validates genes existing in copied genes collection.
        /// </summary>
        /// <returns>true if all genes are valid; otherwise, false.</returns>
        private bool ValidateGenes()
        {
            bool isValid = true;
            foreach (var gene in copyOfGenes)
            {
                if (!ValidateGene(gene))
                {
                    isValid = false;
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Handles the Click event of the BtnApply control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnApplyClick(object sender, EventArgs e)
        {
            CommitChanges();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // CommitChanges already validates and returns early; validating again here decides
            // whether the dialog may close, so invalid settings keep it open.
            CommitChanges();
            if (ValidateGenes())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the CmbGene control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CmbGene_SelectedIndexChanged(object sender, EventArgs e)
        {
            EndpointGenotypingGene endpointGenotypingGene = cmbGene.SelectedItem as EndpointGenotypingGene;
            if (endpointGenotypingGene != null)
            {
                // Validation on the gene object is switched off so that the form's own editor
                // checks handle angle errors instead.
                endpointGenotypingGene.ValidationEnabled = false;
                geneBindingSource.DataSource = endpointGenotypingGene;
                ValidateEditors();
            }
            else
            {
                // Falls back to the type so the bindings keep a schema when nothing is selected.
                geneBindingSource.DataSource = typeof(EndpointGenotypingGene);
            }
        }

        /// <summary>
        /// Handles the Disposed event of the SettingsForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EndpointGenotypingSettings_Disposed(object sender, EventArgs e)
        {
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Handles the CustomColumnDisplayText event of the GridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs"/> instance containing the event data.</param>
        private void GridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == colNumber || e.Column == colSampleNumber)
            {
                // Row numbers are 1-based display text made from the row handle; they are not
                // stored data.
                e.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Handles the ListChanged event of the copied genes list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only item edits re-check the editors; adding, removing or resetting the list does
            // not.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                ValidateEditors();
            }
        }

        /// <summary>
        /// Handles the changed event of RepItem CheckEditEdit.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RepItem_EditValueChanged(object sender, EventArgs e)
        {
            Control editor = sender as Control;
            if (editor != null)
            {
                DevExpress.XtraGrid.GridControl grid = editor.Parent as DevExpress.XtraGrid.GridControl;
                if (grid != null)
                {
                    // Posts the checkbox value at once so the bound Removed flag updates on click
                    // instead of when the cell loses focus.
                    grid.FocusedView.PostEditor();
                }
            }
        }

        /// <summary>
        /// Handles the Load event of the SettingsForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SettingsFormLoad(object sender, EventArgs e)
        {
            if (contentPanel.Enabled)
            {
                ValidateEditors();
            }
        }
    }
}
