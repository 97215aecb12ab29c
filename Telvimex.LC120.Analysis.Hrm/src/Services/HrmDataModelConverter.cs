/*
 * Converts a version 1.0 serialized HRM data model into the current in-memory HRM model, and turns
 * the current model back into ModuleData through an injected serializer. BuildDataModel fills a
 * fresh model in a fixed order: data sources (after giving every source a group), then layout user
 * settings, melting step number, settings and gene name. Each old-schema enum is translated case
 * by case by a private Map method that throws InvalidOperationException on any unlisted value.
 * Missing data sources or settings are logged and rejected with FileConversionException.
 * Sensitivities come from calculator defaults, not from the file.
 */
namespace Telvimex.LC120.Analysis.Hrm.Services
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml;
    using log4net;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;
    using Telvimex.LC120.Analysis.Hrm.DataModel;
    using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;
    using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
    using Infrastructure.Common.AnalysisModel;
    using Infrastructure.Common.Controls.Charts;
    using Infrastructure.Common.Controls.HeatMap;
    using Infrastructure.Common.Controls.LayoutView;
    using Infrastructure.Common.Controls.LayoutView.Settings;
    using Infrastructure.Common.Analysis;
    using Infrastructure.Common.Controls.Grids;
    using Infrastructure.Interface.BusinessEntities;
    using Infrastructure.Interface.FileConversion;
    using Interop = Hrm.Interop;
    using SchemasV1 = Hrm.DataModel.SchemasV1;

    /// <summary>
    /// The generic arguments pair the version 1 serialized HrmDataModel with the current
    /// HrmDataModel and its HRM data source and settings types; the interface exposes the base
    /// Convert entry point.
    /// </summary>
    public class HrmDataModelConverter : AnalysisDataModelConverter<
                                            SchemasV1.HrmDataModel,
                                            Hrm.DataModel.HrmDataModel,
                                            HrmDataSource,
                                            HrmSettings,
                                            GeneSettings,
                                            SampleSettings,
                                            hrmDataModelGeneralType,
                                            hrmDataModelCalculatedType>,
                                         IHrmDataModelConverter
    {
        /// <summary>
        /// Static logger shared by all instances; it records the reason just before each
        /// FileConversionException is thrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(HrmDataModelConverter));
        /// <summary>
        /// Used only by FillSettings to supply the default Tm and morph sensitivity percentages.
        /// </summary>
        private IHrmCalculator calculator;
        /// <summary>
        /// Used only by Serialize to produce ModuleData from a current data model.
        /// </summary>
        private IHrmDataModelSerializer dataModelSerializer;

        /// <summary>
        /// Both services are injected; a null for either throws ArgumentNullException, so the
        /// fields are never null after construction.
        /// </summary>
        [InjectionConstructor]
        public HrmDataModelConverter([ServiceDependency] IHrmDataModelSerializer dataModelSerializer,
                                     [ServiceDependency] IHrmCalculator calculator)
        {
            if (dataModelSerializer == null)
            {
                throw new ArgumentNullException("dataModelSerializer");
            }
            if (calculator == null)
            {
                throw new ArgumentNullException("calculator");
            }

            this.dataModelSerializer = dataModelSerializer;
            this.calculator = calculator;
        }

        /// <summary>
        /// Converts serialize data model to data model.
        /// </summary>
        /// <param name="serializedDataModel">serialized data model</param>
        /// <returns>data model</returns>
        protected override Hrm.DataModel.HrmDataModel BuildDataModel(SchemasV1.HrmDataModel serializedDataModel)
        {
            // The order matters: DataSource and Settings must be created before FillDataSources
            // and FillSettings write into them.
            var dataModel = new Hrm.DataModel.HrmDataModel();

            // Starts empty; FillDataSources appends one converted entry per serialized source, in
            // input order.
            dataModel.DataSource = new System.ComponentModel.BindingList<HrmDataSource>();

            this.FillDataSources(dataModel, serializedDataModel.DataSource);
            // A null LayoutManagerUserSettings in the file leaves the property on the new model
            // unset instead of failing.
            this.FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);

            dataModel.MeltingStepNumber = serializedDataModel.MeltingStepNumber;

            // FillSettings assigns properties and appends to collections on this instance, so it
            // must exist first.
            dataModel.Settings = new Hrm.DataModel.HrmSettings();
            this.FillSettings(dataModel, serializedDataModel.Settings);

            dataModel.GeneName = serializedDataModel.GeneName;

            return dataModel;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Validated in BL.")]
        protected override ModuleData Serialize(Hrm.DataModel.HrmDataModel dataModel)
        {
            // Rejects a null model here rather than passing it on to the serializer.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            return this.dataModelSerializer.Serialize(dataModel);
        }

        /// <summary>
        /// Explicit interface implementation that forwards the XML module elements to the base
        /// class Convert.
        /// </summary>
        ModuleData IHrmDataModelConverter.Convert(XmlElement[] modules)
        {
            return base.Convert(modules);
        }

        /// <summary>
        /// Fails with FileConversionException when the array is null. Otherwise it first gives
        /// every source a group, then converts each source in order, resolving its group by name.
        /// </summary>
        private void FillDataSources(Hrm.DataModel.HrmDataModel dataModel,
                                     SchemasV1.HrmDataSource[] dataSources)
        {
            if (dataSources == null)
            {
                log.Error("Hrm data model version 1.0 data sources cannot be null.");
                throw new FileConversionException("Unable to convert HRM data model version 1.0 with null data sources array.");
            }

            // Handle potential missing groups for HRM first (a missing group name is considered as "NotDefined" group)
            foreach (SchemasV1.HrmDataSource oldHrmDataSource in dataSources)
            {
                // Sources with no group, or a group without a name, get a new NotDefined group.
                // This assignment changes the elements of the array passed in.
                if (oldHrmDataSource.Group == null || oldHrmDataSource.Group.GroupName == null)
                {
                    // Single throws unless StandardGroups holds exactly one GROUPING_NOT_DEFINED
                    // entry. Only its name is reused: the patched group has type NotDefined, which
                    // MapGroupType turns into GROUPING_DEFAULT.
                    var g = Hrm.DataModel.HrmDataModel.StandardGroups.Single(e => e.GroupType == Interop.GroupingEnum.GROUPING_NOT_DEFINED);
                    var group = new SchemasV1.HrmGroup();
                    group.GroupName = g.GroupName;
                    group.GroupType = SchemasV1.GroupingEnum.NotDefined;
                    oldHrmDataSource.Group = group;
                }
            }

            // Groups the sources' groups by name so that every source with the same name gets the
            // group of the first source that used it. Example: sources with groups (A, Group1),
            // (A, Group2), (B, Negative) give Group1 to both A sources and Negative to B.
            var grouped = dataSources
                .Select(d => d.Group)
                .GroupBy(g => g.GroupName);

            foreach (var oldDataSource in dataSources)
            {
                var newDataSource = new HrmDataSource();
                newDataSource.ColorArgb = oldDataSource.ColorArgb;
                newDataSource.DashStyle = this.MapDashStyle(oldDataSource.DashStyle);
                newDataSource.Excluded = oldDataSource.Excluded;
                // A null failure type stays null; any other value goes through MapFailureType flag
                // by flag.
                newDataSource.FailureType = oldDataSource.FailureType == null ? null : (Hrm.DataModel.FailureTypes?)this.MapFailureType(oldDataSource.FailureType.Value);
                newDataSource.GraphId = oldDataSource.GraphId;
                // First cannot fail here, because the loop above gave every source a named group,
                // so each name is a key in the grouping.
                newDataSource.Group = this.MapHrmGroup(grouped.First(g => g.Key == oldDataSource.Group.GroupName).First());
                newDataSource.Removed = oldDataSource.Removed;

                dataModel.DataSource.Add(newDataSource);
            }
        }

        /// <summary>
        /// Builds a current-model group with the translated type and the same name.
        /// </summary>
        private Hrm.DataModel.HrmGroup MapHrmGroup(SchemasV1.HrmGroup hrmGroup)
        {
            var g = new Hrm.DataModel.HrmGroup(
                 this.MapGroupType(hrmGroup.GroupType),
                 hrmGroup.GroupName);

            return g;
        }

        /// <summary>
        /// Translates Negative and Group1 to Group12 to the interop constant of the same meaning.
        /// NotDefined becomes GROUPING_DEFAULT, and any other value throws
        /// InvalidOperationException naming the value.
        /// </summary>
        private Interop.GroupingEnum MapGroupType(SchemasV1.GroupingEnum type)
        {
            Interop.GroupingEnum newType;
            switch (type)
            {
                case SchemasV1.GroupingEnum.NotDefined:
                    newType = Interop.GroupingEnum.GROUPING_DEFAULT;
                    break;

                case SchemasV1.GroupingEnum.Negative:
                    newType = Interop.GroupingEnum.GROUPING_NEGATIVE;
                    break;

                case SchemasV1.GroupingEnum.Group1:
                    newType = Interop.GroupingEnum.GROUP_1;
                    break;

                case SchemasV1.GroupingEnum.Group2:
                    newType = Interop.GroupingEnum.GROUP_2;
                    break;

                case SchemasV1.GroupingEnum.Group3:
                    newType = Interop.GroupingEnum.GROUP_3;
                    break;

                case SchemasV1.GroupingEnum.Group4:
                    newType = Interop.GroupingEnum.GROUP_4;
                    break;

                case SchemasV1.GroupingEnum.Group5:
                    newType = Interop.GroupingEnum.GROUP_5;
                    break;

                case SchemasV1.GroupingEnum.Group6:
                    newType = Interop.GroupingEnum.GROUP_6;
                    break;

                case SchemasV1.GroupingEnum.Group7:
                    newType = Interop.GroupingEnum.GROUP_7;
                    break;

                case SchemasV1.GroupingEnum.Group8:
                    newType = Interop.GroupingEnum.GROUP_8;
                    break;

                case SchemasV1.GroupingEnum.Group9:
                    newType = Interop.GroupingEnum.GROUP_9;
                    break;

                case SchemasV1.GroupingEnum.Group10:
                    newType = Interop.GroupingEnum.GROUP_10;
                    break;

                case SchemasV1.GroupingEnum.Group11:
                    newType = Interop.GroupingEnum.GROUP_11;
                    break;

                case SchemasV1.GroupingEnum.Group12:
                    newType = Interop.GroupingEnum.GROUP_12;
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown group type '{0}'.", type));
            }

            return newType;
        }

        /// <summary>
        /// Copies the views count, splitter ratios and the four view containers.
        /// GetSplitterPositions and MapViewUserSettings read their argument without a null check,
        /// so the splitter positions and each view container must be present.
        /// </summary>
        private void FillUserSettings(Hrm.DataModel.HrmDataModel dataModel,
                                      SchemasV1.UserConfigurationContainer userConfigurationContainer)
        {
            if (userConfigurationContainer != null)
            {
                dataModel.LayoutManagerUserSettings = new UserConfigurationContainer();
                dataModel.LayoutManagerUserSettings.NumberOfShownViews = MapViewsCount(userConfigurationContainer.NumberOfShownViews);
                dataModel.LayoutManagerUserSettings.SplitterPositions = GetSplitterPositions(userConfigurationContainer.SplitterPositions);
                dataModel.LayoutManagerUserSettings.View1UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View2UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View3UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View4UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
            }
        }

        /// <summary>
        /// Throws FileConversionException on null settings. Otherwise it copies region bounds,
        /// manual shift and positive threshold, and fills the list-valued settings.
        /// </summary>
        private void FillSettings(Hrm.DataModel.HrmDataModel dataModel,
                                  SchemasV1.HrmSettings settings)
        {
            if (settings == null)
            {
                log.Error("HRM data model version 1.0 settings cannot be null.");
                throw new FileConversionException("Unable to convert HRM data model version 1.0 with null settings.");
            }

            dataModel.Settings.ActiveMeltingRegionEnd = settings.ActiveMeltingRegionEnd;
            dataModel.Settings.ActiveMeltingRegionStart = settings.ActiveMeltingRegionStart;
            dataModel.Settings.ManualShiftPercentage = settings.ManualShiftPercentage;
            // Sensitivities are not read from the file; both take the calculator's current default
            // values.
            dataModel.Settings.SensitivityTmPercentage = this.calculator.GetDefaultSensitivityTm();
            dataModel.Settings.SensitivityMorphPercentage = this.calculator.GetDefaultSensitivityMorph();
            dataModel.Settings.PositiveThreshold = settings.PositiveThreshold;
            dataModel.Settings.PostMeltingRegionEnd = settings.PostMeltingRegionEnd;
            dataModel.Settings.PreMeltingRegionStart = settings.PreMeltingRegionStart;

            // A null list in the file adds nothing. Entries are appended in file order to the
            // collection the new HrmSettings already holds.
            if (settings.ReferenceSamplePositions != null)
            {
                foreach (var pos in settings.ReferenceSamplePositions)
                {
                    dataModel.Settings.ReferenceSamplePositions.Add(pos);
                }
            }

            // The single shift type and every entry of the shift type list go through the same
            // mapping, so an unknown value in either throws.
            dataModel.Settings.TemperatureShiftType = this.MapTemperatureShift(settings.TemperatureShiftType);

            if (settings.TemperatureShiftTypes != null)
            {
                foreach (var shiftType in settings.TemperatureShiftTypes)
                {
                    dataModel.Settings.TemperatureShiftTypes.Add(this.MapTemperatureShift(shiftType));
                }
            }

            // Normalization is no longer supported by DMSW
            dataModel.Settings.NormalizationMode = Interop.NormalizationMode.NORMALIZATION_NONE;
        }

        /// <summary>
        /// Maps the three shift types to their same-named counterparts; any other value throws
        /// InvalidOperationException.
        /// </summary>
        private Hrm.DataModel.TemperatureShiftType MapTemperatureShift(SchemasV1.TemperatureShiftType shiftType)
        {
            Hrm.DataModel.TemperatureShiftType newType;
            switch (shiftType)
            {
                case SchemasV1.TemperatureShiftType.AutomaticShift:
                    newType = Hrm.DataModel.TemperatureShiftType.AutomaticShift;
                    break;

                case SchemasV1.TemperatureShiftType.ManualShift:
                    newType = Hrm.DataModel.TemperatureShiftType.ManualShift;
                    break;

                case SchemasV1.TemperatureShiftType.NoShift:
                    newType = Hrm.DataModel.TemperatureShiftType.NoShift;
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown temperature shift type '{0}'.", shiftType));
            }

            return newType;
        }

        /// <summary>
        /// Maps each schema dash style to the System.Drawing.Drawing2D.DashStyle member of the same
        /// name; any other value throws InvalidOperationException.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle MapDashStyle(SchemasV1.DashStyle dashStyle)
        {
            System.Drawing.Drawing2D.DashStyle newDashStyle;
            switch (dashStyle)
            {
                case SchemasV1.DashStyle.Custom:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    break;

                case SchemasV1.DashStyle.Dash:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;

                case SchemasV1.DashStyle.DashDot:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;

                case SchemasV1.DashStyle.DashDotDot:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;

                case SchemasV1.DashStyle.Dot:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;

                case SchemasV1.DashStyle.Solid:
                    newDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }

            return newDashStyle;
        }

        /// <summary>
        /// Copies flags one by one instead of casting, so the result does not depend on the two
        /// enums sharing numeric values. Example: CalibratorNotInRange | NegativeReference maps to
        /// the same two flags in the new enum. Bits other than the three checked are dropped, and
        /// an input with none of them gives None.
        /// </summary>
        private Hrm.DataModel.FailureTypes MapFailureType(SchemasV1.FailureTypes failureType)
        {
            var newType = Hrm.DataModel.FailureTypes.None;
            if (failureType.HasFlag(SchemasV1.FailureTypes.CalibratorNotInRange))
            {
                newType |= Hrm.DataModel.FailureTypes.CalibratorNotInRange;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.EmptyReference))
            {
                newType |= Hrm.DataModel.FailureTypes.EmptyReference;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.NegativeReference))
            {
                newType |= Hrm.DataModel.FailureTypes.NegativeReference;
            }

            return newType;
        }

        /// <summary>
        /// Zero to four shown views map one to one; any other value throws
        /// InvalidOperationException.
        /// </summary>
        private ViewsCount MapViewsCount(SchemasV1.ViewsCount viewsCount)
        {
            ViewsCount newValue;
            switch (viewsCount)
            {
                case SchemasV1.ViewsCount.None:
                    newValue = ViewsCount.None;
                    break;

                case SchemasV1.ViewsCount.OneView:
                    newValue = ViewsCount.OneView;
                    break;

                case SchemasV1.ViewsCount.TwoViews:
                    newValue = ViewsCount.TwoViews;
                    break;

                case SchemasV1.ViewsCount.ThreeViews:
                    newValue = ViewsCount.ThreeViews;
                    break;

                case SchemasV1.ViewsCount.FourViews:
                    newValue = ViewsCount.FourViews;
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }

            return newValue;
        }

        /// <summary>
        /// Copies the bottom, main and top ratios unchanged; a null argument throws
        /// NullReferenceException.
        /// </summary>
        private SplitterPositions GetSplitterPositions(SchemasV1.SplitterPositions splitterPositions)
        {
            var result = new SplitterPositions();
            result.BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio;
            result.MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio;
            result.TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio;

            return result;
        }

        /// <summary>
        /// Keeps the shown view id and converts the settings by their runtime subtype. Null
        /// settings leave UserSettings unset, and any other subtype throws
        /// InvalidOperationException naming that type.
        /// </summary>
        private ViewUserSettingsContainer MapViewUserSettings(SchemasV1.ViewUserSettingsContainer viewUserSettings)
        {
            var container = new ViewUserSettingsContainer();
            container.ShownViewId = viewUserSettings.ShownViewId;

            switch (viewUserSettings.UserSettings)
            {
                case SchemasV1.GridUserSettings gridSettings:
                    container.UserSettings = MapGridViewUserSettings(gridSettings);
                    break;
                case SchemasV1.HeatMapUserSettings heatMapSettings:
                    container.UserSettings = MapHeatMapUserSettings(heatMapSettings);
                    break;
                case SchemasV1.LcChartUserSettings chartSettings:
                    container.UserSettings = MapLcChartUserSettings(chartSettings);
                    break;
                case null:
                    break;
                default:
                    throw new InvalidOperationException(
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", viewUserSettings.UserSettings.GetType()));
            }

            return container;
        }

        /// <summary>
        /// The cast relies on the caller having matched the runtime type already; any other subtype
        /// would throw InvalidCastException. The XML settings are carried over without parsing.
        /// </summary>
        private GridUserSettings MapGridViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var oldSettings = (SchemasV1.GridUserSettings)userSettings;
            var settings = new GridUserSettings();
            settings.XmlSettings = oldSettings.XmlSettings;

            return settings;
        }

        /// <summary>
        /// Copies legend visibility and selected dye, then maps the heat map type. Each of the nine
        /// listed types maps to its same-named control type, and any other value throws
        /// InvalidOperationException.
        /// </summary>
        private HeatMapUserSettings MapHeatMapUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var oldSettings = (SchemasV1.HeatMapUserSettings)userSettings;
            var settings = new HeatMapUserSettings();
            settings.ShowLegend = oldSettings.ShowLegend;
            settings.SelectedDye = oldSettings.SelectedDye;

            switch (oldSettings.SelectedHeatMapType)
            {
                case SchemasV1.HeatMapType.Cq:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Cq;
                    break;

                case SchemasV1.HeatMapType.Call:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Call;
                    break;

                case SchemasV1.HeatMapType.Concentration:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Concentration;
                    break;

                case SchemasV1.HeatMapType.Epf:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Epf;
                    break;

                case SchemasV1.HeatMapType.Group:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Group;
                    break;

                case SchemasV1.HeatMapType.TmCount:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.TmCount;
                    break;

                case SchemasV1.HeatMapType.Failure:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Failure;
                    break;

                case SchemasV1.HeatMapType.CombinedCall:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.CombinedCall;
                    break;

                case SchemasV1.HeatMapType.Custom:
                    settings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Custom;
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", oldSettings.SelectedHeatMapType));
            }

            return settings;
        }

        /// <summary>
        /// Only the selected dyes are carried over, assigned directly with no conversion.
        /// </summary>
        private LcChartUserSettings MapLcChartUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var oldSettings = (SchemasV1.LcChartUserSettings)userSettings;
            var settings = new LcChartUserSettings();
            settings.SelectedDyes = oldSettings.SelectedDyes;

            return settings;
        }
    }
}
