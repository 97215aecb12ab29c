/*
 * Builds the XML-serializable general and calculated schema objects from an HRM data model.
 * GetGeneralData and GetCalculatedData both walk the model's data sources in order and emit one
 * schema entry per source, keyed by the source's GraphId string. The general part also carries the
 * analysis settings, the optional melting step number and the layout of up to four views. The
 * calculated part carries failures, groups and calibrator range flags. Every enum is translated by
 * a switch helper that throws InvalidOperationException for a value it has no case for, so a
 * member added to a model enum also needs a case in its helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;


namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// This class handles interrogation of a hrm module data entity from a given hrm data model and vice versa
    /// </summary>
    public class HrmDataModelSerializer : Infrastructure.Common.Analysis.AnalysisDataModelSerializer<HrmDataModel, HrmDataSource, HrmSettings, GeneSettings, SampleSettings, hrmDataModelGeneralType, hrmDataModelCalculatedType>, IHrmDataModelSerializer
    {
        /// <summary>
        /// Get the general data from the data model
        /// </summary>
        /// <param name="dataModel">Data model from which the data should be read</param>
        /// <returns>Data stored in a dataModelGeneral (XmlSerializable)</returns>
        protected override hrmDataModelGeneralType GetGeneralData(HrmDataModel dataModel)
        {
            hrmDataModelGeneralType modelGeneralData = new hrmDataModelGeneralType();
            List<hrmDataSourceGeneralType> dataSources = new List<hrmDataSourceGeneralType>();
            // The data sources are converted before the settings checks below, so an unknown dash
            // style on any source throws even when the settings are also missing.
            foreach (HrmDataSource dataSource in dataModel.DataSource)
            {
                dataSources.Add(GetDataSourceGeneralData(dataSource));
            }
            modelGeneralData.dataSource = dataSources.ToArray();

            // Settings are required here, and a null value throws instead of producing a document
            // without a settings section.
            if(dataModel.Settings == null)
            {
                throw new InvalidOperationException("Hrm data model settings have to be available.");
            }
            modelGeneralData.settings = GetGeneralSettings(dataModel.Settings);
            // For an optional element, the XML serializer writes the value only when the matching
            // Specified flag is true, so a null MeltingStepNumber leaves the element out instead
            // of writing zero.
            if(dataModel.MeltingStepNumber != null)
            {
                modelGeneralData.meltingStepNumber = dataModel.MeltingStepNumber.Value;
                modelGeneralData.meltingStepNumberSpecified = true;
            }
            else
            {
                modelGeneralData.meltingStepNumberSpecified = false;
            }

            // Like the settings, the layout settings are mandatory, and a null value stops
            // serialization with an exception.
            if(dataModel.LayoutManagerUserSettings == null)
            {
                throw new InvalidOperationException("Hrm user settings have to be available.");
            }
            modelGeneralData.layoutManagerUserSettings = GetUserConfiguration(dataModel.LayoutManagerUserSettings);

            // The gene name and library version are copied as they are, with no null check or
            // formatting.
            modelGeneralData.geneName = dataModel.GeneName;
            modelGeneralData.calculationLibraryVersion = dataModel.CalculationLibraryVersion;

            return modelGeneralData;
        }

        /// <summary>
        /// Get the calculated data from the data model
        /// </summary>
        /// <param name="dataModel">Data model from which the data should be read</param>
        /// <returns>Data stored in a dataModelCalculated (XmlSerializable)</returns>
        protected override hrmDataModelCalculatedType GetCalculatedData(HrmDataModel dataModel)
        {
            hrmDataModelCalculatedType modelCalculatedData = new hrmDataModelCalculatedType();

            List<hrmDataSourceCalculatedType> dataSources = new List<hrmDataSourceCalculatedType>();
            // Each source's Group is read as Group.GroupType, so a data source whose Group is null
            // fails with a NullReferenceException in this loop.
            foreach (HrmDataSource dataSource in dataModel.DataSource)
            {
                dataSources.Add(GetDataSourceCalculatedData(dataSource));
            }
            modelCalculatedData.dataSource = dataSources.ToArray();
            // The groups list is taken from GroupsUsed, not from the data sources, so it can
            // differ from the set of groups that the sources point to.
            modelCalculatedData.groups = GetHrmGroups(dataModel);

            return modelCalculatedData;
        }

        /// <summary>
        /// Projects each used group, in its existing order, to its name and mapped type. An empty
        /// GroupsUsed gives an empty array, and an unmapped group type throws from MapGroupType.
        /// </summary>
        private hrmGroupType[] GetHrmGroups(HrmDataModel hrmDataModel)
        {
            return hrmDataModel.GroupsUsed.Select(g => new hrmGroupType() { name = g.GroupName, type = MapGroupType(g.GroupType) }).ToArray();
        }

        /// <summary>
        /// Maps by matching name: Negative, Unknown and Group1 to Group12 each have their own case.
        /// Any other GroupingEnum value reaches the default branch and throws, naming the value in
        /// the message.
        /// </summary>
        private groupType MapGroupType(GroupingEnum type)
        {
            switch (type)
            {
                case GroupingEnum.Negative:
                    return groupType.Negative;
                case GroupingEnum.Unknown:
                    return groupType.Unknown;
                case GroupingEnum.Group1:
                    return groupType.Group1;
                case GroupingEnum.Group2:
                    return groupType.Group2;
                case GroupingEnum.Group3:
                    return groupType.Group3;
                case GroupingEnum.Group4:
                    return groupType.Group4;
                case GroupingEnum.Group5:
                    return groupType.Group5;
                case GroupingEnum.Group6:
                    return groupType.Group6;
                case GroupingEnum.Group7:
                    return groupType.Group7;
                case GroupingEnum.Group8:
                    return groupType.Group8;
                case GroupingEnum.Group9:
                    return groupType.Group9;
                case GroupingEnum.Group10:
                    return groupType.Group10;
                case GroupingEnum.Group11:
                    return groupType.Group11;
                case GroupingEnum.Group12:
                    return groupType.Group12;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown group type '{0}'.", type));
            }
        }

        /// <summary>
        /// Get from a given HRM data source the general data
        /// </summary>
        /// <param name="dataSource">Data source of the data source which should be converted from</param>
        /// <returns>General data ready for serialisation as hrmDataSourceGeneralType </returns>
        private hrmDataSourceGeneralType GetDataSourceGeneralData(HrmDataSource dataSource)
        {
            // The GraphId is written through ToString, and GetDataSourceCalculatedData writes the
            // same string, so the general and calculated entries for one source carry equal
            // graphId values.
            return new hrmDataSourceGeneralType()
            {
                colorArgb = dataSource.ColorArgb,
                dashStyle = MapDashStyle(dataSource.DashStyle),
                excluded = dataSource.Excluded,
                graphId = dataSource.GraphId.ToString(),
                removed = dataSource.Removed
            };
        }

        /// <summary>
        /// Get from a given HRM data source the calculated data
        /// </summary>
        /// <param name="dataSource">Data source of the data source which should be converted from</param>
        /// <returns>Calculated data ready for serialisation as hrmDataSourceCalculatedType </returns>
        private hrmDataSourceCalculatedType GetDataSourceCalculatedData(HrmDataSource dataSource)
        {
            // failureType is the space-separated flag-name string built by MapFailures, and group
            // uses the same mapper as the groups list.
            return new hrmDataSourceCalculatedType()
            {
                failureType = MapFailures(dataSource.FailureType),
                graphId = dataSource.GraphId.ToString(),
                group = MapGroupType(dataSource.Group.GroupType),
                calibratorOutOfRange = dataSource.CalibratorOutOfRange
            };
        }

        /// <summary>
        /// Every one of the six System.Drawing.Drawing2D DashStyle members has a case, so the
        /// default branch is reached only by a value cast from an undefined number.
        /// </summary>
        private dataSourceBaseTypeDashStyle MapDashStyle(DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case DashStyle.Solid:
                    return dataSourceBaseTypeDashStyle.Solid;
                case DashStyle.Custom:
                    return dataSourceBaseTypeDashStyle.Custom;
                case DashStyle.Dash:
                    return dataSourceBaseTypeDashStyle.Dash;
                case DashStyle.DashDot:
                    return dataSourceBaseTypeDashStyle.DashDot;
                case DashStyle.DashDotDot:
                    return dataSourceBaseTypeDashStyle.DashDotDot;
                case DashStyle.Dot:
                    return dataSourceBaseTypeDashStyle.Dot;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }
        }

        /// <summary>
        /// Checks three flags in a fixed order and joins the matching names with single spaces. For
        /// example, CalibratorNotInRange combined with NegativeReference gives
        /// "CalibratorNotInRange NegativeReference". A null input skips every check, so the result
        /// is the join of an empty list.
        /// </summary>
        private string MapFailures(FailureTypes? failure)
        {
            var failures = new List<string>();

             if (failure != null)
            {
            // HasFlag is true only when all bits of the given flag are set in the value, and each
            // check is independent, so several names can be added.
            if (failure.Value.HasFlag(FailureTypes.CalibratorNotInRange))
            {
                failures.Add(FailureTypes.CalibratorNotInRange.ToString());
            }
             if (failure.Value.HasFlag(FailureTypes.EmptyReference))
             {
                 failures.Add(FailureTypes.EmptyReference.ToString());
             }
             if (failure.Value.HasFlag(FailureTypes.NegativeReference))
             {

                 failures.Add(FailureTypes.NegativeReference.ToString());
             }

             // A non-null value with none of the three checked flags set is written as the single
             // name of FailureTypes.None, even if it holds other bits.
             if (!failures.Any())
            {
                failures.Add(FailureTypes.None.ToString());
            }

            }
             // Because this sits outside the null check, a null input returns the join of an empty
             // list rather than "None".
             return string.Join( " ", failures);
        }

        /// <summary>
        /// Get from a given HrmSettings the general settings
        /// </summary>
        /// <param name="settings">HrmSettings from which the general settings should be read</param>
        /// <returns>General settings as hrmSettingsGeneralType</returns>
        private hrmSettingsGeneralType GetGeneralSettings(HrmSettings settings)
        {
            hrmSettingsGeneralType hrmSettings = new hrmSettingsGeneralType();

            // Gene and sample settings are always written as empty arrays, and nothing from
            // HrmSettings is put into them here.
            hrmSettings.geneSettings = new geneSettingsGeneralType[] { };
            hrmSettings.sampleSettings = new sampleSettingsType[] { };

            hrmSettings.activeMeltingRegionEnd = settings.ActiveMeltingRegionEnd;

            hrmSettings.activeMeltingRegionStart = settings.ActiveMeltingRegionStart;

            hrmSettings.manualShiftPercentage = settings.ManualShiftPercentage;

            hrmSettings.sensitivityTm = settings.SensitivityTm;
            // Both sensitivity values are always marked as specified, so they are always written
            // even when they hold their default values.
            hrmSettings.sensitivityTmSpecified = true;

            hrmSettings.sensitivityMorph = settings.SensitivityMorph;
            hrmSettings.sensitivityMorphSpecified = true;

            // The positive threshold is optional, and a null value clears its Specified flag so
            // the element is left out.
            if(settings.PositiveThreshold != null)
            {
                hrmSettings.positiveThreshold = settings.PositiveThreshold.Value;
                hrmSettings.positiveThresholdSpecified = true;
            }
            else
            {
                hrmSettings.positiveThresholdSpecified = false;
            }

            // autoPositiveThreshold is never set, and the false flag keeps its element out of the
            // output every time.
            hrmSettings.autoPositiveThresholdSpecified = false;

            hrmSettings.postMeltingRegionEnd = settings.PostMeltingRegionEnd;

            hrmSettings.preMeltingRegionStart = settings.PreMeltingRegionStart;

            // ReferenceSamplePositions and TemperatureShiftTypes are enumerated directly, so a
            // null collection in either throws here.
            hrmSettings.referencePositions = settings.ReferenceSamplePositions.ToArray();

            hrmSettings.temperatureShiftType = MapTemperatureShift(settings.TemperatureShiftType);

            // Each entry keeps its position and goes through the same mapper as the single shift
            // type, so one unknown entry makes the whole call throw.
            hrmSettings.temperatureShiftTypes = settings.TemperatureShiftTypes.Select(s => MapTemperatureShift(s)).ToArray();

            hrmSettings.normalizationModeSpecified = true;

            hrmSettings.normalizationMode = MapNormalizationMode(settings.NormalizationMode);

            return hrmSettings;
        }

        /// <summary>
        /// Strips the Shift suffix: AutomaticShift becomes Automatic, ManualShift becomes Manual
        /// and NoShift becomes No. Any other value throws.
        /// </summary>
        private temperatureShiftType MapTemperatureShift(TemperatureShiftType shiftType)
        {
            switch (shiftType)
            {
                case TemperatureShiftType.AutomaticShift:
                    return temperatureShiftType.Automatic;
                case TemperatureShiftType.ManualShift:
                    return temperatureShiftType.Manual;
                case TemperatureShiftType.NoShift:
                    return temperatureShiftType.No;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown temperature shift type '{0}'.", shiftType));
            }
        }

        /// <summary>
        /// Only Linear and Proportional are mapped, and any other NormalizationMode value throws.
        /// </summary>
        private normalizationModeType MapNormalizationMode(NormalizationMode normalizationMode)
        {
            switch (normalizationMode)
            {
                case NormalizationMode.Linear:
                    return normalizationModeType.Linear;
                case NormalizationMode.Proportional:
                    return normalizationModeType.Proportional;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown normalization mode '{0}'.", normalizationMode));
            }
        }

        /// <summary>
        /// All four view containers are translated whatever NumberOfShownViews says. Each container
        /// must be non-null, because GetViewUserSettings reads ShownViewId from it.
        /// </summary>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            return new layoutConfigurationType()
            {
                numberOfShownViews = GetViewsCount(userConfigurationContainer.NumberOfShownViews),
                splitterPosition = GetSplitterPositions(userConfigurationContainer.SplitterPositions),
                view1UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View1UserSettingsContainer),
                view2UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View2UserSettingsContainer),
                view3UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View3UserSettingsContainer),
                view4UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View4UserSettingsContainer)
            };
        }

        /// <summary>
        /// A one-to-one mapping from None through FourViews, which throws for any value outside
        /// those five.
        /// </summary>
        private layoutConfigurationTypeNumberOfShownViews GetViewsCount(ViewsCount viewsCount)
        {
            switch (viewsCount)
            {
                case ViewsCount.None:
                    return layoutConfigurationTypeNumberOfShownViews.None;
                case ViewsCount.OneView:
                    return layoutConfigurationTypeNumberOfShownViews.OneView;
                case ViewsCount.TwoViews:
                    return layoutConfigurationTypeNumberOfShownViews.TwoViews;
                case ViewsCount.ThreeViews:
                    return layoutConfigurationTypeNumberOfShownViews.ThreeViews;
                case ViewsCount.FourViews:
                    return layoutConfigurationTypeNumberOfShownViews.FourViews;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }
        }

        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            return new splitterPositionType()
            {
                bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                topSplitPositionRatio = splitterPositions.TopSplitPositionRatio
            };
        }

        /// <summary>
        /// Dispatches on the runtime type of UserSettings. A null UserSettings leaves userSettings
        /// unset and keeps only shownViewId, while a non-null type that is not one of the three
        /// handled ones throws.
        /// </summary>
        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            var translatedViewUserSettings = new viewUserSettingsContainerType();
            translatedViewUserSettings.shownViewId = viewUserSettings.ShownViewId;

            ViewUserSettingsBase userSettings = viewUserSettings.UserSettings;

            // The checks run in this order, so an object that matches more than one of these types
            // is handled by the first check it passes.
            if(userSettings is GridUserSettings)
            {
                translatedViewUserSettings.userSettings = TranslateGridUserSettings(userSettings);
            }
            else if(userSettings is HeatMapUserSettings)
            {
                translatedViewUserSettings.userSettings = TranslateHeatMapUserSettings(userSettings);
            }
            else if(userSettings is LcChartUserSettings)
            {
                translatedViewUserSettings.userSettings = TranslateLcChartUserSettings(userSettings);
            }
            else if(userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            return translatedViewUserSettings;
        }

        /// <summary>
        /// The only caller has already tested the type with is, so this cast does not fail when
        /// reached from GetViewUserSettings.
        /// </summary>
        private gridUserSettingsType TranslateGridUserSettings(ViewUserSettingsBase userSettings)
        {
            GridUserSettings gridUserSettings = (GridUserSettings)userSettings;
            // The grid's XmlSettings value is assigned directly, with no parsing or conversion.
            return new gridUserSettingsType() { xmlSettings = gridUserSettings.XmlSettings };
        }

        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            HeatMapUserSettings sourceHeatMapUserSettings = (HeatMapUserSettings)userSettings;
            heatMapUserSettings translatedHeatMapUserSettings = new heatMapUserSettings();
            translatedHeatMapUserSettings.showLegend = sourceHeatMapUserSettings.ShowLegend;
            // ShowLegend and SelectedDye are assigned directly, and only the heat map type needs
            // an enum translation.
            translatedHeatMapUserSettings.selectedDye = sourceHeatMapUserSettings.SelectedDye;

            // Nine heat map types are matched by name to the schema enum of the same names, and
            // each case only sets selectedHeatMapType.
            switch (sourceHeatMapUserSettings.SelectedHeatMapType)
            {
                case HeatMapType.Cq:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq;
                    break;

                case HeatMapType.Call:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Call;
                    break;

                case HeatMapType.Concentration:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Concentration;
                    break;

                case HeatMapType.Epf:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Epf;
                    break;
                case HeatMapType.Group:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Group;
                    break;
                case HeatMapType.TmCount:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.TmCount;
                    break;
                case HeatMapType.Failure:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Failure;
                    break;
                case HeatMapType.CombinedCall:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.CombinedCall;
                    break;
                    case HeatMapType.Custom:
                    translatedHeatMapUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Custom;
                    break;

                
                default:
                    // Reached by any HeatMapType without a case above, so adding a heat map type
                    // also means adding a case here.
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", sourceHeatMapUserSettings.SelectedHeatMapType));
            }
            return translatedHeatMapUserSettings;
        }

        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            LcChartUserSettings lcUserSettings = (LcChartUserSettings)userSettings;
            // SelectedDyes is assigned directly to selectedDyes, and no other chart setting is
            // carried over.
            return new lcChartUserSettingsType() { selectedDyes = lcUserSettings.SelectedDyes };
        }
    }
}
