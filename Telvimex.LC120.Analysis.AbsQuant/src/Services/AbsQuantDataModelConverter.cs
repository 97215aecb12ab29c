/*
 * Turns a version 1.0 Abs Quant data model, already read into SchemasV1 objects, into the runtime
 * AbsQuantDataModel, and hands runtime models to an injected serializer to produce ModuleData. The
 * interface Convert method passes XML elements to the generic base converter, whose hooks here are
 * BuildDataModel and Serialize. BuildDataModel fills the new model in a fixed order: data sources,
 * layout user settings, melting step, gene and sample settings, then statistical rows. Private
 * mappers copy fields one by one and translate each schema enum to its runtime counterpart. A null
 * required section or obsolete gene settings throw FileConversionException, and an unknown enum
 * value or settings type throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using log4net;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;

using CallEnum = Telvimex.LC120.Infrastructure.Interface.Constants.CallValues;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Microsoft.Practices.ObjectBuilder;

using LoadedDataModel = Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1.AbsQuantDataModel;
using GeneSettings = Telvimex.LC120.Infrastructure.Common.AnalysisModel.GeneSettings;
using ThresholdGeneSettings = Telvimex.LC120.Infrastructure.Common.AnalysisModel.ThresholdGeneSettings;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using System.Drawing.Drawing2D;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using 
    UserConfigurationContainer = Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1.UserConfigurationContainer;
using SchemasV1 = Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    /// <summary>
    /// The generic arguments bind the base converter to the SchemasV1 loaded model as input and to
    /// the runtime Abs Quant model, settings and schema types as output. This class adds only the
    /// version 1.0 mapping and the serializer call.
    /// </summary>
    public class AbsQuantDataModelConverter : AnalysisDataModelConverter<
                                                  LoadedDataModel,
                                                  AbsQuantDataModel,
                                                  AbsQuantDataSource,
                                                  AbsQuantSettings,
                                                  AbsQuantGeneSettings,
                                                  AbsQuantSampleSettings,
                                                  DataModel.Schemas.AbsQuantGeneral.absQuantDataModelGeneralType,
                                                  DataModel.Schemas.AbsQuantCalculated.absQuantDataModelCalculatedType>,
                                              IAbsQuantDataModelConverter
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor and never null afterwards, because the constructor rejects
        /// null. Only Serialize uses it.
        /// </summary>
        private IAbsQuantDataModelSerializer dataModelSerializer;
        /// <summary>
        /// Shared by all instances. Each FileConversionException thrown below is first logged here
        /// at error level, so failed conversions also appear in the log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AbsQuantDataModelConverter));

        #endregion

        /// <summary>
        /// InjectionConstructor tells ObjectBuilder to use this constructor, and ServiceDependency
        /// makes it resolve the serializer from the CompositeUI services collection.
        /// </summary>
        [InjectionConstructor]
        public AbsQuantDataModelConverter([ServiceDependency]IAbsQuantDataModelSerializer dataModelSerializer)
        {
            // Fails at construction time rather than later, when a serialize call would
            // dereference a missing serializer.
            if (dataModelSerializer == null)
                throw new ArgumentNullException("dataModelSerializer");

            this.dataModelSerializer = dataModelSerializer;
        }

        /// <summary>
        /// Always builds a fresh model, so nothing from the loaded object graph is reused as a
        /// container. If any step throws, the partly filled model is dropped and the exception
        /// reaches the caller. A null serializedDataModel fails with NullReferenceException on the
        /// first property read.
        /// </summary>
        protected override AbsQuantDataModel BuildDataModel(LoadedDataModel serializedDataModel)
        {
            AbsQuantDataModel dataModel = new AbsQuantDataModel();
            // The list must exist before FillDataSources runs, because that method only appends to
            // it.
            dataModel.DataSource = new BindingList<AbsQuantDataSource>();

            // The order matters only for which error surfaces first. A null data source array is
            // reported before any problem in the settings or statistics.
            FillDataSources(dataModel, serializedDataModel.DataSource);
            // The loaded layout settings are optional. When they are null,
            // LayoutManagerUserSettings keeps whatever AbsQuantDataModel's constructor gives it.
            FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);
            dataModel.MeltingStepNumber = serializedDataModel.MeltingStepNumber;
            // FillSettings adds to Settings.GeneSettings and Settings.SampleSettings, so the
            // settings object has to be created first.
            dataModel.Settings = new AbsQuantSettings();
            FillSettings(dataModel, serializedDataModel.Settings);
            // StatisticalDataSource is not allocated here. Rows are appended to the collection the
            // model itself provides.
            FillStatisticalRows(dataModel, serializedDataModel.StatisticalDataSource);

            return dataModel;
        }

        /// <summary>
        /// Serialization is fully delegated. The null check here gives a clear
        /// ArgumentNullException before the serializer is called.
        /// </summary>
        protected override ModuleData Serialize(AbsQuantDataModel dataModel)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");

            return dataModelSerializer.Serialize(dataModel);
        }

        /// <summary>
        /// Appends one runtime data source per loaded entry, in array order. An empty array yields
        /// an empty list, and a null array throws FileConversionException. A null element inside
        /// the array fails with NullReferenceException when its first property is read.
        /// </summary>
        private void FillDataSources(AbsQuantDataModel dataModel, SchemasV1.AbsQuantDataSource[] dataSources)
        {
            if (dataSources == null)
            {
                log.Error("Abs Quant data model version 1.0 data sources cannot be null.");

                throw new FileConversionException(
                    "Unable to convert Abs Quant data model version 1.0 with null data sources array.");
            }

            foreach (SchemasV1.AbsQuantDataSource loadedDataSource in dataSources)
            {
                AbsQuantDataSource dataSource = new AbsQuantDataSource();

                // Call is nullable in the schema, and null is kept as null rather than mapped.
                // CallCalculated is not nullable, so it is passed to MapCallValue directly.
                if (loadedDataSource.Call != null)
                    dataSource.Call = MapCallValue(loadedDataSource.Call.Value);
                else
                    dataSource.Call = null;

                dataSource.CallCalculated = MapCallValue(loadedDataSource.CallCalculated);
                dataSource.ColorArgb = loadedDataSource.ColorArgb;
                dataSource.Concentration = loadedDataSource.Concentration;
                dataSource.Cq = loadedDataSource.Cq;
                dataSource.CqCalculated = loadedDataSource.CqCalculated;
                // Converts to the GDI+ DashStyle used for drawing curves. Any value outside the
                // six handled ones throws InvalidOperationException.
                dataSource.DashStyle = MapDashStyle(loadedDataSource.DashStyle);
                dataSource.EPF = loadedDataSource.EPF;
                dataSource.EPFCalculated = loadedDataSource.EPFCalculated;
                // EditedCall is copied as it is stored. It is not checked against Call or
                // CallCalculated.
                dataSource.EditedCall = loadedDataSource.EditedCall;
                dataSource.Excluded = loadedDataSource.Excluded;

                // A null failure type stays null. A present value with no recognised flags maps to
                // the zero FailureType, which is different from null.
                if (loadedDataSource.FailureType != null)
                    dataSource.FailureType = MapFailureType(loadedDataSource.FailureType.Value);
                else
                    dataSource.FailureType = null;

                dataSource.GraphId = loadedDataSource.GraphId;
                dataSource.Replicate = loadedDataSource.Replicate;
                dataSource.Slope = loadedDataSource.Slope;
                dataSource.SlopeCalculated = loadedDataSource.SlopeCalculated;
                dataSource.Standard = loadedDataSource.Standard;
                dataSource.StandardOriginal = loadedDataSource.StandardOriginal;

                dataModel.DataSource.Add(dataSource);
            }
        }

        /// <summary>
        /// Appends one runtime statistical row per loaded row, in order. A null array throws
        /// FileConversionException, and an empty array adds nothing.
        /// </summary>
        private void FillStatisticalRows(AbsQuantDataModel dataModel, SchemasV1.AbsQuantStatisticalRow[] statisticalRows)
        {
            if (statisticalRows == null)
            {
                log.Error("Abs Quant data model version 1.0 statistical rows cannot be null.");

                throw new FileConversionException(
                    "Unable to convert Abs Quant data model version 1.0 with null statistical data.");
            }

            foreach (SchemasV1.AbsQuantStatisticalRow loadedStatisticalRow in statisticalRows)
            {
                AbsQuantStatisticalRow statisticalRow = new AbsQuantStatisticalRow();
                statisticalRow.ConcentrationError = loadedStatisticalRow.ConcentrationError;
                statisticalRow.ConcentrationMean = loadedStatisticalRow.ConcentrationMean;
                statisticalRow.CqError = loadedStatisticalRow.CqError;
                statisticalRow.CqMean = loadedStatisticalRow.CqMean;
                // The loaded graph ids are added into the row's own GraphIds collection, which the
                // new row already provides, rather than assigned to it.
                statisticalRow.GraphIds.AddRange(loadedStatisticalRow.GraphIds);

                dataModel.StatisticalDataSource.Add(statisticalRow);
            }
        }

        /// <summary>
        /// Does nothing when the container is null. Otherwise it replaces LayoutManagerUserSettings
        /// with a fully mapped container.
        /// </summary>
        private void FillUserSettings(AbsQuantDataModel dataModel, UserConfigurationContainer userConfigurationContainer)
        {
            if (userConfigurationContainer != null)
            {
                dataModel.LayoutManagerUserSettings = new
                    Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.UserConfigurationContainer();
                // An unknown views count throws InvalidOperationException and stops the whole
                // conversion.
                dataModel.LayoutManagerUserSettings.NumberOfShownViews =
                    MapViewsCount(userConfigurationContainer.NumberOfShownViews);

                // The splitter block is required whenever the container is present, because
                // GetSplitterPositions reads its fields without a null check.
                dataModel.LayoutManagerUserSettings.SplitterPositions =
                    GetSplitterPositions(userConfigurationContainer.SplitterPositions);

                // All four view containers are mapped whatever NumberOfShownViews says. Each one
                // must be non-null, because MapViewUserSettings reads ShownViewId without a check.
                dataModel.LayoutManagerUserSettings.View1UserSettingsContainer =
                    MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);

                dataModel.LayoutManagerUserSettings.View2UserSettingsContainer =
                    MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);

                dataModel.LayoutManagerUserSettings.View3UserSettingsContainer =
                    MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);

                dataModel.LayoutManagerUserSettings.View4UserSettingsContainer =
                    MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
            }
        }

        /// <summary>
        /// A null settings object throws FileConversionException. The GeneSettings and
        /// SampleSettings arrays are enumerated directly, so either one being null fails with
        /// NullReferenceException.
        /// </summary>
        private void FillSettings(AbsQuantDataModel dataModel, SchemasV1.AbsQuantSettings settings)
        {
            if (settings == null)
            {
                log.Error("Abs Quant data model version 1.0 settings cannot be null.");

                throw new FileConversionException(
                    "Unable to convert Abs Quant data model version 1.0 with null settings.");
            }

            // Gene settings keep their file order. Any obsolete entry aborts the whole conversion
            // through MapGeneSettings.
            foreach (SchemasV1.AbsQuantGeneSettings loadedGeneSettings in settings.GeneSettings)
            {
                AbsQuantGeneSettings geneSettings =  MapGeneSettings(loadedGeneSettings);
                dataModel.Settings.GeneSettings.Add(geneSettings);
            }

            // Sample settings are mapped after all gene settings, again in file order.
            foreach (SchemasV1.AbsQuantSampleSettings loadedSampleSettings in settings.SampleSettings)
            {
                AbsQuantSampleSettings sampleSettings = MapSampleSettings(loadedSampleSettings);
                dataModel.Settings.SampleSettings.Add(sampleSettings);
            }
        }

        #region Mappers

        /// <summary>
        /// Accepts only the current version 1.0 shape of gene settings. If either the old
        /// PointsData or the old TrendLine member is present, it throws FileConversionException
        /// instead of converting partially. Every other field is copied or mapped across one to
        /// one.
        /// </summary>
        private AbsQuantGeneSettings MapGeneSettings(Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1.AbsQuantGeneSettings geneSettings)
        {
            if (geneSettings.PointsData != null || geneSettings.TrendLine != null)
            {
                log.Error("Obsolete Abs Quant gene settings 1.0.");
                
                throw new FileConversionException(
                    "Unable to convert Abs Quant data model version 1.0 - Abs Quant gene settings are obsolete.");
            }

            AbsQuantGeneSettings convertedGeneSettings = new AbsQuantGeneSettings();
            convertedGeneSettings.CorrelationCoefficent = geneSettings.CorrelationCoefficent;
            convertedGeneSettings.CqMax = geneSettings.CqMax;
            convertedGeneSettings.EPFMin = geneSettings.EPFMin;
            convertedGeneSettings.Efficiency = geneSettings.Efficiency;
            convertedGeneSettings.GeneName = geneSettings.GeneName;
            convertedGeneSettings.IsEfficiencyUserDefined = geneSettings.IsEfficiencyUserDefined;
            convertedGeneSettings.Removed = geneSettings.Removed;
            convertedGeneSettings.Slope = geneSettings.Slope;
            convertedGeneSettings.SlopeMin = geneSettings.SlopeMin;
            convertedGeneSettings.StandardErrorOfEstimate = geneSettings.StandardErrorOfEstimate;
            // Standard points are rebuilt as runtime StandardPoint objects. Each point's Value
            // goes through MapDoublePointXY.
            FillStandardPoints(convertedGeneSettings, geneSettings.StandardPoints);
            // Produces an array of the same length and order as TrendLinePoints, for example three
            // loaded points give three runtime points. A null TrendLinePoints array throws
            // ArgumentNullException from Select.
            convertedGeneSettings.TrendLinePoints = geneSettings.TrendLinePoints.Select(
                t =>
                {
                    return MapDoublePointXY(t);
                }).ToArray();
            convertedGeneSettings.YIntercept = geneSettings.YIntercept;

            return convertedGeneSettings;
        }

        /// <summary>
        /// Builds the converted points in a list and then assigns them as an array, replacing any
        /// StandardPoints already on the target. An empty input gives an empty array, and a null
        /// input fails in the foreach.
        /// </summary>
        private void FillStandardPoints(AbsQuantGeneSettings geneSettings, SchemasV1.StandardPoint[] standardPoints)
        {
            var convertedStandardPoints = new List<Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.StandardPoint>();
            foreach (var standardPoint in standardPoints)
            {
                var convertedStandardPoint = new Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.StandardPoint();
                convertedStandardPoint.ColorArgb = standardPoint.ColorArgb;
                convertedStandardPoint.DyeName = standardPoint.DyeName;
                // GraphIds is assigned directly, while Value is converted through
                // MapDoublePointXY.
                convertedStandardPoint.GraphIds = standardPoint.GraphIds;
                convertedStandardPoint.MasterReplicate = standardPoint.MasterReplicate;
                convertedStandardPoint.Position = standardPoint.Position;
                convertedStandardPoint.Value = MapDoublePointXY(standardPoint.Value);

                convertedStandardPoints.Add(convertedStandardPoint);
            }
            geneSettings.StandardPoints = convertedStandardPoints.ToArray();
        }

        /// <summary>
        /// Copies X and Y into a new runtime DoublePoint. The loaded point has to be non-null.
        /// </summary>
        private DoublePoint MapDoublePointXY(SchemasV1.DoublePoint loadedDoublePoint)
        {
            DoublePoint doublePoint = new DoublePoint();
            doublePoint.X = loadedDoublePoint.X;
            doublePoint.Y = loadedDoublePoint.Y;

            return doublePoint;
        }

        /// <summary>
        /// Only the Removed flag and SampleName are carried over to the new runtime sample
        /// settings.
        /// </summary>
        private AbsQuantSampleSettings MapSampleSettings(
            Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1.AbsQuantSampleSettings sampleSettings)
        {
            AbsQuantSampleSettings convertedSampleSettings = new AbsQuantSampleSettings();
            convertedSampleSettings.Removed = sampleSettings.Removed;
            convertedSampleSettings.SampleName = sampleSettings.SampleName;

            return convertedSampleSettings;
        }

        /// <summary>
        /// Maps the four schema call values one to one onto the runtime CallValues. Any other
        /// underlying number, such as an integer cast into the enum, throws
        /// InvalidOperationException rather than being passed through.
        /// </summary>
        private CallEnum MapCallValue(SchemasV1.CallValues call)
        {
            CallEnum convertedCall;
            switch (call)
            {
                case SchemasV1.CallValues.Invalid:
                    convertedCall = CallEnum.Invalid;
                    break;
                case SchemasV1.CallValues.Positive:
                    convertedCall = CallEnum.Positive;
                    break;
                case SchemasV1.CallValues.Negative:
                    convertedCall = CallEnum.Negative;
                    break;
                case SchemasV1.CallValues.NotAvailable:
                    convertedCall = CallEnum.NotAvailable;
                    break;
                default:
                    throw new InvalidOperationException(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
            }

            return convertedCall;
        }

        /// <summary>
        /// Maps the six named schema dash styles to the same-named GDI+ values. Custom is mapped by
        /// name only, because no dash pattern is carried along with it.
        /// </summary>
        private DashStyle MapDashStyle(SchemasV1.DashStyle dashStyle)
        {
            DashStyle convertedDashStyle;
            switch (dashStyle)
            {
                case SchemasV1.DashStyle.Custom:
                    convertedDashStyle = DashStyle.Custom;
                    break;
                case SchemasV1.DashStyle.Dash:
                    convertedDashStyle = DashStyle.Dash;
                    break;
                case SchemasV1.DashStyle.DashDot:
                    convertedDashStyle = DashStyle.DashDot;
                    break;
                case SchemasV1.DashStyle.DashDotDot:
                    convertedDashStyle = DashStyle.DashDotDot;
                    break;
                case SchemasV1.DashStyle.Dot:
                    convertedDashStyle = DashStyle.Dot;
                    break;
                case SchemasV1.DashStyle.Solid:
                    convertedDashStyle = DashStyle.Solid;
                    break;
                default:
                    throw new InvalidOperationException(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }

            return convertedDashStyle;
        }

        /// <summary>
        /// Rebuilds the failure flags one flag at a time instead of casting the number, so the
        /// runtime enum does not depend on the schema's bit values. For example, an input with
        /// MaxCqForPositive and NegIsPositive set yields a result with exactly those two runtime
        /// flags. Bits that match none of the checks are silently dropped.
        /// </summary>
        private FailureType MapFailureType(SchemasV1.FailureType failureType)
        {
            // Starts from the empty flag set, which the literal 0 converts to implicitly. Each
            // matching source flag then ORs in its counterpart.
            FailureType convertedFailureType = 0;

            if (failureType.HasFlag(SchemasV1.FailureType.InconsistentReplicateGroupCallViolation))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.InconsistentReplicateGroupCallViolation;

            if (failureType.HasFlag(SchemasV1.FailureType.MaxCqErrorForReplicateGroup))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MaxCqErrorForReplicateGroup;

            if (failureType.HasFlag(SchemasV1.FailureType.MaxCqForPositive))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MaxCqForPositive;

            if (failureType.HasFlag(SchemasV1.FailureType.MaxEfficiencyForStdCurve))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MaxEfficiencyForStdCurve;

            if (failureType.HasFlag(SchemasV1.FailureType.MaxErrorForStdCurve))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MaxErrorForStdCurve;

            if (failureType.HasFlag(SchemasV1.FailureType.MinCqForNRC))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MinCqForNRC;

            if (failureType.HasFlag(SchemasV1.FailureType.MinCqForNegative))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MinCqForNegative;

            if (failureType.HasFlag(SchemasV1.FailureType.MinEfficiencyForStdCurve))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.MinEfficiencyForStdCurve;

            if (failureType.HasFlag(SchemasV1.FailureType.NRCIsPositive))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.NRCIsPositive;

            if (failureType.HasFlag(SchemasV1.FailureType.NegIsPositive))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.NegIsPositive;

            if (failureType.HasFlag(SchemasV1.FailureType.NegativeReferenceGene))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.NegativeReferenceGene;

            if (failureType.HasFlag(SchemasV1.FailureType.NegativeRunCalibrator))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.NegativeRunCalibrator;

            if (failureType.HasFlag(SchemasV1.FailureType.NegativeStudyCalibrator))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.NegativeStudyCalibrator;

            if (failureType.HasFlag(SchemasV1.FailureType.PosIsNegative))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.PosIsNegative;

            if (failureType.HasFlag(SchemasV1.FailureType.PositiveNegativeControlReferenceGene))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.PositiveNegativeControlReferenceGene;

            if (failureType.HasFlag(SchemasV1.FailureType.ReferenceGeneNotDefined))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.ReferenceGeneNotDefined;

            if (failureType.HasFlag(SchemasV1.FailureType.StandardIsNegative))
                convertedFailureType |= Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant.FailureType.StandardIsNegative;
            return convertedFailureType;
        }

        /// <summary>
        /// Maps the five schema view counts, from None to FourViews, onto the layout ViewsCount.
        /// Any other value throws InvalidOperationException.
        /// </summary>
        private ViewsCount MapViewsCount(SchemasV1.ViewsCount viewsCount)
        {
            ViewsCount convertedViewsCount;
            switch (viewsCount)
            {
                case SchemasV1.ViewsCount.None:
                    convertedViewsCount = ViewsCount.None;
                    break;
                case SchemasV1.ViewsCount.OneView:
                    convertedViewsCount = ViewsCount.OneView;
                    break;
                case SchemasV1.ViewsCount.TwoViews:
                    convertedViewsCount = ViewsCount.TwoViews;
                    break;
                case SchemasV1.ViewsCount.ThreeViews:
                    convertedViewsCount = ViewsCount.ThreeViews;
                    break;
                case SchemasV1.ViewsCount.FourViews:
                    convertedViewsCount = ViewsCount.FourViews;
                    break;
                default:
                    throw new InvalidOperationException(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }

            return convertedViewsCount;
        }

        /// <summary>
        /// Copies the three splitter ratios into a new layout object. The ratios are not
        /// range-checked, and a null input throws NullReferenceException.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions GetSplitterPositions(
            SchemasV1.SplitterPositions splitterPositions)
        {
            Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions positions = 
                new Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions();
            positions.BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio;
            positions.MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio;
            positions.TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio;

            return positions;
        }

        /// <summary>
        /// Always returns a new container carrying ShownViewId. The concrete settings type is
        /// chosen from the runtime type of the loaded UserSettings. A null UserSettings leaves the
        /// container's UserSettings unset, while any type other than the three handled ones throws
        /// InvalidOperationException.
        /// </summary>
        private Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer MapViewUserSettings(
            SchemasV1.ViewUserSettingsContainer viewUserSettings)
        {
            Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer
                userSettingsContainer = new Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer();
            userSettingsContainer.ShownViewId = viewUserSettings.ShownViewId;

            SchemasV1.ViewUserSettingsBase userSettings = viewUserSettings.UserSettings;

            if (userSettings is SchemasV1.ResultViewUserSettings)
                userSettingsContainer.UserSettings = MapResultViewUserSettings(userSettings);
            else if (userSettings is SchemasV1.HeatMapUserSettings)
                userSettingsContainer.UserSettings = MapHeatMapUserSettings(userSettings);
            else if (userSettings is SchemasV1.LcChartUserSettings)
                userSettingsContainer.UserSettings = MapLcChartUserSettings(userSettings);
            else if (userSettings != null)
                throw new InvalidOperationException(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));

            return userSettingsContainer;
        }

        /// <summary>
        /// Relies on the caller's type check for the cast. Called with any other settings type, it
        /// throws InvalidCastException. Both grid settings get new GridUserSettings objects, with
        /// their XmlSettings strings copied unchanged, so neither grid block may be null in the
        /// file.
        /// </summary>
        private ResultViewUserSettings MapResultViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            SchemasV1.ResultViewUserSettings loadedResultViewUserSettings =
                (SchemasV1.ResultViewUserSettings)userSettings;
            Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultViewUserSettings resultViewUserSettings = 
                new ResultViewUserSettings();
            resultViewUserSettings.ResultGridUserSettings = new GridUserSettings();
            resultViewUserSettings.ResultGridUserSettings.XmlSettings =
                loadedResultViewUserSettings.ResultGridUserSettings.XmlSettings;
            resultViewUserSettings.StatisticalGridUserSettings = new GridUserSettings();
            resultViewUserSettings.StatisticalGridUserSettings.XmlSettings =
                loadedResultViewUserSettings.StatisticalGridUserSettings.XmlSettings;

            return resultViewUserSettings;
        }

        /// <summary>
        /// Copies the legend flag and the selected dye, then maps the heat map type. The cast
        /// relies on MapViewUserSettings having checked the type.
        /// </summary>
        private HeatMapUserSettings MapHeatMapUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            SchemasV1.HeatMapUserSettings loadedHeatMapUserSettings = 
                (SchemasV1.HeatMapUserSettings)userSettings;            
            HeatMapUserSettings heatMapUserSettings = new HeatMapUserSettings();
            heatMapUserSettings.ShowLegend = loadedHeatMapUserSettings.ShowLegend;
            heatMapUserSettings.SelectedDye = loadedHeatMapUserSettings.SelectedDye;

            switch (loadedHeatMapUserSettings.SelectedHeatMapType)
            {
                case SchemasV1.HeatMapType.Cq:
                    heatMapUserSettings.SelectedHeatMapType = 
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Cq;
                    break;
                case SchemasV1.HeatMapType.Call:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Call;
                    break;
                case SchemasV1.HeatMapType.Concentration:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Concentration;
                    break;
                // The schema name Epf maps to the runtime name EPF.
                case SchemasV1.HeatMapType.Epf:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.EPF;
                    break;
                case SchemasV1.HeatMapType.Group:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Group;
                    break;
                case SchemasV1.HeatMapType.TmCount:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.TmCount;
                    break;
                case SchemasV1.HeatMapType.Failure:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Failure;
                    break;
                // The schema value CombinedCall maps to the runtime CombinedCallInternal, not to a
                // member with the same name.
                case SchemasV1.HeatMapType.CombinedCall:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.CombinedCallInternal;
                    break;
                case SchemasV1.HeatMapType.Custom:
                    heatMapUserSettings.SelectedHeatMapType =
                        Telvimex.LC120.Infrastructure.Common.Controls.HeatMap.HeatMapType.Custom;
                    break;
                // An unmapped heat map type aborts the conversion instead of falling back to a
                // default view.
                default:
                    throw new InvalidOperationException(
                        String.Format(System.Globalization.CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", 
                        loadedHeatMapUserSettings.SelectedHeatMapType));
            }
            return heatMapUserSettings;
        }

        /// <summary>
        /// Only the selected dyes are carried over. They are assigned directly onto a new
        /// LcChartUserSettings after the checked cast.
        /// </summary>
        private LcChartUserSettings MapLcChartUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
        {
            SchemasV1.LcChartUserSettings loadedLcChartUserSettings =
                (SchemasV1.LcChartUserSettings)userSettings;
            LcChartUserSettings lcChartUserSettings = new LcChartUserSettings();
            lcChartUserSettings.SelectedDyes = loadedLcChartUserSettings.SelectedDyes;

            return lcChartUserSettings;
        }

        #endregion

        #region IAbsQuantDataModelConverter

        /// <summary>
        /// An explicit interface implementation, so it can be called only through
        /// IAbsQuantDataModelConverter. It forwards the XML elements unchanged to the base Convert.
        /// </summary>
        ModuleData IAbsQuantDataModelConverter.Convert(XmlElement[] dataModelElement)
        {
            return base.Convert(dataModelElement);
        }

        #endregion
    }
}
