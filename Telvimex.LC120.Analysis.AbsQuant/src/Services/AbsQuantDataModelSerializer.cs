/*
 * Converts an absolute-quantification data model into two schema objects: a general part with the
 * data sources' display state, per-gene and per-sample settings and the layout of the views, and a
 * calculated part with per-well results, statistics and per-gene standard-curve fits. Each part is
 * built by a protected override that walks the data sources, then the statistical rows, then the
 * settings, handing each element to a private mapper. Optional numeric values travel as a value
 * plus a Specified flag, so an absent value can be told apart from zero. Enums are mapped case by
 * case, and any value without a case raises InvalidOperationException.
 */
namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
    using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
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
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;

    /// <summary>
    /// The absolute quantification data model serializer
    /// </summary>
    public class AbsQuantDataModelSerializer : AnalysisDataModelSerializer<AbsQuantDataModel, AbsQuantDataSource, AbsQuantSettings, AbsQuantGeneSettings, AbsQuantSampleSettings, absQuantDataModelGeneralType, absQuantDataModelCalculatedType>, IAbsQuantDataModelSerializer
    {
        /// <summary>
        /// Serializes the specified data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>The serialized module data.</returns>
        ModuleData IAbsQuantDataModelSerializer.Serialize(AbsQuantDataModel dataModel)
        {
            // The interface member is implemented explicitly, so it can be called only through an
            // IAbsQuantDataModelSerializer reference; it forwards unchanged to the base class
            // Serialize.
            return base.Serialize(dataModel);
        }

        /// <summary>
        /// Gets the general data.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>A schema sub data model which contains the general data.</returns>
        protected override absQuantDataModelGeneralType GetGeneralData(AbsQuantDataModel dataModel)
        {
            // Builds the general part: each data source's display state, each statistical row's
            // graph ids, the settings, the optional melting step and the layout configuration, in
            // that order.
            var absQuantDataModelType = new absQuantDataModelGeneralType();

            // The list is sized from the source count up front; the loop then maps each data
            // source once, so the resulting array has exactly as many entries as
            // dataModel.DataSource.
            var dataSources = new List<absQuantDataSourceGeneralType>(dataModel.DataSource.Count);
            foreach (var dataSource in dataModel.DataSource)
            {
                dataSources.Add(this.GetDataSourceGeneralData(dataSource));
            }

            // The schema type holds arrays, so the list is converted once it is complete.
            absQuantDataModelType.dataSource = dataSources.ToArray();

            // statistical data source
            var statisticalData = new List<absQuantStatisticalRowGeneralType>(dataModel.StatisticalDataSource.Count);
            foreach (var statisticalDataRow in dataModel.StatisticalDataSource)
            {
                statisticalData.Add(this.GetStatisticalRowGeneralData(statisticalDataRow));
            }

            absQuantDataModelType.statisticalDataSource = statisticalData.ToArray();

            // Settings are checked only after the data sources and statistical rows have been
            // mapped, so a model without settings still has those loops run before the exception
            // is thrown.
            if (dataModel.Settings == null)
            {
                throw new System.InvalidOperationException("Abs Quant data model settings have to be available.");
            }

            absQuantDataModelType.settings = this.GetGeneralSettings(dataModel.Settings);
            // A null melting step number is written as Specified false rather than as 0, so a
            // model with no melting step is not read back as step 0.
            if (dataModel.MeltingStepNumber != null)
            {
                absQuantDataModelType.meltingStepNumber = dataModel.MeltingStepNumber.Value;
                absQuantDataModelType.meltingStepNumberSpecified = true;
            }
            else
            {
                absQuantDataModelType.meltingStepNumberSpecified = false;
            }

            // Layout settings are required here but are not part of the calculated data.
            if (dataModel.LayoutManagerUserSettings == null)
            {
                throw new System.InvalidOperationException("Abs Quant user settings have to be available.");
            }

            // All four view containers are translated, not just as many as NumberOfShownViews
            // names.
            absQuantDataModelType.layoutManagerUserSettings = this.GetUserConfiguration(dataModel.LayoutManagerUserSettings);
            return absQuantDataModelType;
        }

        /// <summary>
        /// Gets the calculated data.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>A schema sub data model which contains the calculated data.</returns>
        protected override absQuantDataModelCalculatedType GetCalculatedData(AbsQuantDataModel dataModel)
        {
            // Builds the calculated part in the same order as the general part: per-source
            // results, then statistical results, then the per-gene fit values; there is no melting
            // step or layout here.
            var absQuantDataModelType = new absQuantDataModelCalculatedType();

            var dataSources = new List<absQuantDataSourceCalculatedType>(dataModel.DataSource.Count);
            foreach (var dataSource in dataModel.DataSource)
            {
                dataSources.Add(this.GetDataSourceCalculatedData(dataSource));
            }

            absQuantDataModelType.dataSource = dataSources.ToArray();

            // statistical data source
            var statisticalData = new List<absQuantStatisticalRowCalculatedType>(dataModel.StatisticalDataSource.Count);
            foreach (var statisticalDataRow in dataModel.StatisticalDataSource)
            {
                statisticalData.Add(this.GetStatisticalRowCalculatedData(statisticalDataRow));
            }

            absQuantDataModelType.statisticalDataSource = statisticalData.ToArray();

            // Same guard as in the general part, again reached only after both loops have run.
            if (dataModel.Settings == null)
            {
                throw new System.InvalidOperationException("Abs Quant data model settings have to be available.");
            }

            // Only gene settings contribute calculated values; sample settings appear only in the
            // general part.
            absQuantDataModelType.settings = this.GetCalculatedSettings(dataModel.Settings);

            return absQuantDataModelType;
        }

        private absQuantDataSourceGeneralType GetDataSourceGeneralData(AbsQuantDataSource dataSource)
        {
            // The general record of a source holds what the user sees or changes for that curve:
            // colour, line style, exclusion and replicate. The graph id is written as its ToString
            // form, the same form that the calculated record and the statistical rows use.
            var absQuantDataModelDataSourceType = new Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral.absQuantDataSourceGeneralType()
            {
                colorArgb = dataSource.ColorArgb,
                dashStyle = this.MapDashStyle(dataSource.DashStyle),
                excluded = dataSource.Excluded,
                graphId = dataSource.GraphId.ToString(),
                replicate = dataSource.Replicate
            };

            return absQuantDataModelDataSourceType;
        }

        private absQuantDataSourceCalculatedType GetDataSourceCalculatedData(AbsQuantDataSource dataSource)
        {
            // Every nullable result follows one pattern: if it has a value, the value is copied
            // and its Specified flag set; if not, only the flag is set to false and the value
            // field keeps its default.
            var absQuantDataModelDataSourceType = new absQuantDataSourceCalculatedType();
            // Call is a nullable CallValues; only a present value goes through MapCallValue, so
            // null never reaches that switch.
            if (dataSource.Call != null)
            {
                absQuantDataModelDataSourceType.call = this.MapCallValue(dataSource.Call.Value);
                absQuantDataModelDataSourceType.callSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.callSpecified = false;
            }

            if (dataSource.Concentration != null)
            {
                absQuantDataModelDataSourceType.concentration = dataSource.Concentration.Value;
                absQuantDataModelDataSourceType.concentrationSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.concentrationSpecified = false;
            }

            if (dataSource.Cq != null)
            {
                absQuantDataModelDataSourceType.cq = dataSource.Cq.Value;
                absQuantDataModelDataSourceType.cqSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.cqSpecified = false;
            }

            // editedCall is copied as is, without a presence check.
            absQuantDataModelDataSourceType.editedCall = dataSource.EditedCall;

            if (dataSource.EPF != null)
            {
                absQuantDataModelDataSourceType.epf = dataSource.EPF.Value;
                absQuantDataModelDataSourceType.epfSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.epfSpecified = false;
            }

            // The failure flags become a single space-separated string; a null FailureType yields
            // an empty string rather than no value.
            absQuantDataModelDataSourceType.failureType = this.MapFailures(dataSource.FailureType);
            // Same id string as in the general record, so the two parts can be matched per source.
            absQuantDataModelDataSourceType.graphId = dataSource.GraphId.ToString();

            if (dataSource.Slope != null)
            {
                absQuantDataModelDataSourceType.slope = dataSource.Slope.Value;
                absQuantDataModelDataSourceType.slopeSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.slopeSpecified = false;
            }

            if (dataSource.Standard != null)
            {
                absQuantDataModelDataSourceType.standard = dataSource.Standard.Value;
                absQuantDataModelDataSourceType.standardSpecified = true;
            }
            else
            {
                absQuantDataModelDataSourceType.standardSpecified = false;
            }

            return absQuantDataModelDataSourceType;
        }

        /// <summary>
        /// Maps the System.Drawing DashStyle enum by name; that enum has exactly these six members,
        /// so only a value cast from an out-of-range integer reaches the default case.
        /// </summary>
        private dataSourceBaseTypeDashStyle MapDashStyle(System.Drawing.Drawing2D.DashStyle dashStyle)
        {
            switch (dashStyle)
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

                // Failing here stops the whole serialization instead of writing an undefined dash
                // style.
                default:
                    throw new System.InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }
        }

        /// <summary>
        /// Maps the four call values one to one; any other value, such as an undefined cast
        /// integer, throws.
        /// </summary>
        private callType MapCallValue(Telvimex.LC120.Infrastructure.Interface.Constants.CallValues call)
        {
            switch (call)
            {
                case CallValues.Positive:
                    return callType.Positive;

                case CallValues.Negative:
                    return callType.Negative;

                case CallValues.Invalid:
                    return callType.Invalid;

                case CallValues.NotAvailable:
                    return callType.NotAvailable;

                default:
                    throw new System.InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
            }
        }

        /// <summary>
        /// Turns a flags value into a list of flag names joined by single spaces, for example
        /// NoAmplification together with HighCq gives "NoAmplification HighCq".
        /// </summary>
        private string MapFailures(FailureType? failure)
        {
            var failures = new List<string>();

            // A null input leaves the list empty, and string.Join then returns an empty string.
            if (failure.HasValue)
            {
                // The names are tested and added in this fixed order, so the output order comes
                // from the order of these checks and not from the numeric value of the flags;
                // HasFlag is true when all bits of the tested flag are set.
                if (failure.Value.HasFlag(FailureType.Other))
                {
                    failures.Add(FailureType.Other.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NoAmplification))
                {
                    failures.Add(FailureType.NoAmplification.ToString());
                }

                if (failure.Value.HasFlag(FailureType.IgnoredExcluded))
                {
                    failures.Add(FailureType.IgnoredExcluded.ToString());
                }

                if (failure.Value.HasFlag(FailureType.IrregularSigmoid))
                {
                    failures.Add(FailureType.IrregularSigmoid.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NoSigmoid))
                {
                    failures.Add(FailureType.NoSigmoid.ToString());
                }

                if (failure.Value.HasFlag(FailureType.MinSlope))
                {
                    failures.Add(FailureType.MinSlope.ToString());
                }

                if (failure.Value.HasFlag(FailureType.HighCq))
                {
                    failures.Add(FailureType.HighCq.ToString());
                }

                if (failure.Value.HasFlag(FailureType.UndefinedBySettings))
                {
                    failures.Add(FailureType.UndefinedBySettings.ToString());
                }

                if (failure.Value.HasFlag(FailureType.Outlier))
                {
                    failures.Add(FailureType.Outlier.ToString());
                }

                if (failure.Value.HasFlag(FailureType.MinEpf))
                {
                    failures.Add(FailureType.MinEpf.ToString());
                }

                if (failure.Value.HasFlag(FailureType.Msc))
                {
                    failures.Add(FailureType.Msc.ToString());
                }

                if (failure.Value.HasFlag(FailureType.CtMinLimit))
                {
                    failures.Add(FailureType.CtMinLimit.ToString());
                }

                if (failure.Value.HasFlag(FailureType.DuplicateCurve))
                {
                    failures.Add(FailureType.DuplicateCurve.ToString());
                }

                if (failure.Value.HasFlag(FailureType.BaselineFailed))
                {
                    failures.Add(FailureType.BaselineFailed.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NoCurve))
                {
                    failures.Add(FailureType.NoCurve.ToString());
                }

                if (failure.Value.HasFlag(FailureType.NoFit))
                {
                    failures.Add(FailureType.NoFit.ToString());
                }

                if (failure.Value.HasFlag(FailureType.MaxCtForBackground))
                {
                    failures.Add(FailureType.MaxCtForBackground.ToString());
                }

                // If no failure flag is set, store the None type.
                if (!failures.Any())
                {
                    // A non-null value therefore always yields at least one word, while only a
                    // null input gives the empty string.
                    failures.Add(FailureType.None.ToString());
                }
            }

            // With one name the result has no separator, for example "Outlier"; with three it has
            // two spaces between them.
            string failureString = string.Join(" ", failures);

            return failureString;
        }

        /// <summary>
        /// Converts the user-facing settings: one general record per gene setting and one per
        /// sample setting, in the order of the source collections.
        /// </summary>
        private absQuantSettingsGeneralType GetGeneralSettings(AbsQuantSettings settings)
        {
            var absQuantSettingsType = new absQuantSettingsGeneralType();

            // Each gene setting is mapped by GetGeneralGeneSettings, which writes efficiency and
            // slope here only when the user defined them.
            var geneSettings = new List<absQuantGeneSettingsGeneralType>(settings.GeneSettings.Count);
            foreach (var geneSetting in settings.GeneSettings)
            {
                geneSettings.Add(this.GetGeneralGeneSettings(geneSetting));
            }

            absQuantSettingsType.geneSettings = geneSettings.ToArray();

            // Sample settings carry only name and removed state, and they appear only in the
            // general part.
            var sampleSettings = new List<sampleSettingsType>(settings.SampleSettings.Count);
            foreach (var sampleSettingsSetting in settings.SampleSettings)
            {
                sampleSettings.Add(this.GetGeneralSampleSettings(sampleSettingsSetting));
            }

            absQuantSettingsType.sampleSettings = sampleSettings.ToArray();
            return absQuantSettingsType;
        }

        /// <summary>
        /// Maps one gene's thresholds and identity; the limits CqMax, EPFMin and SlopeMin are
        /// nullable and each is written with its own Specified flag.
        /// </summary>
        private absQuantGeneSettingsGeneralType GetGeneralGeneSettings(AbsQuantGeneSettings geneSettings)
        {
            var absQuantGeneSettingType = new absQuantGeneSettingsGeneralType();

            if (geneSettings.CqMax != null)
            {
                absQuantGeneSettingType.cqMax = geneSettings.CqMax.Value;
                absQuantGeneSettingType.cqMaxSpecified = true;
            }
            else
            {
                absQuantGeneSettingType.cqMaxSpecified = false;
            }

            // Efficiency is stored in the general part only when the user entered it; otherwise
            // GetCalculatedGeneSettings stores it as a calculated value, so each gene's efficiency
            // is written in exactly one of the two parts.
            if (geneSettings.IsEfficiencyUserDefined)
            {
                absQuantGeneSettingType.efficiency = geneSettings.Efficiency;
                absQuantGeneSettingType.efficiencySpecified = true;
            }
            else
            {
                absQuantGeneSettingType.efficiencySpecified = false;
            }

            if (geneSettings.EPFMin != null)
            {
                absQuantGeneSettingType.epfMin = geneSettings.EPFMin.Value;
                absQuantGeneSettingType.epfMinSpecified = true;
            }
            else
            {
                absQuantGeneSettingType.epfMinSpecified = false;
            }

            absQuantGeneSettingType.geneName = geneSettings.GeneName;
            // The gene id is written as a string; the calculated record writes the same string,
            // which matches the two records of one gene.
            absQuantGeneSettingType.id = geneSettings.Id.ToString();
            absQuantGeneSettingType.removed = geneSettings.Removed;

            // Slope goes into the general part under the same condition as efficiency; the
            // calculated part writes slope in every case.
            if (geneSettings.IsEfficiencyUserDefined)
            {
                absQuantGeneSettingType.slope = geneSettings.Slope;
                absQuantGeneSettingType.slopeSpecified = true;
            }
            else
            {
                absQuantGeneSettingType.slopeSpecified = false;
            }

            if (geneSettings.SlopeMin != null)
            {
                absQuantGeneSettingType.slopeMin = geneSettings.SlopeMin.Value;
                absQuantGeneSettingType.slopeMinSpecified = true;
            }
            else
            {
                absQuantGeneSettingType.slopeMinSpecified = false;
            }

            return absQuantGeneSettingType;
        }

        /// <summary>
        /// A sample setting carries only its name and removed state; there are no optional fields.
        /// </summary>
        private sampleSettingsType GetGeneralSampleSettings(AbsQuantSampleSettings sampleSettings)
        {
            var sampleSettingType = new sampleSettingsType()
            {
                removed = sampleSettings.Removed,
                sampleName = sampleSettings.SampleName
            };

            return sampleSettingType;
        }

        /// <summary>
        /// Builds only the calculated per-gene records; sample settings have no calculated values.
        /// </summary>
        private absQuantSettingsCalculatedType GetCalculatedSettings(AbsQuantSettings settings)
        {
            var absQuantSettingsType = new absQuantSettingsCalculatedType();

            var geneSettings = new List<absQuantGeneSettingsCalculatedType>(settings.GeneSettings.Count);
            foreach (var geneSetting in settings.GeneSettings)
            {
                geneSettings.Add(this.GetCalculatedGeneSettings(geneSetting));
            }

            absQuantSettingsType.geneSettings = geneSettings.ToArray();

            return absQuantSettingsType;
        }

        /// <summary>
        /// Maps the fit results of one gene: correlation coefficient, slope, y-intercept, standard
        /// error, standard points and trend line points.
        /// </summary>
        private absQuantGeneSettingsCalculatedType GetCalculatedGeneSettings(AbsQuantGeneSettings geneSettings)
        {
            var absQuantGeneSettingType = new absQuantGeneSettingsCalculatedType();
            absQuantGeneSettingType.correlationCoefficent = geneSettings.CorrelationCoefficent;
            // The inverse of the test in GetGeneralGeneSettings: a calculated efficiency is
            // written here only when it was not user-defined.
            if (!geneSettings.IsEfficiencyUserDefined)
            {
                absQuantGeneSettingType.efficiency = geneSettings.Efficiency;
                absQuantGeneSettingType.efficiencySpecified = true;
            }
            else
            {
                absQuantGeneSettingType.efficiencySpecified = false;
            }

            absQuantGeneSettingType.id = geneSettings.Id.ToString();
            // Slope is written unconditionally here, so a user-defined slope appears in both
            // parts.
            absQuantGeneSettingType.slope = geneSettings.Slope;
            absQuantGeneSettingType.standardErrorOfEstimate = geneSettings.StandardErrorOfEstimate;
            // GetStandardPoints returns an empty array for null input, so standardPoints is never
            // null.
            absQuantGeneSettingType.standardPoints = GetStandardPoints(geneSettings.StandardPoints);

            // A null trend line is written as an empty array, matching how a null set of standard
            // points is written.
            if (geneSettings.TrendLinePoints != null)
            {
                absQuantGeneSettingType.trendLinePoints = geneSettings.TrendLinePoints.Select(d => this.GetDoublePoint(d)).ToArray();
            }
            else
            {
                absQuantGeneSettingType.trendLinePoints = new doublePointType[0];
            }

            absQuantGeneSettingType.yIntercept = geneSettings.YIntercept;


            return absQuantGeneSettingType;
        }

        /// <summary>
        /// Converts each standard point with its dye, colour, position, master replicate, point
        /// value and the string ids of the graphs it covers; null input gives an empty array.
        /// </summary>
        private standardPointType[] GetStandardPoints(StandardPoint[] standardPoints)
        {
            var exportedStandardPointsData = new List<standardPointType>();

            // Only the array itself is null-checked; a point's GraphIds collection is used
            // directly by Select.
            if (standardPoints != null)
            {
                foreach (StandardPoint currentStandardPoints in standardPoints)
                {
                    // value goes through GetDoublePoint, the same conversion the trend line points
                    // use, so both are written as x and y pairs.
                    var standardPoint = new standardPointType
                    {
                        dyeName = currentStandardPoints.DyeName,
                        colorArgb = currentStandardPoints.ColorArgb,
                        graphIds = currentStandardPoints.GraphIds.Select(id => id.ToString()).ToArray(),
                        masterReplicate = currentStandardPoints.MasterReplicate,
                        position = currentStandardPoints.Position,
                        value = this.GetDoublePoint(currentStandardPoints.Value)
                    };

                    exportedStandardPointsData.Add(standardPoint);
                }
            }

            return exportedStandardPointsData.ToArray();
        }

        /// <summary>
        /// Copies X and Y into the schema point type; no rounding or scaling is applied.
        /// </summary>
        private doublePointType GetDoublePoint(DoublePoint doublePoint)
        {
            var removedCtPosition = new doublePointType()
            {
                x = doublePoint.X,
                y = doublePoint.Y
            };

            return removedCtPosition;
        }

        /// <summary>
        /// The general statistical row holds only the ids of the graphs it groups, as strings; its
        /// computed values go to the calculated row.
        /// </summary>
        private absQuantStatisticalRowGeneralType GetStatisticalRowGeneralData(AbsQuantStatisticalRow statisticalRow)
        {
            var statisticalDataRow = new absQuantStatisticalRowGeneralType()
            {
                graphIds = statisticalRow.GraphIds.Select(s => s.ToString()).ToArray()
            };

            return statisticalDataRow;
        }

        /// <summary>
        /// Copies the four optional statistics with Specified flags, for example a row with no
        /// concentration mean gets concentrationMeanSpecified false while its Cq values can still
        /// be present.
        /// </summary>
        private absQuantStatisticalRowCalculatedType GetStatisticalRowCalculatedData(AbsQuantStatisticalRow statisticalRow)
        {
            var statisticalDataRow = new absQuantStatisticalRowCalculatedType();

            if (statisticalRow.ConcentrationError != null)
            {
                statisticalDataRow.concentrationError = statisticalRow.ConcentrationError.Value;
                statisticalDataRow.concentrationErrorSpecified = true;
            }
            else
            {
                statisticalDataRow.concentrationErrorSpecified = false;
            }

            if (statisticalRow.ConcentrationMean != null)
            {
                statisticalDataRow.concentrationMean = statisticalRow.ConcentrationMean.Value;
                statisticalDataRow.concentrationMeanSpecified = true;
            }
            else
            {
                statisticalDataRow.concentrationMeanSpecified = false;
            }

            if (statisticalRow.CqMean != null)
            {
                statisticalDataRow.cqMean = statisticalRow.CqMean.Value;
                statisticalDataRow.cqMeanSpecified = true;
            }
            else
            {
                statisticalDataRow.cqMeanSpecified = false;
            }

            if (statisticalRow.CqError != null)
            {
                statisticalDataRow.cqError = statisticalRow.CqError.Value;
                statisticalDataRow.cqErrorSpecified = true;
            }
            else
            {
                statisticalDataRow.cqErrorSpecified = false;
            }

            // The graph ids are written again here in the same string form as in the general row.
            statisticalDataRow.graphIds = statisticalRow.GraphIds.Select(s => s.ToString()).ToArray();

            return statisticalDataRow;
        }

        /// <summary>
        /// Copies the layout: how many views are shown, the splitter ratios, and the settings of
        /// all four view slots.
        /// </summary>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            var layoutConfigurationType = new layoutConfigurationType
            {
                numberOfShownViews = this.GetViewsCount(userConfigurationContainer.NumberOfShownViews),
                splitterPosition = this.GetSplitterPositions(userConfigurationContainer.SplitterPositions),
                view1UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View1UserSettingsContainer),
                view2UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View2UserSettingsContainer),
                view3UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View3UserSettingsContainer),
                view4UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View4UserSettingsContainer)
            };

            return layoutConfigurationType;
        }

        /// <summary>
        /// Maps the five view counts by name; any other value throws.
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
                    throw new System.InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }
        }

        /// <summary>
        /// The three splitter ratios are copied as is, with no range check.
        /// </summary>
        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            var splitterPosition = new splitterPositionType()
            {
                bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                topSplitPositionRatio = splitterPositions.TopSplitPositionRatio
            };

            return splitterPosition;
        }

        /// <summary>
        /// Always writes the shown view id; the view-specific settings are chosen by the runtime
        /// type of UserSettings.
        /// </summary>
        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            var xmlViewUserSettings = new viewUserSettingsContainerType
                                          {
                                              shownViewId = viewUserSettings.ShownViewId
                                          };
            ViewUserSettingsBase viewUserSettingsBase = viewUserSettings.UserSettings;
            // The type tests run in this order and the first match wins; a null UserSettings
            // matches none of them.
            if (viewUserSettingsBase is ResultViewUserSettings)
            {
                xmlViewUserSettings.userSettings = this.TranslateResultViewUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is HeatMapUserSettings)
            {
                xmlViewUserSettings.userSettings = this.TranslateHeatMapUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase is LcChartUserSettings)
            {
                xmlViewUserSettings.userSettings = this.TranslateLcChartUserSettings(viewUserSettingsBase);
            }
            else if (viewUserSettingsBase != null)
            {
                // A settings object of any type other than the three handled ones stops
                // serialization, rather than being written as a view without settings.
                throw new System.InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", viewUserSettingsBase.GetType()));
            }

            // When UserSettings is null, only shownViewId is set and userSettings stays
            // unassigned.
            return xmlViewUserSettings;
        }

        /// <summary>
        /// Copies the stored settings of the result grid and the statistical grid, each into its
        /// own new grid settings object.
        /// </summary>
        private resultViewUserSettingsType TranslateResultViewUserSettings(ViewUserSettingsBase userSettings)
        {
            // The cast cannot fail here because GetViewUserSettings calls this only after the
            // matching type test.
            var resultViewConfiguration = (ResultViewUserSettings)userSettings;

            var resultViewUserSettingsType = new resultViewUserSettingsType();

            resultViewUserSettingsType.resultGridUserSettings = new gridUserSettingsType();
            resultViewUserSettingsType.resultGridUserSettings.xmlSettings = resultViewConfiguration.ResultGridUserSettings.XmlSettings;

            resultViewUserSettingsType.statisticalGridUserSettings = new gridUserSettingsType();
            resultViewUserSettingsType.statisticalGridUserSettings.xmlSettings = resultViewConfiguration.StatisticalGridUserSettings.XmlSettings;

            return resultViewUserSettingsType;
        }

        /// <summary>
        /// Copies the legend flag, the selected dye and the selected heat map type; the type is
        /// mapped by name across nine cases.
        /// </summary>
        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            var heatMapConfiguration = (HeatMapUserSettings)userSettings;

            var heatMapUserSettingsType = new heatMapUserSettings();
            heatMapUserSettingsType.showLegend = heatMapConfiguration.ShowLegend;
            heatMapUserSettingsType.selectedDye = heatMapConfiguration.SelectedDye;
            // An unmapped heat map type throws, like the other enum mappings in this class, so no
            // default type is ever written in its place.
            switch (heatMapConfiguration.SelectedHeatMapType)
            {
                case HeatMapType.Cq:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq;
                    break;
                case HeatMapType.Call:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Call;
                    break;
                case HeatMapType.Concentration:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Concentration;
                    break;
                case HeatMapType.Epf:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Epf;
                    break;
                case HeatMapType.Group:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Group;
                    break;
                case HeatMapType.TmCount:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.TmCount;
                    break;
                case HeatMapType.Failure:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Failure;
                    break;
                case HeatMapType.CombinedCall:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.CombinedCall;
                    break;
                case HeatMapType.Custom:
                    heatMapUserSettingsType.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Custom;
                    break;
                default:
                    throw new System.InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapConfiguration.SelectedHeatMapType));
            }

            return heatMapUserSettingsType;
        }

        /// <summary>
        /// Only the selected dyes are kept from the chart settings.
        /// </summary>
        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            var lcChartConfiguration = (LcChartUserSettings)userSettings;

            var darkIntensityUserSettingsType = new lcChartUserSettingsType()
            {
                selectedDyes = lcChartConfiguration.SelectedDyes
            };

            return darkIntensityUserSettingsType;
        }
    }
}
