/*
 * Rebuilds a version 1.0 Tm calling data model (the SchemasV1 types) as the current in-memory data
 * model and hands the finished model to the injected serializer to produce ModuleData.
 * BuildDataModel fills a fresh model in a fixed order: data sources, layout user settings, melting
 * step number, peak areas, then gene and sample settings. Each private Fill or Map method copies
 * one part field by field, and enum values are translated name by name through switch statements
 * that throw InvalidOperationException on any value they do not list. Null data sources or null
 * settings are logged and rejected with FileConversionException. Null peak areas, a null
 * calibrator area or null layout settings are skipped instead. The interface Convert method passes
 * the raw XML elements straight to the base class conversion.
 */
namespace Telvimex.LC120.Analysis.TmCalling.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Xml;
    using log4net;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;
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
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.FileConversion;
    using SchemasV1 = Telvimex.LC120.Analysis.TmCalling.DataModel.SchemasV1;

    /// <summary>
    /// Converts the version 1.0 Tm calling analysis data model into the current data model.
    /// </summary>
    public class TmCallingDataModelConverter : AnalysisDataModelConverter<SchemasV1.TmCallingDataModel, DataModel.TmCallingDataModel, TmCallingDataSource, TmCallingSettings, GeneSettings, SampleSettings, tmDataModelGeneralType, tmDataModelCalculatedType>, ITmCallingDataModelConverter
    {
        /// <summary>
        /// Used only for the two null-input errors, which are logged just before the
        /// FileConversionException is thrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TmCallingDataModelConverter));
    
        /// <summary>
        /// Assigned only by the constructor, which rejects null, so Serialize calls it without a
        /// further check.
        /// </summary>
        private ITmCallingDataModelSerializer dataModelSerializer;

        /// <summary>
        /// Initialises a new instance of the <see cref="TmCallingDataModelConverter" /> class.
        /// </summary>
        /// <param name="dataModelSerializer">The data model serializer.</param>
        [InjectionConstructor]
        public TmCallingDataModelConverter([ServiceDependency] ITmCallingDataModelSerializer dataModelSerializer)
        {
            // Failing here at construction keeps a missing dependency from surfacing later as a
            // NullReferenceException inside Serialize.
            if (dataModelSerializer == null)
            {
                throw new ArgumentNullException("dataModelSerializer");
            }

            this.dataModelSerializer = dataModelSerializer;
        }

        /// <summary>
        /// Builds the data model.
        /// </summary>
        /// <param name="serializedDataModel">Version 1.0 Tm calling data model.</param>
        protected override DataModel.TmCallingDataModel BuildDataModel(SchemasV1.TmCallingDataModel serializedDataModel)
        {
            DataModel.TmCallingDataModel dataModel = new DataModel.TmCallingDataModel();

            // FillDataSources only appends with Add, so the list has to exist before it is called;
            // an empty source collection leaves it empty.
            dataModel.DataSource = new BindingList<TmCallingDataSource>();
            this.FillDataSources(dataModel, serializedDataModel.DataSource);

            // Runs before the settings are filled, but the two steps write to separate properties,
            // so their relative order does not affect the result.
            this.FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);

            dataModel.MeltingStepNumber = serializedDataModel.MeltingStepNumber;

            // The regular peak areas and the calibrator area are mapped in one call, but into
            // separate properties; either one stays unassigned when its source is null.
            this.FillPeakAreas(dataModel, serializedDataModel.PeakAreas, serializedDataModel.CalibratorPeakArea);

            // FillSettings adds into dataModel.Settings.GeneSettings and SampleSettings rather
            // than assigning them, so the settings object is created first.
            dataModel.Settings = new DataModel.TmCallingSettings();
            this.FillSettings(dataModel, serializedDataModel.Settings);

            return dataModel;
        }

        /// <summary>
        /// Serialize the data model.
        /// </summary>
        /// <param name="dataModel">Data model to serialize.</param>
        protected override ModuleData Serialize(DataModel.TmCallingDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // The serializer's result is returned unchanged; this override only adds the null
            // guard.
            return this.dataModelSerializer.Serialize(dataModel);
        }

        /// <summary>
        /// Converts the serialized version 1.0 data model.
        /// </summary>
        /// <param name="xmlElements">The serialized data model.</param>
        ModuleData ITmCallingDataModelConverter.Convert(XmlElement[] xmlElements)
        {
            // The explicit interface implementation exposes the base class conversion to callers
            // that only hold ITmCallingDataModelConverter.
            return base.Convert(xmlElements);
        }

        private void FillDataSources(DataModel.TmCallingDataModel dataModel, IEnumerable<SchemasV1.TmCallingDataSource> dataSources)
        {
            // A null collection is a hard conversion failure, whereas an empty one is accepted and
            // yields a model with no data sources.
            if (dataSources == null)
            {
                log.Error("Tm calling data model version 1.0 data sources cannot be null.");
                throw new FileConversionException("Unable to convert TmCalling data model version 1.0 with null data sources array.");
            }

            foreach (var sourceDataSource in dataSources)
            {
                // One new data source per serialized entry, added in the same order, so index
                // positions in the old and new lists match.
                TmCallingDataSource dataSource = new TmCallingDataSource();

                // ResultRowBase settings.
                dataSource.ColorArgb = sourceDataSource.ColorArgb;

                // DataSourceBase settings.
                dataSource.DashStyle = this.MapDashStyle(sourceDataSource.DashStyle);

                // The remaining values are copied as they are; only DashStyle needs translation
                // because it moves from the schema enum to System.Drawing.Drawing2D.DashStyle.
                dataSource.Excluded = sourceDataSource.Excluded;
                dataSource.GraphId = sourceDataSource.GraphId;

                // All five Tm values and CTm are carried over one to one; nothing is recalculated
                // during conversion.
                dataSource.Tm1 = sourceDataSource.Tm1;
                dataSource.Tm2 = sourceDataSource.Tm2;
                dataSource.Tm3 = sourceDataSource.Tm3;
                dataSource.Tm4 = sourceDataSource.Tm4;
                dataSource.Tm5 = sourceDataSource.Tm5;
                dataSource.CTm = sourceDataSource.CTm;

                dataModel.DataSource.Add(dataSource);
            }
        }

        /// <summary>
        /// When markArea is null, PeakAreas is not assigned at all, which is different from a
        /// non-null empty sequence, which assigns an empty list. For example, two serialized areas
        /// with Index 0 and 1 become a list of two ControlKit.MarkArea objects with the same Index
        /// and X/Y bounds.
        /// </summary>
        private void FillPeakAreas(DataModel.TmCallingDataModel dataModel, IEnumerable<SchemasV1.MarkArea> markArea, SchemasV1.MarkArea calibratorArea)
        {
            // Fill the peak areas.
            List<Telvimex.LC120.ControlKit.MarkArea> peakAreas = new List<Telvimex.LC120.ControlKit.MarkArea>();
            if (markArea != null)
            {
                foreach (var serializedPeakArea in markArea)
                {
                    Telvimex.LC120.ControlKit.MarkArea peakArea = new Telvimex.LC120.ControlKit.MarkArea
                    {
                        Index = serializedPeakArea.Index,
                        XMax = serializedPeakArea.XMax,
                        XMin = serializedPeakArea.XMin,
                        YMax = serializedPeakArea.YMax,
                        YMin = serializedPeakArea.YMin,
                    };
                    // Areas are appended in their serialized order, and the Index values are
                    // copied without renumbering.
                    peakAreas.Add(peakArea);
                }

                // The list is assigned only after the loop, so the model never holds a half-filled
                // list.
                dataModel.PeakAreas = peakAreas;
            }

            // Fill the calibrator peak area.
            if (calibratorArea != null)
            {
                // The calibrator area is copied with the same field mapping as the peak areas but
                // kept separate; it is not added to the PeakAreas list.
                Telvimex.LC120.ControlKit.MarkArea mArea = new Telvimex.LC120.ControlKit.MarkArea
                {
                    Index = calibratorArea.Index,
                    XMax = calibratorArea.XMax,
                    XMin = calibratorArea.XMin,
                    YMax = calibratorArea.YMax,
                    YMin = calibratorArea.YMin,
                };

                dataModel.CalibratorPeakArea = mArea;
            }
        }

        private void FillUserSettings(DataModel.TmCallingDataModel dataModel, SchemasV1.UserConfigurationContainer userConfigurationContainer)
        {
            // A missing container leaves LayoutManagerUserSettings as the new model has it,
            // instead of creating an empty configuration.
            if (userConfigurationContainer != null)
            {
                // The fully qualified name selects the current LayoutView.Settings container
                // rather than the SchemasV1 type with the same name.
                dataModel.LayoutManagerUserSettings = new Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.UserConfigurationContainer();

                // Mapping of the number of shown views.
                dataModel.LayoutManagerUserSettings.NumberOfShownViews = this.MapViewsCount(userConfigurationContainer.NumberOfShownViews);

                // Mapping of the splitters.
                dataModel.LayoutManagerUserSettings.SplitterPositions = this.GetSplitterPositions(userConfigurationContainer.SplitterPositions);

                // Mapping of the specific view.
                dataModel.LayoutManagerUserSettings.View1UserSettingsContainer = this.MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
                // MapViewUserSettings reads ShownViewId directly from its argument, and
                // GetSplitterPositions reads its argument the same way, so the splitter positions
                // and all four view containers are expected to be present whenever the outer
                // container is.
                dataModel.LayoutManagerUserSettings.View2UserSettingsContainer = this.MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View3UserSettingsContainer = this.MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View4UserSettingsContainer = this.MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
            }
        }

        private void FillSettings(DataModel.TmCallingDataModel dataModel, Telvimex.LC120.Analysis.TmCalling.DataModel.SchemasV1.TmCallingSettings settings)
        {
            // Unlike peak areas or user settings, missing settings abort the conversion, because
            // the gene and sample lists below are read from them.
            if (settings == null)
            {
                log.Error("Tm calling data model version 1.0 settings cannot be null.");
                throw new FileConversionException("Unable to convert Tm calling data model version 1.0 with null settings.");
            }

            // Mapping the GeneSettings.
            foreach (var serializedGeneSetting in settings.GeneSettings)
            {
                // Entries are appended in their serialized order, with no check for duplicate gene
                // names.
                GeneSettings geneSettings = this.MapGeneSettings(serializedGeneSetting);
                dataModel.Settings.GeneSettings.Add(geneSettings);
            }

            // Mapping the SampleSettings.
            foreach (var serializedSampleSetting in settings.SampleSettings)
            {
                // Sample settings follow the same pattern as gene settings: one new entry per
                // serialized entry, in order.
                SampleSettings sampleSettings = this.MapSampleSettings(serializedSampleSetting);
                dataModel.Settings.SampleSettings.Add(sampleSettings);
            }
        }

        /// <summary>
        /// Only the gene name and the Removed flag are carried over.
        /// </summary>
        private GeneSettings MapGeneSettings(SchemasV1.GeneSettings geneSettings)
        {
            return new GeneSettings()
            {
                GeneName = geneSettings.GeneName,
                Removed = geneSettings.Removed
            };
        }

        /// <summary>
        /// Only the sample name and the Removed flag are carried over.
        /// </summary>
        private SampleSettings MapSampleSettings(SchemasV1.SampleSettings sampleSettings)
        {
            return new SampleSettings()
            {
                Removed = sampleSettings.Removed,
                SampleName = sampleSettings.SampleName
            };
        }

        /// <summary>
        /// Maps by enum member, not by numeric value, so the result does not depend on the two
        /// enums declaring their members in the same order. A value outside the five listed
        /// members, such as one cast from an out-of-range integer, throws InvalidOperationException
        /// with that value in the message.
        /// </summary>
        private ViewsCount MapViewsCount(SchemasV1.ViewsCount viewsCount)
        {
            ViewsCount viewsCountInt;
            switch (viewsCount)
            {
                case SchemasV1.ViewsCount.None:
                    viewsCountInt = ViewsCount.None;
                    break;
                case SchemasV1.ViewsCount.OneView:
                    viewsCountInt = ViewsCount.OneView;
                    break;
                case SchemasV1.ViewsCount.TwoViews:
                    viewsCountInt = ViewsCount.TwoViews;
                    break;
                case SchemasV1.ViewsCount.ThreeViews:
                    viewsCountInt = ViewsCount.ThreeViews;
                    break;
                case SchemasV1.ViewsCount.FourViews:
                    viewsCountInt = ViewsCount.FourViews;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }

            return viewsCountInt;
        }

        /// <summary>
        /// Copies the three split ratios as they are, without range checks or normalisation.
        /// </summary>
        private SplitterPositions GetSplitterPositions(SchemasV1.SplitterPositions splitterPositions)
        {
            return new SplitterPositions()
            {
                BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio
            };
        }

        /// <summary>
        /// Selects the mapper by the runtime type of UserSettings. When UserSettings is null, the
        /// result keeps its ShownViewId but gets no UserSettings. A non-null type not listed here
        /// throws InvalidOperationException naming that type.
        /// </summary>
        private ViewUserSettingsContainer MapViewUserSettings(SchemasV1.ViewUserSettingsContainer viewUserSettings)
        {
            ViewUserSettingsContainer viewUserSettingsIntern = new ViewUserSettingsContainer();

            // Set shown view id.
            viewUserSettingsIntern.ShownViewId = viewUserSettings.ShownViewId;

            // Map view user settings.
            SchemasV1.ViewUserSettingsBase viewUserSettingsBase = viewUserSettings.UserSettings;

            // The checks run in this order and the first matching type wins, so this order decides
            // which mapper handles the settings.
            if (viewUserSettingsBase is SchemasV1.ResultViewUserSettings)
            {
                viewUserSettingsIntern.UserSettings = this.MapResultViewUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is SchemasV1.HeatMapUserSettings)
            {
                viewUserSettingsIntern.UserSettings = this.MapHeatMapUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is SchemasV1.LcChartUserSettings)
            {
                viewUserSettingsIntern.UserSettings = this.MapLcChartUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is SchemasV1.GridUserSettings)
            {
                viewUserSettingsIntern.UserSettings = this.MapGridViewUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", viewUserSettingsBase.GetType()));
            }

            return viewUserSettingsIntern;
        }

        private ResultViewUserSettings MapResultViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            // This cast relies on MapViewUserSettings having already tested the type; calling it
            // with any other subtype would throw InvalidCastException.
            var resultViewUserSettings = (SchemasV1.ResultViewUserSettings)userSettings;

            ResultViewUserSettings resultViewUserSettingsIntern = new ResultViewUserSettings();

            // Filling result GridUserSettings.
            resultViewUserSettingsIntern.ResultGridUserSettings = new GridUserSettings();
            // Only the XmlSettings value of each nested grid setting is carried over, into a new
            // GridUserSettings; both nested grid settings are read without a null check.
            resultViewUserSettingsIntern.ResultGridUserSettings.XmlSettings = resultViewUserSettings.ResultGridUserSettings.XmlSettings;

            // Filling statistical GridUserSettings.
            resultViewUserSettingsIntern.StatisticalGridUserSettings = new GridUserSettings();
            resultViewUserSettingsIntern.StatisticalGridUserSettings.XmlSettings = resultViewUserSettings.StatisticalGridUserSettings.XmlSettings;

            return resultViewUserSettingsIntern;
        }

        private GridUserSettings MapGridViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            // The cast depends on the type test in MapViewUserSettings, like the other view
            // mappers.
            var gridUserSettings = (SchemasV1.GridUserSettings)userSettings;
            GridUserSettings gridUserSettingsIntern = new GridUserSettings();
            
            gridUserSettingsIntern.XmlSettings = gridUserSettings.XmlSettings;

            return gridUserSettingsIntern;
        }

        private HeatMapUserSettings MapHeatMapUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            // ShowLegend and SelectedDye are copied directly; only the heat map type needs
            // translating between enums.
            var heatMapUserSettings = (SchemasV1.HeatMapUserSettings)userSettings;
            HeatMapUserSettings heatMapUserSettingsIntern = new HeatMapUserSettings();

            heatMapUserSettingsIntern.ShowLegend = heatMapUserSettings.ShowLegend;
            heatMapUserSettingsIntern.SelectedDye = heatMapUserSettings.SelectedDye;

            // Convert the heat map type.
            switch (heatMapUserSettings.SelectedHeatMapType)
            {
                case SchemasV1.HeatMapType.Cq:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Cq;
                    break;
                case SchemasV1.HeatMapType.Call:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Call;
                    break;
                case SchemasV1.HeatMapType.Concentration:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Concentration;
                    break;
                case SchemasV1.HeatMapType.Epf:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Epf;
                    break;
                case SchemasV1.HeatMapType.Group:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Group;
                    break;
                case SchemasV1.HeatMapType.TmCount:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.TmCount;
                    break;
                case SchemasV1.HeatMapType.Failure:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Failure;
                    break;
                case SchemasV1.HeatMapType.CombinedCall:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.CombinedCall;
                    break;
                case SchemasV1.HeatMapType.Custom:
                    heatMapUserSettingsIntern.SelectedHeatMapType = HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapUserSettings.SelectedHeatMapType));
            }

            return heatMapUserSettingsIntern;
        }

        private LcChartUserSettings MapLcChartUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            // Only SelectedDyes is transferred to the new chart settings.
            var lcChartUserSettings = (SchemasV1.LcChartUserSettings)userSettings;
            LcChartUserSettings lcChartUserSettingsIntern = new LcChartUserSettings();

            lcChartUserSettingsIntern.SelectedDyes = lcChartUserSettings.SelectedDyes;

            return lcChartUserSettingsIntern;
        }

        /// <summary>
        /// Translates the schema dash style by member name into System.Drawing.Drawing2D.DashStyle,
        /// covering six members. Any other value throws InvalidOperationException, and that
        /// exception stops the conversion of the whole data source list.
        /// </summary>
        private DashStyle MapDashStyle(SchemasV1.DashStyle dashStyle)
        {
            DashStyle dashStyleIntern;

            switch (dashStyle)
            {
                case SchemasV1.DashStyle.Custom:
                    dashStyleIntern = DashStyle.Custom;
                    break;
                case SchemasV1.DashStyle.Dash:
                    dashStyleIntern = DashStyle.Dash;
                    break;
                case SchemasV1.DashStyle.DashDot:
                    dashStyleIntern = DashStyle.DashDot;
                    break;
                case SchemasV1.DashStyle.DashDotDot:
                    dashStyleIntern = DashStyle.DashDotDot;
                    break;
                case SchemasV1.DashStyle.Dot:
                    dashStyleIntern = DashStyle.Dot;
                    break;
                case SchemasV1.DashStyle.Solid:
                    dashStyleIntern = DashStyle.Solid;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }

            return dashStyleIntern;
        }
    }
}
