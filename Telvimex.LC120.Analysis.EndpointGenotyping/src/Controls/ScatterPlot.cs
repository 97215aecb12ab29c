/*
 * Shows endpoint genotyping samples for one gene at a time as a scatter chart, with a gene combo
 * box and a cycle selector under it. SetDataSource attaches a data model, fills the combo and
 * listens to the sample list: a Reset rebuilds the combo, cycle selector and series, while an
 * ItemChanged only re-syncs the series. Series are updated by diffing the model's samples against
 * a private snapshot instead of redrawing everything. Selection is shared through the work item
 * controller: chart selections go out as graph ids, and the broker topic brings other views'
 * selections back, with a flag that stops the echo. Threshold edits made on the chart are written
 * back to the gene as a single list change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    public partial class ScatterPlot : XtraUserControl
    {
        /// <summary>
        /// Holds the Clone results taken at the last sync, not the model's own objects;
        /// SetChartDataSource compares the model's current samples against these to find added,
        /// missing and changed series.
        /// </summary>
        private readonly List<EndpointGenotypingSample> currentSeries;
        /// <summary>
        /// Built once and only added to or removed from the chart titles by ShowCalculationWarning.
        /// </summary>
        private readonly TitleDockable warningTitle;
        private EndpointGenotypingDataModel dataModel;
        /// <summary>
        /// Gene name that survives combo rebuilds; GetSelectedGene prefers it over the combo's
        /// current item.
        /// </summary>
        private string selectedGeneName;
        /// <summary>
        /// True while UpdateSelection pushes the shared selection into the chart, so
        /// ChartSelectionChanged does not send that same selection back to the controller.
        /// </summary>
        private bool handled;
        /// <summary>
        /// Cleared while code changes the combo itself, so only user picks overwrite
        /// selectedGeneName.
        /// </summary>
        private bool rememberGeneSelectionChange;
        /// <summary>
        /// Set after the first successful UpdateCycleSelector and never cleared, so SetCycleCount
        /// is called only that once; later calls only move the selected cycle.
        /// </summary>
        private bool selectorInitialized;
        private EndpointGenotypingWorkItemController endpointGenotypingWorkItemController;

        /// <summary>
        /// SetSettings must follow InitializeComponent because it needs the chart; the lines after
        /// it override the designer values for the filter panel and area marking.
        /// </summary>
        public ScatterPlot()
        {
            currentSeries = new List<EndpointGenotypingSample>();
            warningTitle = new TitleDockable(Properties.Resources.ResultsBasedOnLastCycleFluorescenceWarning)
                               {
                                   Dock = DockArea.Top,
                                   TextColor = Color.Black
                               };

            rememberGeneSelectionChange = true;
            InitializeComponent();
            SetSettings();

            chart.ClearSeries();
            chart.IsFilterPanelVisible = false;
            chart.EnableAreaMarking = false;
            chart.SelectionChanged += ChartSelectionChanged;
            chart.SampleExcluded += ChartSampleExcluded;
            chart.EndpointGenotypingThresholdChanged += ThresholdChanged;

            cmbGene.SelectedValueChanged += CmbGeneSelectedValueChanged;
            cycleSelector.SelectedCycleChanged += CycleSelectorOnSelectedCycleChanged;

            Disposed += ScatterPlotDisposed;
        }

        /// <summary>
        /// Stores the chosen cycle on the current gene; with no data model or no matching gene the
        /// choice is dropped.
        /// </summary>
        private void CycleSelectorOnSelectedCycleChanged(object sender, EventArgs<int> eventArgs)
        {
            EndpointGenotypingGene gene = GetSelectedGene();
            if (gene != null)
            {
                gene.SelectedCycle = eventArgs.Data;
            }
        }

        /// <summary>
        /// A null model is ignored and the previous one stays attached. The old sample list is
        /// unhooked first so it stops driving this control, and the new list is hooked only after
        /// InitializeControl has built the combo.
        /// </summary>
        public void SetDataSource(EndpointGenotypingDataModel data)
        {
            if (data != null)
            {
                if (dataModel != null && dataModel.EndpointGenotypingSamples != null)
                {
                    dataModel.EndpointGenotypingSamples.ListChanged -= Samples_ListChanged;
                }
                dataModel = data;
                InitializeControl();
                dataModel.EndpointGenotypingSamples.ListChanged += Samples_ListChanged;
                UpdateSelectedGene();
            }
        }

        /// <summary>
        /// Draws into the shared chart from clones whose EPF1, EPF2 and GroupType are replaced by
        /// their calculated values, so the passed samples are not modified. Axis maxima get 10%
        /// headroom, e.g. a largest value of 50 gives 55; when every value is null, or the list is
        /// empty, Max yields null and that axis maximum is left unchanged.
        /// </summary>
        public Bitmap ExportContentAsBitmap(EndpointGenotypingGene gene, IEnumerable<EndpointGenotypingSample> endpointGenotypingSamples)
        {
            chart.IsExporting = true;
            chart.UpperToolBarVisible = false;
            List<EndpointGenotypingSample> newSamples = new List<EndpointGenotypingSample>();
            List<EndpointGenotypingSample> samples = endpointGenotypingSamples.ToList();
            samples.ForEach(x =>
            {
                var sample = x.Clone() as EndpointGenotypingSample;
                sample.EPF1 = sample.EPF1Calculated;
                sample.EPF2 = sample.EPF2Calculated;
                sample.GroupType = sample.GroupTypeCalculated;
                newSamples.Add(sample);
            });
            chart.ClearSeries();
            chart.AddSeriesRange(newSamples);
            chart.AxisX.Min = 0;
            chart.AxisY.Min = 0;
            var max = newSamples.Max(x => x.EPF1Calculated);
            var maxX = max + max / 10;
            if (maxX != null)
            {
                chart.AxisX.Max= maxX.Value;
            }

            var max2 = newSamples.Max(x => x.EPF2Calculated);
            var maxY = max2 + max2 / 10;
            if (maxY != null)
            {
                chart.AxisY.Max = maxY.Value;
            }
            chart.SetThresholdCircle(gene.ThresholdValue);
            chart.SetThresholdArea1(gene.MarkArea1Angle1, gene.UnknownArea1);
            chart.SetThresholdArea2(gene.MarkArea2Angle1, gene.UnknownArea2);

            return chart.ExportContentAsBitmap();
        }

        /// <summary>
        /// Marks as excluded the first data source whose GraphId equals either of the sample's two
        /// graph ids; a series whose Tag is not a sample is ignored.
        /// </summary>
        private void ExcludeSample(ISerieData serieData)
        {
            var sample = serieData.Tag as EndpointGenotypingSample;
            if (sample != null)
            {
                var dataSources = dataModel.DataSource.Where(x => x.GraphId == sample.Graph1Id || x.GraphId == sample.Graph2Id);
                dataSources.First().Excluded = true;
            }
        }

        /// <summary>
        /// Lists every gene that is not removed and has a non-blank name; genes with an empty name
        /// share one extra entry labelled from settings, and that check does not look at Removed.
        /// Names made only of whitespace appear in neither group. The stored gene is reselected
        /// afterwards.
        /// </summary>
        private void InitGeneComboBox()
        {
            cmbGene.Properties.Items.Clear();
            if (dataModel != null)
            {
                cmbGene.Properties.Items.AddRange(dataModel.EndpointGenotypingGenes.Where(x => !x.Removed && !string.IsNullOrWhiteSpace(x.GeneName)).Select(x =>
                                                                                                                                                               new ScatterPlotComboBoxItem{DisplayName = x.GeneName, GeneName = x.GeneName}).ToList());
                if (dataModel.EndpointGenotypingGenes.Any(x => x.GeneName == string.Empty))
                {
                    cmbGene.Properties.Items.Add(new ScatterPlotComboBoxItem { GeneName = string.Empty, DisplayName = Properties.Settings.Default.UndefinedGeneDisplayedName });
                }
            }
            UpdateSelectedGene();
        }

        /// <summary>
        /// The selector is disabled when no gene is selected or no data source carries that gene's
        /// name, and otherwise enabled only if the data source has EPF calculation parameters. A
        /// gene with no stored cycle defaults to the last one.
        /// </summary>
        private void UpdateCycleSelector()
        {
            EndpointGenotypingGene gene = GetSelectedGene();
            if (gene == null)
            {
                cycleSelector.Enabled = false;
                ShowCalculationWarning(false);
                return;
            }
            var geneDataSource = dataModel.DataSource.FirstOrDefault(x => x.GeneName == gene.GeneName);
            if (geneDataSource == null)
            {
                cycleSelector.Enabled = false;
                ShowCalculationWarning(false);
                return;
            }
            int numberOfCycles = geneDataSource.NumberOfCycles;
            cycleSelector.Enabled = (geneDataSource.EndpointGenotypingEpfCalculationParameters != null);
            if (!selectorInitialized)
            {
                cycleSelector.SetCycleCount(numberOfCycles);
                if (gene.SelectedCycle != null)
                {
                    cycleSelector.SelectCycleNumber(gene.SelectedCycle.Value);
                }
                else
                {
                    cycleSelector.SelectCycleNumber(numberOfCycles);
                }
                selectorInitialized = true;
            }else
            {
                if (gene.SelectedCycle != null)
                {
                    cycleSelector.SelectCycleNumber(gene.SelectedCycle.Value);
                }
                else
                {
                    cycleSelector.SelectCycleNumber(numberOfCycles);
                }
            }
            // The warning shows only for an earlier stored cycle: with 40 cycles, a stored 35
            // shows it, while 40 or null hides it.
            int? selectedCycle = gene.SelectedCycle;
            int lastCycle = geneDataSource.NumberOfCycles;
            ShowCalculationWarning(selectedCycle < lastCycle && selectedCycle != null);
        }

        /// <summary>
        /// Treats title 0 as the warning: it is added only when the chart has no titles and removed
        /// from index 0 whenever any title exists, so it is never added twice.
        /// </summary>
        private void ShowCalculationWarning(bool isDisplayed)
        {
            if (isDisplayed)
            {
                if (chart.Titles.Count == 0)
                {
                    chart.Titles.Add(warningTitle);
                }
            }
            else
            {
                if (chart.Titles.Count > 0)
                {
                    chart.Titles.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Lowers the flag around UpdateGeneEditor so combo changes it makes do not count as user
        /// picks.
        /// </summary>
        private void UpdateSelectedGene()
        {
            rememberGeneSelectionChange = false;
            UpdateGeneEditor();
            rememberGeneSelectionChange = true;
        }

        /// <summary>
        /// Cases: a stored name found in the combo is selected; a stored name not found falls back
        /// to the first item and becomes the stored name; an empty combo clears the selection. With
        /// no stored name the first item is picked without storing it, so GetSelectedGene then
        /// reads the combo. Selection changes here can also raise CmbGeneSelectedValueChanged
        /// before the UpdateSeries below.
        /// </summary>
        private void UpdateGeneEditor()
        {
            if (!string.IsNullOrEmpty(selectedGeneName))
            {
                if (cmbGene.Properties.Items.OfType<ScatterPlotComboBoxItem>().Any(x => x.GeneName == selectedGeneName))
                {
                    cmbGene.SelectedItem = cmbGene.Properties.Items.OfType<ScatterPlotComboBoxItem>().First(x => x.GeneName == selectedGeneName);
                }
                else if (cmbGene.Properties.Items.Count > 0)
                {
                    cmbGene.SelectedIndex = 0;
                    var selectedGene = cmbGene.SelectedItem as ScatterPlotComboBoxItem;
                    if (selectedGene != null)
                    {
                        selectedGeneName = selectedGene.GeneName;
                    }
                }
                else
                {
                    cmbGene.SelectedIndex = -1;
                }
            }
            else
            {
                cmbGene.SelectedIndex = 0;
            }
            UpdateSeries();
        }

        /// <summary>
        /// Axis titles come from the first and last dye used, so with only one dye both axes get
        /// the same title; they are set only when the model has samples.
        /// </summary>
        private void InitializeControl()
        {
            cmbGene.Properties.Items.Clear();
            if (dataModel != null && dataModel.EndpointGenotypingSamples.Count > 0)
            {
                SetAxesNames(dataModel.DyesUsedInAnalysis.FirstOrDefault(), dataModel.DyesUsedInAnalysis.LastOrDefault());
            }

            InitGeneComboBox();
            UpdateCycleSelector();
        }

        /// <summary>
        /// Null or empty samples clear the snapshot, series and threshold annotations. Otherwise
        /// new samples are added, missing ones removed by Id, and samples whose Id matches but
        /// which no longer equal the snapshot are removed and re-added, which redraws them. Ids
        /// must be unique among the new samples, or SingleOrDefault throws. The snapshot is then
        /// rebuilt from clones.
        /// </summary>
        private void SetChartDataSource(EndpointGenotypingGene gene, IEnumerable<EndpointGenotypingSample> samples)
        {
            if (samples != null)
            {
                var newSamples = samples.ToList();
                if (newSamples.Count > 0)
                {
                    var addedSamples = newSamples.Except(currentSeries).ToList();
                    var missingSamples = currentSeries.Except(newSamples).ToList();
                    var updatedSamples = new List<EndpointGenotypingSample>();
                    currentSeries.ForEach(old =>
                    {
                        EndpointGenotypingSample updated = newSamples.SingleOrDefault(other => old.Id == other.Id);
                        if (updated != null && !updated.Equals(old))
                        {
                            updatedSamples.Add(updated);
                        }
                    });

                    chart.AddSeriesRange(addedSamples);

                    missingSamples.ForEach(x => chart.RemoveSerie(x.Id));
                    updatedSamples.ForEach(updated => chart.RemoveSerie(updated.Id));
                    chart.AddSeriesRange(updatedSamples);

                    currentSeries.Clear();
                    newSamples.ForEach(x => currentSeries.Add(x.Clone() as EndpointGenotypingSample));
                }
                else
                {
                    currentSeries.Clear();
                    chart.ClearSeries();
                    chart.ClearThresholdAnotations();
                }
            }
            else
            {
                currentSeries.Clear();
                chart.ClearSeries();
                chart.ClearThresholdAnotations();
            }

            // Axis ranges use the same 10% headroom as the export, and gene thresholds are drawn
            // only when series exist. UpdateSelection runs last so the shared selection applies to
            // the series just added.
            if (currentSeries.Count > 0)
            {
                chart.AxisX.Min = 0;
                chart.AxisY.Min = 0;
                var max = currentSeries.Max(x => x.EPF1Calculated);
                var maxX = max + max / 10;
                if (maxX != null)
                {
                    chart.AxisX.Max= maxX.Value;
                }

                var max2 = currentSeries.Max(x => x.EPF2Calculated);
                var maxY = max2 + max2 / 10;
                if (maxY != null)
                {
                    chart.AxisY.Max = maxY.Value;
                }

                if (gene != null)
                {
                    gene.ValidationEnabled = true;
                    chart.SetThresholdArea1(gene.MarkArea1Angle1, gene.UnknownArea1);
                    chart.SetThresholdArea2(gene.MarkArea2Angle1, gene.UnknownArea2);
                    chart.SetThresholdCircle(gene.ThresholdValue);
                }
            }
            UpdateSelection();
        }

        /// <summary>
        /// Loads scatter plot settings from the settings helper into the chart.
        /// </summary>
        private void SetSettings()
        {
            chart.SetScatterPlotSettings(Services.SettingsHelper.GetSettings());
        }

        /// <summary>
        /// Undoes the subscriptions made in the constructor, the controller setter and
        /// SetDataSource.
        /// </summary>
        private void UnsubscribeHandler()
        {
            if (endpointGenotypingWorkItemController != null)
            {
                endpointGenotypingWorkItemController.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "SelectSeriesRange");
            }
            chart.SelectionChanged -= ChartSelectionChanged;
            chart.SampleExcluded -= ChartSampleExcluded;
            chart.EndpointGenotypingThresholdChanged -= ThresholdChanged;

            cmbGene.SelectedValueChanged -= CmbGeneSelectedValueChanged;
            cycleSelector.SelectedCycleChanged -= CycleSelectorOnSelectedCycleChanged;

            if (dataModel != null && dataModel.EndpointGenotypingSamples != null)
            {
                dataModel.EndpointGenotypingSamples.ListChanged -= Samples_ListChanged;
            }
        }

        /// <summary>
        /// A missing gene yields a null list, which makes SetChartDataSource clear the chart.
        /// </summary>
        private void UpdateSeries()
        {
            EndpointGenotypingGene gene = GetSelectedGene();
            List<EndpointGenotypingSample> samples = GetRelatedSamples(gene);
            SetChartDataSource(gene, samples);
        }

        /// <summary>
        /// The stored name wins over the combo item; an empty string, as stored for the undefined
        /// entry, falls back to the combo. SingleOrDefault throws if two genes share the name.
        /// </summary>
        private EndpointGenotypingGene GetSelectedGene()
        {
            string item = string.Empty;
            if (!string.IsNullOrEmpty(selectedGeneName))
            {
                item = selectedGeneName;
            }
            else
            {
                var scatterPlotComboBoxItem = cmbGene.SelectedItem as ScatterPlotComboBoxItem;
                if(scatterPlotComboBoxItem != null)
                    item = scatterPlotComboBoxItem.GeneName;
            }
            EndpointGenotypingGene gene = null;
            if(item != null && dataModel != null)
                gene = dataModel.EndpointGenotypingGenes.SingleOrDefault(x => x.GeneName == item);
            return gene;
        }

        /// <summary>
        /// Returns the gene's samples that are not excluded, or null when there is no gene.
        /// </summary>
        private List<EndpointGenotypingSample> GetRelatedSamples(EndpointGenotypingGene gene)
        {
            List<EndpointGenotypingSample> list = null;
            if (gene != null)
            {
                list =
                    dataModel.EndpointGenotypingSamples.Where(x => x.GeneName == gene.GeneName && !x.Excluded).ToList();
            }
            return list;
        }
        /// <summary>
        /// Called by the event broker through the method name given in the subscription, so its
        /// name, signature and public access must stay as they are. It ignores events raised by
        /// this control and empty selections, so a selection cleared elsewhere is not cleared here.
        /// </summary>
        public void SelectSeriesRange(object sender, Infrastructure.Interface.EventArgs<Guid[]> e)
        {
            if (sender != this && e != null && e.Data != null && e.Data.Count() > 0)
            {
                UpdateSelection();
            }
        }

        private void ChartSampleExcluded(object sender, EventArgs<ISerieData> e)
        {
            ExcludeSample(e.Data);
        }

        /// <summary>
        /// Skipped while UpdateSelection is running or no controller is set. Each selected sample
        /// contributes both graph ids and Union drops duplicates, e.g. two samples sharing Graph1Id
        /// A with Graph2Ids B and C send A, B, C. No selection sends an empty array.
        /// </summary>
        private void ChartSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (endpointGenotypingWorkItemController != null && !handled)
            {
                if (e.SelectedSeries != null && dataModel != null)
                {
                    IEnumerable<EndpointGenotypingSample> samples = e.SelectedSeries.Select(x => x.Tag as EndpointGenotypingSample);
                    var graphIds = samples.Select(x => x.Graph1Id).Union(samples.Select(x => x.Graph2Id)).ToArray();
                    endpointGenotypingWorkItemController.ChangeSelection(this, graphIds);
                }
                else
                {
                    endpointGenotypingWorkItemController.ChangeSelection(this, new Guid[] { });
                }
            }
        }

        /// <summary>
        /// Stores the new name only for user picks, then refreshes the cycle selector and series.
        /// </summary>
        private void CmbGeneSelectedValueChanged(object sender, System.EventArgs e)
        {
            if (rememberGeneSelectionChange)
            {
                var selectedGene = cmbGene.SelectedItem as ScatterPlotComboBoxItem;
                if (selectedGene != null)
                {
                    selectedGeneName = selectedGene.GeneName;
                }
            }
            UpdateCycleSelector();
            UpdateSeries();
        }

        /// <summary>
        /// Only Reset and ItemChanged are handled; other change types leave the chart as it is.
        /// </summary>
        private void Samples_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    InitGeneComboBox();
                    UpdateCycleSelector();
                    UpdateSeries();
                    break;
                case ListChangedType.ItemChanged:
                    UpdateSeries();
                    break;
            }
        }

        private void ScatterPlotDisposed(object sender, System.EventArgs e)
        {
            UnsubscribeHandler();
        }

        /// <summary>
        /// Finds the gene through the combo item, not selectedGeneName, and Single throws unless
        /// exactly one gene has that name. List events are muted while the areas and threshold are
        /// set, and one ResetItem then reports both changes at once.
        /// </summary>
        private void ThresholdChanged(Object sender, EventArgs<IEndpointGenotypingThreshold> e)
        {
            if (e != null && e.Data != null)
            {
                var scatterPlotComboBoxItem = cmbGene.SelectedItem as ScatterPlotComboBoxItem;
                if (scatterPlotComboBoxItem != null)
                {
                    EndpointGenotypingGene gene = dataModel.EndpointGenotypingGenes.Single(x => x.GeneName == scatterPlotComboBoxItem.GeneName);
                    dataModel.EndpointGenotypingGenes.RaiseListChangedEvents = false;
                    gene.SetAreas(e.Data.MarkArea1.Angle1, e.Data.MarkArea1.Unknown, e.Data.MarkArea2.Angle1, e.Data.MarkArea2.Unknown);
                    gene.ThresholdValue = e.Data.ThresholdValue;
                    dataModel.EndpointGenotypingGenes.RaiseListChangedEvents = true;
                    dataModel.EndpointGenotypingGenes.ResetItem(dataModel.EndpointGenotypingGenes.IndexOf(gene));
                }
            }
        }

        #region Public properties

        public EndpointGenotypingWorkItemController EndpointGenotypingWorkItemController
        {
            get
            {
                return endpointGenotypingWorkItemController;
            }
            // A null value throws at the subscription below. Setting the controller again first
            // drops the old subscription and keeps this control's own chart, combo and sample
            // list handlers.
            set
            {
                if (endpointGenotypingWorkItemController != null)
                {
                    endpointGenotypingWorkItemController.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "SelectSeriesRange");
                }
                endpointGenotypingWorkItemController = value;
                endpointGenotypingWorkItemController.WorkItem.EventTopics["topic://SelectionChanged"].AddSubscription(this, "SelectSeriesRange", endpointGenotypingWorkItemController.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);
                UpdateSelection();
            }
        }

        /// <summary>
        /// Exposes the chart's plot area margins.
        /// </summary>
        public Margins PlotAreaMargin
        {
            get { return chart.PlotAreaMargin; }
        }

        /// <summary>
        /// Empty when the first gene was picked by default, even though a gene is on screen.
        /// </summary>
        public string SelectedGene
        {
            get { return selectedGeneName; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Selects every sample whose Graph1Id or Graph2Id is in the controller's selected graphs.
        /// It reads dataModel without a null check whenever the controller has selected graphs, so
        /// a data source must be set by then.
        /// </summary>
        public void UpdateSelection()
        {
            if (endpointGenotypingWorkItemController != null && endpointGenotypingWorkItemController.SelectedGraphs != null)
            {
                handled = true;
                var series = dataModel.EndpointGenotypingSamples
                    .Where(x => endpointGenotypingWorkItemController.SelectedGraphs.Contains(x.Graph1Id) || endpointGenotypingWorkItemController.SelectedGraphs.Contains(x.Graph2Id)).Select(x => x.Id);
                chart.SelectSeries(series);
                handled = false;
            }
        }

        /// <summary>
        /// Restores the saved gene; if it is no longer listed, the first gene is used and stored
        /// instead.
        /// </summary>
        public void InitializeFromUserSettings(DataModel.ScatterPlotUserSettings settings)
        {
            selectedGeneName = settings.SelectedGene;
            UpdateSelectedGene();
        }

        /// <summary>
        /// Renders the chart as it is currently shown.
        /// </summary>
        public Bitmap ChartToBitmap()
        {
            return chart.ChartToBitmap();
        }

        /// <summary>
        /// Used by InitializeControl with the first and last dye names.
        /// </summary>
        public void SetAxesNames(string xAxisName, string yAxisName)
        {
            chart.AxisX.Title.Text = xAxisName;
            chart.AxisY.Title.Text = yAxisName;
        }
        #endregion
    }
}
