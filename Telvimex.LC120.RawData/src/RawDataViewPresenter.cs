/*
 * Builds the raw data model for one experiment when its view becomes ready, lays out its views,
 * writes the layout back as experiment module data, and renders the data into an HTML report.
 * OnViewReady reads saved "RawData" module data from the parent experiment work item and creates a
 * DataModelBuilder. It also subscribes to the saving and focus-loss topics and hooks Initialized
 * before starting the build, so RawDataModel_Initialized can restore or default the layout.
 * ExperimentSavingHandler captures the current layout and calls PublishChanges, which updates the
 * domain model and then serializes the layout into module data. OnCloseView undoes the
 * subscriptions, clears the fields and disposes the builder and factory.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using log4net;
using System.Drawing;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.RawData.Controls;
using System.Linq;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.RawData.ModuleDataSchema;
using Telvimex.LC120.RawData.Properties;
using Telvimex.LC120.RawData.Views.AmplificationFluorescenceCycleView;
using Telvimex.LC120.RawData.Views.FluorescenceTimeView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using System.IO;
using Telvimex.LC120.RawData.Constants;
using Telvimex.LC120.Infrastructure.Common;
#endregion
namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// The presenter for the Raw Data view.
    /// </summary>
    public class RawDataViewPresenter : Presenter<IRawDataView>
    {
        #region Constants and Fields
        /// <summary>
        /// Logging helper object.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(RawDataViewPresenter));
        /// <summary>
        /// A reference to the analytical views controller.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        /// <summary>
        /// Builds the DataModel.
        /// </summary>
        private DataModelBuilder dataModelBuilder;
        /// <summary>
        /// The raw data model for this view.
        /// </summary>
        private RawDataModel rawDataModel;
        /// <summary>
        /// A factory for this view.
        /// </summary>
        private ViewFactory viewFactory;
        /// <summary>
        /// A service which allows to show dialogs.
        /// </summary>
        private IWindowsProviderService windowsProvider;
        /// <summary>
        /// The domain model container.
        /// </summary>
        private DomainModelContainer domainModelContainer;
        #endregion
        #region Properties
        /// <summary>
        /// Gets the data model.
        /// </summary>
        public RawDataModel DataModel
        {
            // Null before OnViewReady has run and again after OnCloseView.
            get { return rawDataModel; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Publishes changes to domain model.
        /// </summary>
        private void PublishChanges()
        {
            // The domain model is updated first; module data is then rebuilt from the layout
            // settings that the callers stored on rawDataModel.
            dataModelBuilder.UpdateDomainModel();
            //To make sure analysis work item is still alive when reaching this point
            UpdateModuleData();
        }
        /// <summary>
        /// Updates the module data.
        /// </summary>
        private void UpdateModuleData()
        {
            //create module data for raw data
            rawData rawData = new rawData();
            // The layout settings are serialized together with the list of supported view setting
            // types, and the root element of the result is embedded below.
            XmlDocument userSettingsDoc = XmlHelpers.Serialize(rawDataModel.LayoutManagerUserSettings, ViewUserSettingTypes.SupportedTypes);
            // The layout XML becomes the Any content of layoutUserSettings, so it nests inside the
            // rawData document.
            rawData.layoutUserSettings = new layoutUserSettingsType { Any = new[] { userSettingsDoc.DocumentElement } };
            // The whole rawData object is serialized, and its root element becomes the single
            // GeneralData entry.
            XmlDocument doc = XmlHelpers.Serialize(rawData);

            //add module data for raw data
            ControlledWorkItem<ExperimentWorkItemController> experimentWorkItem = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // Stored under the "RawData" key, the same key OnViewReady reads, so a layout saved
            // here is restored when the view next opens.
            experimentWorkItem.Controller.SetModuleData("RawData", new ModuleData { GeneralData = new[] { doc.DocumentElement } });
        }
        /// <summary>
        /// Creates bitmaps for all melting step's melting peak views.
        /// </summary>
        /// <returns>An enumeration holding the Bitmaps.</returns>
        private IEnumerable<KeyValuePair<string, Bitmap>> CreateMeltingPeaksBitmap()
        {
            // One entry per melting step, kept in step order; because this is a list, steps with
            // equal names give duplicate keys.
            var peakBitmaps = new List<KeyValuePair<string, Bitmap>>();
            //melting peak chart view creates
            var meltingFluorescenceTimeView = new MeltingFluorescenceTimeView();
            // A single view sized for reports is reused to draw every step.
            meltingFluorescenceTimeView.Size = ReportConstants.ChartViewReportSize;
            meltingFluorescenceTimeView.LegendVisible = true;
            meltingFluorescenceTimeView.SetData(rawDataModel);

            foreach (var kvp in rawDataModel.MeltingSteps)
            {
                // For example, two melting steps yield two name and bitmap pairs, each drawn from
                // the same view.
                peakBitmaps.Add(new KeyValuePair<string, Bitmap>(kvp.Name, meltingFluorescenceTimeView.CreateChartBitmap(kvp)));
            }
            // The list is filled eagerly, so every bitmap exists before the view is disposed; the
            // bitmaps themselves pass to the caller.
            meltingFluorescenceTimeView.Dispose();

            return peakBitmaps;
        }
        /// <summary>
        /// This method is the main Raw Data view close handler.
        /// </summary>
        public override void OnCloseView()
        {
            // Null if OnViewReady never ran or the view was already closed.
            if (analyticalViewsControllerBase != null)
            {
                var experimentSavingTopic = analyticalViewsControllerBase.WorkItem.EventTopics["topic://ExperimentSaving"];
                // Removes the same handler names that OnViewReady subscribed, so the topics stop
                // calling this presenter.
                experimentSavingTopic.RemoveSubscription(this, "ExperimentSavingHandler");

                EventTopic losingFocusTopic = analyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"];
                losingFocusTopic.RemoveSubscription(this, "LosingFocusHandler");
            }
            if (rawDataModel != null)
            {
                // Detached so the model no longer holds a reference back to this presenter.
                rawDataModel.Initialized -= RawDataModel_Initialized;
            }
            analyticalViewsControllerBase = null;
            if (viewFactory != null)
            {
                viewFactory.Dispose();
                viewFactory = null;
            }
            // This relies on OnViewReady having created the builder, since there is no null check
            // here.
            dataModelBuilder.Dispose();
            dataModelBuilder = null;
            // With the model cleared, the topic handlers do nothing if they are still invoked.
            rawDataModel = null;
            windowsProvider = null;
            // The base close runs last, after every resource of this presenter has been released.
            CloseView();
        }
        /// <summary>
        /// This method is the main Raw Data view ready handler.
        /// It initializes the necessary data structures.
        /// </summary>
        public override void OnViewReady()
        {
            var experimentWorkItem = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            // The domain model container is kept for the report context used in HtmlReport.
            domainModelContainer = experimentWorkItem.Controller.GetDomainModelContainer();

            //get the controller to get events of views included in analysis
            ControlledWorkItem<RawDataWorkItemController> analyticalViewsWorkItem = WorkItem as ControlledWorkItem<RawDataWorkItemController>;
            // The own work item must be a raw data work item; its controller supplies the event
            // topics and is passed to the builder and the view factory.
            analyticalViewsControllerBase = analyticalViewsWorkItem.Controller;

            //Hook up to publish events
            var experimentSavingTopic = analyticalViewsControllerBase.WorkItem.EventTopics["topic://ExperimentSaving"];
            // ThreadOption.UserInterface delivers the event on the UI thread, which the handler
            // needs because it reads the layout from the view.
            experimentSavingTopic.AddSubscription(this, "ExperimentSavingHandler", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);

            EventTopic losingFocusTopic = analyticalViewsControllerBase.WorkItem.EventTopics["topic://LosingFocus"];
            losingFocusTopic.AddSubscription(this, "LosingFocusHandler", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);

            var globalConfigurationService = WorkItem.Services.Get<IGlobalConfigurationService>();
            var dirtyStateManager = WorkItem.Services.Get<IDirtyStateManager>();
            windowsProvider = WorkItem.Services.Get<IWindowsProviderService>();
            var colorService = WorkItem.Services.Get<IColorResolvers>();

            XmlElement[] moduleData = null;
            // GetModuleData returns null when nothing has been saved yet; moduleData then stays
            // null and the build receives null.
            if (experimentWorkItem.Controller.GetModuleData("RawData") != null)
            {
                moduleData = experimentWorkItem.Controller.GetModuleData("RawData").GeneralData;
            }

            dataModelBuilder = new DataModelBuilder(experimentWorkItem.Controller.GetDomainModelContainer(), dirtyStateManager,
                                                    analyticalViewsControllerBase, globalConfigurationService, colorService);
            rawDataModel = dataModelBuilder.DataModel;
            // Published in the work item state under "RawDataModelId" so other parts of this work
            // item can reach the model.
            WorkItem.State["RawDataModelId"] = rawDataModel;

            viewFactory = new ViewFactory(WorkItem, analyticalViewsControllerBase);
            // The factory is set before the build because the Initialized handler passes
            // viewFactory to the layout manager.
            View.SetViewFactory(viewFactory);

            // Subscribed before BuildDataModel so that an Initialized event raised during the
            // build is not missed.
            rawDataModel.Initialized += RawDataModel_Initialized;
            dataModelBuilder.BuildDataModel(moduleData);

            base.OnViewReady();
        }
        /// <summary>
        /// Handles the experiment saving topic event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs{T}"/> instance containing the event data.
        /// </param>
        public void ExperimentSavingHandler(object sender, Infrastructure.Interface.EventArgs<string> e)
        {
            // The model is null after OnCloseView, so a late event is ignored.
            if (rawDataModel != null)
            {
                // The current layout is copied into the model first, because PublishChanges
                // serializes it from there.
                rawDataModel.LayoutManagerUserSettings = View.LayoutViewManager.GetUserSettings();
                PublishChanges();
            }
        }
        /// <summary>
        /// Handles the losing focus topic event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="LosingFocusEventArgs"/> instance containing the event data.
        /// </param>
        public void LosingFocusHandler(object sender, LosingFocusEventArgs e)
        {
            if (rawDataModel != null)
            {
                // Focus loss publishes without refreshing the layout settings, so the module data
                // keeps the layout captured at the last save.
                PublishChanges();
            }
        }
        /// <summary>
        /// Handles the Initialized event of the DataModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telvimex.LC120.Infrastructure.Common.DataModel.DataModelBase&lt;RawDataSource&gt;.InitializationEventArgs"/> instance containing the event data.</param>
        private void RawDataModel_Initialized(object sender, DataModelBase<RawDataSource>.InitializationEventArgs e)
        {
            // Initialization types other than Load and New leave the layout untouched.
            switch (e.InitializationType)
            {
                case DataModelInitializationType.Load:
                    // A loaded experiment with saved settings restores its layout; without them it
                    // falls back to the default views and warns the user.
                    if (rawDataModel.LayoutManagerUserSettings != null)
                    {
                        View.LayoutViewManager.InitializeFromUserSettings(rawDataModel.LayoutManagerUserSettings, viewFactory);
                    }
                    else
                    {
                        View.LayoutViewManager.ShowDefaultViews(viewFactory);
                        // The wait cursor is turned off while the warning is shown and switched
                        // back on afterwards, for the rest of the load.
                        windowsProvider.ShowWaitCursor = false;
                        windowsProvider.ShowWarning(Resource.UserSettingsLoadingWarningMessage, Resource.GenericWarningCaption);
                        windowsProvider.ShowWaitCursor = true;
                    }
                    break;
                case DataModelInitializationType.New:
                    // A new experiment always starts with the default views and no warning.
                    View.LayoutViewManager.ShowDefaultViews(viewFactory);
                    break;
            }
        }
        /// <summary>
        /// Creates the HTML report.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="name">The name.</param>
        /// <returns>A link for the navigation panel.</returns>
        public NavigationItem HtmlReport(string path, string name)
        {
            // Stays null, so no navigation link is returned, when no model exists.
            NavigationItem item = null;
            if (rawDataModel != null)
            {
                // The first chart plots fluorescence against time, using the time axis titles.
                var fluoChart = new BasicAnalysisChartControl<RawDataSource, LcChart>(new LcChart());
                fluoChart.Size = ReportConstants.ChartViewReportSize;
                fluoChart.Chart.Size = ReportConstants.ChartViewReportSize;
                fluoChart.Chart.IsTimeChart = true;
                fluoChart.Chart.DyeOrderDefinition = rawDataModel.DyeOrderDefinition;
                fluoChart.Chart.AxisX.Title.Text = FluorescenceTimeViewResources.XTimeAxisTitle;
                fluoChart.Chart.AxisY.Title.Text = FluorescenceTimeViewResources.YAxisTitle;
                fluoChart.Chart.IsLegendVisible = true;

                // Data is bound only when the source has entries; otherwise the chart is rendered
                // with its axes and titles but no series.
                if (rawDataModel.DataSource != null && rawDataModel.DataSource.Any())
                {
                    fluoChart.Chart.DyeOrderDefinition = rawDataModel.DyeOrderDefinition;
                    // The fluorescence creator receives the melting steps together with the data
                    // source.
                    fluoChart.SetData(rawDataModel.DataSource, new FluorescenceDataCreator<RawDataSource>(rawDataModel.MeltingSteps));
                }

                fluoChart.Chart.PlotAreaMargin.Bottom = 65;

                var ampChart = new BasicAnalysisChartControl<RawDataSource, LcChart>(new LcChart());
                ampChart.Size = ReportConstants.ChartViewReportSize;
                ampChart.Chart.Size = ReportConstants.ChartViewReportSize;
                // The second chart is not a time chart; its X labels are whole numbers with zero
                // decimals, under the cycle axis title.
                ampChart.Chart.IsTimeChart = false;
                ampChart.Chart.DyeOrderDefinition = rawDataModel.DyeOrderDefinition;
                ampChart.Chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
                ampChart.Chart.AxisX.LabelsFormat.Decimals = 0;
                ampChart.Chart.AxisX.Title.Text = AmplificationFluorescenceCycleResource.XAxisTitle;
                ampChart.Chart.AxisY.Title.Text = AmplificationFluorescenceCycleResource.YAxisTitle;
                ampChart.Chart.IsLegendVisible = true;
                if (rawDataModel.DataSource != null && rawDataModel.DataSource.Any())
                {
                    ampChart.Chart.DyeOrderDefinition = rawDataModel.DyeOrderDefinition;
                    ampChart.SetData(rawDataModel.DataSource, new BasicAnalysisSeriesDataCreator<RawDataSource>(AnalysisChartLinesType.Amplification));
                }
                ampChart.Chart.PlotAreaMargin.Bottom = 65;

                List<KeyValuePair<string, Bitmap>> peakBitmaps = null;
                // With no melting steps, peakBitmaps stays null and the report receives null for
                // the melting curves.
                if (rawDataModel.MeltingSteps.Count>0)
                {
                  peakBitmaps = CreateMeltingPeaksBitmap().ToList();
                }

                // The plate is built off screen, given a white background, and captured as a
                // bitmap for the report.
                var plate = new Plate<RawDataSource>();
                plate.Size = ReportConstants.PlateViewReportViewSize;
                plate.MinCellHeight = 45;
                plate.MinCellWidth = 50;
                plate.EmptyBackColor = Color.White;
                plate.BackColor = Color.White;
                plate.SetDataSource(rawDataModel.DataSource);

                var plateBitmap = new Bitmap(plate.Width, plate.Height);
                // The bitmap matches the plate's size, and the client rectangle is drawn into it.
                plate.DrawToBitmap(plateBitmap, plate.ClientRectangle);

                // The report is disposed when the using block ends, after the HTML file has been
                // written.
                using (var rawDataReport = new RawDataReport())
                {
                    // The report context combines the raw data model, the experiment and the dye
                    // order definition from the domain model container.
                    rawDataReport.SetDataSource(new RawDataReportContext(rawDataModel, domainModelContainer.Experiment, domainModelContainer.GetDyeOrderDefinition().ToList()));
                    rawDataReport.SetFluorescenceImage(fluoChart.Chart.ChartToBitmap());
                    rawDataReport.SetPlateViewImage(plateBitmap);
                    rawDataReport.SetAmplificationImage(ampChart.Chart.ChartToBitmap());
                    rawDataReport.SetMeltingCurvesImage(peakBitmaps);
                    rawDataReport.ExportToHtml(Path.Combine(path, name));
                }
                // The combined path must be absolute, or the Uri constructor throws
                // UriFormatException.
                item = new NavigationItem("RawData", new Uri(Path.Combine(path, name), UriKind.Absolute));
                // The charts, plate and plate bitmap are disposed only after the export has
                // finished.
                fluoChart.Dispose();
                ampChart.Dispose();
                plate.Dispose();
                plateBitmap.Dispose();
            }
            return item;
        }
        #endregion
    }
}
