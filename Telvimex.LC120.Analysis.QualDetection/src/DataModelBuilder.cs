/*
 * Builds and refreshes the qualitative-detection data model: it seeds an empty model, extracts one
 * data source per valid fact graph from the experiment and, when saved work is reopened, merges
 * deserialized general and calculated data back into those sources and into gene, sample and
 * layout settings. For loaded data, ExtractSerializedData deserializes, extracts fresh sources for
 * the stored melting step and overwrites their fields from stored entries matched by graph id. The
 * public UpdateDataModel then restores settings, hands the container to the base class and links
 * each source to its gene and sample settings. The protected UpdateDataModel instead rebuilds the
 * source list from the domain model, carrying exclusion and color over by graph id. Private
 * helpers translate schema enums into model enums and throw InvalidOperationException on values
 * they do not map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral;
using Telvimex.LC120.Analysis.QualDetection.Properties;
using Telvimex.LC120.Analysis.QualDetection.Services;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using static Telvimex.LC120.Infrastructure.Common.DataModel.Extensions;
using static Telvimex.LC120.Infrastructure.Common.Extensions;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using log4net;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    ///   This class is able to build the data model of the analysis.
    /// </summary>
    public class DataModelBuilder :
        ExtendedDataModelBuilder<QualDetectionDataModel, QualDetectionDataSource,
            QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings,
            QualDetectionAnalysisDataContainer,
            DataModelCalculationManager>
    {
        /// <summary>
        /// One logger shared by all instances; it records the start of serialized-data extraction
        /// and any deserialization failure.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelBuilder));

        /// <summary>
        /// Supplies the general and calculated schema objects from module data; Dispose sets it to
        /// null, so ExtractSerializedData has to run before disposal.
        /// </summary>
        private IQualDetectionDataModelDeserializer dataModelDeserializer;

        /// <summary>
        /// Copied onto DataModel.InternalControlDye after a new model is built; when loaded data is
        /// applied, the stored dye replaces the model value instead.
        /// </summary>
        public string InternalControlDye { get; set; }

        /// <summary>
        /// Creates the empty model at construction, so DataModel already exists before any build,
        /// extract or load call reaches this builder.
        /// </summary>
        public DataModelBuilder(
            DomainModelContainer domainModelContainer, 
            IDirtyStateManager dirtyStateManager, 
            IQualDetectionDataModelDeserializer dataModelDeserializer,
            AnalyticalViewsControllerBase analyticalViewsControllerBase, 
            IGlobalConfigurationService globalConfigurationService,
            string analysisName) 
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
            this.dataModelDeserializer = dataModelDeserializer;
            CreateEmptyDataModel();
        }

        private void CreateEmptyDataModel()
        {
            // The source list starts empty and is filled later by AddDataSources or by the base
            // class from an extracted container.
            BindingList<QualDetectionDataSource> dataSource = new BindingList<QualDetectionDataSource>();
            // Failure settings are filled before they are attached to the model; the protected
            // UpdateDataModel refills this same object on every domain-model change.
            FailureSettings failureSettings = new FailureSettings();
            FillFailureSettings(failureSettings);

            QualDetectionDataModel dataModel = new QualDetectionDataModel
                                                              {
                                                                  DataSource = dataSource,
                                                                  Settings = new QualDetectionSettings(),
                                                                  FailureSettings = failureSettings,
                                                                  PlateSize = PlateSize.Value
                                                              };

            DataModel = dataModel;
            // The dye order is set on the model after DataModel has been assigned, not in the
            // initializer.
            DataModel.DyeOrderDefinition = GetDyeOrderDefinition();
        }

        /// <summary>
        /// Overlays stored values onto freshly extracted sources, one extracted source at a time.
        /// Single requires exactly one stored general entry per extracted graph id and throws when
        /// there is none or more than one. Calculated data is optional: without it, only the
        /// general fields are applied.
        /// </summary>
        private void UpdateDataByLoadedValues(QualDetectionAnalysisDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            foreach (var item in dataContainer.DataSource)
            {
                // Ids are matched as text, so a stored graphId must equal the ToString form of the
                // extracted GraphId exactly.
                qualDetectionDataSourceGeneralType loadedQualDetectionDataSourceGeneral =
                    dataContainer.GeneralLoadedData.dataSource.Single(d => d.graphId.Equals(item.GraphId.ToString()));

                // When the calculated document or its source list is absent, null is passed on and
                // ReadStoredValues skips every calculated field.
                qualDetectionDataSourceCalculatedType loadedQualDetectionDataSourceCalculated =
                    dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.dataSource != null
                        ? dataContainer.CalculatedLoadedData.dataSource.Single(
                            d => d.graphId.Equals(item.GraphId.ToString()))
                        : null;
                    
                ReadStoredValues(item, loadedQualDetectionDataSourceGeneral, loadedQualDetectionDataSourceCalculated);
            }
        }

        /// <summary>
        /// Rebuilds the model list from newly extracted sources while carrying user choices over. A
        /// source whose GraphId matched a previous source inherits that source's Excluded flag and
        /// Color; unmatched sources keep their fresh defaults. Each item does a linear search of
        /// the old sources, and the new list keeps the order of the extracted sequence.
        /// </summary>
        private void AddDataSources(IEnumerable<QualDetectionDataSource> extractedDataSources, IEnumerable<QualDetectionDataSource> originalDataSources)
        {
            foreach (var item in extractedDataSources)
            {
                QualDetectionDataSource existingDataSource = originalDataSources.FirstOrDefault(i => i.GraphId == item.GraphId);
                if (existingDataSource != null)
                {
                    item.Excluded = existingDataSource.Excluded;
                    item.Color = existingDataSource.Color;
                }

                // Appended rather than inserted, so the caller must have cleared
                // DataModel.DataSource first to avoid mixing old and new entries.
                DataModel.DataSource.Add(item);
            }
        }

        /// <summary>
        /// General fields are always applied. A calculated field is applied only when calculated
        /// data exists and that field's Specified flag is set, so an unspecified field keeps the
        /// value the source had after extraction.
        /// </summary>
        private void ReadStoredValues(
            QualDetectionDataSource dataSource,
            qualDetectionDataSourceGeneralType loadedGeneralData,
            qualDetectionDataSourceCalculatedType loadedCalculatedData)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }

            if (loadedGeneralData == null)
            {
                throw new ArgumentNullException("loadedGeneralData");
            }

            dataSource.Excluded = loadedGeneralData.excluded;
            dataSource.DashStyle = GetDashStyle(loadedGeneralData);
            dataSource.Replicate = loadedGeneralData.replicate;

            // Without a stored gene type, the source keeps whatever gene type extraction gave it.
            if(loadedGeneralData.geneTypeSpecified)
            {
                dataSource.GeneType = GetGeneType(loadedGeneralData);               
            }

            // Excluded sources lose their call here, but if the calculated data specifies a call,
            // the assignment below runs later and replaces this null with the stored call.
            if (dataSource.Excluded)
            {
                dataSource.Call = null;
            }

            if (loadedCalculatedData != null)
            {
                // EditedCall and FailureType are copied whenever calculated data exists; they have
                // no Specified flag.
                dataSource.EditedCall = loadedCalculatedData.editedCall;
                // A missing or empty failure text yields null, which clears any failure type set
                // during extraction.
                dataSource.FailureType = GetFailureType(loadedCalculatedData);

                if (loadedCalculatedData.cqSpecified)
                {
                    dataSource.Cq = loadedCalculatedData.cq;
                }

                if(loadedCalculatedData.callSpecified)
                {
                    dataSource.Call = GetCall(loadedCalculatedData);                    
                }

                if(loadedCalculatedData.epfSpecified)
                {
                    dataSource.EPF = loadedCalculatedData.epf;                    
                }

                if(loadedCalculatedData.slopeSpecified)
                {
                    dataSource.Slope = loadedCalculatedData.slope;
                }

                if (loadedCalculatedData.standardSpecified)
                {
                    dataSource.Standard = loadedCalculatedData.standard;
                }

                if (loadedCalculatedData.combinedResultSpecified)
                {
                    dataSource.CombinedResult = GetCombinedResult(loadedCalculatedData);
                }
            }

            // Color is restored last from the stored ARGB value, whatever the exclusion or
            // calculated state.
            dataSource.ColorArgb = loadedGeneralData.colorArgb;
        }

        /// <summary>
        /// Maps a stored layout to the container the layout manager uses: view count, splitter
        /// ratios and the settings of four view slots. GetViewUserSettings reads each slot
        /// container directly, so all four must be present in the stored layout.
        /// </summary>
        private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
        {
            if (loadedUserConfiguration == null)
            {
                throw new ArgumentNullException("loadedUserConfiguration");
            }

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

        /// <summary>
        /// Appends one gene setting per stored gene entry and one sample setting per stored sample
        /// entry. Nothing is cleared or merged first, so any entries the lists already hold stay in
        /// front of the loaded ones.
        /// </summary>
        private void ReadStoredSettings(QualDetectionSettings settings, qualDetectionSettingsGeneralType loadedGeneralSettings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (loadedGeneralSettings == null)
            {
                throw new ArgumentNullException("loadedGeneralSettings");
            }

            foreach(var loadedGeneralGeneSettings in loadedGeneralSettings.geneSettings)
            {
                QualDetectionGeneSettings geneSettings = BuildGeneSettings(loadedGeneralGeneSettings);                
                settings.GeneSettings.Add(geneSettings);
            }

            foreach(var loadedSampleSettings in loadedGeneralSettings.sampleSettings)
            {
                QualDetectionSampleSettings sampleSettings = BuildSampleSettings(loadedSampleSettings);
                settings.SampleSettings.Add(sampleSettings);
            }
        }     

        /// <summary>
        /// Returns null when no call is stored; otherwise each of the four schema values maps to
        /// the model value of the same name, and any other value throws.
        /// </summary>
        private CallValues? GetCall(qualDetectionDataSourceCalculatedType qualDetectionDataSourceCalculated)
        {
            if (qualDetectionDataSourceCalculated == null)
            {
                throw new ArgumentNullException("qualDetectionDataSourceCalculated");
            }

            CallValues? result = null;

            // This repeats the caller's Specified check, so the method also returns null when it
            // is called on its own for an entry without a call.
            if (qualDetectionDataSourceCalculated.callSpecified)
            {
                switch (qualDetectionDataSourceCalculated.call)
                {
                    case callType.Positive:
                        result = CallValues.Positive;
                        break;
                    case callType.Negative:
                        result = CallValues.Negative;
                        break;
                    case callType.Invalid:
                        result = CallValues.Invalid;
                        break;
                    case callType.NotAvailable:
                        result = CallValues.NotAvailable;
                        break;
                    default:
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                          "Unknown call '{0}'.",
                                                                          qualDetectionDataSourceCalculated.call));
                }
            }

            return result;
        }
        
        /// <summary>
        /// Dash style has no Specified flag and is always translated. The six schema values map to
        /// the GDI+ styles of the same name; any other value throws InvalidOperationException.
        /// </summary>
        private static DashStyle GetDashStyle(qualDetectionDataSourceGeneralType qualDetectionDataSourceGeneral)
        {
            if (qualDetectionDataSourceGeneral == null)
            {
                throw new ArgumentNullException("qualDetectionDataSourceGeneral");
            }

            DashStyle result;

            switch (qualDetectionDataSourceGeneral.dashStyle)
            {
                case dataSourceBaseTypeDashStyle.Solid:
                    result = DashStyle.Solid;
                    break;
                case dataSourceBaseTypeDashStyle.Custom:
                    result = DashStyle.Custom;
                    break;
                case dataSourceBaseTypeDashStyle.Dash:
                    result = DashStyle.Dash;
                    break;
                case dataSourceBaseTypeDashStyle.DashDot:
                    result = DashStyle.DashDot;
                    break;
                case dataSourceBaseTypeDashStyle.DashDotDot:
                    result = DashStyle.DashDotDot;
                    break;
                case dataSourceBaseTypeDashStyle.Dot:
                    result = DashStyle.Dot;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                     "Unknown dash style '{0}'.",
                                                                     qualDetectionDataSourceGeneral.dashStyle));
            }

            return result;
        }
        
        /// <summary>
        /// Parses a space-separated list of flag names into one combined FailureTypes value. For
        /// text with names X and Y separated by two spaces, Split gives X, an empty token and Y;
        /// the empty token is skipped and the result is X | Y. Enum.Parse throws ArgumentException
        /// on a name the enum does not define.
        /// </summary>
        private FailureTypes? GetFailureType(qualDetectionDataSourceCalculatedType qualDetectionDataSourceCalculated)
        {
            if (qualDetectionDataSourceCalculated == null)
            {
                throw new ArgumentNullException("qualDetectionDataSourceCalculated");
            }

            FailureTypes? result = null;

            if (!string.IsNullOrEmpty(qualDetectionDataSourceCalculated.failureType))
            {
                string[] failures = qualDetectionDataSourceCalculated.failureType.Split(' ');

                foreach (string failure in failures)
                {
                    if (!string.IsNullOrEmpty(failure))
                    {
                        FailureTypes failureType = (FailureTypes) Enum.Parse(typeof (FailureTypes), failure);

                        // The first flag seeds the result because a lifted | on a null nullable
                        // enum yields null, which would drop every flag.
                        result = result == null ? failureType : result | failureType;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no gene type is stored; InternalControl and Target map directly, and
        /// any other value throws.
        /// </summary>
        private GeneType? GetGeneType(qualDetectionDataSourceGeneralType qualDetectionDataSourceGeneral)
        {
            if (qualDetectionDataSourceGeneral == null)
            {
                throw new ArgumentNullException("qualDetectionDataSourceGeneral");
            }

            GeneType? result = null;

            if (qualDetectionDataSourceGeneral.geneTypeSpecified)
            {
                switch (qualDetectionDataSourceGeneral.geneType)
                {
                    case geneTypeType.InternalControl:
                        result = GeneType.InternalControl;
                        break;
                    case geneTypeType.Target:
                        result = GeneType.Target;
                        break;
                    default:
                        throw new InvalidOperationException(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                "Unknown gene type '{0}'.",
                                qualDetectionDataSourceGeneral.geneType));
                }               
            }

            return result;          
        }


        /// <summary>
        /// Returns null unless a combined result is stored; the four schema values map to the model
        /// values of the same names.
        /// </summary>
        private CombinedResult? GetCombinedResult(
            qualDetectionDataSourceCalculatedType qualDetectionDataSourceCalculated)
        {
            if (qualDetectionDataSourceCalculated == null)
            {
                throw new ArgumentNullException("qualDetectionDataSourceCalculated");
            }

            CombinedResult? result = null;

            if (qualDetectionDataSourceCalculated.combinedResultSpecified)
            {
                switch (qualDetectionDataSourceCalculated.combinedResult)
                {
                    case combinedResultTypeType.Inconsistent:
                        result = CombinedResult.Inconsistent;
                        break;

                    case combinedResultTypeType.Invalid:
                        result = CombinedResult.Invalid;
                        break;

                    case combinedResultTypeType.Negative:
                        result = CombinedResult.Negative;
                        break;

                    case combinedResultTypeType.Positive:
                        result = CombinedResult.Positive;
                        break;

                    default:
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                      "Unknown combined result '{0}'.",
                                                                      qualDetectionDataSourceCalculated.
                                                                          combinedResult));
                }
            }

            return result;
        }

        /// <summary>
        /// Translates the stored view count; each of the five values from None to FourViews maps by
        /// name, and any other value throws.
        /// </summary>
        private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            ViewsCount result;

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

        /// <summary>
        /// Copies the three splitter ratios unchanged. The stored layout must contain a
        /// splitterPosition element, because it is read without a null check.
        /// </summary>
        private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
        {
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            return new SplitterPositions
            {
                BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
            };
        }

        /// <summary>
        /// Chooses a translator from the runtime type of the stored user settings: grid, heat map
        /// or chart. Null settings leave UserSettings unset while ShownViewId is still copied. A
        /// non-null settings object of any other type throws InvalidOperationException.
        /// </summary>
        private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
        {
            ViewUserSettingsContainer viewUserSettingsContainer = new ViewUserSettingsContainer();
            viewUserSettingsContainer.ShownViewId = viewUserSettings.shownViewId;

            if (viewUserSettings.userSettings is gridUserSettingsType)
            {
                viewUserSettingsContainer.UserSettings = TranslateGridViewUserSettings(viewUserSettings.userSettings);
            }
            else if (viewUserSettings.userSettings is heatMapUserSettings)
            {
                viewUserSettingsContainer.UserSettings = TranslateHeatMapUserSettings(viewUserSettings.userSettings);
            }
            else if (viewUserSettings.userSettings is lcChartUserSettingsType)
            {
                viewUserSettingsContainer.UserSettings = TranslateLcChartUserSettings(viewUserSettings.userSettings);
            }
            else
            {
                if (viewUserSettings.userSettings != null)
                {
                    throw new
                        InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture,
                                      "User settings type '{0}' is not supported.",
                                      viewUserSettings.userSettings.GetType()));
                }
            }

            return viewUserSettingsContainer;
        }

        private GridUserSettings TranslateGridViewUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast does not fail on that
            // path.
            gridUserSettingsType gridUserSettings = (gridUserSettingsType)userSettings;
            // Only the grid's XML settings text is carried over.
            return new GridUserSettings
                   {
                       XmlSettings = gridUserSettings.xmlSettings
                   };
        }

        private HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast does not fail on that
            // path.
            heatMapUserSettings heatMapUserSettings = (heatMapUserSettings)userSettings;

            // Legend visibility and the selected dye are copied directly; the heat map type needs
            // the translation below.
            HeatMapUserSettings result = new HeatMapUserSettings
                                         {
                                             ShowLegend = heatMapUserSettings.showLegend,
                                             SelectedDye = heatMapUserSettings.selectedDye
                                         };

            // Each of the nine stored heat map types maps to the HeatMapType of the same name; an
            // unmapped value throws instead of falling back to a default.
            switch (heatMapUserSettings.selectedHeatMapType)
            {
                case heatMapUserSettingsSelectedHeatMapType.Cq:
                    result.SelectedHeatMapType = HeatMapType.Cq;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Call:
                    result.SelectedHeatMapType = HeatMapType.Call;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Concentration:
                    result.SelectedHeatMapType = HeatMapType.Concentration;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Epf:
                    result.SelectedHeatMapType = HeatMapType.Epf;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Group:
                    result.SelectedHeatMapType = HeatMapType.Group;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.TmCount:
                    result.SelectedHeatMapType = HeatMapType.TmCount;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Failure:
                    result.SelectedHeatMapType = HeatMapType.Failure;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
                    result.SelectedHeatMapType = HeatMapType.CombinedCall;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Custom:
                    result.SelectedHeatMapType = HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                                                                        "Unknown heat map type '{0}'.",
                                                                        heatMapUserSettings.selectedHeatMapType));
            }

            return result;
        }

        private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast does not fail on that
            // path.
            lcChartUserSettingsType lcChartUserSettings = (lcChartUserSettingsType) userSettings;
            // Only the list of selected dyes is carried over to the chart settings.
            return new LcChartUserSettings
                   {
                       SelectedDyes = lcChartUserSettings.selectedDyes
                   };
        }

        /// <summary>
        /// Optional thresholds (CqMax, EPFMin, SlopeMin) are copied only when flagged as specified;
        /// otherwise they keep the defaults of a new QualDetectionGeneSettings. Name, removed flag
        /// and internal-control flag are always copied.
        /// </summary>
        private QualDetectionGeneSettings BuildGeneSettings(qualDetectionGeneSettingsGeneralType loadedGeneralGeneSettings)
        {
            QualDetectionGeneSettings geneSettings = new QualDetectionGeneSettings();

            if (loadedGeneralGeneSettings.cqMaxSpecified)
            {
                geneSettings.CqMax = loadedGeneralGeneSettings.cqMax;
            }

            if (loadedGeneralGeneSettings.epfMinSpecified)
            {
                geneSettings.EPFMin = loadedGeneralGeneSettings.epfMin;
            }

            if (loadedGeneralGeneSettings.slopeMinSpecified)
            {
                geneSettings.SlopeMin = loadedGeneralGeneSettings.slopeMin;
            }

            geneSettings.GeneName = loadedGeneralGeneSettings.geneName;
            geneSettings.Removed = loadedGeneralGeneSettings.removed;
            geneSettings.InternalControl = loadedGeneralGeneSettings.internalControl;

            return geneSettings;
        }    
        
        private QualDetectionSampleSettings BuildSampleSettings(sampleSettingsType loadedGeneralSampleSettings)
        {
            // Builds a sample setting from the stored name and removed flag.
            return new QualDetectionSampleSettings
                       {
                           Removed = loadedGeneralSampleSettings.removed,
                           SampleName = loadedGeneralSampleSettings.sampleName
                       };
        }

        /// <summary>
        /// Creates the calculation manager.
        /// </summary>
        /// <returns>Data model calculation manager to update calculated properties of the data model.</returns>
        protected override DataModelCalculationManager CreateCalculationManager()
        {
            // The manager receives the model instance that DataModel holds at the time of
            // creation, together with the dirty-state manager.
            return new DataModelCalculationManager(DataModel, this.DirtyStateManager);
        }

        /// <summary>
        /// Creates and initializes the new data source.
        /// </summary>
        /// <param name="factGraph">The fact graph.</param>
        /// <param name="meltingStepId">The melting step id.</param>
        /// <returns>New data source</returns>
        protected override QualDetectionDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // Each source is built from its fact graph, the resolved melting step id and the base
            // class's last amplification cycle.
            return new QualDetectionDataSource(factGraph, meltingStepId, LastAmplificationCycle);
        }

        /// <summary>
        /// Extracts the data from controller.
        /// </summary>
        /// <returns>Extracted analysis data.</returns>
        protected override QualDetectionAnalysisDataContainer ExtractData()
        {
            // Uses the melting step currently stored on the model, then adds replicate grouping
            // based on the experiment's fact graphs and the plate size.
            QualDetectionAnalysisDataContainer analysisDataContainer = ExtractDomainModelData(DataModel.MeltingStepNumber);

            analysisDataContainer.DataSource.FillReplicateData(Experiment.GetFactGraphsByReplicate(), PlateSize.Value);

            return analysisDataContainer;
        }

        /// <summary>
        /// Extracts the domain model data.
        /// </summary>
        /// <param name="meltingStepNumber">The melting step num.</param>
        /// <returns>
        /// Data that has been extracted from domain model.
        /// </returns>
        protected override QualDetectionAnalysisDataContainer ExtractDomainModelData(int? meltingStepNumber)
        {
            // Creates one source per valid fact graph and numbers the sources from 1 in
            // enumeration order; with three valid graphs, InitializeDataSource receives 1, 2 and
            // 3. The post-increment passes the current number before advancing it.
            List<QualDetectionDataSource> dataSources = new List<QualDetectionDataSource>();
            // The step number is resolved to a step id once and shared by every source built in
            // this call.
            Guid? meltingStepId = Experiment.GetMeltingStepId(meltingStepNumber);

            var validFactGraphs = GetValidFactGraphs();

            int graphNumber = 1;
            foreach (FactGraph factGraph in validFactGraphs)
            {
                QualDetectionDataSource dataSource = CreateDataSource(factGraph, meltingStepId);

                InitializeDataSource(dataSource, factGraph, graphNumber++);
                dataSources.Add(dataSource);
            }

            // HasMeasuredData mirrors whether the experiment holds raw data.
            return new QualDetectionAnalysisDataContainer
                       {
                           DataSource = dataSources,
                           HasMeasuredData = Experiment.HasRawData
                       };
        }

        /// <summary>
        /// Updates the data model from domain model.
        /// </summary>
        /// <param name="scopeOfChanges">Scope of changes.</param>
        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            // Rebuilds the source list from the current domain model while keeping per-graph
            // exclusion and color. List-change events are switched off for the clear, refill and
            // replicate fill, so listeners never see the transient empty list. Afterwards events
            // are switched back on and the calculation manager recomputes derived values.
            DataModel.StartInitialization(DataModelInitializationType.StaticStructure);

            QualDetectionAnalysisDataContainer dataContainer = ExtractDomainModelData(DataModel.MeltingStepNumber);

            var replicates = Experiment.GetFactGraphsByReplicate();

            DataModel.DataSource.RaiseListChangedEvents = false;

            // The snapshot is taken before Clear; without it, AddDataSources would find no
            // previous sources and every exclusion and color would reset.
            var copyDataSource = DataModel.DataSource.ToArray();

            DataModel.DataSource.Clear();

            AddDataSources(dataContainer.DataSource, copyDataSource);

            // Replicate data is filled only after all sources are added, because the grouping
            // spans the whole list.
            DataModel.DataSource.FillReplicateData(replicates, PlateSize.Value);

            // Failure settings are refilled in place, so the model keeps the same FailureSettings
            // object.
            FillFailureSettings(DataModel.FailureSettings);

            // On a BindingList, switching events back on raises no notification by itself; the
            // calculation manager update follows.
            DataModel.DataSource.RaiseListChangedEvents = true;

            DataModelCalculationManager.Update();
        }

        /// <summary>
        /// After the base class builds the new model, the dye set on this builder is applied to it.
        /// </summary>
        protected override void BuildNewDataModelAsync()
        {
            base.BuildNewDataModelAsync();

            DataModel.InternalControlDye = InternalControlDye;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">Indicates is managed or  unmanaged should be disposed.</param>
        protected override void  Dispose(bool disposing)
        {
 	        // On explicit disposal the deserializer reference is dropped; the base class then
 	        // releases its own resources.
 	        if (disposing)
            {
                dataModelDeserializer = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Turns serialized module data into a container of freshly extracted sources overlaid with
        /// the stored values. InvalidOperationException from either deserialization call is logged
        /// and wrapped in DataModelBuildingException with the analysis name. Missing general data
        /// fails the same way, while missing calculated data is allowed and only general values are
        /// applied.
        /// </summary>
        public override QualDetectionAnalysisDataContainer ExtractSerializedData(ModuleData serializedModuleData)
        {
            log.Info("Extracting analysis serialized data.");

            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            qualDetectionDataModelGeneralType dataModelGeneral;
            qualDetectionDataModelCalculatedType dataModelCalculated;

            try
            {
                // General data is read first; if it throws, the calculated data is never read.
                dataModelGeneral = dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
                dataModelCalculated = dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);                
            }
            catch (InvalidOperationException exception)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Qual Detection analysis (\"{0}\") xml-serialized data.", AnalysisName), exception);
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName), exception);
            }

            if (dataModelGeneral == null)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Qual Detection analysis (\"{0}\") xml-serialized data.", AnalysisName));
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName));
            }

            // Extraction uses the melting step number saved with the analysis instead of the
            // model's current one, so the sources are built for the step the stored values refer
            // to.
            QualDetectionAnalysisDataContainer dataContainer = ExtractDomainModelData(dataModelGeneral.meltingStepNumber);

            if (dataContainer == null)
            {
                throw new InvalidOperationException("Extracted analysis data can not be null");
            }

            // Both loaded documents stay on the container, so the public UpdateDataModel can later
            // rebuild the settings and layout from the general data.
            dataContainer.GeneralLoadedData = dataModelGeneral;
            dataContainer.CalculatedLoadedData = dataModelCalculated;

            UpdateDataByLoadedValues(dataContainer);
            
            return dataContainer;
        }

        /// <summary>
        /// Applies a container to the model. With loaded general data, the layout, gene and sample
        /// settings and the internal-control dye are restored before the base update runs.
        /// Afterwards each source is linked to the gene setting with its gene name, where First
        /// throws if none exists, and to the sample setting with its sample name, where
        /// FirstOrDefault leaves null if none exists.
        /// </summary>
        public override void UpdateDataModel(QualDetectionAnalysisDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            if (dataContainer.GeneralLoadedData != null)
            {
                DataModel.LayoutManagerUserSettings = BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);

                // Events are switched off while the stored settings are appended, so listeners do
                // not react to each added item.
                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;

                ReadStoredSettings(DataModel.Settings, dataContainer.GeneralLoadedData.settings);

                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;

                // The stored dye replaces any value set earlier, including the one copied from the
                // InternalControlDye property.
                DataModel.InternalControlDye = dataContainer.GeneralLoadedData.internalControlDye;
            }

            base.UpdateDataModel(dataContainer);

            // Sources are linked only when loaded data was applied; a container built from the
            // domain model alone leaves the existing links untouched.
            if (dataContainer.GeneralLoadedData != null)
            {
                this.DataModel.DataSource.RaiseListChangedEvents = false;
                foreach (QualDetectionDataSource item in DataModel.DataSource)
                {
                    item.GeneSettings =
                        DataModel.Settings.GeneSettings.First(s => s.GeneName == item.GeneName);
                    item.SampleSettings =
                        DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == item.SampleName);
                }

                this.DataModel.DataSource.RaiseListChangedEvents = true;
            }
        }
    }
}
