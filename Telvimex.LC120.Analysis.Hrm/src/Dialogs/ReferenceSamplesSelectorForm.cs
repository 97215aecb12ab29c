/*
 * Provides a dialog for choosing HRM reference samples from a plate heat map or by whole group,
 * with a live preview of the difference curves. The constructor clones the model's data sources
 * and settings, so all recalculation and selection changes happen on private copies. Heat map
 * selections go through SelectionController into ProccessSelectionChange, and group check box
 * toggles go through GroupCheckBoxOnCheckedChanged into the same method. That method rewrites the
 * reference positions, recalculates the difference curves, redraws the reference series and then
 * resyncs the check boxes. The handleGroupCheckChange flag stops that resync from feeding back
 * into the check box handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Analysis.Hrm.Controls;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.ControlKit.Charts;

namespace Telvimex.LC120.Analysis.Hrm.Dialogs
{
    /// <summary>
    ///   Form to specify the reference samples.
    /// </summary>
    public class ReferenceSamplesSelectorForm : XtraForm
    {
        /// <summary>
        ///   The reference samples.
        /// </summary>
        public IEnumerable<string> ReferenceSamples
        {
            // Returns the positions held by the cloned settings, so they reflect the selection
            // made in this dialog and not the caller's model.
            get { return settings.ReferenceSamplePositions; }
        }

        /// <summary>
        /// Created once per form and reused, so UpdateReferenceSerie can remove the previous
        /// reference series before adding the new one and the chart never holds more than one.
        /// </summary>
        private Guid referenceSerieId = Guid.NewGuid();

        private IHrmCalculator hrmCalculator;

        private HeatMap<HrmDataSource> heatMapControl;

        private BasicAnalysisChartControl<HrmDataSource, LcChart> differencePlotChartControl;

        private IShellExtensionService shellExtensionService;

        private IWindowsProviderService windowsProviderService;

        /// <summary>
        /// Set to false by UpdateGroupCheckedState while it sets Checked in code. This keeps
        /// GroupCheckBoxOnCheckedChanged from treating those changes as user input and starting
        /// another selection round.
        /// </summary>
        private bool handleGroupCheckChange = true;

        /// <summary>
        /// Cloned rows of the model's data source. The heat map, the chart and the calculator all
        /// work on this list.
        /// </summary>
        private BindingList<HrmDataSource> dataSources;

        /// <summary>
        /// Clone of the model settings. ReferenceSamplePositions in it is rewritten on each
        /// selection change.
        /// </summary>
        private HrmSettings settings;

        /// <summary>
        /// Subtracted from the flow panel width when sizing each group check box; a 200 pixel panel
        /// gives 190 pixel boxes.
        /// </summary>
        private const int GroupPadding = 10;

        /// <summary>
        /// Applied as the chart's plot area top margin, leaving room for the docked title.
        /// </summary>
        private const int ChartTopPadding = 40;

        private const int ChartTitleSeparation = 15;

        private IContainer components;

        private LcGroupPanel buttonPanel;

        private SimpleButton btnOk;

        private SimpleButton btnCancel;

        private LcGroupPanel lcGroupPanel;

        private LabelControl baselineSamplesSelectionLabelControl;

        private CUIButtonProvider cuiButtonProvider;

        private CUIStyleProvider cuiStyleProvider;

        private SplitContainerControl splitContainerControl1;

        private LcGroupPanel groupsGroupPanel;

        private LcGroupPanel heatMapGroupPanel;

        private LcGroupPanel chartGroupPanel;

        private FlowLayoutPanel groupsFlowLayoutPanel;

        private LcGroupPanel lcGroupPanel1;

        private XtraScrollableControl groupsXtraScrollableControl;

        /// <summary>
        ///   Initializes a new instance of the <see cref="ReferenceSamplesSelectorForm" /> class.
        /// </summary>
        /// <param name="dataModel">The HRM data model.</param>
        /// <param name="shellExtensionService">The shell extension service.</param>
        /// <param name="hrmCalculator">The HRM calculator.</param>
        /// <param name="windowsProviderService">
        ///   The windows provider service.
        /// </param>
        /// <exception cref="ArgumentNullException">shellExtensionService</exception>
        public ReferenceSamplesSelectorForm(HrmDataModel dataModel,
            IShellExtensionService shellExtensionService, IHrmCalculator hrmCalculator,
            IWindowsProviderService windowsProviderService)
        {
            // The checks run before any field is set, so a failed argument leaves nothing half
            // initialized.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (dataModel.DataSource == null)
            {
                throw new ArgumentException(
                    "Data model data source cannot be null.", "dataModel");
            }

            if (shellExtensionService == null)
            {
                throw new ArgumentNullException("shellExtensionService");
            }

            if (hrmCalculator == null)
            {
                throw new ArgumentNullException("hrmCalculator");
            }

            if (windowsProviderService == null)
            {
                throw new ArgumentNullException("windowsProviderService");
            }

            this.shellExtensionService = shellExtensionService;
            this.hrmCalculator = hrmCalculator;
            this.windowsProviderService = windowsProviderService;
            this.dataSources = this.CreateDataSourceWorkCopy(dataModel.DataSource);
            this.settings = (HrmSettings)dataModel.Settings.Clone();

            // InitializeComponent has to run first because the later steps add controls to panels
            // it creates. InitializeDifferencePlot has to run before UpdateReferenceSerie, which
            // uses differencePlotChartControl.
            this.InitializeComponent();
            this.InitializeHeatMap(dataModel.DyeOrderDefinition, dataModel.PlateSize);
            this.InitializeGroups(dataModel.GroupsUsed);
            this.InitializeDifferencePlot(dataModel.MeltingPointsToLeaveOutCount);

            // Sets each group check box from the initial reference positions, then draws the
            // initial reference curve.
            this.UpdateGroupCheckedState();
            this.UpdateReferenceSerie();
        }

        /// <summary>
        ///   Creates the data source work copy.
        /// </summary>
        /// <param name="original">
        ///   The original.
        /// </param>
        /// <returns>
        ///	BindingList`1
        /// </returns>
        private BindingList<HrmDataSource> CreateDataSourceWorkCopy(BindingList<HrmDataSource> original)
        {
            // Each row is cloned, so the difference curves calculated in this dialog are written
            // to the copies and not to the caller's list.
            var workCopy = new BindingList<HrmDataSource>();
            foreach (var hrmDataSourceRow in original)
            {
                workCopy.Add((HrmDataSource)hrmDataSourceRow.Clone());
            }

            return workCopy;
        }

        /// <summary>
        ///   Initializes the heat map.
        /// </summary>
        /// <param name="dyeOrderDefinition">
        ///   The dye order definition.
        /// </param>
        /// <param name="plateSize">
        ///   Size of the plate.
        /// </param>
        private void InitializeHeatMap(IEnumerable<string> dyeOrderDefinition,
            Size plateSize)
        {
            // The heat map shows wells only and colours them by group through HrmGroupProvider.
            // Its dye filter, type filter and legend switching are all turned off.
            var provider = new HrmGroupProvider();
            this.heatMapControl = new HeatMap<HrmDataSource>(
                HeatMapType.WellsOnly, null, 
                this.shellExtensionService, provider)
            {
                ShowDyeFilterPanel = false,
                ShowTypeFilterPanel = false,
                EnableLegendSwitching = false
            };

            this.heatMapGroupPanel.Controls.Add(this.heatMapControl);
            this.heatMapControl.Dock = DockStyle.Fill;
            this.heatMapControl.PlateSize = plateSize;
            this.heatMapControl.DyeOrderDefinition = dyeOrderDefinition;
            // The heat map is bound to the working copy, so ResetBindings on that list after a
            // recalculation reaches the heat map as well.
            this.heatMapControl.SetPlateDataSource(this.dataSources);
            this.heatMapControl.ShowLegend = false;
            this.heatMapControl.GetUserSettings();
            // The initial selection is the graph ids of the rows whose Position is among the
            // cloned settings' reference positions. The controller then sends later heat map
            // selections back to ProccessSelectionChange.
            var controller = new SelectionController(this,
                this.dataSources
                    .Where(d => this.settings.ReferenceSamplePositions.Contains(d.Position))
                    .Select(d => d.GraphId)
                    .ToArray());
            this.heatMapControl.AnalyticalViewsControllerBase = controller;
        }

        /// <summary>
        /// This provider creates the HrmGroup Heatmap view
        /// </summary>
        private class HrmGroupProvider : IHeatMapDataProvider
        {
            /// <summary>
            /// Fixed legend width reported to the heat map, even though CreateLegendControl returns
            /// an empty control.
            /// </summary>
            private const int DefaultLegendWidth = 145;
            
            private static readonly Color RemovedColor = Color.White;
            
            public string Name
            {
                get { return string.Empty; }
            }

            public int LegendWidth
            {
                get { return DefaultLegendWidth; }
            }

            public Color GetColor(IHeatMapItem item)
            {
                // The cast assumes every item the heat map passes in is an HrmDataSource, which
                // holds because the plate source is the dataSources list.
                var dataSource = (HrmDataSource)item;
                Color borderColor;

                // Removed samples are drawn white. Other samples take the colour of their group
                // type, so wells of one group share a colour.
                if (dataSource.Removed)
                {
                    borderColor = RemovedColor;
                }
                else
                {
                    borderColor = HrmDataModel.GetGroupColor(dataSource.Group.GroupType);
                }

                return borderColor;
            }
            
            public string GetToolTipPart(IHeatMapItem item)
            {
                var dataSource = (HrmDataSource)item;
                        
                // The tooltip part is the group name formatted with the current culture.
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Resources.HrmGroupToolTipFormat,
                    dataSource.GroupName);
            }

            public XtraUserControl CreateLegendControl()
            {
                return new XtraUserControl();
            }
        }

        /// <summary>
        /// Selection controller.
        /// </summary>
        private class SelectionController : AnalyticalViewsControllerBase
        {
            /// <summary>
            /// ReferenceSamplesSelectorForm instance.
            /// </summary>
            private ReferenceSamplesSelectorForm referenceSamplesSelector;

            /// <summary>
            /// Graph ids collection.
            /// </summary>
            private IEnumerable<Guid> selectedGraphIds;

            /// <summary>
            /// Initializes a new instance of the <see cref="SelectionController" /> class.
            /// </summary>
            /// <param name="referenceSamplesSelector">
            /// The reference samples selector.
            /// </param>
            /// <param name="selectedGraphIds">
            /// The selected graph ids.
            /// </param>
            /// <exception cref="ArgumentNullException">
            /// referenceSamplesSelector
            /// </exception>
            public SelectionController(
                ReferenceSamplesSelectorForm referenceSamplesSelector,
                IEnumerable<Guid> selectedGraphIds)
            {
                // selectedGraphIds is not checked and is stored as given.
                if (referenceSamplesSelector == null)
                {
                    throw new ArgumentNullException("referenceSamplesSelector");
                }

                this.referenceSamplesSelector = referenceSamplesSelector;
                this.selectedGraphIds = selectedGraphIds;
            }

            /// <summary>
            /// Gets the selected graphs.
            /// </summary>
            /// <value>
            /// The selected graphs.
            /// </value>
            public override IEnumerable<Guid> SelectedGraphs
            {
                // Returns the ids given at construction. ChangeSelection passes new selections to
                // the form and does not change this field.
                get { return this.selectedGraphIds; }
            }

            /// <summary>
            /// Changes the selection.
            /// </summary>
            /// <param name="sender">
            ///   The sender.
            /// </param>
            /// <param name="selectedGraphs">
            ///   The selected graphs.
            /// </param>
            public override void ChangeSelection(object sender, Guid[] selectedGraphs)
            {
                // Every heat map selection change, from any sender, replaces the whole reference
                // selection with the given graph ids.
                this.referenceSamplesSelector.ProccessSelectionChange(selectedGraphs);
            }
        }

        /// <summary>
        ///   Initializes the groups.
        /// </summary>
        /// <param name="groupsUsed">
        ///   The groups used.
        /// </param>
        private void InitializeGroups(IEnumerable<HrmGroup> groupsUsed)
        {
            // Builds the list of groups that get a check box. The first negative control group and
            // the first standard group are removed, and every other group used stays.
            var positiveHrmControlGroups = new List<HrmGroup>(groupsUsed);
            var negativeHrmControlGroup = positiveHrmControlGroups.FirstOrDefault(
                g => g.GroupType == GroupingEnum.HrmNegativeControl);

            if (negativeHrmControlGroup != null)
            {
                positiveHrmControlGroups.Remove(negativeHrmControlGroup);
            }

            var standardGroup = positiveHrmControlGroups.FirstOrDefault(
                g => g.GroupType == GroupingEnum.Standard);

            if (standardGroup != null)
            {
                positiveHrmControlGroups.Remove(standardGroup);
            }
            
            // Create GroupCheckBoxes
            ResultAction<GroupCheckBox> action = null;
            HrmGroup hrmGroup = null;
            foreach (var group in positiveHrmControlGroups)
            {
                hrmGroup = group;
                if (action == null)
                {
                    action = delegate(out GroupCheckBox groupCheckBox)
                        {
                            // Boxes start unchecked. UpdateGroupCheckedState sets their real state
                            // after construction.
                            groupCheckBox = new GroupCheckBox(hrmGroup.GroupName, HrmDataModel.GetGroupColor(hrmGroup.GroupType), false);
                            groupCheckBox.Size =
                                new Size(this.groupsFlowLayoutPanel.Width - GroupPadding,
                                         groupCheckBox.Height);
                            // The handler is attached before the box is added, so any later
                            // Checked change, whether from the user or from code, reaches
                            // GroupCheckBoxOnCheckedChanged.
                            groupCheckBox.CheckedChanged += this.GroupCheckBoxOnCheckedChanged;
                            this.groupsFlowLayoutPanel.Controls.Add(groupCheckBox);
                        };
                }

                DisposeHelper.SafePerformAction(action);
            }
        }

        /// <summary>
        /// Initializes the difference plot.
        /// </summary>
        /// <param name="meltingPointsToLeaveOutCount">
        /// The melting points to leave out count.
        /// </param>
        private void InitializeDifferencePlot(int meltingPointsToLeaveOutCount)
        {
            // The delegate both creates the chart and assigns differencePlotChartControl. The
            // lines after SafePerformAction depend on that assignment having happened.
            ResultAction<LcChart> action = delegate(out LcChart chart)
                {
                    chart = new LcChart();
                    this.differencePlotChartControl =
                        new BasicAnalysisChartControl<HrmDataSource, LcChart>(chart);
            };

            DisposeHelper.SafePerformAction(action);
            this.differencePlotChartControl.Dock = DockStyle.Fill;
            this.differencePlotChartControl.Chart.AxisX.Title.Text =
                Resources.TemperatureChartAxisCaption;
            this.differencePlotChartControl.Chart.AxisY.Title.Text =
                Resources.DifferenceChartAxisCaption;

            // Add title
            ResultAction<TitleDockable> titleAction = delegate(out TitleDockable title)
                {
                    title = new TitleDockable(Resources.DifferencePlotPreviewTitle)
                        {
                            Dock = DockArea.Top,
                            Separation = ChartTitleSeparation
                        };
                    this.differencePlotChartControl.Chart.Titles.Add(title);
                };

            DisposeHelper.SafePerformAction(titleAction);

            // Create Chart...
            this.differencePlotChartControl.Chart.PlotAreaMargin.Top = ChartTopPadding;
            this.differencePlotChartControl.Chart.EnableAxisScaling = false;
            this.differencePlotChartControl.Chart.UpperToolBarVisible = false;
            this.differencePlotChartControl.Chart.IsFilterPanelVisible = false;
            // Selected series are drawn with the same alpha as unselected ones, so selecting in
            // the preview does not emphasise any curve.
            this.differencePlotChartControl.Chart.AlphaPartSelectedSerieColor = 
                this.differencePlotChartControl.Chart.AlphaPartUnselectedSerieColor;
            // The chart is bound to the same working list and draws difference series built from
            // the cloned settings. The meltingPointsToLeaveOutCount value from the model is passed
            // on to the series creator.
            this.differencePlotChartControl.SetData(this.dataSources, 
                new HrmChartSeriesCreator(HrmSeriesType.Difference, this.settings, meltingPointsToLeaveOutCount));
            this.chartGroupPanel.Controls.Add(this.differencePlotChartControl);
        }

        /// <summary>
        /// The group check box on checked changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        private void GroupCheckBoxOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            // Skipped while UpdateGroupCheckedState is setting boxes in code.
            if (this.handleGroupCheckChange)
            {
                // The new selection is every sample of every checked group, so any partial
                // selection inside an unchecked group is dropped. Example: A is checked with 4
                // samples and B is unchecked with 2 of its 5 selected; toggling any box gives A's
                // 4 samples only.
                var checkedGroups = this.groupsFlowLayoutPanel.Controls.OfType<GroupCheckBox>()
                    .Where(g => g.Checked).Select(c => c.GroupName).ToArray();
                var referenceSamples = this.dataSources.Where(
                    d => checkedGroups.Contains(d.GroupName)).Select(g => g.GraphId).ToArray();

                // The heat map is told to select the same series first, so its view matches before
                // the settings and curves are rebuilt.
                this.heatMapControl.SelectSeriesRange(this, new Infrastructure.Interface.EventArgs<Guid[]>(referenceSamples));
                this.ProccessSelectionChange(referenceSamples);
            }
        }

        /// <summary>
        /// Updates the state of the group check.
        /// </summary>
        private void UpdateGroupCheckedState()
        {
            // Resetting the flag in finally ensures check box events are handled again even if
            // counting throws.
            this.handleGroupCheckChange = false;
            try
            {
                var referenceSamples = this.dataSources
                    .Where(d => this.settings.ReferenceSamplePositions.Contains(d.Position)).ToArray();
                foreach (var groupCheckBox in this.groupsFlowLayoutPanel.Controls.OfType<GroupCheckBox>())
                {
                    // A box is checked only when every sample of its group is a reference sample.
                    // With 4 samples and 3 references, 4 != 3 and the box is unchecked. A group
                    // with no samples gives 0 == 0 and is checked.
                    var groupSamplesCount = this.dataSources.Count(d => d.GroupName == groupCheckBox.GroupName);
                    var referenceGroupSampleCount = referenceSamples.Count(d => d.GroupName == groupCheckBox.GroupName);
                    groupCheckBox.Checked = (groupSamplesCount == referenceGroupSampleCount);
                }
            }
            finally
            {
                this.handleGroupCheckChange = true;
            }
        }

        /// <summary>
        /// Updates the reference serie.
        /// </summary>
        private void UpdateReferenceSerie()
        {
            // The old series is removed by its fixed id before a new one is built. If
            // CreateReferenceCurve returns null, the chart is left with no reference series.
            this.differencePlotChartControl.Chart.RemoveSerie(this.referenceSerieId);
            var points = HrmChartSeriesCreator.CreateReferenceCurve(this.dataSources, this.settings);
            if (points != null)
            {
                string dyeName = null;

                // The dye name comes from the first row and stays null when the list is empty.
                if (this.dataSources.Any())
                {
                    dyeName = this.dataSources.First().Dye;
                }

                ISerieData serie = new ReferenceSerieInfo(points, referenceSerieId, dyeName);

                this.differencePlotChartControl.Chart.AddSerie(serie);
            }
        }

        private void RecalculateDifferenceCurves()
        {
            // List change events are suspended while the calculator writes new curves into the
            // rows. ResetBindings afterwards sends one refresh to the bound heat map and chart
            // instead of one per change.
            this.dataSources.RaiseListChangedEvents = false;
            // success starts true and is only changed inside the wait cursor delegate, where it
            // takes the calculator's result.
            bool success = true;
            this.windowsProviderService.PerformWithWaitCursor(() =>
                {
                    success = this.hrmCalculator.CalculateDifferenceCurves(this.settings, this.dataSources, false);
                });

            // A failed calculation shows an error message, but events are still turned back on and
            // the views are refreshed with whatever the rows now hold.
            if (!success)
            {
                this.windowsProviderService.ShowDetailedErrorMessage(
                    Resources.CalculationErrorText, Resources.CalculationErrorCaption);
            }

            this.dataSources.RaiseListChangedEvents = true;
            this.dataSources.ResetBindings();
        }

        /// <summary>
        /// Processes the selection change.
        /// </summary>
        /// <param name="selectedGraphIds">
        /// The selected graph ids.
        /// </param>
        public void ProccessSelectionChange(IEnumerable<Guid> selectedGraphIds)
        {
            // Selected ids that match no row are ignored. An empty set clears all reference
            // positions.
            var selectedDataSources = this.dataSources
                    .Where(d => selectedGraphIds.Contains(d.GraphId)).ToArray();
            // The position list is replaced as a whole, so the order in the settings follows the
            // order of rows in dataSources, not the order of the ids.
            this.settings.ReferenceSamplePositions.Clear();
            foreach (var dataSource in selectedDataSources)
            {
                this.settings.ReferenceSamplePositions.Add(dataSource.Position);
            }

            // The order matters: the curves are recalculated from the new positions, then the
            // reference series is redrawn, then the check boxes are resynced to the final
            // selection.
            this.RecalculateDifferenceCurves();
            this.UpdateReferenceSerie();
            this.UpdateGroupCheckedState();
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here. Child controls are released
            // by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReferenceSamplesSelectorForm));
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme6 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme7 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme8 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme9 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme10 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme11 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme12 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme13 = new CUIColorScheme();
            this.buttonPanel = new LcGroupPanel();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.lcGroupPanel = new LcGroupPanel();
            this.splitContainerControl1 = new SplitContainerControl();
            this.heatMapGroupPanel = new LcGroupPanel();
            this.lcGroupPanel1 = new LcGroupPanel();
            this.groupsGroupPanel = new LcGroupPanel();
            this.groupsXtraScrollableControl = new XtraScrollableControl();
            this.groupsFlowLayoutPanel = new FlowLayoutPanel();
            this.chartGroupPanel = new LcGroupPanel();
            this.baselineSamplesSelectionLabelControl = new LabelControl();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.cuiButtonProvider = new CUIButtonProvider();
            this.buttonPanel.SuspendLayout();
            this.lcGroupPanel.SuspendLayout();
            ((ISupportInitialize)this.splitContainerControl1).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.lcGroupPanel1.SuspendLayout();
            this.groupsGroupPanel.SuspendLayout();
            this.groupsXtraScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme1);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiButtonProvider.SetButtonKind(this.btnOk, ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, ButtonKind.Normal);
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme3);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            // 
            // lcGroupPanel
            // 
            this.lcGroupPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.lcGroupPanel.BorderColor = Color.FromArgb(250, 250, 250);
            this.lcGroupPanel.Controls.Add(this.splitContainerControl1);
            this.lcGroupPanel.Controls.Add(this.baselineSamplesSelectionLabelControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel, cuiColorScheme4);
            resources.ApplyResources(this.lcGroupPanel, "lcGroupPanel");
            this.lcGroupPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.lcGroupPanel.HeaderPanelHeight = 0;
            this.lcGroupPanel.Name = "lcGroupPanel";
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.cuiStyleProvider.SetCUIColorScheme(this.splitContainerControl1, cuiColorScheme5);
            this.splitContainerControl1.FixedPanel = SplitFixedPanel.None;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.heatMapGroupPanel);
            this.splitContainerControl1.Panel1.Controls.Add(this.lcGroupPanel1);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.chartGroupPanel);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 264;
            // 
            // heatMapGroupPanel
            // 
            this.heatMapGroupPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.heatMapGroupPanel.BorderColor = Color.FromArgb(212, 226, 239);
            this.cuiStyleProvider.SetCUIColorScheme(this.heatMapGroupPanel, cuiColorScheme6);
            resources.ApplyResources(this.heatMapGroupPanel, "heatMapGroupPanel");
            this.heatMapGroupPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.heatMapGroupPanel.HeaderPanelHeight = 0;
            this.heatMapGroupPanel.Name = "heatMapGroupPanel";
            // 
            // lcGroupPanel1
            // 
            this.lcGroupPanel1.BackColor = Color.FromArgb(212, 226, 239);
            this.lcGroupPanel1.BorderColor = Color.FromArgb(212, 226, 239);
            this.lcGroupPanel1.Controls.Add(this.groupsGroupPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this.lcGroupPanel1, cuiColorScheme7);
            resources.ApplyResources(this.lcGroupPanel1, "lcGroupPanel1");
            this.lcGroupPanel1.HeaderColor = Color.FromArgb(228, 238, 245);
            this.lcGroupPanel1.HeaderPanelHeight = 0;
            this.lcGroupPanel1.Name = "lcGroupPanel1";
            // 
            // groupsGroupPanel
            // 
            resources.ApplyResources(this.groupsGroupPanel, "groupsGroupPanel");
            this.groupsGroupPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.groupsGroupPanel.BorderColor = Color.FromArgb(250, 250, 250);
            this.groupsGroupPanel.Controls.Add(this.groupsXtraScrollableControl);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupsGroupPanel, cuiColorScheme8);
            this.groupsGroupPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.groupsGroupPanel.HeaderPanelHeight = 20;
            this.groupsGroupPanel.Name = "groupsGroupPanel";
            // 
            // groupsXtraScrollableControl
            // 
            this.groupsXtraScrollableControl.Controls.Add(this.groupsFlowLayoutPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this.groupsXtraScrollableControl, cuiColorScheme9);
            resources.ApplyResources(this.groupsXtraScrollableControl, "groupsXtraScrollableControl");
            this.groupsXtraScrollableControl.Name = "groupsXtraScrollableControl";
            // 
            // groupsFlowLayoutPanel
            // 
            resources.ApplyResources(this.groupsFlowLayoutPanel, "groupsFlowLayoutPanel");
            this.cuiStyleProvider.SetCUIColorScheme(this.groupsFlowLayoutPanel, cuiColorScheme10);
            this.groupsFlowLayoutPanel.Name = "groupsFlowLayoutPanel";
            // 
            // chartGroupPanel
            // 
            this.chartGroupPanel.BackColor = Color.FromArgb(212, 226, 239);
            this.chartGroupPanel.BorderColor = Color.FromArgb(212, 226, 239);
            this.cuiStyleProvider.SetCUIColorScheme(this.chartGroupPanel, cuiColorScheme11);
            resources.ApplyResources(this.chartGroupPanel, "chartGroupPanel");
            this.chartGroupPanel.HeaderColor = Color.FromArgb(228, 238, 245);
            this.chartGroupPanel.HeaderPanelHeight = 0;
            this.chartGroupPanel.Name = "chartGroupPanel";
            // 
            // baselineSamplesSelectionLabelControl
            // 
            resources.ApplyResources(this.baselineSamplesSelectionLabelControl, "baselineSamplesSelectionLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(this.baselineSamplesSelectionLabelControl, cuiColorScheme12);
            this.baselineSamplesSelectionLabelControl.Name = "baselineSamplesSelectionLabelControl";
            // 
            // ReferenceSamplesSelectorForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lcGroupPanel);
            this.Controls.Add(this.buttonPanel);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme13);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReferenceSamplesSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.buttonPanel.ResumeLayout(false);
            this.lcGroupPanel.ResumeLayout(false);
            this.lcGroupPanel.PerformLayout();
            ((ISupportInitialize)this.splitContainerControl1).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.lcGroupPanel1.ResumeLayout(false);
            this.groupsGroupPanel.ResumeLayout(false);
            this.groupsXtraScrollableControl.ResumeLayout(false);
            this.groupsXtraScrollableControl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
