/*
 * Builds and refreshes the HRM analysis data model from the experiment's domain data and, when a
 * stored analysis is opened, from its deserialized saved state. ExtractDomainModelData selects the
 * valid fact graphs for the current gene, turns each into a data source numbered by plate
 * position, and attaches calibrator melting curves to data sources that share a position.
 * ExtractSerializedData deserializes the general and calculated parts, sets the gene, extracts
 * domain data for the stored melting step and copies each graph's stored values onto its data
 * source. UpdateDataModel(container) then applies the stored layout and settings before the base
 * update runs. The hrmGene field is shared state: ExtractData or ExtractSerializedData must set it
 * before GetValidFactGraphs runs, because that query filters on it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.Constants;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Analysis.Hrm.Services;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Data;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    ///   A specific implementation of a data builder for HRM.
    /// </summary>
    public class DataModelBuilder : AnalysisDataModelBuilder<HrmDataModel, HrmDataSource, HrmSettings, GeneSettings, SampleSettings, HrmAnalysisDataContainer, DataModelCalculationManager>
    {
        #region Fields

        /// <summary>
        ///   A reference to the log4net log instance.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DataModelBuilder));
        /// <summary>
        /// Used for the default gliding average width, for default sensitivities when stored
        /// settings lack them, and passed on to the calculation manager. CreateInitialDataModel
        /// tolerates it being null, but ReadStoredSettings calls it directly.
        /// </summary>
        private IHrmCalculator hrmCalculator;
        private IHrmGroupManagementService groupManagementService;
        /// <summary>
        /// Gene target id that GetValidFactGraphs filters on. It is filled from DataModel.GeneName
        /// in ExtractData or from the stored gene name in ExtractSerializedData, and written back
        /// to DataModel.GeneName in UpdateDataModel(container).
        /// </summary>
        private string hrmGene;
        private IWindowsProviderService windowsProvider;
        /// <summary>
        /// Reads the general and calculated parts of a saved analysis. ExtractSerializedData calls
        /// it without a further check, which is why the constructor rejects a null value.
        /// </summary>
        private IHrmDataModelDeserializer dataModelDeserializer;
        private IHrmValidationService validationService;
        #endregion

        #region Constructors

        /// <summary>
        ///   The default constructor.
        /// </summary>
        /// <param name="domainModelContainer"> The <see cref="DomainModelContainer" /> instance. </param>
        /// <param name="dirtyStateManager"> The <see cref="IDirtyStateManager" /> instance. </param>
        /// <param name="hrmCalculator"> The HRM calculator service. </param>
        /// <param name="dataModelDeserializer"> The HRM data model deserializer service. </param>
        /// <param name="analyticalViewsControllerBase"> The <see cref="AnalyticalViewsControllerBase" /> instance. </param>
        /// <param name="globalConfigurationService"> The global configuration service instance. </param>
        /// <param name="analysisName"> The analysis name. </param>
        public DataModelBuilder(DomainModelContainer domainModelContainer, 
                                IDirtyStateManager dirtyStateManager, 
                                IHrmCalculator hrmCalculator,
                                IHrmGroupManagementService groupManagementService,
                                IHrmDataModelDeserializer dataModelDeserializer,
                                IWindowsProviderService windowsProvider,
                                IHrmValidationService validationService,
                                AnalyticalViewsControllerBase analyticalViewsControllerBase,
                                IGlobalConfigurationService globalConfigurationService,
                                string analysisName)
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
            // Only the deserializer is checked here; the other services are stored exactly as
            // passed.
            if (dataModelDeserializer == null)
            {
                throw new ArgumentNullException("dataModelDeserializer");
            }
            
            this.hrmCalculator = hrmCalculator;
            this.groupManagementService = groupManagementService;
            this.windowsProvider = windowsProvider;
            this.validationService = validationService;
            this.dataModelDeserializer = dataModelDeserializer;

            // Runs last so that hrmCalculator is already assigned when the initial settings read
            // the gliding average width from it. This also ensures DataModel exists before any
            // extraction or update fills it.
            CreateInitialDataModel();
        }

        #endregion

        #region Methods

        private void CreateInitialDataModel()
        {
            // Starts empty; UpdateDataModel(ScopeOfChanges) later fills it through AddDataSources.
            var dataSource = new System.ComponentModel.BindingList<HrmDataSource>();
            var settings = new HrmSettings();

            // Without a calculator the settings keep whatever gliding average width HrmSettings
            // starts with.
            if (hrmCalculator != null)
            {
                settings.GlidingAverageWidth = hrmCalculator.CalculationParameters[CalculationParameterEnum.HrmGlidingAverageWidth];
            }
            var dataModel = new HrmDataModel
            {
                DataSource = dataSource,
                Settings = settings,
                PlateSize = base.PlateSize.Value
            };

            DataModel = dataModel;
            // Assigned after DataModel has been replaced, so the definition lands on the new model
            // rather than on any earlier one.
            DataModel.DyeOrderDefinition = GetDyeOrderDefinition();
        }

        /// <summary>
        /// Collects calibrator graphs from every reaction, skipping reactions whose category
        /// business key is 5, and keeps graphs whose gene category is named "HRM Run Calibrator" or
        /// "Cy5". Unlike GetValidFactGraphs, it applies no gene filter and no ordering.
        /// </summary>
        private IEnumerable<FactGraph> GetCalibratorFactGraphs()
        {
            IEnumerable<FactGraph> calibratorFactGraphs =
                from reactionGraphDbEntry in Experiment.DimReaction.SelectMany(r => r.FactGraph, (r, g) => new { r, g })
                where reactionGraphDbEntry.r.DimCategory.BusinessKey != 5
                where reactionGraphDbEntry.g.DimGene.DimCategory.Name == "HRM Run Calibrator" ||
                      reactionGraphDbEntry.g.DimGene.DimCategory.Name == "Cy5"
                select reactionGraphDbEntry.g;

            // ToArray runs the query once here, so the caller's loop does not re-enumerate
            // Experiment.
            return calibratorFactGraphs.ToArray();
        }

        /// <summary>
        /// Updates the control models based on data values loaded from serialized data.
        /// </summary>
        /// <param name="dataContainer"> The data container with the extracted domain model data and de-serialized user data. </param>
        private void UpdateDataByLoadedValues(HrmAnalysisDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            // Stays null when there is no calculated part. In that case calculatedData below also
            // stays null, so ReadStoredValues never reaches the branch that reads the groups.
            HrmGroup[] extractedGroups = null;
            if (dataContainer.CalculatedLoadedData != null)
            {
                // Rebuilds the stored group list, mapping each stored group's type through
                // GetGroupType and keeping its name.
                extractedGroups = dataContainer.CalculatedLoadedData.groups.Select(g => GetHrmGroup(g)).ToArray();
            }
            
            // Every extracted data source must have exactly one stored general entry with the same
            // graph id. Single throws if an entry is missing or duplicated.
            foreach (HrmDataSource dataSource in dataContainer.DataSource)
            {
                // The match compares text: the stored graphId string against GraphId.ToString().
                // The stored text must therefore use the same formatting that ToString produces.
                hrmDataSourceGeneralType generalData =
                    dataContainer.GeneralLoadedData.dataSource.Single(
                        d => d.graphId.Equals(dataSource.GraphId.ToString()));

                hrmDataSourceCalculatedType calculatedData = null;
                // Calculated data is optional. If either the calculated part or its data source
                // list is absent, null is passed on, and ReadStoredValues falls back to the
                // Unknown group.
                if (dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.dataSource != null)
                {
                    calculatedData = dataContainer.CalculatedLoadedData.dataSource.Single(
                        d1 => d1.graphId.Equals(dataSource.GraphId.ToString()));
                }

                ReadStoredValues(dataSource, generalData, calculatedData, extractedGroups);
            }
        }

        /// <summary>
        /// Copies the user-set Removed, Excluded and Color values from the earlier data source with
        /// the same GraphId onto each newly extracted one. Graphs with no earlier counterpart keep
        /// their defaults. Every extracted item is added in extraction order, and earlier items
        /// absent from the new extraction are dropped.
        /// </summary>
        private void AddDataSources(IEnumerable<HrmDataSource> extractedDataSources, IEnumerable<HrmDataSource> originalDataSources)
        {
            foreach (HrmDataSource item in extractedDataSources)
            {
                HrmDataSource originalItem = originalDataSources
                    .FirstOrDefault(i => i.GraphId == item.GraphId);

                if (originalItem != null)
                {
                    // These are the only properties carried over; every other value comes from the
                    // fresh extraction.
                    item.Removed = originalItem.Removed;
                    item.Excluded = originalItem.Excluded;
                    item.Color = originalItem.Color;
                }
                
                // The caller switches off list change notifications around this loop, so items are
                // added without a notification for each one.
                DataModel.DataSource.Add(item);
            }
        }
        
        /// <summary>
        /// Accepts domain model data and serialized data, builds the data sources and store loaded values in them.
        /// </summary>
        /// <param name="dataSource">
        /// Targeting data source, in which default values will be replaced and existing grid with loaded ones
        /// </param>
        /// <param name="loadedGeneralData">
        /// Serializable data built from the loaded user data xml file.
        /// </param>
        private void ReadStoredValues(
            HrmDataSource dataSource,
            hrmDataSourceGeneralType loadedGeneralData,
            hrmDataSourceCalculatedType loadedCalculatedData,
            HrmGroup[] groups)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }
            if (loadedGeneralData == null)
            {
                throw new ArgumentNullException("loadedGeneralData");
            }

            // The general values are always applied, whether or not calculated data exists.
            dataSource.Excluded = loadedGeneralData.excluded;
            dataSource.DashStyle = GetDashStyle(loadedGeneralData);
            dataSource.Removed = loadedGeneralData.removed;
            // In the fallback branch below, Color is overwritten with the Unknown group colour.
            dataSource.ColorArgb = loadedGeneralData.colorArgb;

            if (loadedCalculatedData != null)
            {
                // Failure type, group and calibrator flag come only from the calculated part.
                dataSource.FailureType = GetFailureType(loadedCalculatedData);
                // Exactly one group in the loaded list must have the mapped type, otherwise Single
                // throws. groups is non-null here because loaded calculated data implies that
                // group extraction ran.
                dataSource.Group = groups.Single(g => g.GroupType == GetGroupType(loadedCalculatedData.group));
                dataSource.CalibratorOutOfRange = loadedCalculatedData.calibratorOutOfRange;
            }
            else
            {
                // With no calculated data, each data source is put in the single standard Unknown
                // group and given that group's colour.
                dataSource.Group = HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.Unknown);
                dataSource.Color = HrmDataModel.GetGroupColor(dataSource.Group.GroupType);
            }
        }

        private HrmGroup GetHrmGroup(hrmGroupType hrmGroup)
        {
            // Only the type, mapped through GetGroupType, and the stored name are copied into the
            // new group.
            var group = new HrmGroup(GetGroupType(hrmGroup.type), hrmGroup.name);

            return group;
        }

        private GroupingEnum GetGroupType(groupType groupType)
        {
            GroupingEnum result;
            // NotDefined and Unknown both become GroupingEnum.Unknown. Negative and Group1 to
            // Group12 map one to one, and any other value throws InvalidOperationException.
            switch (groupType)
            {
                case groupType.NotDefined:
                    result = GroupingEnum.Unknown;
                    break;
                case groupType.Unknown:
                    result = GroupingEnum.Unknown;
                    break;
                case groupType.Negative:
                    result = GroupingEnum.Negative;
                    break;
                case groupType.Group1:
                    result = GroupingEnum.Group1;
                    break;
                case groupType.Group2:
                    result = GroupingEnum.Group2;
                    break;
                case groupType.Group3:
                    result = GroupingEnum.Group3;
                    break;
                case groupType.Group4:
                    result = GroupingEnum.Group4;
                    break;
                case groupType.Group5:
                    result = GroupingEnum.Group5;
                    break;
                case groupType.Group6:
                    result = GroupingEnum.Group6;
                    break;
                case groupType.Group7:
                    result = GroupingEnum.Group7;
                    break;
                case groupType.Group8:
                    result = GroupingEnum.Group8;
                    break;
                case groupType.Group9:
                    result = GroupingEnum.Group9;
                    break;
                case groupType.Group10:
                    result = GroupingEnum.Group10;
                    break;
                case groupType.Group11:
                    result = GroupingEnum.Group11;
                    break;
                case groupType.Group12:
                    result = GroupingEnum.Group12;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown group type '{0}'.",
                                                                      groupType));
            }

            return result;
        }

        /// <summary>
        /// Gets the dash style for the graph with the respective gene color.
        /// </summary>
        /// <param name="hrmDataSourceGeneral"> The loaded value for the dash style. </param>
        /// <returns> The dash style type. </returns>
        private System.Drawing.Drawing2D.DashStyle GetDashStyle(hrmDataSourceGeneralType hrmDataSourceGeneral)
        {
            // The argument is dereferenced in the switch below, so null is rejected up front.
            if (hrmDataSourceGeneral == null)
            {
                throw new ArgumentNullException("hrmDataSourceGeneral");
            }

            System.Drawing.Drawing2D.DashStyle result;
            // The six stored styles map one to one onto the System.Drawing dash styles; any other
            // value throws.
            switch (hrmDataSourceGeneral.dashStyle)
            {
                case dataSourceBaseTypeDashStyle.Solid:
                    result = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case dataSourceBaseTypeDashStyle.Custom:
                    result = System.Drawing.Drawing2D.DashStyle.Custom;
                    break;
                case dataSourceBaseTypeDashStyle.Dash:
                    result = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case dataSourceBaseTypeDashStyle.DashDot:
                    result = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case dataSourceBaseTypeDashStyle.DashDotDot:
                    result = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;
                case dataSourceBaseTypeDashStyle.Dot:
                    result = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown dash style '{0}'.",
                                                                      hrmDataSourceGeneral.dashStyle));
            }

            return result;
        }

        /// <summary>
        /// Maps the string burned in the XML file with the failure type.
        /// </summary>
        /// <returns> The bit-failing type. </returns>
        private FailureTypes? GetFailureType(hrmDataSourceCalculatedType hrmDataSourceCalculated)
        {
            if (hrmDataSourceCalculated == null)
            {
                throw new ArgumentNullException("hrmDataSourceCalculated");
            }

            // Returns null when the stored string is null or empty. Otherwise it splits the string
            // on single spaces, parses each fragment as a FailureTypes name and ORs the flags
            // together.
            FailureTypes? result = null;
            if (!string.IsNullOrEmpty(hrmDataSourceCalculated.failureType))
            {
                // Runs of spaces produce empty fragments: two names separated by two spaces split
                // into three pieces with an empty middle one, which the check below skips.
                string[] fractions = hrmDataSourceCalculated.failureType.Split(' ');
                foreach (string fraction in fractions)
                {
                    if (!string.IsNullOrEmpty(fraction))
                    {
                        // Enum.Parse here is case-sensitive and throws ArgumentException for a
                        // name that FailureTypes does not define.
                        FailureTypes failureType = (FailureTypes)Enum.Parse(typeof(FailureTypes), fraction);
                        // The first flag has to be assigned rather than ORed. A lifted OR with a
                        // null operand yields null, so result would otherwise never leave null.
                        if (result != null)
                        {
                            result |= failureType;
                        }
                        else
                        {
                            result = failureType;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///   Builds a UserConfigurationContainer instance from han UserConfigurationType instance.
        /// </summary>
        /// <param name="loadedUserConfiguration"> The loaded user configuration instance. </param>
        /// <returns> The UserConfigurationContainer instance. </returns>
        private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
        {
            if (loadedUserConfiguration == null)
            {
                throw new ArgumentNullException("loadedUserConfiguration");
            }

            // All four view containers are translated whatever the number of shown views.
            // GetViewUserSettings dereferences its argument, so each of the four must be present
            // in the stored layout.
            return new UserConfigurationContainer
            {
                NumberOfShownViews = GetViewsCount(loadedUserConfiguration),
                SplitterPositions = GetSplitterPositions(loadedUserConfiguration),
                View1UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view1UserSettingsContainer),
                View2UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view2UserSettingsContainer),
                View3UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view3UserSettingsContainer),
                View4UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view4UserSettingsContainer)
            };
        }

        private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            ViewsCount result;
            // The five stored view counts map one to one, and any other value throws.
            switch (layoutConfiguration.numberOfShownViews)
            {
                case layoutConfigurationTypeNumberOfShownViews.None:
                    result = ViewsCount.None;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.OneView:
                    result = ViewsCount.OneView;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.TwoViews:
                    result = ViewsCount.TwoViews;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.ThreeViews:
                    result = ViewsCount.ThreeViews;
                    break;
                case layoutConfigurationTypeNumberOfShownViews.FourViews:
                    result = ViewsCount.FourViews;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown views count '{0}'.",
                                                                      layoutConfiguration.numberOfShownViews));
            }

            return result;
        }

        private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            // splitterPosition is dereferenced, so it must be present. The three ratios are copied
            // unchanged.
            return new SplitterPositions
            {
                BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
            };
        }

        /// <summary>
        /// Dispatches on the runtime type of the stored settings. Grid, heat map and chart settings
        /// are translated; null settings leave UserSettings unset; any other type throws. The view
        /// id is copied in every case.
        /// </summary>
        private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
        {
            var result = new ViewUserSettingsContainer();
            // viewUserSettings is not checked for null, so a missing container fails here with a
            // NullReferenceException.
            result.ShownViewId = viewUserSettings.shownViewId;

            userSettingsType userSettings = viewUserSettings.userSettings;
            if (userSettings is gridUserSettingsType)
            {
                result.UserSettings = TranslateGridViewUserSettings(userSettings);
            }
            else if (userSettings is heatMapUserSettings)
            {
                result.UserSettings = TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is lcChartUserSettingsType)
            {
                result.UserSettings = TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                  "User settings type '{0}' is not supported.",
                                                                  userSettings.GetType()));
            }

            return result;
        }

        private GridUserSettings TranslateGridViewUserSettings(userSettingsType userSettings)
        {
            // The cast is valid because GetViewUserSettings calls this method only after the type
            // check. The grid's XML settings string passes through unchanged.
            var hrmUserSettings = (gridUserSettingsType)userSettings;
            return new GridUserSettings
            {
                XmlSettings = hrmUserSettings.xmlSettings
            };
        }

        private Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
        {
            // As with the grid, the caller's type check guarantees the cast. The legend flag and
            // selected dye are copied directly.
            var hrmUserSettings = (heatMapUserSettings)userSettings;
            var result = new Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapUserSettings();
            result.ShowLegend = hrmUserSettings.showLegend;
            result.SelectedDye = hrmUserSettings.selectedDye;

            // The nine stored heat map types map one to one onto the control's HeatMapType values,
            // and any other value throws.
            switch (hrmUserSettings.selectedHeatMapType)
            {
                case heatMapUserSettingsSelectedHeatMapType.Cq:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Cq;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Call:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Call;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Concentration:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Concentration;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Epf:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Epf;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Group:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Group;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.TmCount:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.TmCount;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Failure:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Failure;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.CombinedCall;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Custom:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown heat map type '{0}'.",
                                                                      hrmUserSettings.selectedHeatMapType));
            }

            return result;
        }

        private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
        {
            // Only the selected dyes are carried over for charts.
            var hrmUserSettings = (lcChartUserSettingsType)userSettings;
            return new LcChartUserSettings
            {
                SelectedDyes = hrmUserSettings.selectedDyes
            };
        }

        /// <summary>
        /// Each optional stored value has a matching Specified flag, and a missing value falls back
        /// to a default. When sensitivities are missing, the calculator defaults go to the
        /// percentage properties, whereas stored values go to the plain SensitivityTm and
        /// SensitivityMorph properties.
        /// </summary>
        private void ReadStoredSettings(HrmSettings settings, hrmSettingsGeneralType loadedGeneralSettings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            if (loadedGeneralSettings == null)
            {
                throw new ArgumentNullException("loadedGeneralSettings");
            }

            // Region bounds and the manual shift percentage are mandatory and copied as stored.
            settings.ActiveMeltingRegionEnd = loadedGeneralSettings.activeMeltingRegionEnd;
            settings.ActiveMeltingRegionStart = loadedGeneralSettings.activeMeltingRegionStart;
            settings.ManualShiftPercentage = loadedGeneralSettings.manualShiftPercentage;

            if (loadedGeneralSettings.sensitivityTmSpecified)
            {
                settings.SensitivityTm = loadedGeneralSettings.sensitivityTm;
            }
            else
            {
                // Depends on hrmCalculator being non-null whenever a stored analysis lacks this
                // value.
                settings.SensitivityTmPercentage = hrmCalculator.GetDefaultSensitivityTm();
            }

            if (loadedGeneralSettings.sensitivityMorphSpecified)
            {
                settings.SensitivityMorph = loadedGeneralSettings.sensitivityMorph;
            }
            else
            {
                settings.SensitivityMorphPercentage = hrmCalculator.GetDefaultSensitivityMorph();
            }

            if (loadedGeneralSettings.positiveThresholdSpecified)
            {
                settings.PositiveThreshold = loadedGeneralSettings.positiveThreshold;
            }
            else
            {
                // Explicitly cleared, so a missing stored threshold replaces any value the
                // settings held before.
                settings.PositiveThreshold = null;
            }

            settings.PostMeltingRegionEnd = loadedGeneralSettings.postMeltingRegionEnd;
            settings.PreMeltingRegionStart = loadedGeneralSettings.preMeltingRegionStart;
            // Positions are appended to what ReferenceSamplePositions already holds; the
            // collection is not cleared first. The stored array must be non-null for the loop.
            foreach (string referencePosition in loadedGeneralSettings.referencePositions)
            {
                settings.ReferenceSamplePositions.Add(referencePosition);
            }

            // The selected shift type and the list of available shift types both go through
            // MapTemperatureShift, so an unknown stored value in either one throws.
            settings.TemperatureShiftType = MapTemperatureShift(loadedGeneralSettings.temperatureShiftType);
            foreach (temperatureShiftType temperatureShift in loadedGeneralSettings.temperatureShiftTypes)
            {
                // Appended like the reference positions, without clearing existing entries.
                settings.TemperatureShiftTypes.Add(MapTemperatureShift(temperatureShift));
            }

            if (loadedGeneralSettings.normalizationModeSpecified)
            {
                settings.NormalizationMode = MapNormalizationMode(loadedGeneralSettings.normalizationMode);
            }
            else
            {
                // Analyses saved without a normalization mode are read as Proportional.
                settings.NormalizationMode = NormalizationMode.Proportional;
            }
        }

        private TemperatureShiftType MapTemperatureShift(temperatureShiftType shiftType)
        {
            TemperatureShiftType result;
            // Automatic, Manual and No map to AutomaticShift, ManualShift and NoShift; any other
            // value throws.
            switch (shiftType)
            {
                case temperatureShiftType.Automatic:
                    result = TemperatureShiftType.AutomaticShift;
                    break;
                case temperatureShiftType.Manual:
                    result = TemperatureShiftType.ManualShift;
                    break;
                case temperatureShiftType.No:
                    result = TemperatureShiftType.NoShift;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown temperature shift type '{0}'.",
                                                                      shiftType));
            }

            return result;
        }

        private NormalizationMode MapNormalizationMode(normalizationModeType normalizationMode)
        {
            NormalizationMode result;
            // Only Linear and Proportional are accepted; any other value throws.
            switch (normalizationMode)
            {
                case normalizationModeType.Linear:
                    result = NormalizationMode.Linear;
                    break;
                case normalizationModeType.Proportional:
                    result = NormalizationMode.Proportional;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown normalization mode '{0}'.",
                                                                      normalizationMode));
            }

            return result;
        }
        
        protected override DataModelCalculationManager CreateCalculationManager()
        {
            // The manager shares this builder's data model, dirty state manager and services, so
            // its calculations work on the same DataModel instance that this builder fills.
            return new DataModelCalculationManager(DataModel, DirtyStateManager, hrmCalculator, windowsProvider, validationService, groupManagementService);
        }

        protected override HrmDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // Each data source also receives the builder's LastAmplificationCycle along with the
            // graph and the optional melting step id.
            return new HrmDataSource(factGraph, meltingStepId, LastAmplificationCycle);
        }

        protected override void InitializeDataSource(HrmDataSource dataSource, FactGraph factGraph, int number)
        {
            base.InitializeDataSource(dataSource, factGraph, number);
            // The plate position name is parsed as a decimal integer and shifted to a zero-based
            // index: position "1" becomes 0, and "96" becomes 95. A non-numeric name throws
            // FormatException.
            dataSource.NumberOnPlate = Int32.Parse(factGraph.DimReaction.DimPosition.Name, CultureInfo.InvariantCulture) - 1;
        }

        protected override HrmAnalysisDataContainer ExtractData()
        {
            // Captures the model's current gene before extracting, because GetValidFactGraphs
            // filters on hrmGene.
            hrmGene = DataModel.GeneName;

            return ExtractDomainModelData(DataModel.MeltingStepNumber);
        }

        protected override IEnumerable<FactGraph> GetValidFactGraphs()
        {
            // Keeps graphs from reactions whose category business key is not 5, whose dye category
            // is one of HrmConstants.HrmDyes, and whose gene target equals hrmGene. It sorts them
            // by numeric position and then by dye category name, so position "2" comes before
            // "10", which plain string ordering would not give.
            IEnumerable<FactGraph> validGraphDbEntries =
                from reactionGraphDbEntry in Experiment.DimReaction.SelectMany(r => r.FactGraph, (r, g) => new { r, g })
                where reactionGraphDbEntry.r.DimCategory.BusinessKey != 5
                where HrmConstants.HrmDyes.Contains(reactionGraphDbEntry.g.DimGene.DimCategory.Name)
                where reactionGraphDbEntry.g.DimGene.TargetId == hrmGene
                orderby Int32.Parse(reactionGraphDbEntry.g.DimReaction.DimPosition.Name, NumberStyles.Any, CultureInfo.InvariantCulture),
                  reactionGraphDbEntry.g.DimGene.DimCategory.Name
                select reactionGraphDbEntry.g;

            return validGraphDbEntries.ToArray();
        }
        
        protected override HrmAnalysisDataContainer ExtractDomainModelData(int? meltingStepNumber)
        {
            List<HrmDataSource> dataSources = new List<HrmDataSource>();
            // The id may be null, for example when no melting step number is given; it is passed
            // unchanged to data sources and curve extraction.
            Guid? meltingStepId = Experiment.GetMeltingStepId(meltingStepNumber);

            IEnumerable<FactGraph> validFactGraphDbEntries = GetValidFactGraphs();
            // Numbering starts at 1 and follows the sorted order of GetValidFactGraphs, so the
            // same experiment and gene always give the same numbers.
            int dataSourcesCounter = 1;
            foreach (FactGraph factGraph in validFactGraphDbEntries)
            {
                HrmDataSource dataSource = CreateDataSource(factGraph, meltingStepId);
                InitializeDataSource(dataSource, factGraph, dataSourcesCounter++);

                dataSources.Add(dataSource);
            }

            // Each calibrator graph's numeric position is converted to a plate position label
            // using the plate size. The curve is attached to the first data source with that
            // label, so where several dyes share a position only the first in sorted order
            // receives it. Calibrators with no matching data source are ignored.
            IEnumerable<FactGraph> calibratorFactGraphDbEntries = GetCalibratorFactGraphs();
            foreach (FactGraph calibratorFactGraphDbEntry in calibratorFactGraphDbEntries)
            {
                string calibratorPosition = NumberToPositionConverter.Convert(calibratorFactGraphDbEntry.DimReaction.DimPosition.Name, PlateSize.Value);
                HrmDataSource calibratorDataSource = dataSources.FirstOrDefault(d => d.Position == calibratorPosition);
                if (calibratorDataSource != null)
                {
                    calibratorDataSource.CalibratorMeltingSeriesPoints = calibratorFactGraphDbEntry.ExtractMeltingCurve(true, meltingStepId);
                }
            }

            // Derived from the experiment's detection formats, not from whether any calibrator
            // graph was actually matched above.
            bool hasCalibrator = Experiment.FactDetectionFormat.Select(d => d.DimCategory.Name).Any(d => d == "HRM Run Calibrator" || d == "Cy5");
            var dataContainer = new HrmAnalysisDataContainer
            {
                DataSource = dataSources,
                HasCalibrator = hasCalibrator,
                HasMeasuredData = Experiment.HasRawData
            };

            return dataContainer;
        }

        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            // Marks the model as initializing before its data sources are swapped out and
            // recalculated.
            DataModel.StartInitialization(DataModelInitializationType.All);

            HrmAnalysisDataContainer dataContainer = ExtractDomainModelData(DataModel.MeltingStepNumber);

            // Notifications stay off while the list is cleared and refilled, so bound views do not
            // react to the intermediate empty list.
            DataModel.DataSource.RaiseListChangedEvents = false;
            // Snapshotted before Clear, so AddDataSources can still copy Removed, Excluded and
            // Color from the earlier items.
            HrmDataSource[] dataSources = DataModel.DataSource.ToArray();
            DataModel.DataSource.Clear();
            DataModel.HasCalibrator = dataContainer.HasCalibrator;
            AddDataSources(dataContainer.DataSource, dataSources);
            DataModel.DataSource.RaiseListChangedEvents = true;
            // Recalculation runs only after the list is complete and notifications are back on.
            DataModelCalculationManager.Update();
        }

        /// <summary>
        /// Frees all resources referenced by this builder instance.
        /// </summary>
        /// <param name="disposing">
        /// A value indicating whether the object shall release all references to other objects.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing are the service references dropped; the base disposal runs in
            // both cases.
            if (disposing)
            {
                this.hrmCalculator = null;
                this.windowsProvider = null;
                this.dataModelDeserializer = null;
                this.validationService = null;
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Extracts the serialized data analysis data container instance.
        /// </summary>
        /// <param name="serializedModuleData">
        /// A <see cref="ModuleData"/> instance with serialized data containing data model xml.
        /// </param>
        /// <returns>
        /// The analysis data container instance.
        /// </returns>
        public override HrmAnalysisDataContainer ExtractSerializedData(ModuleData serializedModuleData)
        {
            log.Info("Extracting analysis serialized data.");

            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            hrmDataModelGeneralType deserializedGeneralModel;
            hrmDataModelCalculatedType deserializedCalculatedModel;
            try
            {
                // Both parts come from the same module data. Only InvalidOperationException is
                // logged and wrapped in a DataModelBuildingException carrying the analysis name;
                // other exceptions propagate unchanged.
                deserializedGeneralModel = dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
                deserializedCalculatedModel = dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);
            }
            catch (InvalidOperationException ex)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing HRM analysis (\"{0}\") xml-serialized data.", AnalysisName), ex);
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName), ex);
            }

            // A missing general part is fatal, while a missing calculated part is allowed and
            // later leads to the Unknown group fallback.
            if (deserializedGeneralModel == null)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing HRM analysis (\"{0}\") xml-serialized data.", AnalysisName));
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName));
            }

            // Must be set before ExtractDomainModelData, because graph selection filters on
            // hrmGene.
            hrmGene = deserializedGeneralModel.geneName;

            // Extracts using the stored melting step number, so the data sources match the melting
            // step the analysis was saved with.
            HrmAnalysisDataContainer dataContainer = ExtractDomainModelData(deserializedGeneralModel.meltingStepNumber);
            if (dataContainer == null)
            {
                throw new InvalidOperationException("Extracted analysis data can not be null");
            }

            // Both deserialized parts are kept on the container so that UpdateDataModel(container)
            // can later apply layout and settings from them.
            dataContainer.GeneralLoadedData = deserializedGeneralModel;
            dataContainer.CalculatedLoadedData = deserializedCalculatedModel;
            // Copies the stored per-graph values onto the freshly extracted data sources before
            // the container is returned.
            UpdateDataByLoadedValues(dataContainer);

            return dataContainer;
        }

        /// <summary>
        /// Updates the analysis data model instance based on the extracted serialized data.
        /// </summary>
        /// <param name="dataContainer">
        /// The analysis data container containing both domain model data and serialized data.
        /// </param>
        public override void UpdateDataModel(HrmAnalysisDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            // With stored general data, this applies the layout, settings, optional melting step
            // and calculation library version. Without it, the settings are only flagged as empty.
            if (dataContainer.GeneralLoadedData != null)
            {
                DataModel.LayoutManagerUserSettings = BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);
                ReadStoredSettings(DataModel.Settings, dataContainer.GeneralLoadedData.settings);

                if (dataContainer.GeneralLoadedData.meltingStepNumberSpecified)
                {
                    // Only overwritten when the stored file actually specified a melting step.
                    DataModel.MeltingStepNumber = dataContainer.GeneralLoadedData.meltingStepNumber;
                }

                DataModel.CalculationLibraryVersion = dataContainer.GeneralLoadedData.calculationLibraryVersion;
            }
            else
            {
                DataModel.Settings.IsEmpty = true;
            }

            // The calibrator flag always comes from the domain extraction, not from stored data.
            DataModel.HasCalibrator = dataContainer.HasCalibrator;
            // Copies back the gene that ExtractSerializedData or ExtractData put in hrmGene.
            DataModel.GeneName = hrmGene;

            // The base update runs last, after settings, layout and gene are already on the model.
            base.UpdateDataModel(dataContainer);
        }
        #endregion
    }
}
