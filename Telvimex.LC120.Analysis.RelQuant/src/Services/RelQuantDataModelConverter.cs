/*
 * Turns a deserialized version-1 Rel Quant data model (the SchemasV1 types) into the runtime
 * RelQuantDataModel, and for the opposite direction hands a runtime model to the injected
 * serializer. BuildDataModel creates an empty model, then calls FillDataSources, FillUserSettings,
 * copies the melting step number, creates the settings object, calls FillSettings and finally
 * FillStatisticalRows. Each Fill method walks a serialized array and appends mapped entities to
 * collections on the model, using small Map methods that translate enums name by name, rebuild
 * flag sets bit by bit and dispatch view settings by runtime type. A null data-source array, null
 * statistical rows, null settings, obsolete gene-settings fields or an enum value with no case
 * stop the conversion with an exception, while a null layout section is skipped without error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Xml;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using SchemasV1 = Telvimex.LC120.Analysis.RelQuant.DataModel.SchemasV1;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
  /// <summary>
  /// Converter between the data model entities and the serialized data model entities.
  /// </summary>
  public class RelQuantDataModelConverter :
    AnalysisDataModelConverter<
    SchemasV1.RelQuantDataModel,
    RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings,
    relQuantDataModelGeneralType,
    relQuantDataModelCalculatedType>,
    IRelQuantDataModelConverter
  {

    /// <summary>
    /// The logger.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(RelQuantDataModelConverter));

    /// <summary>
    /// The serializer used to serializer the data model.
    /// </summary>
    private IRelQuantDataModelSerializer dataModelSerializer;

    /// <summary>
    /// Initializes a new instance of the <see cref="RelQuantDataModelConverter"/> class.
    /// </summary>
    /// <param name="dataModelSerializer">The data model serializer.</param>
    [InjectionConstructor]
    public RelQuantDataModelConverter([ServiceDependency] IRelQuantDataModelSerializer dataModelSerializer)
    {
      // Rejecting a null serializer here makes a wrongly wired container fail when the converter
      // is built, instead of later with a NullReferenceException inside Serialize.
      if (dataModelSerializer == null) { throw new ArgumentNullException("dataModelSerializer"); }

      // Kept for the converter's lifetime; Serialize is the only member of this class that uses
      // it.
      this.dataModelSerializer = dataModelSerializer;
    }

    /// <summary>
    /// Converts the specified XML elements.
    /// </summary>
    /// <param name="xmlElements">The XML elements.</param>
    /// <returns>
    /// The converted module data.
    /// </returns>
    ModuleData IRelQuantDataModelConverter.Convert(XmlElement[] xmlElements)
    {
      // The explicit interface member forwards the XML elements unchanged to the inherited
      // Convert, so callers that only hold IRelQuantDataModelConverter reach the same conversion
      // as callers of the base class. BuildDataModel and Serialize below are this class's
      // overrides of that base class.
      return base.Convert(xmlElements);
    }

    /// <summary>
    /// Builds the data model.
    /// </summary>
    /// <param name="serializedDataModel">The serialized data model.</param>
    /// <returns>
    /// The data model.
    /// </returns>
    protected override RelQuantDataModel BuildDataModel(SchemasV1.RelQuantDataModel serializedDataModel)
    {
      // Every collection and settings object is built fresh for each call, so one converter
      // instance can convert several files without carrying anything over between them.
      RelQuantDataModel dataModel = new RelQuantDataModel();
      // FillDataSources only appends to dataModel.DataSource, so the list has to exist before that
      // call; a BindingList lets bound grids see later changes to the list.
      dataModel.DataSource = new BindingList<RelQuantDataSource>();

      // fill data sources
      FillDataSources(dataModel, serializedDataModel.DataSource);

      // fill the layout manager user settings
      FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);

      // melting step number
      dataModel.MeltingStepNumber = serializedDataModel.MeltingStepNumber;

      // settings
      dataModel.Settings = new RelQuantSettings();
      // FillSettings writes into dataModel.Settings, so the new settings object must be assigned
      // on the line above before it runs.
      FillSettings(dataModel, serializedDataModel.Settings);

      // statistical rows
      FillStatisticalRows(dataModel, serializedDataModel.StatisticalDataSource);

      // The model is returned only when every fill step has finished; an exception from any step
      // propagates out of this method and the partly filled model is dropped.
      return dataModel;
    }

    /// <summary>
    /// Serializes the data model.
    /// </summary>
    /// <param name="dataModel">The data model.</param>
    /// <returns>
    /// The serialized data model.
    /// </returns>
    protected override ModuleData Serialize(RelQuantDataModel dataModel)
    {
      // Serialization itself is delegated entirely to the injected serializer; this override only
      // adds the null check so a missing model is reported by parameter name.
      if (dataModel == null) { throw new ArgumentNullException("dataModel"); }

      // serialize the data model
      return this.dataModelSerializer.Serialize(dataModel);
    }

    /// <summary>
    /// Iterates through the serialized data sources and adds them into the business continer structure.
    /// </summary>
    /// <param name="dataModel">The data model.</param>
    /// <param name="dataSources">The data sources.</param>
    private void FillDataSources(RelQuantDataModel dataModel, SchemasV1.RelQuantDataSource[] dataSources)
    {
      // A null array is treated as a corrupt file and stops the conversion, whereas an empty array
      // is accepted and simply leaves the data-source list empty.
      if (dataSources == null)
      {
        log.Error("Rel Quant data model version 1.0 data sources cannot be null.");
        throw new FileConversionException("Unable to convert Rel Quant data model version 1.0 with null data sources array.");
      }

      // Entries are appended in the same order as the serialized array, so positions in the model
      // match positions in the file.
      foreach (SchemasV1.RelQuantDataSource dataSource in dataSources)
      {
        RelQuantDataSource bsource = new RelQuantDataSource();

        // Call is nullable in the file; a missing value stays null in the model instead of being
        // mapped to a default such as NotAvailable.
        if (dataSource.Call != null)
        {
          bsource.Call = MapCallValue(dataSource.Call.Value);
        }
        else
        {
          bsource.Call = null;
        }
        // Unlike Call, CallCalculated is passed straight to MapCallValue, so it is always present
        // and always mapped; an unrecognized value throws InvalidOperationException and aborts the
        // whole file.
        bsource.CallCalculated = MapCallValue(dataSource.CallCalculated);
        bsource.ColorArgb = dataSource.ColorArgb;
        bsource.Cq = dataSource.Cq;
        bsource.CqCalculated = dataSource.CqCalculated;
        // The serialized dash style is translated to the System.Drawing.Drawing2D enum; an
        // unmapped value throws as in the call mapping.
        bsource.DashStyle = MapDashStyle(dataSource.DashStyle);
        bsource.EPF = dataSource.EPF;
        bsource.EPFCalculated = dataSource.EPFCalculated;
        bsource.EditedCall = dataSource.EditedCall;
        bsource.Excluded = dataSource.Excluded;
        // A missing failure type is kept as null, which is distinct from a present value that maps
        // to FailureType.None.
        if (dataSource.FailureType == null)
        {
          bsource.FailureType = null;
        }
        else
        {
          bsource.FailureType = MapFailureType(dataSource.FailureType.Value);
        }
        bsource.GraphId = dataSource.GraphId;
        bsource.RelativeRatio = dataSource.RelativeRatio;
        bsource.RelativeRatioError = dataSource.RelativeRatioError;
        bsource.NormalizedRatio = dataSource.NormalizedRatio;
        bsource.NormalizedRatioError = dataSource.NormalizedRatioError;
        bsource.ScaledRatio = dataSource.ScaledRatio;
        bsource.ScaledRatioError = dataSource.ScaledRatioError;
        bsource.Replicate = dataSource.Replicate;
        bsource.Slope = dataSource.Slope;
        bsource.SlopeCalculated = dataSource.SlopeCalculated;
        bsource.Standard = dataSource.Standard;
        bsource.StandardOriginal = dataSource.StandardOriginal;

        // Each entry is fully mapped before it is added, so a mapping exception never leaves a
        // half-filled data source in the list.
        dataModel.DataSource.Add(bsource);
      }
    }

    /// <summary>
    /// Iterates through the serialized statistical rows and adds them into the business continer structure.
    /// </summary>
    /// <param name="dataModel">The data model.</param>
    /// <param name="statisticalRows">The statistical rows.</param>
    private void FillStatisticalRows(RelQuantDataModel dataModel, SchemasV1.RelQuantStatisticalRow[] statisticalRows)
    {
      // Same rule as for data sources: null rows abort the conversion, an empty array yields no
      // statistical rows.
      if (statisticalRows == null)
      {
        log.Error("Rel Quant data model version 1.0 statistical rows cannot be null.");
        throw new FileConversionException("Unable to convert Rel Quant data model version 1.0 with null statistical data.");
      }

      // Rows are appended to dataModel.StatisticalDataSource in file order; BuildDataModel does
      // not create that collection, so it relies on the one the new model already holds.
      foreach (SchemasV1.RelQuantStatisticalRow statisticalRow in statisticalRows)
      {
        RelQuantStatisticalRow row = new RelQuantStatisticalRow();

        row.CqError = statisticalRow.CqError;
        row.CqMean = statisticalRow.CqMean;
        row.RelativeRatio = statisticalRow.RelativeRatio;
        row.RelativeRatioError = statisticalRow.RelativeRatioError;
        row.NormalizedRatio = statisticalRow.NormalizedRatio;
        row.NormalizedRatioError = statisticalRow.NormalizedRatioError;
        row.ScaledRatio = statisticalRow.ScaledRatio;
        row.ScaledRatioError = statisticalRow.ScaledRatioError;

        // The graph ids are appended to the collection the new row already holds rather than
        // replacing it.
        row.GraphIds.AddRange(statisticalRow.GraphIds);

        dataModel.StatisticalDataSource.Add(row);
      }
    }

    /// <summary>
    /// Iterates through the serialized user settings and adds them into the business container structure.
    /// </summary>
    /// <param name="dataModel">The data model.</param>
    /// <param name="userConfigurationContainer">The user configuration container.</param>
    private void FillUserSettings(RelQuantDataModel dataModel, SchemasV1.UserConfigurationContainer userConfigurationContainer)
    {
      // The layout section is optional: when it is null the model keeps whatever layout settings
      // it was created with and conversion carries on without logging.
      if (userConfigurationContainer != null)
      {
        dataModel.LayoutManagerUserSettings = new UserConfigurationContainer();
        // The views count goes through MapViewsCount, so a value outside None to FourViews throws
        // InvalidOperationException.
        dataModel.LayoutManagerUserSettings.NumberOfShownViews = MapViewsCount(userConfigurationContainer.NumberOfShownViews);
        dataModel.LayoutManagerUserSettings.SplitterPositions = GetSplitterPositions(userConfigurationContainer.SplitterPositions);
        // All four view slots are mapped regardless of NumberOfShownViews, so a file saved with
        // one visible view still restores the settings of the hidden ones.
        dataModel.LayoutManagerUserSettings.View1UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
        dataModel.LayoutManagerUserSettings.View2UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
        dataModel.LayoutManagerUserSettings.View3UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
        dataModel.LayoutManagerUserSettings.View4UserSettingsContainer = MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
      }
    }

    /// <summary>
    /// Iterates through the serialiazed settings and adds them into the dataModel structure.
    /// </summary>
    /// <param name="dataModel">The data model.</param>
    /// <param name="settings">The settings.</param>
    private void FillSettings(RelQuantDataModel dataModel, SchemasV1.RelQuantSettings settings)
    {
      // Null settings abort the conversion; the gene, sample and condition arrays inside are then
      // iterated without further checks.
      if (settings == null)
      {
        log.Error("Rel Quant data model version 1.0 settings cannot be null.");
        throw new FileConversionException("Unable to convert Rel Quant data model version 1.0 with null settings.");
      }

      // gene settings
      foreach (SchemasV1.RelQuantGeneSettings geneSettings in settings.GeneSettings)
      {
        // Gene settings are mapped one at a time and appended in file order; MapGeneSettings
        // throws for the obsolete layout, which stops the loop.
        RelQuantGeneSettings rgs = MapGeneSettings(geneSettings);
        dataModel.Settings.GeneSettings.Add(rgs);
      }

      // sample settings
      foreach (SchemasV1.RelQuantSampleSettings sampleSettings in settings.SampleSettings)
      {
        // Sample settings are appended in file order; missing conditions or sample types become
        // empty arrays inside MapSampleSettings.
        RelQuantSampleSettings rss = MapSampleSettings(sampleSettings);
        dataModel.Settings.SampleSettings.Add(rss);
      }

      // condition settings
      foreach (SchemasV1.RelQuantConditionSettings conditionSettings in settings.ConditionSettings)
      {
        // Condition settings are appended in file order after all genes and samples have been
        // added.
        RelQuantConditionSettings cs = MapConditionSettings(conditionSettings);
        dataModel.Settings.ConditionSettings.Add(cs);
      }
    }

    /// <summary>
    /// Fills the gene settings.
    /// </summary>
    /// <param name="geneSettings">The gene settings.</param>
    /// <returns>
    /// The gene settings.
    /// </returns>
    private RelQuantGeneSettings MapGeneSettings(SchemasV1.RelQuantGeneSettings geneSettings)
    {
      // Files that still carry PointsData or TrendLine use an older gene-settings layout that this
      // mapping cannot read; either field being present rejects the whole file instead of silently
      // dropping those values.
      if (geneSettings.PointsData != null || geneSettings.TrendLine != null)
      {
        log.Error("Obsolete Rel Quant gene settings 1.0.");
        throw new FileConversionException("Unable to convert Rel Quant data model version 1.0 - Rel Quant gene settings are obsolete.");
      }

      // The scalar fields below are copied unchanged; only standard points and trend-line points
      // need conversion to runtime point types.
      RelQuantGeneSettings rgs = new RelQuantGeneSettings();
      rgs.CorrelationCoefficent = geneSettings.CorrelationCoefficent;
      rgs.CqMax = geneSettings.CqMax;
      rgs.EPFMin = geneSettings.EPFMin;
      rgs.Efficiency = geneSettings.Efficiency;
      rgs.GeneName = geneSettings.GeneName;
      rgs.IsEfficiencyUserDefined = geneSettings.IsEfficiencyUserDefined;
      rgs.IsReference = geneSettings.IsReference;
      rgs.Removed = geneSettings.Removed;
      rgs.Slope = geneSettings.Slope;
      rgs.SlopeMin = geneSettings.SlopeMin;
      rgs.StandardErrorOfEstimate = geneSettings.StandardErrorOfEstimate;
      // FillStandardPoints assigns the converted array straight onto rgs instead of returning it.
      FillStandardPoints(rgs, geneSettings.StandardPoints);
      // Each serialized trend-line point becomes a new runtime DoublePoint through
      // MapDoublePointXY, keeping the original order.
      rgs.TrendLinePoints = geneSettings.TrendLinePoints.Select(t => MapDoublePointXY(t)).ToArray();
      rgs.YIntercept = geneSettings.YIntercept;

      return rgs;
    }

    /// <summary>
    /// Fills the standard points.
    /// </summary>
    /// <param name="geneSettings">The gene settings.</param>
    /// <param name="standardPoints">The standard points.</param>
    private void FillStandardPoints(RelQuantGeneSettings geneSettings, SchemasV1.StandardPoint[] standardPoints)
    {
      // Points are collected in a list and turned into an array at the end because the runtime
      // StandardPoints property is an array.
      List<StandardPoint> rStandardPoints = new List<StandardPoint>();

      StandardPoint rStandardPoint;
      foreach (SchemasV1.StandardPoint serializedStandardPoint in standardPoints)
      {
        rStandardPoint = new StandardPoint();

        rStandardPoint.ColorArgb = serializedStandardPoint.ColorArgb;
        rStandardPoint.DyeName = serializedStandardPoint.DyeName;
        rStandardPoint.GraphIds = serializedStandardPoint.GraphIds;
        rStandardPoint.MasterReplicate = serializedStandardPoint.MasterReplicate;
        rStandardPoint.Position = serializedStandardPoint.Position;
        // Only the value needs converting, because the serialized and runtime point types are
        // different classes with the same X and Y.
        rStandardPoint.Value = MapDoublePointXY(serializedStandardPoint.Value);

        rStandardPoints.Add(rStandardPoint);
      }

      // The array replaces any standard points the gene settings held; an empty serialized array
      // produces an empty, non-null array.
      geneSettings.StandardPoints = rStandardPoints.ToArray();
    }

    /// <summary>
    /// Maps the double point XY.
    /// </summary>
    /// <param name="loadedDoublePoint">The loaded double point.</param>
    /// <returns>
    /// The mapped double point.
    /// </returns>
    private DoublePoint MapDoublePointXY(SchemasV1.DoublePoint loadedDoublePoint)
    {
      // Builds a new runtime point from the serialized X and Y, so the result never refers to the
      // serialized object.
      return new DoublePoint { X = loadedDoublePoint.X, Y = loadedDoublePoint.Y };
    }

    /// <summary>
    /// Maps the sample settings.
    /// </summary>
    /// <param name="sampleSettings">The sample settings.</param>
    /// <returns>
    /// The sample settings.
    /// </returns>
    private RelQuantSampleSettings MapSampleSettings(SchemasV1.RelQuantSampleSettings sampleSettings)
    {
      RelQuantSampleSettings rss = new RelQuantSampleSettings();

      // A missing conditions array is replaced by an empty one, so code reading the model can
      // iterate Conditions without a null check.
      if (sampleSettings.Conditions != null)
      {
        rss.Conditions = sampleSettings.Conditions;
      }
      else
      {
        rss.Conditions = new string[0];
      }
      rss.IsRunCalibrator = sampleSettings.IsRunCalibrator;
      rss.Removed = sampleSettings.Removed;
      rss.SampleName = sampleSettings.SampleName;

      // Sample types get the same null-to-empty treatment; each present value goes through
      // MapSampleType and can throw for an unknown value.
      if (sampleSettings.SampleTypes != null)
      {
        rss.SampleTypes = sampleSettings.SampleTypes.Select(s => MapSampleType(s)).ToArray();
      }
      else
      {
        rss.SampleTypes = new SampleType[0];
      }

      return rss;
    }

    /// <summary>
    /// Maps the condition settings.
    /// </summary>
    /// <param name="conditionSettings">The condition settings.</param>
    /// <returns>
    /// The mapped condition settings.
    /// </returns>
    private RelQuantConditionSettings MapConditionSettings(SchemasV1.RelQuantConditionSettings conditionSettings)
    {
      // Condition settings carry only a name, two flags and sample types; sample types follow the
      // same null-to-empty rule as in MapSampleSettings.
      RelQuantConditionSettings cs = new RelQuantConditionSettings();

      cs.Removed = conditionSettings.Removed;
      cs.IsStudyCalibrator = conditionSettings.IsStudyCalibrator;
      cs.ConditionName = conditionSettings.ConditionName;

      if (conditionSettings.SampleTypes != null)
      {
        cs.SampleTypes = conditionSettings.SampleTypes.Select(s => MapSampleType(s)).ToArray();
      }
      else
      {
        cs.SampleTypes = new SampleType[0];
      }

      return cs;
    }

    /// <summary>
    /// Maps the serialized sample type to the sample type.
    /// </summary>
    /// <param name="sampleType">The serialized sample type.</param>
    /// <returns>
    /// The mapped sample type.
    /// </returns>
    /// <exception cref="System.InvalidOperationException">Unknown sample type '{0}'.</exception>
    private SampleType MapSampleType(SchemasV1.SampleType sampleType)
    {
      SampleType mappedSampleType;

      // The six named serialized sample types map one to one onto the runtime members of the same
      // name; an integer cast into the enum that matches none of them falls to the default branch
      // and aborts the conversion.
      switch (sampleType)
      {
        case SchemasV1.SampleType.NegativeControl:
          mappedSampleType = SampleType.NegativeControl;
          break;
        case SchemasV1.SampleType.NoTargetPresent:
          mappedSampleType = SampleType.NoTargetPresent;
          break;
        case SchemasV1.SampleType.NonReverseTranscription:
          mappedSampleType = SampleType.NonReverseTranscription;
          break;
        case SchemasV1.SampleType.PositiveControl:
          mappedSampleType = SampleType.PositiveControl;
          break;
        case SchemasV1.SampleType.Standard:
          mappedSampleType = SampleType.Standard;
          break;
        case SchemasV1.SampleType.Unknown:
          mappedSampleType = SampleType.Unknown;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown sample type '{0}'.", sampleType));
      }

      return mappedSampleType;
    }

    /// <summary>
    /// Maps the serialized call value to the call value.
    /// </summary>
    /// <param name="call">The serialized call value.</param>
    /// <returns>
    /// The mapped call value.
    /// </returns>
    /// <exception cref="System.InvalidOperationException">Unknown call '{0}'.</exception>
    private CallValues MapCallValue(SchemasV1.CallValues call)
    {
      CallValues mappedCallValue;

      // Only the four named call values are accepted; MapCallValue is used both for the nullable
      // Call and for CallCalculated, so either can trigger the exception below.
      switch (call)
      {
        case SchemasV1.CallValues.Invalid:
          mappedCallValue = CallValues.Invalid;
          break;
        case SchemasV1.CallValues.Positive:
          mappedCallValue = CallValues.Positive;
          break;
        case SchemasV1.CallValues.Negative:
          mappedCallValue = CallValues.Negative;
          break;
        case SchemasV1.CallValues.NotAvailable:
          mappedCallValue = CallValues.NotAvailable;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
      }

      return mappedCallValue;
    }

    /// <summary>
    /// Maps the serialized dash style to the drawing dash style.
    /// </summary>
    /// <param name="dashStyle">The serialized dash style.</param>
    /// <returns>
    /// The mapped dash style.
    /// </returns>
    /// <exception cref="System.InvalidOperationException">Unknown dash style '{0}'.</exception>
    private System.Drawing.Drawing2D.DashStyle MapDashStyle(SchemasV1.DashStyle dashStyle)
    {
      DashStyle mappedDashStyle;

      // Covers the six members of System.Drawing.Drawing2D.DashStyle, so every named value of the
      // serialized enum with a counterpart there is translated by name.
      switch (dashStyle)
      {
        case SchemasV1.DashStyle.Custom:
          mappedDashStyle = DashStyle.Custom;
          break;
        case SchemasV1.DashStyle.Dash:
          mappedDashStyle = DashStyle.Dash;
          break;
        case SchemasV1.DashStyle.DashDot:
          mappedDashStyle = DashStyle.DashDot;
          break;
        case SchemasV1.DashStyle.DashDotDot:
          mappedDashStyle = DashStyle.DashDotDot;
          break;
        case SchemasV1.DashStyle.Dot:
          mappedDashStyle = DashStyle.Dot;
          break;
        case SchemasV1.DashStyle.Solid:
          mappedDashStyle = DashStyle.Solid;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
      }

      return mappedDashStyle;
    }

    /// <summary>
    /// Maps the failure type.
    /// </summary>
    /// <param name="failureType">Type of the failure.</param>
    /// <returns>
    /// The mapped failure type.
    /// </returns>
    private FailureType MapFailureType(SchemasV1.FailureType failureType)
    {
      // Starts from None and ORs in the runtime flag for each serialized flag that is set. For
      // example, a value with MaxCqForPositive and NRCIsPositive set becomes None |
      // MaxCqForPositive | NRCIsPositive. Bits that none of the checks below test are dropped
      // without an exception, unlike the other Map methods.
      FailureType mappedFailureType = Infrastructure.Common.AnalysisModel.Quant.FailureType.None;

      // HasFlag tests the serialized value, and the matching runtime flag is added by name, so the
      // two enums may use different numeric bits.
      if (failureType.HasFlag(SchemasV1.FailureType.InconsistentReplicateGroupCallViolation))
      {
        mappedFailureType = mappedFailureType | FailureType.InconsistentReplicateGroupCallViolation;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MaxCqErrorForReplicateGroup))
      {
        mappedFailureType = mappedFailureType | FailureType.MaxCqErrorForReplicateGroup;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MaxCqForPositive))
      {
        mappedFailureType = mappedFailureType | FailureType.MaxCqForPositive;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MaxEfficiencyForStdCurve))
      {
        mappedFailureType = mappedFailureType | FailureType.MaxEfficiencyForStdCurve;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MaxErrorForStdCurve))
      {
        mappedFailureType = mappedFailureType | FailureType.MaxErrorForStdCurve;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MinCqForNRC))
      {
        mappedFailureType = mappedFailureType | FailureType.MinCqForNRC;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MinCqForNegative))
      {
        mappedFailureType = mappedFailureType | FailureType.MinCqForNegative;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.MinEfficiencyForStdCurve))
      {
        mappedFailureType = mappedFailureType | FailureType.MinEfficiencyForStdCurve;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.NRCIsPositive))
      {
        mappedFailureType = mappedFailureType | FailureType.NRCIsPositive;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.NegIsPositive))
      {
        mappedFailureType = mappedFailureType | FailureType.NegIsPositive;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.NegativeReferenceGene))
      {
        mappedFailureType = mappedFailureType | FailureType.NegativeReferenceGene;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.NegativeRunCalibrator))
      {
        mappedFailureType = mappedFailureType | FailureType.NegativeRunCalibrator;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.NegativeStudyCalibrator))
      {
        mappedFailureType = mappedFailureType | FailureType.NegativeStudyCalibrator;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.PosIsNegative))
      {
        mappedFailureType = mappedFailureType | FailureType.PosIsNegative;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.PositiveNegativeControlReferenceGene))
      {
        mappedFailureType = mappedFailureType | FailureType.PositiveNegativeControlReferenceGene;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.ReferenceGeneNotDefined))
      {
        mappedFailureType = mappedFailureType | FailureType.ReferenceGeneNotDefined;
      }

      if (failureType.HasFlag(SchemasV1.FailureType.StandardIsNegative))
      {
        mappedFailureType = mappedFailureType | FailureType.StandardIsNegative;
      }

      return mappedFailureType;
    }

    /// <summary>
    /// Maps the views count.
    /// </summary>
    /// <param name="viewsCount">The views count.</param>
    /// <returns>
    /// The mapped views container.
    /// </returns>
    private ViewsCount MapViewsCount(SchemasV1.ViewsCount viewsCount)
    {
      ViewsCount mappedViewsCount;

      // The five counts map by name; any other value throws, which aborts the layout restore and
      // with it the whole conversion.
      switch (viewsCount)
      {
        case SchemasV1.ViewsCount.None:
          mappedViewsCount = ViewsCount.None;
          break;
        case SchemasV1.ViewsCount.OneView:
          mappedViewsCount = ViewsCount.OneView;
          break;
        case SchemasV1.ViewsCount.TwoViews:
          mappedViewsCount = ViewsCount.TwoViews;
          break;
        case SchemasV1.ViewsCount.ThreeViews:
          mappedViewsCount = ViewsCount.ThreeViews;
          break;
        case SchemasV1.ViewsCount.FourViews:
          mappedViewsCount = ViewsCount.FourViews;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
      }

      return mappedViewsCount;
    }

    /// <summary>
    /// Gets the splitter positions.
    /// </summary>
    /// <param name="splitterPositions">The splitter positions.</param>
    /// <returns>
    /// The mapped splitter positions.
    /// </returns>
    private SplitterPositions GetSplitterPositions(SchemasV1.SplitterPositions splitterPositions)
    {
      // The three ratios are copied as stored, with no range check or normalisation.
      SplitterPositions mappedSplitterPositions = new SplitterPositions();

      mappedSplitterPositions.BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio;
      mappedSplitterPositions.MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio;
      mappedSplitterPositions.TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio;

      return mappedSplitterPositions;
    }

    /// <summary>
    /// Maps the view user settings.
    /// </summary>
    /// <param name="viewUserSettings">The view user settings.</param>
    /// <returns>
    /// The mapped view user settings container.
    /// </returns>
    private ViewUserSettingsContainer MapViewUserSettings(SchemasV1.ViewUserSettingsContainer viewUserSettings)
    {
      ViewUserSettingsContainer mappedViewUserSettings = new ViewUserSettingsContainer();

      // The shown view id is copied whatever kind of user settings follows, including when there
      // are none.
      mappedViewUserSettings.ShownViewId = viewUserSettings.ShownViewId;

      SchemasV1.ViewUserSettingsBase userSettings = viewUserSettings.UserSettings;
      // Dispatch is on the runtime type of the serialized settings; a null value matches no branch
      // and leaves UserSettings unassigned, while any other unlisted type throws.
      if (userSettings is SchemasV1.ResultViewUserSettings)
      {
        mappedViewUserSettings.UserSettings = MapResultViewUserSettings(userSettings);
      }
      else if (userSettings is SchemasV1.HeatMapUserSettings)
      {
        mappedViewUserSettings.UserSettings = MapHeatMapUserSettings(userSettings);
      }
      else if (userSettings is SchemasV1.LcChartUserSettings)
      {
        mappedViewUserSettings.UserSettings = MapLcChartUserSettings(userSettings);
      }
      else if (userSettings != null)
      {
        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
      }

      return mappedViewUserSettings;
    }

    /// <summary>
    /// Maps the result view user settings.
    /// </summary>
    /// <param name="userSettings">The user settings.</param>
    /// <returns>
    /// The mapped result view user settings.
    /// </returns>
    private ResultViewUserSettings MapResultViewUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
    {
      // The cast cannot fail here because MapViewUserSettings only calls this method after its
      // type check succeeds.
      SchemasV1.ResultViewUserSettings viewUserSettings = (SchemasV1.ResultViewUserSettings)userSettings;

      ResultViewUserSettings resultViewUserSettings = new ResultViewUserSettings();
      resultViewUserSettings.ResultGridUserSettings = new GridUserSettings();
      // Grid settings are carried as their stored XML and are not parsed during this conversion.
      resultViewUserSettings.ResultGridUserSettings.XmlSettings = viewUserSettings.ResultGridUserSettings.XmlSettings;
      resultViewUserSettings.StatisticalGridUserSettings = new GridUserSettings();
      resultViewUserSettings.StatisticalGridUserSettings.XmlSettings = viewUserSettings.StatisticalGridUserSettings.XmlSettings;

      return resultViewUserSettings;
    }

    /// <summary>
    /// Maps the heat map user settings.
    /// </summary>
    /// <param name="userSettings">The user settings.</param>
    /// <returns>
    /// The mapped heat map user settings.
    /// </returns>
    private HeatMapUserSettings MapHeatMapUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
    {
      // The cast is guarded by the same type check in MapViewUserSettings as in the result-view
      // mapping.
      SchemasV1.HeatMapUserSettings viewUserSettings = (SchemasV1.HeatMapUserSettings)userSettings;

      HeatMapUserSettings heatMapUserSettings = new HeatMapUserSettings();
      heatMapUserSettings.ShowLegend = viewUserSettings.ShowLegend;
      heatMapUserSettings.SelectedDye = viewUserSettings.SelectedDye;

      // SelectedHeatMapType
      SchemasV1.HeatMapType mappedHeatMapType = viewUserSettings.SelectedHeatMapType;
      // Despite its name, the variable holds the serialized heat-map type; the nine named kinds
      // map by name onto the runtime enum.
      switch (mappedHeatMapType)
      {
        case SchemasV1.HeatMapType.Cq:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Cq;
          break;
        case SchemasV1.HeatMapType.Call:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Call;
          break;
        case SchemasV1.HeatMapType.Concentration:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Concentration;
          break;
        case SchemasV1.HeatMapType.Epf:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Epf;
          break;
        case SchemasV1.HeatMapType.Group:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Group;
          break;
        case SchemasV1.HeatMapType.TmCount:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.TmCount;
          break;
        case SchemasV1.HeatMapType.Failure:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Failure;
          break;
        case SchemasV1.HeatMapType.CombinedCall:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.CombinedCall;
          break;
        case SchemasV1.HeatMapType.Custom:
          heatMapUserSettings.SelectedHeatMapType = HeatMapType.Custom;
          break;
        default:
          // An unrecognized heat-map type aborts the conversion rather than falling back to a
          // default view.
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", viewUserSettings.SelectedHeatMapType));
      }

      return heatMapUserSettings;
    }

    /// <summary>
    /// Maps the LC chart user settings.
    /// </summary>
    /// <param name="userSettings">The user settings.</param>
    /// <returns>
    /// The mapped LC chart user settings.
    /// </returns>
    private LcChartUserSettings MapLcChartUserSettings(SchemasV1.ViewUserSettingsBase userSettings)
    {
      SchemasV1.LcChartUserSettings viewUserSettings = (SchemasV1.LcChartUserSettings)userSettings;

      LcChartUserSettings lcChartUserSettings = new LcChartUserSettings();
      // Only the selected dyes are carried over; a new LcChartUserSettings supplies everything
      // else.
      lcChartUserSettings.SelectedDyes = viewUserSettings.SelectedDyes;

      return lcChartUserSettings;
    }
  }
}
