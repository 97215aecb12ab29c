/*
 * Builds and refreshes the Tm calling analysis data model, which is shared state held in the
 * DataModel property. The constructor creates an empty model. ExtractSerializedData deserializes
 * the stored general and calculated XML parts and extracts fresh data sources from the experiment
 * for the stored melting step. It then overlays each stored Tm value, color, exclusion flag and
 * dash style by graph id, and attaches the loaded schema objects to the container.
 * UpdateDataModel(container) uses those objects to restore layout, gene and sample settings, the
 * melting step and peak areas before the base update, and afterwards links each data source to its
 * settings. UpdateDataModel(scope) re-extracts data for the current melting step, keeps each
 * graph's exclusion and color, and reruns the calculation manager.
 */
namespace Telvimex.LC120.Analysis.TmCalling
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;

    using log4net;

    using Telvimex.LC120.Analysis.TmCalling.DataModel;
    using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas;
    using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated;
    using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral;
    using Telvimex.LC120.Analysis.TmCalling.Properties;
    using Telvimex.LC120.Analysis.TmCalling.Services;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Common;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
    using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.Data;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    #endregion

    /// <summary>
    ///   Contains all services and functions needed to build the Tm Calling data model
    /// </summary>
    public class DataModelBuilder : AnalysisDataModelBuilder<TmCallingDataModel, TmCallingDataSource, TmCallingSettings, 
        GeneSettings, SampleSettings, TmCallingAnalysisDataContainer, DataModelCalculationManager>
    {
        #region Static Fields

        /// <summary>
        ///   Log writer instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelBuilder));

        #endregion

        #region Fields

        /// <summary>
        ///   The Tm melting peak calculator service instance.
        /// </summary>
        private readonly IMeltingPeakCalculator meltingPeakCalculator;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Required collaborator, which the constructor rejects when null; it is used only in
        /// ExtractSerializedData to read the general and calculated parts of the stored module
        /// data.
        /// </summary>
        private readonly ITmCallingDataModelDeserializer dataModelDeserializer;

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataModelBuilder" /> class
        /// </summary>
        /// <param name="domainModelContainer"> The domain model container. </param>
        /// <param name="dirtyStateManager">dirty state manager instance.</param>
        /// <param name="meltingPeakCalculator"> The  melting peak calculator service instance. </param>
        /// <param name="dataModelDeserializer"> The  data model deserializer. </param>
        /// <param name="analyticalViewsControllerBase">The analytical view controller base.</param>
        /// <param name="globalConfigurationService">The global configuration service.</param>
        /// <param name="analysisName">Name of the analysis.</param>
        public DataModelBuilder(DomainModelContainer domainModelContainer, IDirtyStateManager dirtyStateManager,
            IMeltingPeakCalculator meltingPeakCalculator, ITmCallingDataModelDeserializer dataModelDeserializer,
            AnalyticalViewsControllerBase analyticalViewsControllerBase, IGlobalConfigurationService globalConfigurationService,
            string analysisName)
            : base(domainModelContainer,analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
            // Only the deserializer is checked here; the melting peak calculator is stored as
            // given, even when null.
            if (dataModelDeserializer == null)
            {
                throw new ArgumentNullException("dataModelDeserializer");
            }

            this.dataModelDeserializer = dataModelDeserializer;
            // Kept only so CreateCalculationManager can hand it to the calculation manager
            // together with the model and the dirty state manager.
            this.meltingPeakCalculator = meltingPeakCalculator;
            
            // Runs last so that DataModel is populated as soon as the object exists; it reads
            // PlateSize.Value and the dye order definition, which must therefore already be usable
            // once the base constructor has finished.
            this.CreateEmptyDataModel();
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Updates the data model and draws the charts()
        /// </summary>
        /// <param name="dataContainer">
        ///   The data container.
        /// </param>
        public override void UpdateDataModel(TmCallingAnalysisDataContainer dataContainer)
        {
            // A null container is rejected before any part of the model is touched.
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            // GeneralLoadedData is assigned in ExtractSerializedData but not in
            // ExtractDomainModelData, so for a container built without stored data this whole
            // restore phase is skipped and only the base update runs.
            if (dataContainer.GeneralLoadedData != null)
            {
                // BuildUserConfiguration throws ArgumentNullException when
                // layoutManagerUserSettings is absent, so any loaded general data must carry a
                // layout section.
                DataModel.LayoutManagerUserSettings =
                    this.BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);
                
                //  Do not fire LIST_CHANGED causing double refresh cycle on startup
                DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
                DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;
                
                // ReadStoredSettings appends the loaded gene and sample entries to the lists that
                // are already on the model rather than replacing them, and it does so while both
                // lists have list-changed events switched off.
                this.ReadStoredSettings(DataModel.Settings, dataContainer.GeneralLoadedData.settings);
                
                // Events are switched back on only after all of the stored entries are in place,
                // so listeners receive no per-item notices for entries added during the restore.
                DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
                DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;
                
                {    //  Update melting step number
                    // The Specified flag marks whether the optional value was present in the XML;
                    // when it is false, MeltingStepNumber keeps whatever value it already had.
                    if (dataContainer.GeneralLoadedData.meltingStepNumberSpecified)
                    {
                        DataModel.MeltingStepNumber = dataContainer.GeneralLoadedData.meltingStepNumber;
                    }
                }
                // RestorePeakAreas returns an empty list for a missing collection, while
                // RestorePeakArea returns null for a missing calibrator area, so PeakAreas is
                // never null here but CalibratorPeakArea can be.
                DataModel.PeakAreas = this.RestorePeakAreas(dataContainer.GeneralLoadedData.markAreas);
                DataModel.CalibratorPeakArea = this.RestorePeakArea(dataContainer.GeneralLoadedData.calibratorPeakArea);
            }

            // The linking loop below walks DataModel.DataSource after this call, so it relies on
            // whatever items the base update leaves in that list.
            base.UpdateDataModel(dataContainer);

            if (dataContainer.GeneralLoadedData != null)
            {
                DataModel.DataSource.RaiseListChangedEvents = false;

                // List-changed events are off for the duration of the loop, so assigning settings
                // to many items raises no notices through the bound list.
                foreach (TmCallingDataSource item in DataModel.DataSource)
                {
                    // First throws InvalidOperationException when no gene settings entry has the
                    // item's gene name, so every gene present in the data must appear in the
                    // stored gene settings; when names repeat, the first entry wins.
                    item.GeneSettings =
                        DataModel.Settings.GeneSettings.First(s => s.GeneName == item.GeneName);
                    // FirstOrDefault is used for samples, so an item whose sample name is missing
                    // from the stored settings keeps a null SampleSettings instead of failing the
                    // update.
                    item.SampleSettings =
                        DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == item.SampleName);
                }

                // Events are restored after all items have been linked to their settings.
                DataModel.DataSource.RaiseListChangedEvents = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates empty data model.
        /// </summary>
        /// <returns>Data model instance.</returns>
        private TmCallingDataModel CreateEmptyDataModel()
        {
            // Starts with an empty binding list so bound controls have a non-null source before
            // any data is loaded.
            var emptySource = new BindingList<TmCallingDataSource>();
            // Replaces any previous model outright; the returned value is the same instance as
            // DataModel, and the constructor ignores it.
            DataModel = new TmCallingDataModel();
            DataModel.DataSource = emptySource;
            DataModel.Settings = new TmCallingSettings();
            DataModel.PlateSize = base.PlateSize.Value;
            DataModel.DyeOrderDefinition = this.GetDyeOrderDefinition();
            return DataModel;
        }

        /// <summary>
        /// Builds the user configuration.
        /// </summary>
        /// <param name="loadedUserConfiguration">The loaded user configuration.</param>
        /// <returns>
        /// Returns instance of <see cref="UserConfigurationContainer" />.
        /// </returns>
        /// <exception cref="InvalidOperationException">Is thrown when the logically incoherent type selected for a heat map.</exception>
        private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
        {
            // A null layout section is rejected outright; the caller passes the
            // layoutManagerUserSettings of the loaded general data.
            if (loadedUserConfiguration == null)
            {
                throw new ArgumentNullException("loadedUserConfiguration");
            }

            // All four view slots are translated whatever NumberOfShownViews says, and
            // GetViewUserSettings reads from each container without a null check, so all four view
            // containers must be present in the file.
            var userConfiguration = new UserConfigurationContainer
            {
                NumberOfShownViews = this.GetViewsCount(loadedUserConfiguration),
                SplitterPositions = this.GetSplitterPositions(loadedUserConfiguration),
                View1UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view1UserSettingsContainer),
                View2UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view2UserSettingsContainer),
                View3UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view3UserSettingsContainer),
                View4UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view4UserSettingsContainer)
            };
            
            return userConfiguration;
        }

        /// <summary>
        /// Gets the views count.
        /// </summary>
        /// <param name="layoutConfiguration">The layout configuration.</param>
        /// <returns>
        /// Returns view state from the schema compliant structure.
        /// </returns>
        private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
        {
            // Null is rejected here as well as in the caller, because the switch below needs the
            // value.
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            ViewsCount state;
            // Maps the five schema values one to one onto ViewsCount; any other value, such as an
            // integer cast to the enum, reaches the default branch and throws.
            switch (layoutConfiguration.numberOfShownViews)
            {
                case layoutConfigurationTypeNumberOfShownViews.None:
                        state = ViewsCount.None;
                        break;
                case layoutConfigurationTypeNumberOfShownViews.OneView:
                        state = ViewsCount.OneView;
                        break;
                case layoutConfigurationTypeNumberOfShownViews.TwoViews:
                        state = ViewsCount.TwoViews;
                        break;
                case layoutConfigurationTypeNumberOfShownViews.ThreeViews:
                        state = ViewsCount.ThreeViews;
                        break;
                case layoutConfigurationTypeNumberOfShownViews.FourViews:
                        state = ViewsCount.FourViews;
                        break;
                default:
                    throw new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.",
                        layoutConfiguration.numberOfShownViews));
            }

            return state;
        }

        /// <summary>
        ///   Gets the splitter positions.
        /// </summary>
        /// <param name="layoutConfiguration"> The layout configuration. </param>
        /// <returns> Returns instance of <see cref="SplitterPositions" /> </returns>
        private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
        {
            // Null is rejected before the nested splitter object is read.
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }
            
            // The nested splitterPosition object is dereferenced directly, so it must exist; the
            // three ratios are copied without any range checks.
            var splitPositions = new SplitterPositions()
                                     {
                                         BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                                         MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                                         TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
                                     };
            return splitPositions;
        }

        /// <summary>
        /// Gets the view user settings.
        /// </summary>
        /// <param name="viewUserSettings">The view user settings container.</param>
        /// <returns>Returns instance of <see cref="ViewUserSettingsContainer"/>.</returns>
        /// <exception cref="InvalidOperationException">if <paramref name="viewUserSettings"/> is contained a user settings which type is incompatible with neccesry user settings interface.</exception>
        private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
        {
            // viewUserSettings is not checked for null, so reading shownViewId throws
            // NullReferenceException for a missing container.
            var userSettingsContainer = new ViewUserSettingsContainer();
            userSettingsContainer.ShownViewId = viewUserSettings.shownViewId;

            var userSettings = viewUserSettings.userSettings;
            // The first matching type check decides which translator runs. A null userSettings
            // matches none of them and is not an error, so UserSettings keeps its default value.
            // Any other non-null type throws InvalidOperationException.
            if (userSettings is resultViewUserSettingsType)
            {
                userSettingsContainer.UserSettings = this.TranslateResultViewUserSettings(userSettings);
            }
            else if (userSettings is heatMapUserSettings)
            {
                userSettingsContainer.UserSettings = this.TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is lcChartUserSettingsType)
            {
                userSettingsContainer.UserSettings = this.TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings is gridUserSettingsType)
            {
                userSettingsContainer.UserSettings = this.TranslateGridViewUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                           "User settings type '{0}' is not supported.",
                                           userSettings.GetType()));
            }

            return userSettingsContainer;
        }

        /// <summary>
        /// Translates the grid view user settings from the schema compliant structure.
        /// </summary>
        /// <param name="userSettings">The user settings instance.</param>
        /// <returns>Returns instance of <see cref="GridUserSettings"/>.</returns>
        private GridUserSettings TranslateGridViewUserSettings(userSettingsType userSettings)
        {
            // The cast depends on GetViewUserSettings having already checked the type; any other
            // userSettingsType would throw InvalidCastException here.
            var gridViewUserSettings = (gridUserSettingsType)userSettings;
            var gridSettings = new GridUserSettings
                                              {
                                                  XmlSettings = gridViewUserSettings.xmlSettings,
                                              };
            return gridSettings;
        }

        /// <summary>
        /// Translates the result view user settings from the schema compliant structure.
        /// </summary>
        /// <param name="userSettings">The user setting instance.</param>
        /// <returns>
        /// Returns instance of <see cref="ResultViewUserSettings"/>.
        /// </returns>
        private ResultViewUserSettings TranslateResultViewUserSettings(userSettingsType userSettings)
        {
            // The cast depends on the type check in GetViewUserSettings, and both nested grid
            // sections are dereferenced, so each must be present in the file.
            var resultViewUserSettings = (resultViewUserSettingsType)userSettings;
            var resultSettings = new ResultViewUserSettings();

            // Each grid receives a new settings object that carries only the XML settings text
            // from the file.
            resultSettings.ResultGridUserSettings = new GridUserSettings();
            resultSettings.ResultGridUserSettings.XmlSettings =
                resultViewUserSettings.resultGridUserSettings.xmlSettings;

            resultSettings.StatisticalGridUserSettings = new GridUserSettings();
            resultSettings.StatisticalGridUserSettings.XmlSettings =
                resultViewUserSettings.statisticalGridUserSettings.xmlSettings;
            
            return resultSettings;
        }

        /// <summary>
        /// Translates the heat map user settings from the schema compliant structure.
        /// </summary>
        /// <param name="userSettings">The user setting instance.</param>
        /// <returns>
        /// Returns instance of <see cref="HeatMapUserSettings"/>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Is thrown when the logically incoherent type selected for a heat map.
        /// </exception>
        private HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
        {
            // The cast depends on the type check in GetViewUserSettings.
            var heatMapUserSettings = (heatMapUserSettings)userSettings;
            var loadedHeatMapUserSettings = new HeatMapUserSettings();

            loadedHeatMapUserSettings.ShowLegend = heatMapUserSettings.showLegend;
            loadedHeatMapUserSettings.SelectedDye = heatMapUserSettings.selectedDye;

            // Nine schema heat map types map one to one onto HeatMapType; any other value throws,
            // which aborts the whole layout restore.
            switch (heatMapUserSettings.selectedHeatMapType)
            {
                case heatMapUserSettingsSelectedHeatMapType.Cq:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Cq;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Call:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Call;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Concentration:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Concentration;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Epf:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Epf;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Group:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Group;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.TmCount:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.TmCount;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Failure:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Failure;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.CombinedCall;
                        break;
                case heatMapUserSettingsSelectedHeatMapType.Custom:
                        loadedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Custom;
                        break;
                default:
                    throw new InvalidOperationException(string.Format(
                                                            CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.",
                                                            heatMapUserSettings.selectedHeatMapType));
            }
            
            return loadedHeatMapUserSettings;
        }

        /// <summary>
        /// Translates the LC chart user settings from the schema compliant structure.
        /// </summary>
        /// <param name="userSettings">The user settings instance.</param>
        /// <returns>Returns instance of <see cref="LcChartUserSettings"/>.</returns>
        private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
        {
            // The cast depends on the type check in GetViewUserSettings; only the dye selection is
            // carried over into the chart settings.
            var chartUserSettings = (lcChartUserSettingsType)userSettings;

            var dyeSelection = new LcChartUserSettings
                                   {
                                       SelectedDyes = chartUserSettings.selectedDyes
                                   };
            
            return dyeSelection;
        }

        /// <summary>
        /// Reads the stored settings and writes them to the data source.
        /// </summary>
        /// <param name="loadedGeneralSettings"> The loaded general settings. </param>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Is thrown when an argument is null.
        /// </exception>
        private void ReadStoredSettings(TmCallingSettings settings, tmSettingsGeneralType loadedGeneralSettings)
        {
            // Both arguments are required; the caller passes the model's settings and the loaded
            // settings section.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (loadedGeneralSettings == null)
            {
                throw new ArgumentNullException("loadedGeneralSettings");
            }

            // The loaded geneSettings collection is enumerated directly, so it must not be null.
            // Entries are added in file order, and duplicates are not merged.
            foreach (var loadedGeneralGeneSettings in loadedGeneralSettings.geneSettings)
            {
                var geneSettings = this.BuildGeneSettings(loadedGeneralGeneSettings);
                settings.GeneSettings.Add(geneSettings);
            }

            // Same rule applies to sampleSettings: it must be present, entries are appended in
            // file order, and duplicates are kept.
            foreach (var loadedGeneralSampleSettings in loadedGeneralSettings.sampleSettings)
            {
                var sampleSettings = this.BuildSampleSettings(loadedGeneralSampleSettings);
                settings.SampleSettings.Add(sampleSettings);
            }
        }

        /// <summary>
        /// Builds the gene settings from the XML structure.
        /// </summary>
        /// <param name="loadedGeneralGeneSettings">The loaded general gene settings.</param>
        /// <returns>
        /// Returns instance of <see cref="GeneSettings"/> type.
        /// </returns>
        private GeneSettings BuildGeneSettings(geneSettingsGeneralType loadedGeneralGeneSettings)
        {
            // Only the gene name and the removed flag are read from each stored gene entry.
            var genesettings = new GeneSettings
                                   {
                                       GeneName = loadedGeneralGeneSettings.geneName,
                                       Removed = loadedGeneralGeneSettings.removed,
                                   };
            return genesettings;
        }

        /// <summary>
        /// Builds the sample settings.
        /// </summary>
        /// <param name="loadedGeneralSampleSettings">The loaded general sample settings.</param>
        /// <returns>
        /// Returns instance of <see cref="SampleSettings"/> type.
        /// </returns>
        private SampleSettings BuildSampleSettings(sampleSettingsType loadedGeneralSampleSettings)
        {
            // Only the removed flag and the sample name are read from each stored sample entry.
            var genesettings = new SampleSettings
                                   {
                                       Removed = loadedGeneralSampleSettings.removed,
                                       SampleName = loadedGeneralSampleSettings.sampleName,
                                   };
            return genesettings;
        }

        /// <summary>
        /// Restores the layouts of all peak area from the loaded settings.
        /// </summary>
        /// <param name="peakAreas">The peak areas.</param>
        /// <returns>Returns <see cref="List{MarkArea}" />.</returns>
        private List<MarkArea> RestorePeakAreas(IEnumerable<markAreaType> peakAreas)
        {
            // A null input yields an empty list, never null.
            var peakAreaContainer = new List<MarkArea>();
            if (peakAreas != null)
            {
                foreach (var loadedgeneralMarkArea in peakAreas)
                {
                    // A null element in the input becomes a null entry in the result, because
                    // RestorePeakArea returns null for it.
                    peakAreaContainer.Add(this.RestorePeakArea(loadedgeneralMarkArea));
                }
            }

            return peakAreaContainer;
        }

        /// <summary>
        /// Restores the layouts of the peak are from the loaded settings.
        /// </summary>
        /// <param name="peakArea"> The peak area. </param>
        /// <returns> Returns <see cref="MarkArea" />. </returns>
        private MarkArea RestorePeakArea(markAreaType peakArea)
        {
            // Returns null when no area was stored, so callers must accept a null MarkArea.
            MarkArea retVal = null;
            if (peakArea != null)
            {
                // Each stored axis bound maps to the matching property; for example, axisXMin
                // fills XMin and axisYMax fills YMax, and the index is copied as is.
                retVal = new MarkArea
                                        {
                                            Index = peakArea.index,
                                            XMax = peakArea.axisXMax,
                                            XMin = peakArea.axisXMin,
                                            YMax = peakArea.axisYMax,
                                            YMin = peakArea.axisYMin
                                        };
            }
            
            return retVal;
        }

        /// <summary>
        /// Gets the dash style.
        /// </summary>
        /// <param name="tmDataSourceGeneral">The Tm data source schema compliant structure.</param>
        /// <returns>
        /// Returns instance of <see cref="DashStyle"/>
        /// </returns>
        /// <exception cref="System.InvalidOperationException">Unknown dash style.</exception>
        private DashStyle GetDashStyle(tmDataSourceGeneralType tmDataSourceGeneral)
        {
            // The stored data source entry must be present; ExtractSerializedData calls this only
            // after finding a match.
            if (tmDataSourceGeneral == null)
            {
                throw new ArgumentNullException("tmDataSourceGeneral");
            }

            DashStyle style;
            // Maps the six schema dash styles onto the matching System.Drawing.Drawing2D values;
            // any other value throws, and that aborts the whole load.
            switch (tmDataSourceGeneral.dashStyle)
            {
                case dataSourceBaseTypeDashStyle.Solid:
                        style = DashStyle.Solid;
                        break;
                case dataSourceBaseTypeDashStyle.Custom:
                        style = DashStyle.Custom;
                        break;
                case dataSourceBaseTypeDashStyle.Dash:
                        style = DashStyle.Dash;
                        break;
                case dataSourceBaseTypeDashStyle.DashDot:
                        style = DashStyle.DashDot;
                        break;
                case dataSourceBaseTypeDashStyle.DashDotDot:
                        style = DashStyle.DashDotDot;
                        break;
                case dataSourceBaseTypeDashStyle.Dot:
                        style = DashStyle.Dot;
                        break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", tmDataSourceGeneral.dashStyle));
            }
            return style;
        }

        #endregion

        /// <summary>
        /// Creates the calculation manager.
        /// </summary>
        /// <returns>Instance of <see cref="DataModelCalculationManager" />.</returns>
        protected override DataModelCalculationManager CreateCalculationManager()
        {
            // The manager receives the DataModel instance that is current at the time of the call,
            // together with the peak calculator and the dirty state manager.
            return new DataModelCalculationManager(this.DataModel, this.meltingPeakCalculator, this.DirtyStateManager);
        }

        /// <summary>
        /// Creates the data source.
        /// </summary>
        /// <param name="factGraph">The fact graph.</param>
        /// <param name="meltingStepId">The melting step id.</param>
        /// <returns>
        /// Returns instance of <see cref="TmCallingDataSource" />.
        /// </returns>
        protected override TmCallingDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // Each data source is built from one fact graph, the resolved melting step id and the
            // LastAmplificationCycle value that the base class supplies.
            return new TmCallingDataSource(factGraph, meltingStepId, LastAmplificationCycle);
        }

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <returns>
        /// Returns data container instance.
        /// </returns>
        protected override TmCallingAnalysisDataContainer ExtractData()
        {
            // Uses the melting step number currently on the model, so a step restored from file or
            // set later is the one that gets extracted.
            TmCallingAnalysisDataContainer dataContainer = this.ExtractDomainModelData(DataModel.MeltingStepNumber);
            
            return dataContainer;
        }

        /// <summary>
        /// Extracts the domain model data.
        /// </summary>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>
        /// Returns data container instance.
        /// </returns>
        protected override TmCallingAnalysisDataContainer ExtractDomainModelData(int? meltingStepNumber)
        {
            var dataSource = new List<TmCallingDataSource>();
            // The step number is resolved to the experiment's melting step id once, and that id is
            // then shared by every data source created below.
            var meltingStepId = Experiment.GetMeltingStepId(meltingStepNumber);

            // Select all probe graphs from the experiment.
            IEnumerable<FactGraph> factGraphs = GetValidFactGraphs();

            // Running index that starts at 1 and is passed to InitializeDataSource; the first
            // valid graph gets 1, the second gets 2, and so on, following the order in which
            // GetValidFactGraphs returns them.
            var factGraphCounter = 1;
            foreach (FactGraph factGraph in factGraphs)
            {
                TmCallingDataSource dataSourceItem = this.CreateDataSource(factGraph, meltingStepId);
                this.InitializeDataSource(dataSourceItem, factGraph, factGraphCounter++);
                dataSource.Add(dataSourceItem);
            }

            // Only the fresh data sources and the raw-data flag are set here; GeneralLoadedData
            // and CalculatedLoadedData stay unassigned.
            var dataContainer = new TmCallingAnalysisDataContainer 
                                    {
                                        DataSource = dataSource,
                                        HasMeasuredData = Experiment.HasRawData,
                                        
                                    };
            return dataContainer;
        }

        /// <summary>
        ///   Updates the data model.
        /// </summary>
        /// <param name="scopeOfChanges"> The scope of changes in given model. </param>
        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            //  Do not fire LIST_CHANGED causing double update on data source bound controls.
            DataModel.StartInitialization(DataModelInitializationType.RequestNewAnalysisDataFromListeners);
            
            // Fresh data is extracted before the current list is cleared, so the old items are
            // still available to copy from.
            TmCallingAnalysisDataContainer dataContainer = this.ExtractDomainModelData(DataModel.MeltingStepNumber);
            DataModel.DataSource.RaiseListChangedEvents = false;
            
            // The old items are copied into an array before Clear, so their exclusion and color
            // can still be looked up once the bound list is empty.
            TmCallingDataSource[] oldSource = DataModel.DataSource.ToArray();
            DataModel.DataSource.Clear();

            foreach (TmCallingDataSource item in dataContainer.DataSource)
            {
                // Old and new items are matched by GraphId with a linear search for each new item.
                // Graphs that are new keep the defaults from extraction. Graphs that no longer
                // appear are dropped.
                TmCallingDataSource oldItem = oldSource.FirstOrDefault(i => i.GraphId == item.GraphId);
                if (oldItem != null)
                {
                    // Only the exclusion flag and the color survive a refresh; every other value
                    // comes from the newly extracted item.
                    item.Excluded = oldItem.Excluded;
                    item.Color = oldItem.Color;
                }
                DataModel.DataSource.Add(item);
            }
            // Events are switched back on after the list has been fully rebuilt and before
            // recalculation runs.
            DataModel.DataSource.RaiseListChangedEvents = true;

            // Recalculation runs last, on the rebuilt data source list.
            DataModelCalculationManager.Update();
        }

        #region Implemented Interfaces

        #region ILoadable

        /// <summary>
        /// Extracts the serialized data.
        /// </summary>
        /// <param name="serializedModuleData">
        /// The serialized module data.
        /// </param>
        /// <returns>
        /// Returns instance of <see cref="TmCallingAnalysisDataContainer"/> type.
        /// </returns>
        public override TmCallingAnalysisDataContainer ExtractSerializedData(ModuleData serializedModuleData)
        {
            log.Info("Extracting tm calling analysis serialized data.");
            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            // Both results start as null, so the checks after the try block can tell when
            // deserialization produced nothing.
            tmDataModelGeneralType generalLoadedData = null;
            tmDataModelCalculatedType calculatedLoadedData = null;
            try
            {
                // Both parts are read from the same module data; only InvalidOperationException is
                // caught, so any other exception propagates unchanged.
                generalLoadedData = dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
                calculatedLoadedData = dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);
            }
            catch (InvalidOperationException exception)
            {
                // The failure is logged with the analysis name and rethrown as a
                // DataModelBuildingException that wraps the original exception.
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Tm Calling analysis (\"{0}\") xml-serialized data.", AnalysisName),
                    exception);
                throw new DataModelBuildingException(string.Format(
                        CultureInfo.CurrentCulture, 
                        Resources.DataModelBuildingErrorMessageFormat,
                        AnalysisName), exception);
            }
            
            // The general part is required for a load, while a missing calculated part is
            // tolerated and handled inside the loop below.
            if (generalLoadedData == null)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Tm Calling analysis (\"{0}\") xml-serialized data.", AnalysisName));
                throw new DataModelBuildingException(string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.DataModelBuildingErrorMessageFormat,
                    AnalysisName));
            }

            tmDataModelGeneralType generalData = generalLoadedData;
            // A false meltingStepNumberSpecified flag passes null as the step number, so data is
            // extracted exactly as it would be for an unspecified melting step.
            TmCallingAnalysisDataContainer dataContainer = this.ExtractDomainModelData(
                generalData.meltingStepNumberSpecified ? generalData.meltingStepNumber : (int?)null);

            if (dataContainer == null)
            {
                throw new InvalidOperationException("Extracted analysis data can not be null");
            }

            tmDataModelCalculatedType calculatedDataModelRef = calculatedLoadedData;
            // Each freshly extracted item is matched to its stored entries by comparing
            // GraphId.ToString() with the stored id text using ordinal string equality, so the ids
            // in the file must match that exact text form.
            foreach (TmCallingDataSource dataSourceItem in dataContainer.DataSource)
            {
                tmDataSourceCalculatedType loadedCalculatedDataSource = null;
                // When the calculated part is missing, no Tm values are restored, and every item
                // keeps the values it received during extraction.
                if (calculatedDataModelRef != null)
                {
                    loadedCalculatedDataSource =
                        calculatedDataModelRef.dataSource.FirstOrDefault(g => g.id.Equals(dataSourceItem.GraphId.ToString()));
                }

                tmDataSourceGeneralType loadedGeneralDataSource =
                    generalData.dataSource.FirstOrDefault(g => g.graphId.Equals(dataSourceItem.GraphId.ToString()));

                if (loadedCalculatedDataSource != null)
                {
                    // Each Tm value and the CTm value is overwritten only when its Specified flag
                    // is set; an unset flag leaves the value that extraction produced.
                    if (loadedCalculatedDataSource.tm1Specified)
                    {
                        dataSourceItem.Tm1 = loadedCalculatedDataSource.tm1;
                    }
                    if (loadedCalculatedDataSource.tm2Specified)
                    {
                        dataSourceItem.Tm2 = loadedCalculatedDataSource.tm2;
                    }
                    if (loadedCalculatedDataSource.tm3Specified)
                    {
                        dataSourceItem.Tm3 = loadedCalculatedDataSource.tm3;
                    }
                    if (loadedCalculatedDataSource.tm4Specified)
                    {
                        dataSourceItem.Tm4 = loadedCalculatedDataSource.tm4;
                    }
                    if (loadedCalculatedDataSource.tm5Specified)
                    {
                        dataSourceItem.Tm5 = loadedCalculatedDataSource.tm5;
                    }
                    if (loadedCalculatedDataSource.ctmSpecified)
                    {
                        dataSourceItem.CTm = loadedCalculatedDataSource.ctm;
                    }
                }
                
                if (loadedGeneralDataSource != null)
                {
                    // Stored color, exclusion and dash style replace the extracted values; an
                    // unknown dash style throws in GetDashStyle and aborts the whole load.
                    dataSourceItem.ColorArgb = loadedGeneralDataSource.colorArgb;
                    dataSourceItem.Excluded = loadedGeneralDataSource.excluded;
                    dataSourceItem.DashStyle = this.GetDashStyle(loadedGeneralDataSource);
                }
            }

            // Both loaded parts are attached to the container so that UpdateDataModel can restore
            // settings from GeneralLoadedData; CalculatedLoadedData may be null.
            dataContainer.GeneralLoadedData = generalLoadedData;
            dataContainer.CalculatedLoadedData = calculatedLoadedData;
            return dataContainer;
        }

        #endregion

        #endregion
    }
}
