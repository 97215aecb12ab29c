/*
 * Builds the relative quantification analysis data model, either from the current experiment's
 * fact graphs or from previously saved XML data overlaid on them. For a fresh analysis,
 * ExtractData creates one data source per valid fact graph, fills in replicate data and groups the
 * sources into numbered statistical rows. For a saved analysis, ExtractSerializedData deserializes
 * a general and an optional calculated schema, extracts sources for the saved melting step and
 * copies stored values onto them; UpdateDataModel(container) then reads stored settings and
 * layout, binds each source to its gene, sample and condition settings, and appends the
 * statistical rows. UpdateDataModel(ScopeOfChanges) rebuilds sources and rows from the experiment,
 * keeps each source's exclusion and color, and asks the calculation manager to recompute. The
 * constructor creates an empty model first, so DataModel exists before any of these calls.
 */
namespace Telvimex.LC120.Analysis.RelQuant
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using log4net;
    using Telvimex.LC120.Analysis.RelQuant.DataModel;
    using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;
    using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
    using Telvimex.LC120.Analysis.RelQuant.Properties;
    using Telvimex.LC120.Analysis.RelQuant.Services;
    using Telvimex.LC120.Core;
    using Telvimex.LC120.Infrastructure.Common;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
    using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Utils;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// Class responsible for preparation and calculation of Rel Quant data model.
    /// </summary>
    public class DataModelBuilder : ExtendedDataModelBuilder<RelQuantDataModel, RelQuantDataSource, RelQuantSettings, RelQuantGeneSettings, RelQuantSampleSettings, RelQuantAnalysisDataContainer, DataModelCalculationManager>
    {
        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelBuilder));

        /// <summary>
        /// Rel Quant calculator for extracted data model.
        /// </summary>
        private IRelQuantCalculator relQuantCalculator;

        /// <summary>
        /// Storage for Rel Quant analysis deserializer.
        /// </summary>
        private IRelQuantDataModelDeserializer dataModelDeserializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelBuilder"/> class.
        /// </summary>
        /// <param name="domainModelContainer">The domain model container.</param>
        /// <param name="dirtyStateManager">Dirty state manager instance.</param>
        /// <param name="calculator">Rel Quant calculator for extracted data model.</param>
        /// <param name="dataModelDeserializer">Rel Quant analysis deserializer.</param>
        /// <param name="analyticalViewsControllerBase">The analytical views controller to synchronize the selection of views with the experiment.</param>
        /// <param name="globalConfigurationService">The global configuration service.</param>
        /// <param name="analysisName">The analysis name.</param>
        public DataModelBuilder(DomainModelContainer domainModelContainer, IDirtyStateManager dirtyStateManager, IRelQuantCalculator calculator, IRelQuantDataModelDeserializer dataModelDeserializer, AnalyticalViewsControllerBase analyticalViewsControllerBase, IGlobalConfigurationService globalConfigurationService, string analysisName)
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
        {
            // The deserializer is required because ExtractSerializedData calls it directly; the
            // calculator is stored as given and is only handed on when the calculation manager is
            // created.
            if (dataModelDeserializer == null)
            {
                throw new ArgumentNullException("dataModelDeserializer");
            }

            // Kept so that CreateCalculationManager can pass it, together with the shared data
            // model, to the DataModelCalculationManager.
            this.relQuantCalculator = calculator;
            this.dataModelDeserializer = dataModelDeserializer;

            // Runs in the constructor so DataModel, its settings and its failure settings exist
            // before any extract or update call; CreateEmptyDataModel also reads PlateSize and the
            // dye order definition from the base class.
            this.CreateEmptyDataModel();
        }

        /// <summary>
        /// Completes the statistical data.
        /// </summary>
        /// <param name="loadedGeneralStatisticalData">The loaded general statistical data.</param>
        /// <param name="loadedCalculatedStatisticalData">The loaded calculated statistical data.</param>
        /// <param name="dataSources">The required data sources.</param>
        /// <returns>List of completed statistical rows.</returns>
        private List<RelQuantStatisticalRow> CompleteStatisticalData(IEnumerable<relQuantStatisticalRowGeneralType> loadedGeneralStatisticalData, IEnumerable<relQuantStatisticalRowCalculatedType> loadedCalculatedStatisticalData, IEnumerable<RelQuantDataSource> dataSources)
        {
            // Rebuilds statistical rows only for saved general rows that still match at least one
            // current data source; the returned list keeps the saved order and only the Number
            // property reflects the sorted order.
            List<RelQuantStatisticalRow> statisticalRows = new List<RelQuantStatisticalRow>();
            foreach (relQuantStatisticalRowGeneralType loadedGeneralStatisticalRow in loadedGeneralStatisticalData)
            {
                // Inner join of saved graph id strings against each source's GraphId.ToString(),
                // yielding matching sources in saved id order. Example: saved ids {A, B, C} with
                // only A and C still in the experiment gives [A, C]. ToArray runs the join once,
                // so Count, FillByReplicates and the loop below all see the same array.
                IEnumerable<RelQuantDataSource> requiredDataSources =
                    loadedGeneralStatisticalRow.graphIds.Join(dataSources, s => s, d => d.GraphId.ToString(), (id, d) => d).ToArray();

                // A saved row whose graphs have all left the experiment is dropped rather than
                // kept with no replicates.
                if (requiredDataSources.Count() > 0)
                {
                    // Stays null when no calculated data was saved, in which case
                    // BuildStatisticalRow leaves the ratio and Cq fields at their defaults.
                    relQuantStatisticalRowCalculatedType loadedCalculatedRow = null;
                    if (loadedCalculatedStatisticalData != null)
                    {
                        // The calculated row is found through the first graph id of the general
                        // row, which exists because the join above matched at least one id.
                        // SingleOrDefault throws InvalidOperationException if two calculated rows
                        // contain that id and returns null if none does.
                        loadedCalculatedRow = loadedCalculatedStatisticalData.SingleOrDefault(c => c.graphIds.Contains(loadedGeneralStatisticalRow.graphIds.First()));
                    }

                    // The row receives every saved graph id, including ids no longer in the
                    // experiment, while FillByReplicates below receives only the sources that were
                    // found.
                    RelQuantStatisticalRow statisticalRow = this.BuildStatisticalRow(loadedGeneralStatisticalRow, loadedCalculatedRow);
                    statisticalRow.FillByReplicates(requiredDataSources);

                    // Runs after FillByReplicates, so the failure state is derived from the
                    // replicate values just filled in.
                    FailureHelper.UpdateFailure(statisticalRow);

                    // Copies the row's Cq mean and error back to each member source; a source
                    // without a Cq keeps whatever CqMean and CqError it already had.
                    foreach (var dataSource in requiredDataSources)
                    {
                        if (dataSource.Cq.HasValue)
                        {
                            dataSource.CqError = statisticalRow.CqError;
                            dataSource.CqMean = statisticalRow.CqMean;
                        }
                    }

                    statisticalRows.Add(statisticalRow);
                }
            }

            // Numbers are assigned after all rows exist: rows are ordered by master replicate, or
            // by position when there is none, using PositionComparer, then by dye, and numbered
            // from 1. Example: rows at positions B1 and A1 get numbers 2 and 1, while the list
            // order stays B1, A1.
            int number = 1;
            foreach (var statisticalRow in statisticalRows.OrderBy(d => d.MasterReplicate == null ? d.Position : d.MasterReplicate, new PositionComparer()).ThenBy(d => d.Dye))
            {
                statisticalRow.Number = number++;
            }

            return statisticalRows;
        }

        /// <summary>
        /// Creates the statistical data.
        /// </summary>
        /// <param name="dataSources">The required data sources.</param>
        /// <returns>The list of statistical rows.</returns>
        private List<RelQuantStatisticalRow> CreateStatisticalData(IEnumerable<RelQuantDataSource> dataSources)
        {
            // Groups sources by replicate name, falling back to the well position for sources
            // without a replicate, so all wells of one replicate share a row; groups are ordered
            // with PositionComparer on that key.
            var dyeGroupedData = dataSources.GroupBy(d => d.Replicate == null ? d.Position : d.Replicate).OrderBy(d => d.Key, new PositionComparer()).ToArray();
            List<RelQuantStatisticalRow> statisticalRows = new List<RelQuantStatisticalRow>();
            int statisticalRowNumber = 1;
            foreach (var dyeData in dyeGroupedData)
            {
                // Within one replicate or position group, each dye name gets its own row. Example:
                // replicate "R1" covering wells with dyes X and Y yields two rows, one per dye,
                // numbered consecutively.
                foreach (var replicateData in dyeData.GroupBy(d => d.DyeName).OrderBy(d => d.Key))
                {
                    // Numbers follow iteration order (group key order, then dye name order), so
                    // unlike CompleteStatisticalData no separate sort is needed afterwards.
                    RelQuantStatisticalRow statisticalRow = new RelQuantStatisticalRow { Number = statisticalRowNumber++ };
                    statisticalRows.Add(statisticalRow);
                    foreach (RelQuantDataSource dataSource in replicateData)
                    {
                        // Graph ids are collected before FillByReplicates is called with the same
                        // grouped sources.
                        statisticalRow.GraphIds.Add(dataSource.GraphId);
                    }

                    statisticalRow.FillByReplicates(replicateData);
                }
            }

            return statisticalRows;
        }

        /// <summary>
        /// Updates the data model using loaded xml serialized data.
        /// </summary>
        /// <param name="dataContainer">Container with data of current analysis.</param>
        private void UpdateDataByLoadedValues(RelQuantAnalysisDataContainer dataContainer)
        {
            // The container must come from ExtractDomainModelData with GeneralLoadedData set; a
            // null GeneralLoadedData is dereferenced below and fails there.
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            foreach (RelQuantDataSource item in dataContainer.DataSource)
            {
                // Single requires exactly one saved general entry per current source, matched by
                // graph id as a string. A source with no saved entry, or a graph id saved twice,
                // makes Single throw InvalidOperationException and aborts loading.
                var generalLoadedData = dataContainer.GeneralLoadedData.dataSource.Single(d => d.graphId.Equals(item.GraphId.ToString()));

                relQuantDataSourceCalculatedType calculatedLoadedData = null;
                // Calculated data is optional as a whole; when it has a data source list, that
                // list must also hold exactly one entry per current source.
                if (dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.dataSource != null)
                {
                    calculatedLoadedData = dataContainer.CalculatedLoadedData.dataSource.Single(d => d.graphId.Equals(item.GraphId.ToString()));
                }

                // Overlays the saved values on the freshly extracted source; values missing from
                // the saved data keep their extracted values.
                this.ReadStoredValues(item, generalLoadedData, calculatedLoadedData);
            }

            // Stays null when no calculated data was saved; CompleteStatisticalData then builds
            // rows without stored ratios or Cq statistics.
            relQuantStatisticalRowCalculatedType[] loadedCalculatedStatisticalRows = null;
            if (dataContainer.CalculatedLoadedData != null)
            {
                loadedCalculatedStatisticalRows = dataContainer.CalculatedLoadedData.statisticalDataSource;
            }

            // Must run after every source has its stored values, because CompleteStatisticalData
            // fills rows from those sources and checks their loaded Cq before copying the mean and
            // error back.
            dataContainer.StatisticalRows = this.CompleteStatisticalData(dataContainer.GeneralLoadedData.statisticalDataSource, loadedCalculatedStatisticalRows, dataContainer.DataSource);
        }

        /// <summary>
        /// Adds filled data sources to data source list.
        /// </summary>
        /// <param name="extractedDataSources">List of data sources with extraced data.</param>
        /// <param name="originalDataSources">List of data sources which were contained in data model.</param>
        private void AddDataSources(IEnumerable<RelQuantDataSource> extractedDataSources, IEnumerable<RelQuantDataSource> originalDataSources)
        {
            // Each freshly extracted source is matched by GraphId against the snapshot of the
            // previous sources; only the user's Excluded flag and Color are carried over, and
            // everything else comes from the new extraction.
            foreach (var item in extractedDataSources)
            {
                // A graph that is new to the experiment finds no match and keeps the defaults of a
                // freshly created source.
                RelQuantDataSource originalDataSource = originalDataSources.FirstOrDefault(i => i.GraphId == item.GraphId);
                if (originalDataSource != null)
                {
                    item.Excluded = originalDataSource.Excluded;
                    item.Color = originalDataSource.Color;
                }

                // Appends to the model's list; the caller clears that list first, so each graph
                // appears once.
                this.DataModel.DataSource.Add(item);
            }
        }

        /// <summary>
        /// Reads the stored values.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="loadedGeneralData">The relevant general loaded values.</param>
        /// <param name="loadedCalculatedData">The relevant calculated loaded values.</param>
        private void ReadStoredValues(RelQuantDataSource dataSource, relQuantDataSourceGeneralType loadedGeneralData, relQuantDataSourceCalculatedType loadedCalculatedData)
        {
            // Both the source and its general entry are required; the calculated entry may be
            // null.
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }

            if (loadedGeneralData == null)
            {
                throw new ArgumentNullException("loadedGeneralData");
            }

            // General values are always applied, replacing those set during extraction.
            dataSource.Excluded = loadedGeneralData.excluded;
            dataSource.DashStyle = this.GetDashStyle(loadedGeneralData);
            dataSource.Replicate = loadedGeneralData.replicate;
            dataSource.ColorArgb = loadedGeneralData.colorArgb;

            // An excluded source loses its call; a call stored in the calculated data, read below,
            // still replaces this null.
            if (dataSource.Excluded)
            {
                dataSource.Call = null;
            }

            // Each calculated value is applied only when its Specified flag is set, the XML
            // serializer's way of marking an optional value type as present; unspecified values
            // keep what extraction produced.
            if (loadedCalculatedData != null)
            {
                // The edited call and the failure type are applied whenever a calculated entry
                // exists, without a Specified flag; GetFailureType yields null for an empty
                // string.
                dataSource.EditedCall = loadedCalculatedData.editedCall;
                dataSource.FailureType = this.GetFailureType(loadedCalculatedData);

                if (loadedCalculatedData.cqSpecified)
                {
                    dataSource.Cq = loadedCalculatedData.cq;
                }

                if (loadedCalculatedData.callSpecified)
                {
                    // GetCall checks callSpecified again and throws for a call value it does not
                    // map, which aborts the whole load.
                    dataSource.Call = this.GetCall(loadedCalculatedData); 
                }

                if (loadedCalculatedData.epfSpecified)
                {
                    dataSource.EPF = loadedCalculatedData.epf;
                }

                if (loadedCalculatedData.slopeSpecified)
                {
                    dataSource.Slope = loadedCalculatedData.slope;
                }

                if (loadedCalculatedData.standardSpecified)
                {
                    dataSource.Standard = loadedCalculatedData.standard;
                }

                if (loadedCalculatedData.relativeRatioSpecified)
                {
                    dataSource.RelativeRatio = loadedCalculatedData.relativeRatio;
                }

                if (loadedCalculatedData.relativeRatioErrorSpecified)
                {
                    dataSource.RelativeRatioError = loadedCalculatedData.relativeRatioError;
                }

                if (loadedCalculatedData.normalizedRatioSpecified)
                {
                    dataSource.NormalizedRatio = loadedCalculatedData.normalizedRatio;
                }

                if (loadedCalculatedData.normalizedRatioErrorSpecified)
                {
                    dataSource.NormalizedRatioError = loadedCalculatedData.normalizedRatioError;
                }

                if (loadedCalculatedData.scaledRatioSpecified)
                {
                    dataSource.ScaledRatio = loadedCalculatedData.scaledRatio;
                }

                if (loadedCalculatedData.scaledRatioErrorSpecified)
                {
                    dataSource.ScaledRatioError = loadedCalculatedData.scaledRatioError;
                }
            }
        }

        /// <summary>
        /// Builds the statistical row.
        /// </summary>
        /// <param name="loadedGeneralStatisticalRow">The loaded general statistical row.</param>
        /// <param name="loadedCalculatedStatisticalRow">The loaded calculated statistical row.</param>
        /// <returns>The result statistical row.</returns>
        private RelQuantStatisticalRow BuildStatisticalRow(relQuantStatisticalRowGeneralType loadedGeneralStatisticalRow, relQuantStatisticalRowCalculatedType loadedCalculatedStatisticalRow)
        {
            // Without a general row there are no graph ids to build a row from.
            if (loadedGeneralStatisticalRow == null)
            {
                throw new ArgumentNullException("loadedGeneralStatisticalRow");
            }

            RelQuantStatisticalRow statisticalRow = new RelQuantStatisticalRow();
            // Graph ids are stored as strings; Guid.Parse throws FormatException on a malformed
            // id.
            statisticalRow.GraphIds.AddRange(loadedGeneralStatisticalRow.graphIds.Select(g => Guid.Parse(g)));
            // Without a calculated row, or with a value whose Specified flag is unset, the
            // matching property keeps the default of a new RelQuantStatisticalRow.
            if (loadedCalculatedStatisticalRow != null)
            {
                if (loadedCalculatedStatisticalRow.relativeRatioSpecified)
                {
                    statisticalRow.RelativeRatio = loadedCalculatedStatisticalRow.relativeRatio;
                }

                if (loadedCalculatedStatisticalRow.relativeRatioErrorSpecified)
                {
                    statisticalRow.RelativeRatioError = loadedCalculatedStatisticalRow.relativeRatioError;
                }

                if (loadedCalculatedStatisticalRow.normalizedRatioSpecified)
                {
                    statisticalRow.NormalizedRatio = loadedCalculatedStatisticalRow.normalizedRatio;
                }

                if (loadedCalculatedStatisticalRow.normalizedRatioErrorSpecified)
                {
                    statisticalRow.NormalizedRatioError = loadedCalculatedStatisticalRow.normalizedRatioError;
                }

                if (loadedCalculatedStatisticalRow.scaledRatioSpecified)
                {
                    statisticalRow.ScaledRatio = loadedCalculatedStatisticalRow.scaledRatio;
                }

                if (loadedCalculatedStatisticalRow.scaledRatioErrorSpecified)
                {
                    statisticalRow.ScaledRatioError = loadedCalculatedStatisticalRow.scaledRatioError;
                }

                if (loadedCalculatedStatisticalRow.cqMeanSpecified)
                {
                    statisticalRow.CqMean = loadedCalculatedStatisticalRow.cqMean;
                }

                if (loadedCalculatedStatisticalRow.cqErrorSpecified)
                {
                    statisticalRow.CqError = loadedCalculatedStatisticalRow.cqError;
                }
            }

            return statisticalRow;
        }

        /// <summary>
        /// Builds the user configuration.
        /// </summary>
        /// <param name="loadedUserConfiguration">The loaded user configuration.</param>
        /// <returns>The result user configuration.</returns>
        private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
        {
            // Saved general data must therefore contain layout settings; a null value here ends
            // loading with ArgumentNullException.
            if (loadedUserConfiguration == null)
            {
                throw new ArgumentNullException("loadedUserConfiguration");
            }

            // Each of the four view slots is translated on its own; GetViewUserSettings reads its
            // argument directly, so every slot must be present in the saved layout even when fewer
            // views are shown.
            var userConfiguration = new UserConfigurationContainer
            {
                NumberOfShownViews = this.GetViewsCount(loadedUserConfiguration),
                SplitterPositions = this.GetSplitterPositions(loadedUserConfiguration),
                View1UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view1UserSettingsContainer),
                View2UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view2UserSettingsContainer),
                View3UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view3UserSettingsContainer),
                View4UserSettingsContainer = this.GetViewUserSettings(loadedUserConfiguration.view4UserSettingsContainer)
            };

            return userConfiguration;
        }

        /// <summary>
        /// Reads the stored settings.
        /// </summary>
        /// <param name="settings">The model settings container.</param>
        /// <param name="loadedGeneralSettings">The loaded values from general scheme.</param>
        /// <param name="loadedCalculatedSettings">The loaded values from calculated scheme.</param>
        private void ReadStoredSettings(RelQuantSettings settings, relQuantSettingsGeneralType loadedGeneralSettings, relQuantSettingsCalculatedType loadedCalculatedSettings)
        {
            // Settings are appended to the given container, which must already hold the gene,
            // sample and condition lists.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (loadedGeneralSettings == null)
            {
                throw new ArgumentNullException("loadedGeneralSettings");
            }

            // Each saved gene setting is paired with its calculated counterpart by id.
            // SingleOrDefault throws if two calculated entries share an id and returns null if
            // none matches, in which case BuildGeneSettings keeps NaN for the regression values.
            foreach (var loadedGeneralGeneSettings in loadedGeneralSettings.geneSettings)
            {
                relQuantGeneSettingsCalculatedType loadedCalculatedGeneSettings = null;
                if (loadedCalculatedSettings != null)
                {
                    loadedCalculatedGeneSettings = loadedCalculatedSettings.geneSettings.SingleOrDefault(s => s.id == loadedGeneralGeneSettings.id);
                }

                RelQuantGeneSettings geneSettings = this.BuildGeneSettings(loadedGeneralGeneSettings, loadedCalculatedGeneSettings);
                // Appends without clearing, so the lists grow by the number of saved entries each
                // time this runs.
                settings.GeneSettings.Add(geneSettings);
            }

            // Sample settings come only from the general schema; no calculated values are merged
            // into them.
            foreach (var loadedGeneralSampleSettings in loadedGeneralSettings.sampleSettings)
            {
                RelQuantSampleSettings sampleSettings = this.BuildSampleSettings(loadedGeneralSampleSettings);
                settings.SampleSettings.Add(sampleSettings);
            }

            // Condition settings likewise come only from the general schema.
            foreach (var loadedGeneralSampleSettings in loadedGeneralSettings.conditionSettings)
            {
                RelQuantConditionSettings sampleSettings = this.BuildConditionSettings(loadedGeneralSampleSettings);
                settings.ConditionSettings.Add(sampleSettings);
            }
        }

        /// <summary>
        /// Gets the call.
        /// </summary>
        /// <param name="relQuantDataSourceCalculated">The loaded calculated data.</param>
        /// <returns>Call value.</returns>
        private CallValues? GetCall(relQuantDataSourceCalculatedType relQuantDataSourceCalculated)
        {
            // The loaded entry is required; a missing call is signalled by callSpecified, not by
            // null.
            if (relQuantDataSourceCalculated == null)
            {
                throw new ArgumentNullException("relQuantDataSourceCalculated");
            }

            // Remains null when no call was stored.
            CallValues? result = null;

            if (relQuantDataSourceCalculated.callSpecified)
            {
                // Maps the schema call enum one to one onto the model enum; any other value throws
                // rather than being treated as not available.
                switch (relQuantDataSourceCalculated.call)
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
                        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", relQuantDataSourceCalculated.call));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the dash style.
        /// </summary>
        /// <param name="relQuantDataSourceGeneral">The general loaded data.</param>
        /// <returns>Dash style value.</returns>
        private DashStyle GetDashStyle(relQuantDataSourceGeneralType relQuantDataSourceGeneral)
        {
            // Dash style is read from the general schema, so it is always present for a loaded
            // source.
            if (relQuantDataSourceGeneral == null)
            {
                throw new ArgumentNullException("relQuantDataSourceGeneral");
            }

            DashStyle result;

            // Maps each of the six schema dash styles onto the System.Drawing DashStyle of the
            // same name; an unmapped value throws InvalidOperationException, which ends the load.
            switch (relQuantDataSourceGeneral.dashStyle)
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
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", relQuantDataSourceGeneral.dashStyle));
            }

            return result;
        }

        /// <summary>
        /// Gets the failures.
        /// </summary>
        /// <param name="relQuantDataSourceCalculated">The loaded calculated data.</param>
        /// <returns>Failures.</returns>
        private FailureType? GetFailureType(relQuantDataSourceCalculatedType relQuantDataSourceCalculated)
        {
            // The loaded entry is required; an absent failure string is handled below, not by
            // null.
            if (relQuantDataSourceCalculated == null)
            {
                throw new ArgumentNullException("relQuantDataSourceCalculated");
            }

            // Null, not a zero flag value, is returned when no failure names were stored.
            FailureType? failureType = null;

            if (!string.IsNullOrEmpty(relQuantDataSourceCalculated.failureType))
            {
                // The stored value is a space separated list of flag names. Splitting on single
                // spaces yields empty pieces for repeated spaces, which are skipped below; two
                // names separated by two spaces still give both flags.
                var failureTypes = relQuantDataSourceCalculated.failureType.Split(new[] { ' ' });
                foreach (string failureTypeString in failureTypes)
                {
                    if (!string.IsNullOrEmpty(failureTypeString))
                    {
                        // Enum.Parse matches names case-sensitively and throws ArgumentException
                        // for a name that is not a FailureType member.
                        FailureType failureFromString = (FailureType)Enum.Parse(typeof(FailureType), failureTypeString);
                        if (failureType.HasValue)
                        {
                            // Later names are OR-ed into the flags already parsed, so the result
                            // holds every listed failure.
                            failureType = failureType.Value | failureFromString;
                        }
                        else
                        {
                            failureType = failureFromString;
                        }
                    }
                }
            }

            return failureType;
        }

        /// <summary>
        /// Gets the number of shown views.
        /// </summary>
        /// <param name="layoutConfiguration">The loaded layout configuration.</param>
        /// <returns>Number of views.</returns>
        private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
        {
            // Layout configuration is required here, as in BuildUserConfiguration.
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            ViewsCount result;

            // Maps the five stored view counts one to one; any other value throws
            // InvalidOperationException.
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
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", layoutConfiguration.numberOfShownViews));
            }

            return result;
        }

        /// <summary>
        /// Gets the splitter positions.
        /// </summary>
        /// <param name="layoutConfiguration">The loaded layout configuration.</param>
        /// <returns>Splitter positions.</returns>
        private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
        {
            // The splitter position element is read without a check, so saved layouts must contain
            // it.
            if (layoutConfiguration == null)
            {
                throw new ArgumentNullException("layoutConfiguration");
            }

            // The three ratios are copied unchanged; no range check is applied to them.
            SplitterPositions splitterPositions = new SplitterPositions()
            {
                BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
            };

            return splitterPositions;
        }

        /// <summary>
        /// Gets the view user settings.
        /// </summary>
        /// <param name="viewUserSettings">The view user settings.</param>
        /// <returns>View user settings container.</returns>
        private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
        {
            // The view slot itself must not be null; only the user settings inside it may be
            // absent.
            var viewUserSettingsContainer = new ViewUserSettingsContainer();

            viewUserSettingsContainer.ShownViewId = viewUserSettings.shownViewId;

            userSettingsType userSettings = viewUserSettings.userSettings;
            // Chooses the translation by the runtime type of the stored settings. Null settings
            // leave UserSettings unset, and any other subtype throws InvalidOperationException.
            if (userSettings is resultViewUserSettingsType)
            {
                viewUserSettingsContainer.UserSettings = this.TranslateResultViewUserSettings(userSettings);
            }
            else if (userSettings is heatMapUserSettings)
            {
                viewUserSettingsContainer.UserSettings = this.TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is lcChartUserSettingsType)
            {
                viewUserSettingsContainer.UserSettings = this.TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            return viewUserSettingsContainer;
        }

        /// <summary>
        /// Translates the result view user settings.
        /// </summary>
        /// <param name="userSettings">The user settings.</param>
        /// <returns>Result view user settings.</returns>
        private ResultViewUserSettings TranslateResultViewUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast succeeds.
            resultViewUserSettingsType resultViewUserSettings = (resultViewUserSettingsType)userSettings;

            var translatedResultViewUserSettings = new ResultViewUserSettings();
            translatedResultViewUserSettings.ResultGridUserSettings = new GridUserSettings();
            // Grid layouts are kept as opaque XML strings and handed to the grid settings
            // unchanged; both the result grid and the statistical grid entries must be present.
            translatedResultViewUserSettings.ResultGridUserSettings.XmlSettings = resultViewUserSettings.resultGridUserSettings.xmlSettings;

            translatedResultViewUserSettings.StatisticalGridUserSettings = new GridUserSettings();
            translatedResultViewUserSettings.StatisticalGridUserSettings.XmlSettings = resultViewUserSettings.statisticalGridUserSettings.xmlSettings;

            return translatedResultViewUserSettings;
        }

        /// <summary>
        /// Translates the heat map user settings.
        /// </summary>
        /// <param name="userSettings">The user settings.</param>
        /// <returns>Heat map user settings.</returns>
        private HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast succeeds.
            heatMapUserSettings heatMapUserSettings = (heatMapUserSettings)userSettings;

            var translatedHeatMapUserSettings = new HeatMapUserSettings();
            translatedHeatMapUserSettings.ShowLegend = heatMapUserSettings.showLegend;
            translatedHeatMapUserSettings.SelectedDye = heatMapUserSettings.selectedDye;
            // Maps each stored heat map type onto the model type of the same meaning, with the
            // schema's Epf becoming EPF; an unmapped value throws InvalidOperationException.
            switch (heatMapUserSettings.selectedHeatMapType)
            {
                case heatMapUserSettingsSelectedHeatMapType.Cq:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Cq;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Call:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Call;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Concentration:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Concentration;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Epf:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.EPF;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Group:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Group;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.TmCount:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.TmCount;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Failure:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Failure;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.CombinedCall;
                    break;
                case heatMapUserSettingsSelectedHeatMapType.Custom:
                    translatedHeatMapUserSettings.SelectedHeatMapType = HeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapUserSettings.selectedHeatMapType));
            }

            return translatedHeatMapUserSettings;
        }

        /// <summary>
        /// Translates the lc chart user settings.
        /// </summary>
        /// <param name="userSettings">The user settings.</param>
        /// <returns>Lc chart user settings.</returns>
        private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
        {
            // The caller has already checked the runtime type, so this cast succeeds.
            lcChartUserSettingsType lcChartUserSettings = (lcChartUserSettingsType)userSettings;

            var translatedLcChartUserSettings = new LcChartUserSettings
            {
                SelectedDyes = lcChartUserSettings.selectedDyes
            };

            return translatedLcChartUserSettings;
        }

        /// <summary>
        /// Builds the gene settings.
        /// </summary>
        /// <param name="loadedGeneralGeneSettings">The loaded general gene settings.</param>
        /// <param name="loadedCalculatedGeneSettings">The loaded calculated gene settings.</param>
        /// <returns>Gene settings container.</returns>
        private RelQuantGeneSettings BuildGeneSettings(relQuantGeneSettingsGeneralType loadedGeneralGeneSettings, relQuantGeneSettingsCalculatedType loadedCalculatedGeneSettings)
        {
            // NaN marks regression results that have not been calculated, and empty arrays rather
            // than null let consumers enumerate points without checks; calculated settings below
            // replace these.
            RelQuantGeneSettings geneSettings = new RelQuantGeneSettings();
            geneSettings.CorrelationCoefficent = double.NaN;
            geneSettings.StandardErrorOfEstimate = double.NaN;
            geneSettings.Efficiency = double.NaN;
            geneSettings.Slope = double.NaN;
            geneSettings.YIntercept = double.NaN;
            geneSettings.TrendLinePoints = new DoublePoint[] { };
            geneSettings.StandardPoints = new StandardPoint[] { };

            // CqMax, EPFMin and SlopeMin are set only when stored, otherwise they keep the
            // defaults of a new RelQuantGeneSettings.
            if (loadedGeneralGeneSettings.cqMaxSpecified)
            {
                geneSettings.CqMax = loadedGeneralGeneSettings.cqMax;
            }

            // An efficiency stored in the general schema is a user entry; the flag keeps the
            // calculated efficiency below from replacing it.
            if (loadedGeneralGeneSettings.efficiencySpecified)
            {
                geneSettings.Efficiency = loadedGeneralGeneSettings.efficiency;
                geneSettings.IsEfficiencyUserDefined = true;
            }

            // This stored slope is kept only when there are no calculated settings, because the
            // calculated slope below is assigned unconditionally. Example: general slope -3.3 with
            // calculated slope -3.4 ends as -3.4.
            if (loadedGeneralGeneSettings.slopeSpecified)
            {
                geneSettings.Slope = loadedGeneralGeneSettings.slope;
            }

            if (loadedGeneralGeneSettings.epfMinSpecified)
            {
                geneSettings.EPFMin = loadedGeneralGeneSettings.epfMin;
            }

            if (loadedGeneralGeneSettings.slopeMinSpecified)
            {
                geneSettings.SlopeMin = loadedGeneralGeneSettings.slopeMin;
            }

            // Name, removed flag and reference flag are always taken from the general schema.
            geneSettings.GeneName = loadedGeneralGeneSettings.geneName;
            geneSettings.Removed = loadedGeneralGeneSettings.removed;
            geneSettings.IsReference = loadedGeneralGeneSettings.isReference;

            if (loadedCalculatedGeneSettings != null)
            {
                // The calculated efficiency is used only when no user efficiency was loaded above.
                if (loadedCalculatedGeneSettings.efficiencySpecified && !geneSettings.IsEfficiencyUserDefined)
                {
                    geneSettings.Efficiency = loadedCalculatedGeneSettings.efficiency;
                }

                // These calculated values have no Specified check and are applied whenever
                // calculated settings exist, replacing the NaN and empty defaults.
                geneSettings.Slope = loadedCalculatedGeneSettings.slope;
                geneSettings.CorrelationCoefficent = loadedCalculatedGeneSettings.correlationCoefficent;
                geneSettings.StandardErrorOfEstimate = loadedCalculatedGeneSettings.standardErrorOfEstimate;
                // Both the standard point and trend line arrays must be present when calculated
                // settings exist, since they are enumerated without a null check.
                geneSettings.StandardPoints = this.BuildStandardPoints(loadedCalculatedGeneSettings.standardPoints);
                geneSettings.TrendLinePoints = loadedCalculatedGeneSettings.trendLinePoints.Select(t => this.BuildDoublePoint(t)).ToArray();
                geneSettings.YIntercept = loadedCalculatedGeneSettings.yIntercept;
            }

            return geneSettings;
        }

        /// <summary>
        /// Builds the sample settings.
        /// </summary>
        /// <param name="loadedGeneralSampleSettings">The loaded general sample settings.</param>
        /// <returns>Sample settings container.</returns>
        private RelQuantSampleSettings BuildSampleSettings(relQuantSampleSettingsGeneralType loadedGeneralSampleSettings)
        {
            // The sample types list must be present and each entry must map through MapSampleType,
            // which throws for an unknown type; conditions are taken as stored.
            RelQuantSampleSettings sampleSettings = new RelQuantSampleSettings()
            {
                Removed = loadedGeneralSampleSettings.removed,
                SampleName = loadedGeneralSampleSettings.sampleName,
                IsRunCalibrator = loadedGeneralSampleSettings.isRunCalibrator,
                Conditions = loadedGeneralSampleSettings.conditions,
                SampleTypes = loadedGeneralSampleSettings.sampleTypes.Select<sampleTypeType, SampleType>(s => this.MapSampleType(s)).ToArray()
            };

            return sampleSettings;
        }

        /// <summary>
        /// Builds the condition settings.
        /// </summary>
        /// <param name="loadedGeneralSampleSettings">The loaded general condition settings.</param>
        /// <returns>Condition settings container.</returns>
        private RelQuantConditionSettings BuildConditionSettings(relQuantConditionSettingsType loadedGeneralSampleSettings)
        {
            // Same shape as BuildSampleSettings for conditions: the stored sample types must be
            // present and mappable.
            RelQuantConditionSettings sampleSettings = new RelQuantConditionSettings()
            {
                Removed = loadedGeneralSampleSettings.removed,
                ConditionName = loadedGeneralSampleSettings.conditionName,
                IsStudyCalibrator = loadedGeneralSampleSettings.isStudyCalibrator,
                SampleTypes = loadedGeneralSampleSettings.sampleTypes.Select<sampleTypeType, SampleType>(s => this.MapSampleType(s)).ToArray()
            };

            return sampleSettings;
        }

        /// <summary>
        /// Maps the sample type.
        /// </summary>
        /// <param name="sampleType">Type of the sample.</param>
        /// <returns>Mapped sample type.</returns>
        private SampleType MapSampleType(sampleTypeType sampleType)
        {
            SampleType result;

            // Maps each of the six schema sample types one to one; an unmapped value throws
            // InvalidOperationException.
            switch (sampleType)
            {
                case sampleTypeType.NegativeControl:
                    result = SampleType.NegativeControl;
                    break;
                case sampleTypeType.NoTargetPresent:
                    result = SampleType.NoTargetPresent;
                    break;
                case sampleTypeType.NonReverseTranscription:
                    result = SampleType.NonReverseTranscription;
                    break;
                case sampleTypeType.PositiveControl:
                    result = SampleType.PositiveControl;
                    break;
                case sampleTypeType.Standard:
                    result = SampleType.Standard;
                    break;
                case sampleTypeType.Unknown:
                    result = SampleType.Unknown;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown sample type '{0}'.", sampleType));
            }

            return result;
        }

        /// <summary>
        /// Builds the array of standard points.
        /// </summary>
        /// <param name="standardPoints">The loaded standard points.</param>
        /// <returns>Array of standard point.</returns>
        private StandardPoint[] BuildStandardPoints(standardPointType[] standardPoints)
        {
            // Each stored standard point is converted field by field; the input array must not be
            // null.
            List<StandardPoint> builtStandardPoints = new List<StandardPoint>();
            foreach (standardPointType loadedStandardPoint in standardPoints)
            {
                StandardPoint standardPoint = new StandardPoint();
                standardPoint.DyeName = loadedStandardPoint.dyeName;
                standardPoint.ColorArgb = loadedStandardPoint.colorArgb;
                // Graph ids are stored as strings and parsed with Guid.Parse, which throws
                // FormatException on a malformed id.
                standardPoint.GraphIds = loadedStandardPoint.graphIds.Select(g => Guid.Parse(g)).ToArray();
                standardPoint.MasterReplicate = loadedStandardPoint.masterReplicate;
                standardPoint.Position = loadedStandardPoint.position;
                standardPoint.Value = this.BuildDoublePoint(loadedStandardPoint.value);
                builtStandardPoints.Add(standardPoint);
            }

            return builtStandardPoints.ToArray();
        }

        /// <summary>
        /// Builds the double point.
        /// </summary>
        /// <param name="loadedDoublePoint">The loaded double point.</param>
        /// <returns>double point.</returns>
        private DoublePoint BuildDoublePoint(doublePointType loadedDoublePoint)
        {
            // Plain copy of the two coordinates.
            DoublePoint doublePoint = new DoublePoint()
            {
                X = loadedDoublePoint.x,
                Y = loadedDoublePoint.y
            };

            return doublePoint;
        }

        /// <summary>
        /// Updates the settings bindings.
        /// </summary>
        private void UpdateSettingsBindings()
        {
            // Links every data source to its settings objects; runs after settings were read and
            // the base update ran.
            foreach (var item in this.DataModel.DataSource)
            {
                // First requires gene settings with the source's gene name; a source whose gene
                // has no settings makes it throw InvalidOperationException.
                item.GeneSettings = this.DataModel.Settings.GeneSettings.First(s => s.GeneName == item.GeneName);
                // Sample settings match on sample name, on a sample type list containing the
                // source's type, and on a condition list containing the source's condition, with
                // null and empty condition names treated as equal. Example: a source with no
                // condition matches settings whose conditions are [""]. The binding is null when
                // nothing matches.
                item.SampleSettings = this.DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == item.SampleName && s.SampleTypes != null && s.SampleTypes.Contains(item.GetSampleType()) && s.Conditions != null && s.Conditions.Select(c => string.IsNullOrEmpty(c) ? string.Empty : c).Contains(string.IsNullOrEmpty(item.ConditionName) ? string.Empty : item.ConditionName));
                // Condition settings match on name, compared with ==, so here null and empty
                // differ; settings without a sample type list match any sample type.
                item.ConditionSettings = this.DataModel.Settings.ConditionSettings.FirstOrDefault(c => c.ConditionName == item.ConditionName && (c.SampleTypes == null || c.SampleTypes.Contains(item.GetSampleType())));
            }
        }

        #region AnalysisDataModelBuilder Members

        /// <summary>
        /// Creates the calculation manager.
        /// </summary>
        /// <returns>Calculation manager implementation.</returns>
        protected override DataModelCalculationManager CreateCalculationManager()
        {
            // The manager shares this builder's data model and dirty state manager, so its
            // recalculations act on the same objects the views are bound to.
            return new DataModelCalculationManager(this.DataModel, this.relQuantCalculator, this.DirtyStateManager);
        }

        /// <summary>
        /// Creates the data source.
        /// </summary>
        /// <param name="factGraph">The fact graph.</param>
        /// <param name="meltingStepId">The melting step id.</param>
        /// <returns>Created data source instance.</returns>
        protected override RelQuantDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // Every data source is created with the base class's last amplification cycle.
            return new RelQuantDataSource(factGraph, meltingStepId, this.LastAmplificationCycle);
        }

        /// <summary>
        /// Extracts the data neceseary for analysis, relevant for current experiment state.
        /// </summary>
        /// <returns>
        /// Container with data of current analysis.
        /// </returns>
        protected override RelQuantAnalysisDataContainer ExtractData()
        {
            // Uses the melting step currently stored in the model, which is null for a freshly
            // created model unless set.
            RelQuantAnalysisDataContainer container = this.ExtractDomainModelData(this.DataModel.MeltingStepNumber);

            // Replicate data must be filled before grouping, because CreateStatisticalData groups
            // by each source's Replicate.
            container.DataSource.FillReplicateData(this.Experiment.GetFactGraphsByReplicate(), this.PlateSize.Value);

            container.StatisticalRows = this.CreateStatisticalData(container.DataSource);

            return container;
        }

        /// <summary>
        /// Extracts the data neceseary for analysis from domain model, relevant for current experiment state.
        /// </summary>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>Container with data of current analysis.</returns>
        protected override RelQuantAnalysisDataContainer ExtractDomainModelData(int? meltingStepNumber)
        {
            List<RelQuantDataSource> dataSources = new List<RelQuantDataSource>();
            // The melting step number is resolved to an id through the experiment; a null number
            // is passed through as given.
            Guid? meltingStepsId = this.Experiment.GetMeltingStepId(meltingStepNumber);

            // Only fact graphs the base class considers valid become data sources.
            IEnumerable<FactGraph> factGraphs = this.GetValidFactGraphs();

            // Sources are numbered from 1 in the order the valid fact graphs are returned.
            int number = 1;
            foreach (FactGraph factGraph in factGraphs)
            {
                RelQuantDataSource dataSource = this.CreateDataSource(factGraph, meltingStepsId);
                this.InitializeDataSource(dataSource, factGraph, number++);

                dataSources.Add(dataSource);
            }

            // The container carries whether the experiment has raw data;
            // UpdateDataModel(container) freezes efficiencies when the model reports none.
            RelQuantAnalysisDataContainer container = new RelQuantAnalysisDataContainer()
            {
                DataSource = dataSources,
                HasMeasuredData = this.Experiment.HasRawData
            };

            return container;
        }

        /// <summary>
        /// Initializes the data sources.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="factGraph">The fact graph.</param>
        /// <param name="number">The number.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if dataSource is null</exception>
        protected override void InitializeDataSource(RelQuantDataSource dataSource, FactGraph factGraph, int number)
        {
            // Checked here before the base initialization touches the source.
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }

            base.InitializeDataSource(dataSource, factGraph, number);
        }

        /// <summary>
        /// Updates the data model using current raw data.
        /// </summary>
        /// <param name="scopeOfChanges">The scope of changes.</param>
        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            // Marks the model as being updated before its lists are rebuilt.
            this.DataModel.StartInitialization(DataModelInitializationType.Updating);

            RelQuantAnalysisDataContainer container = this.ExtractDomainModelData(this.DataModel.MeltingStepNumber);

            // Fact graphs grouped by replicate, used below to fill replicate data into the rebuilt
            // sources.
            var dyeGroupedData = this.Experiment.GetFactGraphsByReplicate();

            // List change notifications are turned off so bound views do not react to each removal
            // and addition; both lists have them turned back on before the recalculation below.
            this.DataModel.DataSource.RaiseListChangedEvents = false;
            this.DataModel.StatisticalDataSource.RaiseListChangedEvents = false;

            // The snapshot must be taken before Clear, because AddDataSources copies each graph's
            // Excluded flag and Color from it.
            var allDataSources = this.DataModel.DataSource.ToArray();
            this.DataModel.DataSource.Clear();
            this.AddDataSources(container.DataSource, allDataSources);

            this.DataModel.DataSource.FillReplicateData(dyeGroupedData, this.PlateSize.Value);

            // Failure settings are refilled, bringing them in line with the refreshed data.
            this.FillFailureSettings(this.DataModel.FailureSettings);

            // Statistical rows are rebuilt from scratch from the new sources, so any previously
            // calculated row values are discarded until the calculation manager runs.
            List<RelQuantStatisticalRow> statisticalRows = this.CreateStatisticalData(this.DataModel.DataSource);

            this.DataModel.StatisticalDataSource.Clear();
            foreach (var statisticalRow in statisticalRows)
            {
                this.DataModel.StatisticalDataSource.Add(statisticalRow);
            }

            this.DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
            this.DataModel.DataSource.RaiseListChangedEvents = true;

            // Recalculation runs last, after both lists hold the rebuilt data and notifications
            // are back on.
            this.DataModelCalculationManager.Update();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // References are only dropped; the calculator and deserializer are not disposed
                // here.
                this.relQuantCalculator = null;
                this.dataModelDeserializer = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region IDataModelBuilder<RelQuantDataModel> Members

        /// <summary>
        /// Creates the empty data model.
        /// </summary>
        /// <returns>Rel Quant analysis data model.</returns>
        public RelQuantDataModel CreateEmptyDataModel()
        {
            // Creates a model with an empty source list, new settings and filled failure settings;
            // calling it again replaces DataModel with a fresh model.
            BindingList<RelQuantDataSource> dataSource = new BindingList<RelQuantDataSource>();
            FailureSettings failureSettings = new FailureSettings();
            this.FillFailureSettings(failureSettings);

            RelQuantDataModel analysisDataModel = new RelQuantDataModel
            {
                DataSource = dataSource,
                Settings = new RelQuantSettings(),
                FailureSettings = failureSettings,
                PlateSize = this.PlateSize.Value
            };

            // DataModel is assigned before the dye order is set, so the definition is stored on
            // the same object that is returned.
            this.DataModel = analysisDataModel;

            this.DataModel.DyeOrderDefinition = this.GetDyeOrderDefinition();

            return this.DataModel;
        }

        /// <summary>
        /// Extracts the previously saved data necessary for analysis. Returns serialized data for the actual experiment state.
        /// </summary>
        /// <param name="serializedModuleData">The serialized module data with previously saved actual experiment state.</param>
        /// <returns>Container with data of current analysis.</returns>
        public override RelQuantAnalysisDataContainer ExtractSerializedData(ModuleData serializedModuleData)
        {
            // Loads the saved general and calculated XML, then builds sources for the saved
            // melting step and overlays the stored values on them.
            log.Info("Extracting analysis serialized data.");

            if (serializedModuleData == null)
            {
                throw new ArgumentNullException("serializedModuleData");
            }

            relQuantDataModelGeneralType relQuantDataModelGeneral;
            relQuantDataModelCalculatedType relQuantDataModelCalculated;

            // Only InvalidOperationException, which the XML serializer uses to report malformed
            // input, is logged and wrapped in DataModelBuildingException; other exception types
            // propagate unchanged.
            try
            {
                relQuantDataModelGeneral = this.dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
                relQuantDataModelCalculated = this.dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);
            }
            catch (InvalidOperationException exception)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Rel Quant analysis (\"{0}\") xml-serialized data.", this.AnalysisName), exception);
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, this.AnalysisName), exception);
            }

            // General data is mandatory; calculated data may be null and every later step treats
            // it as optional.
            if (relQuantDataModelGeneral == null)
            {
                log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Rel Quant analysis (\"{0}\") xml-serialized data.", this.AnalysisName));
                throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, this.AnalysisName));
            }

            // Sources are extracted for the saved melting step, not the model's current one, so
            // the stored values line up with the same graphs.
            var container = this.ExtractDomainModelData(relQuantDataModelGeneral.meltingStepNumber);
            if (container == null)
            {
                throw new InvalidOperationException("Extracted analysis data can not be null");
            }

            container.GeneralLoadedData = relQuantDataModelGeneral;
            container.CalculatedLoadedData = relQuantDataModelCalculated;

            // Requires GeneralLoadedData and CalculatedLoadedData to be set first, since it reads
            // stored values from them.
            this.UpdateDataByLoadedValues(container);

            return container;
        }

        /// <summary>
        /// Updates the data model values.
        /// </summary>
        /// <param name="dataContainer">Container with data of current analysis.</param>
        public override void UpdateDataModel(RelQuantAnalysisDataContainer dataContainer)
        {
            // Handles both fresh containers from ExtractData and loaded containers from
            // ExtractSerializedData.
            if (dataContainer == null)
            {
                throw new ArgumentNullException("dataContainer");
            }

            // Only a loaded container carries saved layout and settings; a fresh container skips
            // straight to the base update.
            if (dataContainer.GeneralLoadedData != null)
            {
                this.DataModel.LayoutManagerUserSettings = this.BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);

                relQuantSettingsCalculatedType settingsCalculated = null;
                if (dataContainer.CalculatedLoadedData != null)
                {
                    settingsCalculated = dataContainer.CalculatedLoadedData.settings;
                }

                // Notifications are off while the saved settings are appended, so listeners do not
                // react to each single addition.
                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;
                this.DataModel.Settings.ConditionSettings.RaiseListChangedEvents = false;
                this.ReadStoredSettings(this.DataModel.Settings, dataContainer.GeneralLoadedData.settings, settingsCalculated);
                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
                this.DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;
                this.DataModel.Settings.ConditionSettings.RaiseListChangedEvents = true;

                // The saved melting step replaces the model's only when it was stored.
                if (dataContainer.GeneralLoadedData.meltingStepNumberSpecified)
                {
                    this.DataModel.MeltingStepNumber = dataContainer.GeneralLoadedData.meltingStepNumber;
                }
            }

            // Settings are read before the base update and bindings are made after it.
            base.UpdateDataModel(dataContainer);
            
            // Without measured data no efficiency can be calculated, so every gene's efficiency is
            // frozen at its loaded or default value.
            if (!this.DataModel.HasMeasuredData)
            {
                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
                foreach (RelQuantGeneSettings geneSettings in this.DataModel.Settings.GeneSettings)
                {
                    geneSettings.IsEfficiencyFrozen = true;
                }

                this.DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
            }

            // Bindings are made only for loaded data, since only then were settings read above.
            if (dataContainer.GeneralLoadedData != null)
            {
                this.DataModel.DataSource.RaiseListChangedEvents = false;
                this.UpdateSettingsBindings();
                this.DataModel.DataSource.RaiseListChangedEvents = true;
            }

            this.DataModel.StatisticalDataSource.RaiseListChangedEvents = false;
            // Rows are appended to the model's list after their setting-dependent properties are
            // refreshed; the list is not cleared here.
            foreach (RelQuantStatisticalRow statisticalRow in dataContainer.StatisticalRows)
            {
                statisticalRow.UpdateSettingDependentProperties();
                this.DataModel.StatisticalDataSource.Add(statisticalRow);
            }

            this.DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
        }
        #endregion
    }
}
