/*
 * Converts a version 1.0 serialized Qual Detection data model into the current in-memory data
 * model, and turns current models back into module data through an injected serializer.
 * BuildDataModel is the inbound path: it copies data sources, layout user settings, gene and
 * sample settings, and the internal control dye, routing every enum through a mapper. Serialize is
 * the outbound path and hands the whole model to the serializer. Both override hooks of the
 * generic AnalysisDataModelConverter base, and the interface entry point Convert passes raw XML
 * elements straight to the base class. The only state is the serializer, set once in the
 * constructor.
 */
using System;
using System.Globalization;
using System.Text;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using log4net;
using SchemasV1 = Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1;

namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    /// <summary>
    /// The generic arguments bind the version 1.0 schema root type to the current model, data
    /// source, settings, gene settings and sample settings types, plus the general and calculated
    /// schema types, so the base class works in these concrete types.
    /// </summary>
    public class QualDetectionDataModelConverter : AnalysisDataModelConverter<SchemasV1.QualDetectionDataModel, 
                                                                              DataModel.QualDetectionDataModel,
                                                                              DataModel.QualDetectionDataSource,
                                                                              DataModel.QualDetectionSettings,
                                                                              DataModel.QualDetectionGeneSettings,
                                                                              DataModel.QualDetectionSampleSettings,
                                                                              DataModel.Schemas.QualDetectionGeneral.qualDetectionDataModelGeneralType,
                                                                              DataModel.Schemas.QualDetectionCalculated.qualDetectionDataModelCalculatedType>,
                                                   IQualDetectionDataModelConverter
    {
        /// <summary>
        /// One static logger is shared by every instance. It is written only just before a
        /// FileConversionException is thrown for a null data source array or null settings.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(QualDetectionDataModelConverter));
        /// <summary>
        /// Assigned only in the constructor, which rejects null, so Serialize can call it without a
        /// check.
        /// </summary>
        private IQualDetectionDataModelSerializer dataModelSerializer;

        /// <summary>
        /// ObjectBuilder picks this constructor because of InjectionConstructor, and
        /// ServiceDependency makes it resolve the serializer from the services container. A null
        /// serializer fails here, at construction, rather than later inside Serialize.
        /// </summary>
        [InjectionConstructor]
        public QualDetectionDataModelConverter([ServiceDependency] IQualDetectionDataModelSerializer dataModelSerializer)
        {
            if (dataModelSerializer == null)
            {
                throw new ArgumentNullException("dataModelSerializer");
            }

            this.dataModelSerializer = dataModelSerializer;
        }

        /// <summary>
        /// The steps run in a set order. The data source list and the Settings object are created
        /// before the fill methods that append into them. Null data sources or null settings throw
        /// FileConversionException. A null layout container is tolerated and leaves
        /// LayoutManagerUserSettings unassigned.
        /// </summary>
        protected override DataModel.QualDetectionDataModel BuildDataModel(SchemasV1.QualDetectionDataModel serializedDataModel)
        {
            var dataModel = new DataModel.QualDetectionDataModel();

            // FillDataSources only calls Add, so the list must exist before it runs.
            dataModel.DataSource = new System.ComponentModel.BindingList<DataModel.QualDetectionDataSource>();
            FillDataSources(dataModel, serializedDataModel.DataSource);
            FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);
            // FillSettings appends into the GeneSettings and SampleSettings collections of this
            // object, so it has to be in place first.
            dataModel.Settings = new DataModel.QualDetectionSettings();
            FillSettings(dataModel, serializedDataModel.Settings);
            // The dye value is carried over unchanged; no lookup or validation happens here.
            dataModel.InternalControlDye = serializedDataModel.InternalControlDye;
           
            return dataModel;
        }

        /// <summary>
        /// Outbound direction. The null check comes before delegation, so a missing model surfaces
        /// as ArgumentNullException from this class.
        /// </summary>
        protected override ModuleData Serialize(DataModel.QualDetectionDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            return dataModelSerializer.Serialize(dataModel);
        }

        /// <summary>
        /// A null array is a conversion error. An empty array is valid and yields an empty list.
        /// Each element becomes one new data source, appended in array order. Optional fields
        /// (Call, FailureType, CombinedResult, GeneType) are mapped only when present and otherwise
        /// stay null. The remaining fields are copied or mapped directly.
        /// </summary>
        private void FillDataSources(DataModel.QualDetectionDataModel dataModel, SchemasV1.QualDetectionDataSource[] dataSources)
        {
            if (dataSources == null)
            {
                log.Error("Qual Detection data model version 1.0 data sources cannot be null.");
                throw new FileConversionException("Unable to convert Qual Detection data model version 1.0 with null data sources array.");
            }

            foreach (var dataSource in dataSources)
            {
                var dataModelDataSource = new DataModel.QualDetectionDataSource();

                // An absent user call stays null instead of being defaulted to one of the call
                // values.
                if (dataSource.Call != null)
                {
                    dataModelDataSource.Call = MapCallValue(dataSource.Call.Value);
                }
                else
                {
                    dataModelDataSource.Call = null;
                }

                // CallCalculated is mapped without a presence test, so every element must carry
                // one of the four known call values, or MapCallValue throws.
                dataModelDataSource.CallCalculated = MapCallValue(dataSource.CallCalculated);
                dataModelDataSource.ColorArgb = dataSource.ColorArgb;
                dataModelDataSource.Cq = dataSource.Cq;
                dataModelDataSource.CqCalculated = dataSource.CqCalculated;
                // The dash style is translated through MapDashStyle, which throws on any value
                // outside its six cases and so aborts the whole conversion.
                dataModelDataSource.DashStyle = MapDashStyle(dataSource.DashStyle);
                dataModelDataSource.EPF = dataSource.EPF;
                dataModelDataSource.EPFCalculated = dataSource.EPFCalculated;
                dataModelDataSource.EditedCall = dataSource.EditedCall;
                dataModelDataSource.Excluded = dataSource.Excluded;

                // FailureType is a flag set. When present, it is rebuilt bit by bit by
                // MapFailureType.
                if (dataSource.FailureType != null)
                {
                    dataModelDataSource.FailureType = MapFailureType(dataSource.FailureType.Value);
                }
                else
                {
                    dataModelDataSource.FailureType = null;
                }

                dataModelDataSource.GraphId = dataSource.GraphId;
                dataModelDataSource.Replicate = dataSource.Replicate;
                dataModelDataSource.Slope = dataSource.Slope;
                dataModelDataSource.SlopeCalculated = dataSource.SlopeCalculated;
                dataModelDataSource.Standard = dataSource.Standard;
                dataModelDataSource.StandardOriginal = dataSource.StandardOriginal;

                if (dataSource.CombinedResult != null)
                {
                    dataModelDataSource.CombinedResult = MapCombinedResult(dataSource.CombinedResult.Value);
                }
                else
                {
                    dataModelDataSource.CombinedResult = null;
                }

                if (dataSource.GeneType != null)
                {
                    dataModelDataSource.GeneType = MapGeneType(dataSource.GeneType.Value);
                }
                else
                {
                    dataModelDataSource.GeneType = null;
                }

                // Appending in loop order keeps each converted entry at the same index as its
                // source element.
                dataModel.DataSource.Add(dataModelDataSource);
            }
        }

        /// <summary>
        /// Unlike data sources and settings, a missing layout container is not an error; the model
        /// simply gets no layout settings. When it is present, a new container is built and its
        /// view count, splitter ratios and all four view slots are translated.
        /// </summary>
        private void FillUserSettings(DataModel.QualDetectionDataModel dataModel, SchemasV1.UserConfigurationContainer userConfigurationContainer)
        {
            if (userConfigurationContainer != null)
            {
                dataModel.LayoutManagerUserSettings = new Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.UserConfigurationContainer();
                dataModel.LayoutManagerUserSettings.NumberOfShownViews = MapViewsCount(userConfigurationContainer.NumberOfShownViews);
                dataModel.LayoutManagerUserSettings.SplitterPositions = GetSplitterPositions(userConfigurationContainer.SplitterPositions);
                dataModel.LayoutManagerUserSettings.View1UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View2UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View3UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View4UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
            }
        }

        /// <summary>
        /// Null settings throw FileConversionException. Otherwise gene settings and then sample
        /// settings are mapped one by one and appended in their original order.
        /// </summary>
        private void FillSettings(DataModel.QualDetectionDataModel dataModel, SchemasV1.QualDetectionSettings settings)
        {
            if (settings == null)
            {
                log.Error("Qual Detection data model version 1.0 settings cannot be null.");
                throw new FileConversionException("Unable to convert Qual Detection data model version 1.0 with null settings.");
            }

            foreach (var geneSettings in settings.GeneSettings)
            {
                DataModel.QualDetectionGeneSettings dataModelGeneSettings = MapGeneSettings(geneSettings);
                dataModel.Settings.GeneSettings.Add(dataModelGeneSettings);
            }

            foreach (var sampleSettings in settings.SampleSettings)
            {
                DataModel.QualDetectionSampleSettings dataModelSampleSettings = MapSampleSettings(sampleSettings);
                dataModel.Settings.SampleSettings.Add(dataModelSampleSettings);
            }
        }

        /// <summary>
        /// A plain field-for-field copy of the threshold values, name and flags, with no range or
        /// consistency checks.
        /// </summary>
        private DataModel.QualDetectionGeneSettings MapGeneSettings(SchemasV1.QualDetectionGeneSettings geneSettings)
        {
            var result = new DataModel.QualDetectionGeneSettings
            {
                CqMax = geneSettings.CqMax,
                EPFMin = geneSettings.EPFMin,
                GeneName = geneSettings.GeneName,
                Removed = geneSettings.Removed,
                SlopeMin = geneSettings.SlopeMin,
                InternalControl = geneSettings.InternalControl
            };

            return result;
        }

        /// <summary>
        /// Copies only the removed flag and the sample name.
        /// </summary>
        private DataModel.QualDetectionSampleSettings MapSampleSettings(SchemasV1.QualDetectionSampleSettings sampleSettings)
        {
            var result = new DataModel.QualDetectionSampleSettings
            {
                Removed = sampleSettings.Removed,
                SampleName = sampleSettings.SampleName
            };

            return result;
        }

        /// <summary>
        /// The switch maps by member name rather than by casting, so the two enums' numeric values
        /// do not need to line up. Any other value, such as an undefined integer cast to the enum,
        /// throws InvalidOperationException and stops the conversion.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Interface.Constants.CallValues MapCallValue(SchemasV1.CallValues call)
        {
            switch (call)
            {
                case SchemasV1.CallValues.Invalid:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CallValues.Invalid;
                case SchemasV1.CallValues.Positive:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CallValues.Positive;
                case SchemasV1.CallValues.Negative:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CallValues.Negative;
                case SchemasV1.CallValues.NotAvailable:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CallValues.NotAvailable;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
            }
        }

        /// <summary>
        /// Maps the schema dash style onto the GDI+ DashStyle member of the same name; six styles
        /// are recognised.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle MapDashStyle(SchemasV1.DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case SchemasV1.DashStyle.Custom:
                    return System.Drawing.Drawing2D.DashStyle.Custom;
                case SchemasV1.DashStyle.Dash:
                    return System.Drawing.Drawing2D.DashStyle.Dash;
                case SchemasV1.DashStyle.DashDot:
                    return System.Drawing.Drawing2D.DashStyle.DashDot;
                case SchemasV1.DashStyle.DashDotDot:
                    return System.Drawing.Drawing2D.DashStyle.DashDotDot;
                case SchemasV1.DashStyle.Dot:
                    return System.Drawing.Drawing2D.DashStyle.Dot;
                case SchemasV1.DashStyle.Solid:
                    return System.Drawing.Drawing2D.DashStyle.Solid;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }
        }

        /// <summary>
        /// Only the two gene types InternalControl and Target are accepted; anything else throws.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Interface.Constants.GeneType MapGeneType(SchemasV1.GeneType geneType)
        {
            switch (geneType)
            {
                case SchemasV1.GeneType.InternalControl:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.GeneType.InternalControl;
                case SchemasV1.GeneType.Target:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.GeneType.Target;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown gene type '{0}'.", geneType));
            }
        }

        /// <summary>
        /// Four combined results are recognised, each mapped by name; any other value throws.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Interface.Constants.CombinedResult MapCombinedResult(SchemasV1.CombinedResult combinedResult)
        {
            switch (combinedResult)
            {
                case SchemasV1.CombinedResult.Inconsistent:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CombinedResult.Inconsistent;
                case SchemasV1.CombinedResult.Invalid:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CombinedResult.Invalid;
                case SchemasV1.CombinedResult.Negative:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CombinedResult.Negative;
                case SchemasV1.CombinedResult.Positive:
                    return Telvimex.LC120.Infrastructure.Interface.Constants.CombinedResult.Positive;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown combined result '{0}'.", combinedResult));
            }
        }

        /// <summary>
        /// Translates a flag combination one flag at a time, starting from None and OR-ing in each
        /// of the seven known schema flags that HasFlag reports. For example,
        /// InconsistentCombinedCall combined with NRCIsPositive yields the same two data model
        /// flags. Bits outside these seven are dropped rather than rejected, unlike the
        /// switch-based mappers.
        /// </summary>
        private DataModel.FailureTypes MapFailureType(SchemasV1.FailureTypes failureType)
        {
            var result = DataModel.FailureTypes.None;

            if (failureType.HasFlag(SchemasV1.FailureTypes.InconsistentCombinedCall))
            {
                result |= DataModel.FailureTypes.InconsistentCombinedCall;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.MaxCqForPositive))
            {
                result |= DataModel.FailureTypes.MaxCqForPositive;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.MinCqForNRC))
            {
                result |= DataModel.FailureTypes.MinCqForNRC;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.MinCqForNegative))
            {
                result |= DataModel.FailureTypes.MinCqForNegative;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.NRCIsPositive))
            {
                result |= DataModel.FailureTypes.NRCIsPositive;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.NegIsPositive))
            {
                result |= DataModel.FailureTypes.NegIsPositive;
            }

            if (failureType.HasFlag(SchemasV1.FailureTypes.PosIsNegative))
            {
                result |= DataModel.FailureTypes.PosIsNegative;
            }

            return result;
        }

        /// <summary>
        /// Maps the number of visible views, from None through FourViews; any other value throws.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount MapViewsCount(SchemasV1.ViewsCount viewsCount)
        {
            switch (viewsCount)
            {
                case SchemasV1.ViewsCount.None:
                    return Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.None;
                case SchemasV1.ViewsCount.OneView:
                    return Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.OneView;
                case SchemasV1.ViewsCount.TwoViews:
                    return Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.TwoViews;
                case SchemasV1.ViewsCount.ThreeViews:
                    return Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.ThreeViews;
                case SchemasV1.ViewsCount.FourViews:
                    return Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.ViewsCount.FourViews;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }
        }

        /// <summary>
        /// The three split ratios are copied unchanged, with no clamping or validation.
        /// </summary>
        private SplitterPositions GetSplitterPositions(SchemasV1.SplitterPositions splitterPositions)
        {
            var result = new SplitterPositions
            {
                BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio
            };

            return result;
        }

        /// <summary>
        /// ShownViewId is copied, and then the settings subclass is chosen by runtime type. Because
        /// an is test is false for null, a null UserSettings matches no branch. The final guard
        /// throws only for a non-null type that matches none of the three branches, so null leaves
        /// result.UserSettings unassigned.
        /// </summary>
        private ViewUserSettingsContainer MapViewUserSettings(SchemasV1.ViewUserSettingsContainer viewUserSettings)
        {
            var result = new ViewUserSettingsContainer();
            result.ShownViewId = viewUserSettings.ShownViewId;
            SchemasV1.ViewUserSettingsBase viewUserSettingsBase = viewUserSettings.UserSettings;

            // NOTE: by testing the base type we implicitly have a null check
            if (viewUserSettingsBase is Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1.GridUserSettings)
            {
                result.UserSettings = MapGridViewUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1.HeatMapUserSettings)
            {
                result.UserSettings = MapHeatMapUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is Telvimex.LC120.Analysis.QualDetection.DataModel.SchemasV1.LcChartUserSettings)
            {
                result.UserSettings = MapLcChartUserSettings(viewUserSettingsBase);
            }
            else
            {
                if (viewUserSettingsBase != null)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", viewUserSettingsBase.GetType()));
                }
            }
            return result;
        }

        /// <summary>
        /// Called only after MapViewUserSettings has confirmed the runtime type, so the cast
        /// succeeds on that path. The grid layout XML is passed through without being parsed.
        /// </summary>
        private GridUserSettings MapGridViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var gridUserSettings = (SchemasV1.GridUserSettings)userSettings;
            var result = new GridUserSettings
            {
                XmlSettings = gridUserSettings.XmlSettings
            };

            return result;
        }

        /// <summary>
        /// The legend flag and selected dye are copied. The heat map type is switched over nine
        /// members; an unrecognised member throws, which aborts the conversion.
        /// </summary>
        private HeatMapUserSettings MapHeatMapUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var heatMapUserSettings = (SchemasV1.HeatMapUserSettings)userSettings;
            var result = new HeatMapUserSettings();
            result.ShowLegend = heatMapUserSettings.ShowLegend;
            result.SelectedDye = heatMapUserSettings.SelectedDye;

            switch (heatMapUserSettings.SelectedHeatMapType)
            {
                case SchemasV1.HeatMapType.Cq:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Cq;
                    break;
                case SchemasV1.HeatMapType.Call:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Call;
                    break;
                case SchemasV1.HeatMapType.Concentration:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Concentration;
                    break;
                case SchemasV1.HeatMapType.Epf:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Epf;
                    break;
                case SchemasV1.HeatMapType.Group:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Group;
                    break;
                case SchemasV1.HeatMapType.TmCount:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.TmCount;
                    break;
                case SchemasV1.HeatMapType.Failure:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Failure;
                    break;
                case SchemasV1.HeatMapType.CombinedCall:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.CombinedCall;
                    break;
                case SchemasV1.HeatMapType.Custom:
                    result.SelectedHeatMapType = Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapUserSettings.SelectedHeatMapType));
            }

            return result;
        }

        /// <summary>
        /// Called only after the type test in MapViewUserSettings. The selected dyes are assigned
        /// directly, with no per-dye translation.
        /// </summary>
        private LcChartUserSettings MapLcChartUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            var lcChartUserSettings = (SchemasV1.LcChartUserSettings)userSettings;
            var result = new LcChartUserSettings
            {
                SelectedDyes = lcChartUserSettings.SelectedDyes
            };

            return result;
        }

        /// <summary>
        /// Explicit interface implementation: callers holding the interface reach the base class
        /// conversion of the raw XML elements through here.
        /// </summary>
        ModuleData IQualDetectionDataModelConverter.Convert(System.Xml.XmlElement[] elements)
        {
            return base.Convert(elements);
        }
    }
}
