/*
 * Turns a TmCalling data model into generated schema objects for the inherited serializer.
 * GetGeneralData builds the general part: per-source display style, peak and calibrator mark
 * areas, gene and sample settings, melting step and the four-view layout. GetCalculatedData builds
 * the calculated part with each source's Tm values. Both parts key each source by
 * GraphId.ToString(), so entries in the two arrays can be matched. Enum values are mapped member
 * by member, and any unmapped value throws InvalidOperationException, as do missing settings; the
 * explicit ITmCallingDataModelSerializer.Serialize forwards to the inherited Serialize.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated;
using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.TmCalling.Services
{
    #region public class TmCallingDataModelSerializer
    /// <summary>
    /// Provides serialization and deserialization functionality of TmCalling data model.
    /// </summary>
    public class TmCallingDataModelSerializer :
        AnalysisDataModelSerializer<TmCallingDataModel, TmCallingDataSource, TmCallingSettings, GeneSettings, SampleSettings, tmDataModelGeneralType, tmDataModelCalculatedType>,
        ITmCallingDataModelSerializer
    {
        #region Private methods (Tm Calling General Data model)

        /// <summary>
        /// Gets TmCalling data model general data.
        /// </summary>
        /// <returns>Data source model.</returns>
        protected override tmDataModelGeneralType GetGeneralData(TmCallingDataModel dataModel)
        {
            // Fills the general part in a fixed sequence. The null checks on Settings and
            // LayoutManagerUserSettings come after earlier fields are assigned, so a throw
            // discards the partly built object rather than returning it. DataSource is enumerated
            // directly and must not be null.
            tmDataModelGeneralType dataSourceModel = new tmDataModelGeneralType();

            // Prepare list with TmCalling controls.
            List<tmDataSourceGeneralType> transTmCallingModels = new List<tmDataSourceGeneralType>();

            // One general entry is added per source, in DataSource enumeration order, which is the
            // same order GetCalculatedData produces.
            foreach (TmCallingDataSource tmCallingDataSource in dataModel.DataSource)
            {
                transTmCallingModels.Add(GetDataSourceGeneralData(tmCallingDataSource));
            }

            dataSourceModel.dataSource = transTmCallingModels.ToArray();
            // A null PeakAreas list becomes an empty array, not null, so the result always carries
            // a markAreas array.
            dataSourceModel.markAreas = GetMarkedkAreas(dataModel.PeakAreas);

            // Without a calibrator area this field is simply not assigned and no error is raised,
            // unlike the two required members checked below.
            if (dataModel.CalibratorPeakArea != null)
            {
                // Uses the same field-by-field copy that GetMarkedkAreas applies to each peak
                // area: Index to index, and XMin, XMax, YMin and YMax to the matching axis bounds.
                dataSourceModel.calibratorPeakArea = new markAreaType()
                                                         {
                                                             index = dataModel.CalibratorPeakArea.Index,
                                                             axisXMax = dataModel.CalibratorPeakArea.XMax,
                                                             axisXMin = dataModel.CalibratorPeakArea.XMin,
                                                             axisYMax = dataModel.CalibratorPeakArea.YMax,
                                                             axisYMin = dataModel.CalibratorPeakArea.YMin
                                                         };
            }

            if (dataModel.Settings == null)
            {
                throw new InvalidOperationException("Tm Calling data model settings have to be available.");
            }
            dataSourceModel.settings = GetGeneralSettings(dataModel.Settings);

            // The Specified flag records whether a step number exists. For example,
            // MeltingStepNumber = 2 writes 2 with the flag true, while null leaves
            // meltingStepNumber at its default and the flag false.
            if (dataModel.MeltingStepNumber.HasValue)
            {
                dataSourceModel.meltingStepNumber = dataModel.MeltingStepNumber.Value;
                dataSourceModel.meltingStepNumberSpecified = true;
            }
            else
            {
                dataSourceModel.meltingStepNumberSpecified = false;
            }

            if (dataModel.LayoutManagerUserSettings == null)
            {
                throw new InvalidOperationException("Tm Calling user settings have to be available.");
            }
            // Layout settings are translated last. GetUserConfiguration passes every view
            // container on to GetViewUserSettings, which reads each one, so all four must be
            // present.
            dataSourceModel.layoutManagerUserSettings = GetUserConfiguration(dataModel.LayoutManagerUserSettings);

            return dataSourceModel;
        }

        #region Private methods (for settings)

        /// <summary>
        /// Gets TmSettings model with settings values.
        /// </summary>
        /// <param name="tmCallingSettings">TmCalling setting model.</param>
        /// <returns>Settings model.</returns>
        private tmSettingsGeneralType GetGeneralSettings(TmCallingSettings tmCallingSettings)
        {
            // Gene and sample settings are translated in enumeration order. Both collections are
            // enumerated without null checks, and an empty collection yields an empty array.
            tmSettingsGeneralType settings = new tmSettingsGeneralType();
            List<geneSettingsGeneralType> genes = new List<geneSettingsGeneralType>();
            foreach (GeneSettings tmCallingGeneSetting in tmCallingSettings.GeneSettings)
            {
                genes.Add(GetGeneralGeneSettings(tmCallingGeneSetting));
            }
            settings.geneSettings = genes.ToArray();

            List<sampleSettingsType> samples = new List<sampleSettingsType>();
            foreach (SampleSettings tmCallingSampleSetting in tmCallingSettings.SampleSettings)
            {
                samples.Add(GetGeneralSampleSettings(tmCallingSampleSetting));
            }
            settings.sampleSettings = samples.ToArray();

            return settings;
        }

        /// <summary>
        /// Gets sample settings model with settings values.
        /// </summary>
        /// <param name="tmCallingSampleSettings">Sample settings.</param>
        /// <returns>Sample settings model.</returns>
        private sampleSettingsType GetGeneralSampleSettings(SampleSettings tmCallingSampleSettings)
        {
            // Only the removed flag and the sample name are written for a sample.
            sampleSettingsType sampleSetting = new sampleSettingsType
                                                   {
                                                       removed = tmCallingSampleSettings.Removed,
                                                       sampleName = tmCallingSampleSettings.SampleName
                                                   };
            return sampleSetting;
        }

        /// <summary>
        /// Gets gene settings model with settings values.
        /// </summary>
        /// <param name="tmCallingGeneSetting">TmCalling gene setting.</param>
        /// <returns>Gene settings model.</returns>
        private geneSettingsGeneralType GetGeneralGeneSettings(GeneSettings tmCallingGeneSetting)
        {
            // The gene Id is stored in its ToString form, alongside the gene name and the removed
            // flag.
            geneSettingsGeneralType geneSettingsModel = new geneSettingsGeneralType
                                                            {
                                                                geneName = tmCallingGeneSetting.GeneName,
                                                                id = tmCallingGeneSetting.Id.ToString(),
                                                                removed = tmCallingGeneSetting.Removed
                                                            };
            return geneSettingsModel;
        }

        /// <summary>
        /// Gets array with marked areas
        /// </summary>
        /// <param name="peakAreas"> Indicates which areas are marked</param>
        /// <returns>Marked areas</returns>
        private markAreaType[] GetMarkedkAreas(List<MarkArea> peakAreas)
        {
            // Starts from an empty list, so both null input and an empty list return a zero-length
            // array.
            List<markAreaType> markAreas = new List<markAreaType>();
            if (peakAreas != null)
            {
                markAreas.AddRange(peakAreas.Select(item => new markAreaType
                                                                {
                                                                    index = item.Index,
                                                                    axisXMax = item.XMax,
                                                                    axisXMin = item.XMin,
                                                                    axisYMax = item.YMax,
                                                                    axisYMin = item.YMin
                                                                }));
            }
            return markAreas.ToArray();
        }

        #endregion

        #region Private methods (for dataSourceBase entities)

        /// <summary>
        /// Gets TmCalling data source general data.
        /// </summary>
        /// <param name="tmCallingDataSource">TmCalling data source.</param>
        /// <returns>Data source general data model.</returns>
        private tmDataSourceGeneralType GetDataSourceGeneralData(TmCallingDataSource tmCallingDataSource)
        {
            // Only display properties are written here. GraphId.ToString() is the same key that
            // GetDataSourceCalculatedData uses as id, which ties a source's general entry to its
            // calculated one.
            tmDataSourceGeneralType dataSource = new tmDataSourceGeneralType
            {
                colorArgb = tmCallingDataSource.ColorArgb,
                dashStyle = MapDashStyle(tmCallingDataSource.DashStyle),
                excluded = tmCallingDataSource.Excluded,
                graphId = tmCallingDataSource.GraphId.ToString()
            };

            return dataSource;
        }

        /// <summary>
        /// Maps dash style to its data model value.
        /// </summary>
        /// <param name="dashStyle">Dash style.</param>
        /// <returns>Dash style data model value.</returns>
        private dataSourceBaseTypeDashStyle MapDashStyle(System.Drawing.Drawing2D.DashStyle dashStyle)
        {
            // Each of the six System.Drawing.Drawing2D.DashStyle members maps to the schema member
            // of the same name. The default branch is reached only by a value outside those
            // members, such as an integer cast to DashStyle, and it throws.
            switch(dashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Solid:
                    return dataSourceBaseTypeDashStyle.Solid;
                case System.Drawing.Drawing2D.DashStyle.Custom:
                    return dataSourceBaseTypeDashStyle.Custom;
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    return dataSourceBaseTypeDashStyle.Dash;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    return dataSourceBaseTypeDashStyle.DashDot;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    return dataSourceBaseTypeDashStyle.DashDotDot;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    return dataSourceBaseTypeDashStyle.Dot;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }
        }

        #endregion

        #region Private methods (for layout view settings)

        /// <summary>
        /// Gets user configuration.
        /// </summary>
        /// <param name="userConfigurationContainer">User configuration container.</param>
        /// <returns>User configuration.</returns>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            // Copies the views count, the splitter ratios and all four view containers. View1 to
            // View4 are each passed to GetViewUserSettings, which reads ShownViewId, so none may
            // be null.
            layoutConfigurationType userConfigurationType = new layoutConfigurationType();            
            userConfigurationType.numberOfShownViews = GetViewsCount(userConfigurationContainer.NumberOfShownViews);
            userConfigurationType.splitterPosition = GetSplitterPositions(userConfigurationContainer.SplitterPositions);
            userConfigurationType.view1UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
            userConfigurationType.view2UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
            userConfigurationType.view3UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
            userConfigurationType.view4UserSettingsContainer = GetViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);

            return userConfigurationType;
        }

        /// <summary>
        /// Gets views count.
        /// </summary>
        /// <param name="viewsCount">Views count.</param>
        /// <returns>Views count.</returns>
        private layoutConfigurationTypeNumberOfShownViews GetViewsCount(ViewsCount viewsCount)
        {
            // The five ViewsCount members, None through FourViews, map by name; any other value
            // throws.
            switch(viewsCount)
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

        /// <summary>
        /// Gets splitter positions.
        /// </summary>
        /// <param name="splitterPositions">Splitter positions.</param>
        /// <returns>Splitter positions.</returns>
        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            // The three split ratios are copied unchanged; no range check is applied here.
            return new splitterPositionType()
                       {
                           bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                           mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                           topSplitPositionRatio = splitterPositions.TopSplitPositionRatio
                       };
        }

        /// <summary>
        /// Gets view user settings.
        /// </summary>
        /// <param name="viewUserSettings">View user settings.</param>
        /// <returns>View user settings.</returns>
        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            // Dispatches on the runtime type of UserSettings to one of four translators, each of
            // which casts back to the type it was chosen for. A null UserSettings leaves
            // userSettings unassigned and still returns the container with its ShownViewId. A
            // non-null type outside the four throws.
            viewUserSettingsContainerType viewUserSettingsModel = new viewUserSettingsContainerType();
            viewUserSettingsModel.shownViewId = viewUserSettings.ShownViewId;
            ViewUserSettingsBase userSettings = viewUserSettings.UserSettings;
            // The checks run in this order, so an object matching more than one of these types
            // takes the first branch that matches.
            if (userSettings is ResultViewUserSettings)
            {
                viewUserSettingsModel.userSettings = TranslateResultViewUserSettings(userSettings);
            }
            else if (userSettings is HeatMapUserSettings)
            {
                viewUserSettingsModel.userSettings = TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is LcChartUserSettings)
            {
                viewUserSettingsModel.userSettings = TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings is GridUserSettings)
            {
                viewUserSettingsModel.userSettings = TranslateGridUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            return viewUserSettingsModel;
        }

        /// <summary>
        /// Translates grid user settings.
        /// </summary>
        /// <param name="userSettings">User settings.</param>
        /// <returns>User settings.</returns>
        private gridUserSettingsType TranslateGridUserSettings(ViewUserSettingsBase userSettings)
        {
            // Grid settings carry only their XmlSettings.
            GridUserSettings gridUserSettings = (GridUserSettings)userSettings;
            return new gridUserSettingsType
            {
                xmlSettings = gridUserSettings.XmlSettings
            };
        }

        /// <summary>
        /// Translates result view user settings.
        /// </summary>
        /// <param name="userSettings">User settings.</param>
        /// <returns>User settings.</returns>
        private resultViewUserSettingsType TranslateResultViewUserSettings(ViewUserSettingsBase userSettings)
        {
            // Builds two fresh grid settings objects, one for the result grid and one for the
            // statistical grid. Both source sub-settings are dereferenced, so neither may be null.
            ResultViewUserSettings resultViewUserSettings = (ResultViewUserSettings)userSettings;
            resultViewUserSettingsType settingsModel = new resultViewUserSettingsType();
            settingsModel.resultGridUserSettings = new gridUserSettingsType();
            settingsModel.resultGridUserSettings.xmlSettings = resultViewUserSettings.ResultGridUserSettings.XmlSettings;
            settingsModel.statisticalGridUserSettings = new gridUserSettingsType();
            settingsModel.statisticalGridUserSettings.xmlSettings = resultViewUserSettings.StatisticalGridUserSettings.XmlSettings;

            return settingsModel;
        }

        /// <summary>
        /// Translates heat map user settings.
        /// </summary>
        /// <param name="userSettings">User settings.</param>
        /// <returns>User settings.</returns>
        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            // ShowLegend and SelectedDye are copied directly; the heat map type goes through the
            // switch below.
            HeatMapUserSettings heatmapUserSettings = (HeatMapUserSettings)userSettings;
            heatMapUserSettings settingsModel = new heatMapUserSettings();
            settingsModel.showLegend = heatmapUserSettings.ShowLegend;
            settingsModel.selectedDye = heatmapUserSettings.SelectedDye;

            // The nine HeatMapType members map by name to the schema enum. Any other value throws
            // before settingsModel is returned, so no partly filled heat map settings escape.
            switch (heatmapUserSettings.SelectedHeatMapType)
            {
                case HeatMapType.Cq:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq;
                    break;
                case HeatMapType.Call:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Call;
                    break;
                case HeatMapType.Concentration:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Concentration;
                    break;
                case HeatMapType.Epf:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Epf;
                    break;
                case HeatMapType.Group:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Group;
                    break;
                case HeatMapType.TmCount:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.TmCount;
                    break;
                case HeatMapType.Failure:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Failure;
                    break;
                case HeatMapType.CombinedCall:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.CombinedCall;
                    break;
                case HeatMapType.Custom:
                    settingsModel.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatmapUserSettings.SelectedHeatMapType));
            }
            return settingsModel;
        }

        /// <summary>
        /// Translates LC chart user settings.
        /// </summary>
        /// <param name="userSettings">User settings.</param>
        /// <returns>User settings.</returns>
        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            LcChartUserSettings lcChartUserSettings = (LcChartUserSettings)userSettings;
            // Only SelectedDyes is carried over for LC chart views.
            return new lcChartUserSettingsType()
                       {
                           selectedDyes = lcChartUserSettings.SelectedDyes
                       };
        }

        #endregion

        #endregion

        #region TmMeltingCalling Calculated Data Model

        /// <summary>
        /// Gets calculated TmCalling data.
        /// </summary>
        /// <param name="dataModel">Data model.</param>
        /// <returns>TmCalling data calculated.</returns>
        protected override tmDataModelCalculatedType GetCalculatedData(TmCallingDataModel dataModel)
        {
            // Produces one calculated entry per data source, in DataSource order, the same order
            // GetGeneralData uses for the general entries.
            tmDataModelCalculatedType tmCallingData = new tmDataModelCalculatedType();
            List<tmDataSourceCalculatedType> dataSources = new List<tmDataSourceCalculatedType>();
            foreach (var tmCallingDataSource in dataModel.DataSource)
            {
                dataSources.Add(GetDataSourceCalculatedData(tmCallingDataSource));
            }
            tmCallingData.dataSource = dataSources.ToArray();

            return tmCallingData;
        }

        /// <summary>
        /// Gets TmCalling calculated data source.
        /// </summary>
        /// <param name="tmCallingDataSource">TmCalling data source.</param>
        /// <returns>TmCalling data calculated.</returns>
        private tmDataSourceCalculatedType GetDataSourceCalculatedData(TmCallingDataSource tmCallingDataSource)
        {
            // Each of Tm1 to Tm5 and CTm becomes a value plus a Specified flag. Example: Tm1 =
            // 72.5 and Tm2 = null give tm1 = 72.5 with tm1Specified true, and tm2Specified false
            // with tm2 left at its default.
            tmDataSourceCalculatedType dataSource = new tmDataSourceCalculatedType()
                                                        {
                                                            id = tmCallingDataSource.GraphId.ToString(),
                                                            tm1Specified = tmCallingDataSource.Tm1 != null
                                                        };

            if (tmCallingDataSource.Tm1 != null)
            {
                dataSource.tm1 = tmCallingDataSource.Tm1.Value;
            }

            dataSource.tm2Specified = tmCallingDataSource.Tm2 != null;
            if (tmCallingDataSource.Tm2 != null)
            {
                dataSource.tm2 = tmCallingDataSource.Tm2.Value;
            }

            dataSource.tm3Specified = tmCallingDataSource.Tm3 != null;
            if (tmCallingDataSource.Tm3 != null)
            {
                dataSource.tm3 = tmCallingDataSource.Tm3.Value;
            }

            dataSource.tm4Specified = tmCallingDataSource.Tm4 != null;
            if (tmCallingDataSource.Tm4 != null)
            {
                dataSource.tm4 = tmCallingDataSource.Tm4.Value;
            }

            dataSource.tm5Specified = tmCallingDataSource.Tm5 != null;
            if (tmCallingDataSource.Tm5 != null)
            {
                dataSource.tm5 = tmCallingDataSource.Tm5.Value;
            }

            dataSource.ctmSpecified = tmCallingDataSource.CTm != null;
            if (tmCallingDataSource.CTm != null)
            {
                dataSource.ctm = tmCallingDataSource.CTm.Value;
            }

            return dataSource;
        }

        #endregion

        #region Private methods for ITmCallingDataModelSerializer implementation

        /// <summary>
        /// Serializes the TmCalling data model and transforms into ModuleData.
        /// </summary>
        /// <param name="dataModel">Data model.</param>
        ModuleData ITmCallingDataModelSerializer.Serialize(TmCallingDataModel dataModel)
        {
            // This is an explicit implementation, so this member is reachable only through an
            // ITmCallingDataModelSerializer reference. It returns whatever the inherited Serialize
            // produces for the same model.
            return Serialize(dataModel);
        }

        #endregion
    }
    #endregion
}
