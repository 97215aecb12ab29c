/*
 * Translates an in-memory relative-quantification data model into two schema object graphs: one
 * for user-entered and display data (general) and one for computed results (calculated). The two
 * protected overrides hook into the generic base serializer. Each one walks the data sources,
 * statistical rows and settings, and hands every element to a private translator that builds the
 * matching schema type. Nullable model values become a value plus a companion Specified flag, and
 * enums are mapped case by case, so any unlisted value throws InvalidOperationException. Gene
 * efficiency is split between the two parts by IsEfficiencyUserDefined, and graph ids and gene ids
 * written as strings tie the general and calculated records together.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// This serializer serializes and deserializes the rel quant data model.
    /// </summary>
    /// <remarks>
    /// The serializer converts <see cref="RelQuantDataModel"/> objects to rel quant module data and vice versa.
    /// </remarks>
    public class RelQuantDataModelSerializer :
        AnalysisDataModelSerializer<RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, relQuantDataModelGeneralType, relQuantDataModelCalculatedType>,
        IRelQuantDataModelSerializer
    {
        /// <summary>
        /// Returns the general data based on the <see cref="RelQuantDataModel"/>.
        /// </summary>
        /// <param name="dataModel">The rel quant data model instance containing the data.</param>
        /// <returns>The general data based on the <see cref="RelQuantDataModel"/>.</returns>
        protected override relQuantDataModelGeneralType GetGeneralData(RelQuantDataModel dataModel)
        {
            // Builds the general object in a fixed order: data sources, statistical rows,
            // settings, melting step, layout. A missing Settings or layout object throws only
            // after the collections were translated, and the partly built object is then discarded
            // rather than returned.
            var generalData = new relQuantDataModelGeneralType();

            // One general entry per data source, in the model's enumeration order. An empty
            // DataSource gives a zero-length array rather than null, while a null DataSource would
            // make the foreach throw.
            var dataSourceCollection = new List<relQuantDataSourceGeneralType>();
            foreach (var dataSource in dataModel.DataSource)
            {
                dataSourceCollection.Add(GetDataSourceGeneralData(dataSource));
            }

            // GetCalculatedData walks the same collection in the same order, so entry i of both
            // arrays describes the same data source, and both also carry its graphId string for
            // matching.
            generalData.dataSource = dataSourceCollection.ToArray();

            // Statistical rows contribute only their graph id lists to the general part; their
            // computed values are written by GetStatisticalRowCalculatedData.
            var statisticalDataSource = new List<relQuantStatisticalRowGeneralType>();
            foreach (var statisticalRow in dataModel.StatisticalDataSource)
            {
                statisticalDataSource.Add(GetStatisticalRowGeneralData(statisticalRow));
            }

            generalData.statisticalDataSource = statisticalDataSource.ToArray();

            // GetGeneralSettings dereferences Settings at once, so a null here is reported as a
            // descriptive InvalidOperationException instead of a NullReferenceException deeper in
            // the call chain.
            if (dataModel.Settings == null)
            {
                throw new InvalidOperationException("Rel Quant data model settings have to be available.");
            }

            generalData.settings = GetGeneralSettings(dataModel.Settings);
            // A present value is written with its flag true, for example MeltingStepNumber 3 gives
            // meltingStepNumber 3 and meltingStepNumberSpecified true. A null leaves the numeric
            // field at its default with the flag false, so a stored 0 with the flag false means no
            // value, not step zero.
            if (dataModel.MeltingStepNumber != null)
            {
                generalData.meltingStepNumber = dataModel.MeltingStepNumber.Value;
                generalData.meltingStepNumberSpecified = true;
            }
            else 
            {
                generalData.meltingStepNumberSpecified = false;
            }

            // GetUserConfiguration reads NumberOfShownViews and the view containers straight from
            // this object, so it must be present before that call.
            if (dataModel.LayoutManagerUserSettings == null)
            {
                throw new InvalidOperationException("Rel Quant user settings have to be available.");
            }

            generalData.layoutManagerUserSettings = GetUserConfiguration(dataModel.LayoutManagerUserSettings);

            return generalData;
        }

        /// <summary>
        /// Returns the calculated data based on the <see cref="RelQuantDataModel"/>.
        /// </summary>
        /// <param name="dataModel">The rel quant data model instance containing the data.</param>
        /// <returns>The calculated data based on the <see cref="RelQuantDataModel"/>.</returns>
        protected override relQuantDataModelCalculatedType GetCalculatedData(RelQuantDataModel dataModel)
        {
            // Mirrors GetGeneralData but carries only computed values: no melting step and no
            // layout. Settings is checked again here because this override can run on its own,
            // independently of the general one.
            var calculatedData = new relQuantDataModelCalculatedType();
            var dataSourceCollection = new List<relQuantDataSourceCalculatedType>();
            foreach (var dataSource in dataModel.DataSource)
            {
                dataSourceCollection.Add(GetDataSourceCalculatedData(dataSource));
            }

            calculatedData.dataSource = dataSourceCollection.ToArray();
            // Rows are translated in the same order as in the general part, so entries line up by
            // index as well as by their graphIds.
            var statisticalDataSource = new List<relQuantStatisticalRowCalculatedType>();
            foreach (var statisticalRow in dataModel.StatisticalDataSource)
            {
                statisticalDataSource.Add(GetStatisticalRowCalculatedData(statisticalRow));
            }

            calculatedData.statisticalDataSource = statisticalDataSource.ToArray();

            if (dataModel.Settings == null)
            {
                throw new InvalidOperationException("Rel Quant data model settings have to be available.");
            }

            // Only gene-level computed values come out of the settings; sample and condition
            // settings live solely in the general part.
            calculatedData.settings = GetCalculatedSettings(dataModel.Settings);

            return calculatedData;
        }

        /// <summary>
        /// Translate the data source base properties
        /// </summary>
        /// <param name="dataSource">The dataSource object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantDataSourceGeneralType GetDataSourceGeneralData(RelQuantDataSource dataSource)
        {
            // Only display and identity properties go into the general entry; every computed value
            // goes to the calculated entry. The graph id is written as its string form, and
            // GetDataSourceCalculatedData writes the same string, so the two halves of one data
            // source can be paired.
            var generalDataSource = new relQuantDataSourceGeneralType()
            {
                colorArgb = dataSource.ColorArgb,
                dashStyle = MapDashStyle(dataSource.DashStyle),
                excluded = dataSource.Excluded,
                graphId = dataSource.GraphId.ToString(),
                replicate = dataSource.Replicate
            };

            return generalDataSource;
        }

        /// <summary>
        /// Translate the data source calculated properties
        /// </summary>
        /// <param name="dataSource">The dataSource object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantDataSourceCalculatedType GetDataSourceCalculatedData(RelQuantDataSource dataSource)
        {
            // Every nullable result below follows one rule: a value is written with its Specified
            // flag true, while null leaves the field at its default with the flag false. For
            // example Cq 24.7 gives cq 24.7 and cqSpecified true, and Cq null gives cq 0 and
            // cqSpecified false.
            var calculatedDataSource = new relQuantDataSourceCalculatedType();
            if (dataSource.Call != null)
            {
                // The call is mapped through MapCallValue and written only when present; an
                // unlisted call value throws instead of being stored.
                calculatedDataSource.call = MapCallValue(dataSource.Call.Value);
                calculatedDataSource.callSpecified = true;
            }
            else
            {
                calculatedDataSource.callSpecified = false;
            }

            if (dataSource.Cq != null)
            {
                calculatedDataSource.cq = dataSource.Cq.Value;
                calculatedDataSource.cqSpecified = true;
            }
            else
            {
                calculatedDataSource.cqSpecified = false;
            }

            // EditedCall is copied directly with no Specified flag, so it is always written.
            calculatedDataSource.editedCall = dataSource.EditedCall;

            if (dataSource.EPF != null)
            {
                calculatedDataSource.epf = dataSource.EPF.Value;
                calculatedDataSource.epfSpecified = true;
            }
            else
            {
                calculatedDataSource.epfSpecified = false;
            }

            // Failures are stored as space-separated flag names rather than as a number; a null
            // FailureType yields an empty string.
            calculatedDataSource.failureType = MapFailures(dataSource.FailureType);
            // Same string form of the graph id as in the general entry, which is what pairs the
            // calculated record with its general record.
            calculatedDataSource.graphId = dataSource.GraphId.ToString();
            if (dataSource.RelativeRatio != null)
            {
                calculatedDataSource.relativeRatio = dataSource.RelativeRatio.Value;
                calculatedDataSource.relativeRatioSpecified = true;
            }
            else
            {
                calculatedDataSource.relativeRatioSpecified = false;
            }

            if (dataSource.RelativeRatioError != null)
            {
                calculatedDataSource.relativeRatioError = dataSource.RelativeRatioError.Value;
                calculatedDataSource.relativeRatioErrorSpecified = true;
            }
            else
            {
                calculatedDataSource.relativeRatioErrorSpecified = false;
            }

            if (dataSource.NormalizedRatio != null)
            {
                calculatedDataSource.normalizedRatio = dataSource.NormalizedRatio.Value;
                calculatedDataSource.normalizedRatioSpecified = true;
            }
            else
            {
                calculatedDataSource.normalizedRatioSpecified = false;
            }

            if (dataSource.NormalizedRatioError != null)
            {
                calculatedDataSource.normalizedRatioError = dataSource.NormalizedRatioError.Value;
                calculatedDataSource.normalizedRatioErrorSpecified = true;
            }
            else
            {
                calculatedDataSource.normalizedRatioErrorSpecified = false;
            }

            if (dataSource.ScaledRatio != null)
            {
                calculatedDataSource.scaledRatio = dataSource.ScaledRatio.Value;
                calculatedDataSource.scaledRatioSpecified = true;
            }
            else
            {
                calculatedDataSource.scaledRatioSpecified = false;
            }

            if (dataSource.ScaledRatioError != null)
            {
                calculatedDataSource.scaledRatioError = dataSource.ScaledRatioError.Value;
                calculatedDataSource.scaledRatioErrorSpecified = true;
            }
            else
            {
                calculatedDataSource.scaledRatioErrorSpecified = false;
            }

            if (dataSource.Slope != null)
            {
                calculatedDataSource.slope = dataSource.Slope.Value;
                calculatedDataSource.slopeSpecified = true;
            }
            else
            {
                calculatedDataSource.slopeSpecified = false;
            }

            if (dataSource.Standard != null)
            {
                calculatedDataSource.standard = dataSource.Standard.Value;
                calculatedDataSource.standardSpecified = true;
            }
            else
            {
                calculatedDataSource.standardSpecified = false;
            }

            return calculatedDataSource;
        }

        /// <summary>
        /// Maps each drawing DashStyle to the schema member of the same name. The six cases cover
        /// every named DashStyle member, so the default branch is reached only by a value cast from
        /// an integer outside that set, and its message formats the value with the current culture.
        /// </summary>
        private dataSourceBaseTypeDashStyle MapDashStyle(DashStyle dashStyle)
        {
            dataSourceBaseTypeDashStyle dataSourceDashStyle;
            switch (dashStyle)
            {
                case DashStyle.Solid:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.Solid;
                    break;
                case DashStyle.Custom:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.Custom;
                    break;
                case DashStyle.Dash:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.Dash;
                    break;
                case DashStyle.DashDot:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.DashDot;
                    break;
                case DashStyle.DashDotDot:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.DashDotDot;
                    break;
                case DashStyle.Dot:
                    dataSourceDashStyle = dataSourceBaseTypeDashStyle.Dot;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }

            return dataSourceDashStyle;
        }

        /// <summary>
        /// Maps the four listed call values one to one by name. Any other value, whether an
        /// unlisted member or a cast integer, reaches the default branch and throws, so adding a
        /// CallValues member needs a case here before such data can be serialized.
        /// </summary>
        private callType MapCallValue(CallValues call)
        {
            callType serializedValue;
            switch (call)
            {
                case CallValues.Positive:
                    serializedValue = callType.Positive;
                    break;
                case CallValues.Negative:
                    serializedValue = callType.Negative;
                    break;
                case CallValues.Invalid:
                    serializedValue = callType.Invalid;
                    break;
                case CallValues.NotAvailable:
                    serializedValue = callType.NotAvailable;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
            }

            return serializedValue;
        }

        /// <summary>
        /// A null failure gives an empty string, while a set value with none of the listed flags
        /// gives "None", so the two cases stay distinct when stored.
        /// </summary>
        private string MapFailures(FailureType? failure)
        {
            // Each flag is tested separately, in the fixed order below, so the text follows that
            // order and not the flags' numeric values: a value with BigEPF and CtMax set gives
            // "BigEPF CtMax". Set bits that match none of the listed flags do not appear in the
            // text.
            var failures = new List<string>();
            if (failure != null)
            {
                if (failure.Value.HasFlag(FailureType.IPCInconsistent))
                {
                    failures.Add(FailureType.IPCInconsistent.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BigEPF))
                {
                    failures.Add(FailureType.BigEPF.ToString());
                }

                if (failure.Value.HasFlag(FailureType.LowMBL22TargetInModelLog))
                {
                    failures.Add(FailureType.LowMBL22TargetInModelLog.ToString());
                }

                if (failure.Value.HasFlag(FailureType.MultipleMeltIssues))
                {
                    failures.Add(FailureType.MultipleMeltIssues.ToString());
                }

                if (failure.Value.HasFlag(FailureType.ModelingFailedPrism))
                {
                    failures.Add(FailureType.ModelingFailedPrism.ToString());
                }

                if (failure.Value.HasFlag(FailureType.MeltingCurveProblem))
                {
                    failures.Add(FailureType.MeltingCurveProblem.ToString());
                }

                if (failure.Value.HasFlag(FailureType.CtMax))
                {
                    failures.Add(FailureType.CtMax.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BasePairZero))
                {
                    failures.Add(FailureType.BasePairZero.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NTC))
                {
                    failures.Add(FailureType.NTC.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BadSlopePrism))
                {
                    failures.Add(FailureType.BadSlopePrism.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BadLinearRegressionPrism))
                {
                    failures.Add(FailureType.BadLinearRegressionPrism.ToString());
                }

                if (failure.Value.HasFlag(FailureType.EPFFailedPrism))
                {
                    failures.Add(FailureType.EPFFailedPrism.ToString());
                }

                if (failure.Value.HasFlag(FailureType.IllegalSigmoidModel))
                {
                    failures.Add(FailureType.IllegalSigmoidModel.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BadSigmoid))
                {
                    failures.Add(FailureType.BadSigmoid.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NegativeSlopePrism))
                {
                    failures.Add(FailureType.NegativeSlopePrism.ToString());
                }

                if (failure.Value.HasFlag(FailureType.ThresholdProblem))
                {
                    failures.Add(FailureType.ThresholdProblem.ToString());
                }

                if (failure.Value.HasFlag(FailureType.HighMBL22TargetInModelLog))
                {
                    failures.Add(FailureType.HighMBL22TargetInModelLog.ToString());
                }

                // The fallback runs only inside the non-null branch, so "None" appears only when a
                // value exists and none of the listed flags matched.
                if (!failures.Any())
                {
                    failures.Add(FailureType.None.ToString());
                }
            }

            // Joining with a single space lets a reader recover each name by splitting on spaces,
            // because enum member names cannot contain spaces. Joining an empty list gives "".
            return string.Join(" ", failures);
        }

        /// <summary>
        /// Translate the rel quant settings
        /// </summary>
        /// <param name="settings">The settings object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantSettingsGeneralType GetGeneralSettings(RelQuantSettings settings)
        {
            // The general settings hold three lists, gene, sample and condition, each kept in
            // model order. An empty source collection gives an empty array; none of the three
            // collections may be null, as each foreach would throw on it.
            var generalSettings = new relQuantSettingsGeneralType();
            var generalGeneSettings = new List<relQuantGeneSettingsGeneralType>();
            foreach (var geneSettings in settings.GeneSettings)
            {
                generalGeneSettings.Add(GetGeneralGeneSettings(geneSettings));
            }

            generalSettings.geneSettings = generalGeneSettings.ToArray();
            var generalSampleSettings = new List<relQuantSampleSettingsGeneralType>();
            foreach (var sampleSettings in settings.SampleSettings)
            {
                generalSampleSettings.Add(GetGeneralSampleSettings(sampleSettings));
            }

            generalSettings.sampleSettings = generalSampleSettings.ToArray();
            var generalConditionSettings = new List<relQuantConditionSettingsType>();
            foreach (var conditionSettings in settings.ConditionSettings)
            {
                generalConditionSettings.Add(GetGeneralConditionSettings(conditionSettings));
            }

            generalSettings.conditionSettings = generalConditionSettings.ToArray();

            return generalSettings;
        }

        /// <summary>
        /// Translate the rel quant gene settings
        /// </summary>
        /// <param name="geneSettings">The gene settings object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantGeneSettingsGeneralType GetGeneralGeneSettings(RelQuantGeneSettings geneSettings)
        {
            // CqMax, EPFMin and SlopeMin use the null-to-flag rule. Efficiency and slope instead
            // take their flags from IsEfficiencyUserDefined, because those two properties are
            // written as plain values without a null check.
            var serializedGeneSettings = new relQuantGeneSettingsGeneralType();
            if (geneSettings.CqMax != null)
            {
                serializedGeneSettings.cqMax = geneSettings.CqMax.Value;
                serializedGeneSettings.cqMaxSpecified = true;
            }
            else
            {
                serializedGeneSettings.cqMaxSpecified = false;
            }

            // Efficiency is written here only when the user entered it. When it was computed,
            // GetCalculatedGeneSettings writes it instead, so for any gene exactly one of the two
            // parts has efficiencySpecified true.
            if (geneSettings.IsEfficiencyUserDefined)
            {
                serializedGeneSettings.efficiency = geneSettings.Efficiency;
                serializedGeneSettings.efficiencySpecified = true;
            }
            else
            {
                serializedGeneSettings.efficiencySpecified = false;
            }

            if (geneSettings.EPFMin != null)
            {
                serializedGeneSettings.epfMin = geneSettings.EPFMin.Value;
                serializedGeneSettings.epfMinSpecified = true;
            }
            else
            {
                serializedGeneSettings.epfMinSpecified = false;
            }

            serializedGeneSettings.geneName = geneSettings.GeneName;
            // The id is written as a string, and GetCalculatedGeneSettings writes the same string,
            // which ties the general and calculated records of one gene together.
            serializedGeneSettings.id = geneSettings.Id.ToString();
            serializedGeneSettings.isReference = geneSettings.IsReference;
            serializedGeneSettings.removed = geneSettings.Removed;
            // Slope follows the same switch as efficiency. The calculated part, however, writes
            // slope unconditionally, so a gene with user-defined efficiency has its slope in both
            // parts and a gene with computed efficiency has it only in the calculated part.
            if (geneSettings.IsEfficiencyUserDefined)
            {
                serializedGeneSettings.slope = geneSettings.Slope;
                serializedGeneSettings.slopeSpecified = true;
            }
            else
            {
                serializedGeneSettings.slopeSpecified = false;
            }

            if (geneSettings.SlopeMin != null)
            {
                serializedGeneSettings.slopeMin = geneSettings.SlopeMin.Value;
                serializedGeneSettings.slopeMinSpecified = true;
            }
            else
            {
                serializedGeneSettings.slopeMinSpecified = false;
            }

            return serializedGeneSettings;
        }

        private relQuantSampleSettingsGeneralType GetGeneralSampleSettings(RelQuantSampleSettings sampleSettings)
        {
            // Removed, name and run-calibrator flag are copied directly. The two arrays below are
            // never left null: a null source becomes a zero-length array.
            var serializedSampleSettings = new relQuantSampleSettingsGeneralType();
            serializedSampleSettings.removed = sampleSettings.Removed;
            serializedSampleSettings.sampleName = sampleSettings.SampleName;
            serializedSampleSettings.isRunCalibrator = sampleSettings.IsRunCalibrator;
            if (sampleSettings.Conditions != null)
            {
                serializedSampleSettings.conditions = sampleSettings.Conditions;
            }
            else
            {
                serializedSampleSettings.conditions = new string[0];
            }

            if (sampleSettings.SampleTypes != null)
            {
                // Every sample type passes through MapSampleTypeValue, so one unmapped value
                // throws and aborts serialization of the whole model.
                serializedSampleSettings.sampleTypes = sampleSettings.SampleTypes.Select(s => this.MapSampleTypeValue(s)).ToArray();
            }
            else
            {
                serializedSampleSettings.sampleTypes = new sampleTypeType[0];
            }

            return serializedSampleSettings;
        }

        private relQuantConditionSettingsType GetGeneralConditionSettings(RelQuantConditionSettings conditionSettings)
        {
            // Follows the same pattern as sample settings: plain fields are copied, and a null
            // SampleTypes becomes an empty array so the schema object never carries null there.
            var serializedConditionSettings = new relQuantConditionSettingsType();
            serializedConditionSettings.removed = conditionSettings.Removed;
            serializedConditionSettings.conditionName = conditionSettings.ConditionName;
            serializedConditionSettings.isStudyCalibrator = conditionSettings.IsStudyCalibrator;
            if (conditionSettings.SampleTypes != null)
            {
                serializedConditionSettings.sampleTypes = conditionSettings.SampleTypes.Select(s => this.MapSampleTypeValue(s)).ToArray();
            }
            else
            {
                serializedConditionSettings.sampleTypes = new sampleTypeType[0];
            }

            return serializedConditionSettings;
        }

        /// <summary>
        /// Six sample types are handled, each to a fixed schema value. Any other value throws, so a
        /// new SampleType member needs a case here before a model using it can be serialized.
        /// </summary>
        private sampleTypeType MapSampleTypeValue(SampleType sampleType)
        {
            sampleTypeType serializedValue;
            switch (sampleType)
            {
                case SampleType.ComparativeCalibrator:
                    serializedValue = sampleTypeType.NegativeControl;
                    break;
                case SampleType.ComparativeGroup:
                    serializedValue = sampleTypeType.NoTargetPresent;
                    break;
                case SampleType.ExpressionCalibrator:
                    serializedValue = sampleTypeType.NonReverseTranscription;
                    break;
                case SampleType.ExpressionGroup:
                    serializedValue = sampleTypeType.PositiveControl;
                    break;
                case SampleType.SearchedTarget:
                    serializedValue = sampleTypeType.Standard;
                    break;
                case SampleType.Undefined:
                    serializedValue = sampleTypeType.Unknown;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown sample type '{0}'.", sampleType));
            }

            return serializedValue;
        }

        /// <summary>
        /// Translate the rel quant settings
        /// </summary>
        /// <param name="settings">The settings object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantSettingsCalculatedType GetCalculatedSettings(RelQuantSettings settings)
        {
            // Only gene settings have a calculated counterpart, and they keep the same order as in
            // GetGeneralSettings.
            var calculatedSettings = new relQuantSettingsCalculatedType();
            var calculatedGeneSettings = new List<relQuantGeneSettingsCalculatedType>();
            foreach (var geneSettings in settings.GeneSettings)
            {
                calculatedGeneSettings.Add(GetCalculatedGeneSettings(geneSettings));
            }

            calculatedSettings.geneSettings = calculatedGeneSettings.ToArray();

            return calculatedSettings;
        }

        /// <summary>
        /// Translate the rel quant calculated gene settings
        /// </summary>
        /// <param name="geneSettings">The gene settings object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantGeneSettingsCalculatedType GetCalculatedGeneSettings(RelQuantGeneSettings geneSettings)
        {
            // Correlation coefficient, slope, standard error and y intercept are always written
            // without flags, so they appear even when they hold default values.
            var calculatedGeneSettings = new relQuantGeneSettingsCalculatedType();
            calculatedGeneSettings.correlationCoefficent = geneSettings.CorrelationCoefficent;
            // This is the inverse of the test in GetGeneralGeneSettings: computed efficiency lands
            // here, user-entered efficiency lands in the general part.
            if (!geneSettings.IsEfficiencyUserDefined)
            {
                calculatedGeneSettings.efficiency = geneSettings.Efficiency;
                calculatedGeneSettings.efficiencySpecified = true;
            }
            else
            {
                calculatedGeneSettings.efficiencySpecified = false;
            }

            calculatedGeneSettings.id = geneSettings.Id.ToString();
            calculatedGeneSettings.slope = geneSettings.Slope;
            calculatedGeneSettings.standardErrorOfEstimate = geneSettings.StandardErrorOfEstimate;
            // GetStandardPoints turns a null array into an empty one, so standardPoints is never
            // null.
            calculatedGeneSettings.standardPoints = this.GetStandardPoints(geneSettings.StandardPoints);
            // A null trend line becomes an empty array; otherwise each point is copied as an x and
            // y pair in its original order.
            if (geneSettings.TrendLinePoints != null)
            {
                calculatedGeneSettings.trendLinePoints = geneSettings.TrendLinePoints.Select(d => this.GetDoublePoint(d)).ToArray();
            }
            else
            {
                calculatedGeneSettings.trendLinePoints = new doublePointType[0];
            }

            calculatedGeneSettings.yIntercept = geneSettings.YIntercept;

            return calculatedGeneSettings;
        }

        /// <summary>
        /// Returns an empty array for null input; otherwise one entry per standard point, in the
        /// same order.
        /// </summary>
        private standardPointType[] GetStandardPoints(StandardPoint[] standardPoints)
        {
            var serializedPoints = new List<standardPointType>();
            if (standardPoints != null)
            {
                foreach (var standardPoint in standardPoints)
                {
                    var serializedPoint = new standardPointType();
                    serializedPoint.dyeName = standardPoint.DyeName;
                    serializedPoint.colorArgb = standardPoint.ColorArgb;
                    // GraphIds of each point must be non-null, since Select throws
                    // ArgumentNullException on a null source. The ids are stored as strings like
                    // the data source graph ids.
                    serializedPoint.graphIds = standardPoint.GraphIds.Select(id => id.ToString()).ToArray();
                    serializedPoint.masterReplicate = standardPoint.MasterReplicate;
                    serializedPoint.position = standardPoint.Position;
                    // The point's value is reduced to its X and Y coordinates through
                    // GetDoublePoint.
                    serializedPoint.value = this.GetDoublePoint(standardPoint.Value);
                    serializedPoints.Add(serializedPoint);
                }
            }

            return serializedPoints.ToArray();
        }

        /// <summary>
        /// Copies only X and Y; this is the single conversion used for both standard point values
        /// and trend line points.
        /// </summary>
        private doublePointType GetDoublePoint(DoublePoint doublePoint)
        {
            return new doublePointType()
            {
                x = doublePoint.X,
                y = doublePoint.Y,
            };
        }

        /// <summary>
        /// Translate the statistical row general properties
        /// </summary>
        /// <param name="statisticalRow">The statistical row object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantStatisticalRowGeneralType GetStatisticalRowGeneralData(RelQuantStatisticalRow statisticalRow)
        {
            // GraphIds must be non-null, since Select throws ArgumentNullException on a null
            // source. The string forms match the graphId strings written for data sources, which
            // links a row to its member data sources.
            var generalStatisticalRow = new relQuantStatisticalRowGeneralType()
            {
                graphIds = statisticalRow.GraphIds.Select(s => s.ToString()).ToArray()
            };

            return generalStatisticalRow;
        }

        /// <summary>
        /// Translate the statistical row calculated properties
        /// </summary>
        /// <param name="statisticalRow">The statistical row object.</param>
        /// <returns>The serialized data.</returns>
        private relQuantStatisticalRowCalculatedType GetStatisticalRowCalculatedData(RelQuantStatisticalRow statisticalRow)
        {
            // Uses the same null-to-flag rule as data sources, but a row carries mean and error of
            // Cq plus the three ratio pairs, with no call, EPF, slope or standard.
            var calculatedStatisticalRow = new relQuantStatisticalRowCalculatedType();

            if (statisticalRow.CqMean != null)
            {
                calculatedStatisticalRow.cqMean = statisticalRow.CqMean.Value;
                calculatedStatisticalRow.cqMeanSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.cqMeanSpecified = false;
            }

            if (statisticalRow.CqError != null)
            {
                calculatedStatisticalRow.cqError = statisticalRow.CqError.Value;
                calculatedStatisticalRow.cqErrorSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.cqErrorSpecified = false;
            }

            if (statisticalRow.RelativeRatio != null)
            {
                calculatedStatisticalRow.relativeRatio = statisticalRow.RelativeRatio.Value;
                calculatedStatisticalRow.relativeRatioSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.relativeRatioSpecified = false;
            }

            if (statisticalRow.RelativeRatioError != null)
            {
                calculatedStatisticalRow.relativeRatioError = statisticalRow.RelativeRatioError.Value;
                calculatedStatisticalRow.relativeRatioErrorSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.relativeRatioErrorSpecified = false;
            }

            if (statisticalRow.NormalizedRatio != null)
            {
                calculatedStatisticalRow.normalizedRatio = statisticalRow.NormalizedRatio.Value;
                calculatedStatisticalRow.normalizedRatioSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.normalizedRatioSpecified = false;
            }

            if (statisticalRow.NormalizedRatioError != null)
            {
                calculatedStatisticalRow.normalizedRatioError = statisticalRow.NormalizedRatioError.Value;
                calculatedStatisticalRow.normalizedRatioErrorSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.normalizedRatioErrorSpecified = false;
            }

            if (statisticalRow.ScaledRatio != null)
            {
                calculatedStatisticalRow.scaledRatio = statisticalRow.ScaledRatio.Value;
                calculatedStatisticalRow.scaledRatioSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.scaledRatioSpecified = false;
            }

            if (statisticalRow.ScaledRatioError != null)
            {
                calculatedStatisticalRow.scaledRatioError = statisticalRow.ScaledRatioError.Value;
                calculatedStatisticalRow.scaledRatioErrorSpecified = true;
            }
            else
            {
                calculatedStatisticalRow.scaledRatioErrorSpecified = false;
            }

            // Graph ids are repeated in the calculated row so it can be matched to its general row
            // without depending on array position.
            calculatedStatisticalRow.graphIds = statisticalRow.GraphIds.Select(s => s.ToString()).ToArray();

            return calculatedStatisticalRow;
        }

        /// <summary>
        /// Translate an UserConfigurationContainer into serialized data
        /// </summary>
        /// <param name="userConfigurationContainer">The raw data as UserConfigurationContainer</param>
        /// <returns>The serialized data.</returns>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            // The four view containers are written into fixed slots 1 to 4 whatever
            // NumberOfShownViews says, so a layout showing two views still stores all four. Each
            // container must be non-null, because GetViewUserSettings reads ShownViewId first.
            var serializedUserConfiguration = new layoutConfigurationType()
            {
                numberOfShownViews = this.GetViewsCount(userConfigurationContainer.NumberOfShownViews),
                splitterPosition = this.GetSplitterPositions(userConfigurationContainer.SplitterPositions),
                view1UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View1UserSettingsContainer),
                view2UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View2UserSettingsContainer),
                view3UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View3UserSettingsContainer),
                view4UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View4UserSettingsContainer),
            };

            return serializedUserConfiguration;
        }

        /// <summary>
        /// Maps the five view counts one to one by name. Any other value throws with the value in
        /// the message.
        /// </summary>
        private layoutConfigurationTypeNumberOfShownViews GetViewsCount(ViewsCount viewsCount)
        {
            layoutConfigurationTypeNumberOfShownViews serializedEnumValue;
            switch (viewsCount)
            {
                case ViewsCount.None:
                    serializedEnumValue = layoutConfigurationTypeNumberOfShownViews.None;
                    break;
                case ViewsCount.OneView:
                    serializedEnumValue = layoutConfigurationTypeNumberOfShownViews.OneView;
                    break;
                case ViewsCount.TwoViews:
                    serializedEnumValue = layoutConfigurationTypeNumberOfShownViews.TwoViews;
                    break;
                case ViewsCount.ThreeViews:
                    serializedEnumValue = layoutConfigurationTypeNumberOfShownViews.ThreeViews;
                    break;
                case ViewsCount.FourViews:
                    serializedEnumValue = layoutConfigurationTypeNumberOfShownViews.FourViews;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }

            return serializedEnumValue;
        }

        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            // The three split ratios are copied unchanged, with no range check or normalisation.
            var serializedSplitterPositions = new splitterPositionType()
            {
                bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                topSplitPositionRatio = splitterPositions.TopSplitPositionRatio,
            };

            return serializedSplitterPositions;
        }

        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            // ShownViewId is written even when the view has no user settings.
            var serializedViewUserSettings = new viewUserSettingsContainerType();
            serializedViewUserSettings.shownViewId = viewUserSettings.ShownViewId;

            var userSettings = viewUserSettings.UserSettings;
            // Because is also matches derived types, the first matching branch wins. A null
            // UserSettings matches no branch and leaves userSettings unset, while any other
            // non-null type throws with its runtime type name.
            if (userSettings is ResultViewUserSettings)
            {
                serializedViewUserSettings.userSettings = this.TranslateResultViewUserSettings(userSettings);
            }
            else if (userSettings is HeatMapUserSettings)
            {
                serializedViewUserSettings.userSettings = this.TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is LcChartUserSettings)
            {
                serializedViewUserSettings.userSettings = this.TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType())); 
            }

            return serializedViewUserSettings;
        }

        private resultViewUserSettingsType TranslateResultViewUserSettings(ViewUserSettingsBase userSettings)
        {
            // The cast succeeds because GetViewUserSettings calls this only after its is-check.
            // Both grid settings objects must be non-null, and their XML settings text is copied
            // as is, without parsing.
            var resultViewUserSettings = (ResultViewUserSettings)userSettings;
            var serializedUserSettings = new resultViewUserSettingsType();
            serializedUserSettings.resultGridUserSettings = new gridUserSettingsType();
            serializedUserSettings.resultGridUserSettings.xmlSettings = resultViewUserSettings.ResultGridUserSettings.XmlSettings;
            serializedUserSettings.statisticalGridUserSettings = new gridUserSettingsType();
            serializedUserSettings.statisticalGridUserSettings.xmlSettings = resultViewUserSettings.StatisticalGridUserSettings.XmlSettings;

            return serializedUserSettings;
        }

        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            // The cast relies on the is-check in GetViewUserSettings. The legend flag and selected
            // dye are copied directly.
            var heatMapViewUserSettings = (HeatMapUserSettings)userSettings;
            var serializedUserSettings = new heatMapUserSettings();
            serializedUserSettings.showLegend = heatMapViewUserSettings.ShowLegend;
            serializedUserSettings.selectedDye = heatMapViewUserSettings.SelectedDye;
            // Nine heat map types are handled. Two schema values carry different names from their
            // sources, RltqGroupCount becoming TmCount and Custom1 becoming Custom, so a reader
            // must map them back through this table. Any other type throws.
            switch (heatMapViewUserSettings.SelectedHeatMapType)
            {
                case HeatMapType.Cq:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq;
                    break;
                case HeatMapType.Call:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Call;
                    break;
                case HeatMapType.Concentration:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Concentration;
                    break;
                case HeatMapType.Epf:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Epf;
                    break;
                case HeatMapType.Group:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Group;
                    break;
                case HeatMapType.RltqGroupCount:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.TmCount;
                    break;
                case HeatMapType.Failure:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Failure;
                    break;
                case HeatMapType.CombinedCall:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.CombinedCall;
                    break;
                case HeatMapType.Custom1:
                    serializedUserSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapViewUserSettings.SelectedHeatMapType));
            }

            return serializedUserSettings;
        }
        
        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            // The cast relies on the is-check in GetViewUserSettings. Only the selected dyes are
            // stored for a chart view, assigned directly from the model.
            var lcChartUserSettings = (LcChartUserSettings)userSettings;
            var serializedUserSettings = new lcChartUserSettingsType();
            serializedUserSettings.selectedDyes = lcChartUserSettings.SelectedDyes;

            return serializedUserSettings;
        }
    }
}
