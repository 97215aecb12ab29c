/*
 * Builds the absolute quantification data model from the experiment's fact graphs and, when an
 * analysis is reopened, from its stored general and calculated XML data. For a new analysis,
 * ExtractData creates one data source per valid fact graph, fills in replicate data and groups the
 * sources into numbered statistical rows. For a stored analysis, ExtractSerializedData
 * deserializes both parts, lays the saved per-well values over fresh data sources and rebuilds
 * rows from the saved graph id lists. UpdateDataModel(container) then loads layout, gene and
 * sample settings and links each data source to its settings. UpdateDataModel(scope) rebuilds
 * sources and rows from the current experiment and keeps each well's exclusion and color. The
 * model is created once in the constructor, and bulk edits to its lists run with list change
 * events switched off.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Core;
using Telvimex.LC120.Analysis.AbsQuant.DataModel;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
using Telvimex.LC120.Analysis.AbsQuant.Properties;
using Telvimex.LC120.Analysis.AbsQuant.Services;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Analysis.Quant;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Utils;
using static Telvimex.LC120.Infrastructure.Common.Utils.ComparingUtils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using log4net;

#endregion

namespace Telvimex.LC120.Analysis.AbsQuant
{
	/// <summary>
	/// Implementation of the DataModelBuilder to create the DataModel of the Abs Quant Analysis.
	/// </summary>
	public class DataModelBuilder : ExtendedDataModelBuilder<AbsQuantDataModel,
	                                                                AbsQuantDataSource,
	                                                                AbsQuantSettings,
	                                                                AbsQuantGeneSettings,
	                                                                AbsQuantSampleSettings,
	                                                                AbsQuantAnalysisDataContainer,
	                                                                DataModelCalculationManager>
	{
	  #region Private Fields

	  /// <summary>
	  /// Shared logger for the class; ExtractSerializedData uses it for progress and
	  /// deserialization errors.
	  /// </summary>
	  private static readonly ILog log = LogManager.GetLogger(typeof(DataModelBuilder));

	  /// <summary>
	  /// Kept only so it can be passed to DataModelCalculationManager in CreateCalculationManager,
	  /// together with windowsProvider; both are cleared on Dispose.
	  /// </summary>
	  private IAbsQuantCalculator calculator;
	  private IWindowsProviderService windowsProvider;
	  /// <summary>
	  /// Reads the general and calculated parts of a stored analysis in ExtractSerializedData; it
	  /// is the one dependency the constructor rejects when null.
	  /// </summary>
	  private IAbsQuantDataModelDeserializer dataModelDeserializer;
	  
	  #endregion

	  #region Constructor

	  /// <summary>
	  /// Passes the shared services to the base, then creates the empty data model at once, so
	  /// DataModel already exists when CreateCalculationManager or either UpdateDataModel overload
	  /// runs later.
	  /// </summary>
	  public DataModelBuilder(DomainModelContainer domainModelContainer, IDirtyStateManager dirtyStateManager, IAbsQuantCalculator calculator,
                        IAbsQuantDataModelDeserializer dataModelDeserializer, IWindowsProviderService windowsProvider,
	                      AnalyticalViewsControllerBase analyticalViewsControllerBase, IGlobalConfigurationService globalConfigurationService, string analysisName)
			: base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService, analysisName)
	  {
			if (dataModelDeserializer == null)
      {
        throw new ArgumentNullException("dataModelDeserializer");
      }

	    this.calculator = calculator;
	    this.windowsProvider = windowsProvider;
	    this.dataModelDeserializer = dataModelDeserializer;

			CreateEmptyDataModel();
	  }
	  #endregion

	  #region Private Functions
	  
	  /// <summary>
	  /// Starts the model with an empty bound data source list, default settings, failure settings
	  /// filled by the base helper and the base plate size. It then stores the model as DataModel
	  /// and attaches the dye order definition. The returned object is the same instance held in
	  /// DataModel.
	  /// </summary>
	  private AbsQuantDataModel CreateEmptyDataModel()
	  {
	    BindingList<AbsQuantDataSource> dataSource = new BindingList<AbsQuantDataSource>();
	    FailureSettings failureSettings = new FailureSettings();
			FillFailureSettings(failureSettings);

	    AbsQuantDataModel dataModel = new AbsQuantDataModel
	                                    {
				                                DataSource = dataSource,
				                                Settings = new AbsQuantSettings(),
				                                FailureSettings = failureSettings,
																				PlateSize = PlateSize.Value
			                              };

			DataModel = dataModel;
		  DataModel.DyeOrderDefinition = GetDyeOrderDefinition();

		  return DataModel;
	  }

		/// <summary>
		/// Rebuilds statistical rows for a reopened analysis. Each stored general row is joined to
		/// the current data sources by matching its graph id strings to GraphId.ToString(). A
		/// stored row whose ids match no current data source is dropped, so graphIds.First() is
		/// reached only when the row has at least one id. The calculated row is the one that
		/// contains the general row's first graph id, so SingleOrDefault throws if two calculated
		/// rows share that id.
		/// </summary>
		private List<AbsQuantStatisticalRow> CompleteStatisticalData(IEnumerable<absQuantStatisticalRowGeneralType> loadedGeneralStatisticalData, 
			 IEnumerable<absQuantStatisticalRowCalculatedType> loadedCalculatedStatisticalData, IEnumerable<AbsQuantDataSource> dataSources)
    {
      List<AbsQuantStatisticalRow> result = new List<AbsQuantStatisticalRow>();
      foreach (absQuantStatisticalRowGeneralType loadedGeneralStatisticalRow in loadedGeneralStatisticalData)
      {
        // Join keeps the order of the stored ids. ToArray runs the join once for the count check
        // and the loops below. Example: stored ids {g1, g2} with only g1 still extracted gives a
        // row filled from g1 alone, while its GraphIds still list both.
        IEnumerable<AbsQuantDataSource> statisticalRowDataSources = loadedGeneralStatisticalRow.graphIds.Join(dataSources,
                                    s => s,
                                    d => d.GraphId.ToString(),
                                    (id, d) => d).ToArray();

        if (statisticalRowDataSources.Count() > 0)
        {
          absQuantStatisticalRowCalculatedType loadedCalculatedStatisticalRow = null;
          if (loadedCalculatedStatisticalData != null)
          {
            loadedCalculatedStatisticalRow = loadedCalculatedStatisticalData.SingleOrDefault(c => c.graphIds.Contains(loadedGeneralStatisticalRow.graphIds.First()));
          }
          AbsQuantStatisticalRow statisticalRow = BuildStatisticalRow(loadedGeneralStatisticalRow, loadedCalculatedStatisticalRow);
          statisticalRow.FillByReplicates(statisticalRowDataSources);

					// Runs after FillByReplicates, so the row already holds its replicates when
					// its failure state is updated.
					FailureHelper.UpdateFailure<AbsQuantDataSource, AbsQuantGeneSettings, AbsQuantSampleSettings>(statisticalRow);

          foreach (AbsQuantDataSource dataSource in statisticalRowDataSources)
          {
            // Only replicates that have a Cq, which ReadStoredValues set earlier, receive the
            // row's means and errors. Replicates without a Cq keep whatever those properties held.
            if (dataSource.Cq.HasValue)
            {
              dataSource.CqError = statisticalRow.CqError;
              dataSource.CqMean = statisticalRow.CqMean;
              dataSource.ConcentrationError = statisticalRow.ConcentrationError;
              dataSource.ConcentrationMean = statisticalRow.ConcentrationMean;
            }
          }
          result.Add(statisticalRow);
        }
      }
      
      // Numbers follow position order, not stored order. Rows are sorted by master replicate, or
      // by position when there is none, using the user-setting position comparer, and then by dye.
      // The result list itself stays in stored order. Example: a row at B1 stored first and a row
      // at A1 stored second get Number 2 and 1 if the comparer places A1 before B1.
      int i = 1;
      foreach (AbsQuantStatisticalRow statisticalRow in result.OrderBy(d => d.MasterReplicate ?? d.Position, new PositionComparer(PositionCompareType.ByUserSetting)).ThenBy(d => d.Dye))
      {
        statisticalRow.Number = i++;
      }

      return result;
    }

    /// <summary>
    /// Builds fresh rows with no stored values. Data sources are grouped by replicate name, or by
    /// position when they have none, and the groups are ordered with the user-setting position
    /// comparer. Inside each group one row is made per dye name, in ascending name order. Example:
    /// a first group with dyes X and Y gives rows 1 and 2, and the next group's first dye gets row
    /// 3.
    /// </summary>
    private List<AbsQuantStatisticalRow> CreateStatisticalData(IEnumerable<AbsQuantDataSource> dataSources)
    {
    	// A data source without a replicate is keyed by its position, so it still lands in a group
    	// and gets a row.
    	var dataSourcesPerReplicate = dataSources.GroupBy(d => d.Replicate ?? d.Position)
                                               .OrderBy(g => g.Key, new PositionComparer(PositionCompareType.ByUserSetting))
                                               .ToArray();

      List<AbsQuantStatisticalRow> result = new List<AbsQuantStatisticalRow>();
      int count = 1;
      foreach (var dataSourcePerReplicate in dataSourcesPerReplicate)
      {
        foreach (var dataSourcesPerDye in from d in dataSourcePerReplicate
                                          group d by d.DyeName
                                          into g
                                          orderby g.Key
																					select g)
        {
          // The counter runs across all groups, so numbers are continuous over the whole result.
          AbsQuantStatisticalRow statisticalRow = new AbsQuantStatisticalRow(){ Number = count++ };
          result.Add(statisticalRow);
          foreach (AbsQuantDataSource dataSource in dataSourcesPerDye)
          {
            statisticalRow.GraphIds.Add(dataSource.GraphId);
          }
          statisticalRow.FillByReplicates(dataSourcesPerDye);
        }
      }
			
      return result;
    }

    /// <summary>
    /// Lays stored values over freshly extracted data sources, matching them by GraphId string.
    /// Single needs exactly one general entry per data source, so a source missing from the stored
    /// data, or stored twice, throws. When the calculated part has a data source list, the same
    /// rule applies to it. Rows are rebuilt only after every source has its stored Cq, because
    /// CompleteStatisticalData copies row means only onto sources that have one.
    /// </summary>
    private void UpdateDataByLoadedValues(AbsQuantAnalysisDataContainer dataContainer)
    {
      if (dataContainer == null)
      {
        throw new ArgumentNullException("dataContainer");
      }

      foreach (AbsQuantDataSource item in dataContainer.DataSource)
      {
        absQuantDataSourceGeneralType loadedGeneralData = dataContainer.GeneralLoadedData.dataSource.Single(d => d.graphId.Equals(item.GraphId.ToString()));
        absQuantDataSourceCalculatedType loadedCalculatedData = null;
        if (dataContainer.CalculatedLoadedData != null && dataContainer.CalculatedLoadedData.dataSource != null)
        {
          loadedCalculatedData = dataContainer.CalculatedLoadedData.dataSource.Single(d => d.graphId.Equals(item.GraphId.ToString()));
        }
        ReadStoredValues(item, loadedGeneralData, loadedCalculatedData);
      }

      // Calculated rows are optional; when they are null, every rebuilt row uses only its general
      // data.
      IEnumerable<absQuantStatisticalRowCalculatedType> loadedCalculatedStatisticalRows = null;
      if (dataContainer.CalculatedLoadedData != null)
      {
        loadedCalculatedStatisticalRows = dataContainer.CalculatedLoadedData.statisticalDataSource;
      }

		  dataContainer.StatisticalRows =  CompleteStatisticalData(dataContainer.GeneralLoadedData.statisticalDataSource, loadedCalculatedStatisticalRows, dataContainer.DataSource);
    }

		/// <summary>
		/// Adds freshly extracted data sources to the model and carries over Excluded and Color
		/// from the earlier data source with the same GraphId. A graph not in the old list keeps
		/// the values it was created with. originalDataSources must be a snapshot taken before the
		/// model list is cleared, as UpdateDataModel does.
		/// </summary>
		private void AddDataSources(IEnumerable<AbsQuantDataSource> extractedDataSources, IEnumerable<AbsQuantDataSource> originalDataSources)  
    {
      foreach (AbsQuantDataSource item in extractedDataSources)
      {
        AbsQuantDataSource oldItem = originalDataSources.FirstOrDefault(i => i.GraphId == item.GraphId);
        if (oldItem != null)
        {
          item.Excluded = oldItem.Excluded;
          item.Color = oldItem.Color;
        }
        DataModel.DataSource.Add(item);
      }
    }

    /// <summary>
    /// Copies one well's stored general and calculated values onto a data source. A value guarded
    /// by a Specified flag is copied only when that flag is set, so an absent element leaves the
    /// current value in place instead of writing a default.
    /// </summary>
    private void ReadStoredValues(AbsQuantDataSource dataSource, absQuantDataSourceGeneralType loadedGeneralData,
                                  absQuantDataSourceCalculatedType loadedCalculatedData)
    {
      if (dataSource == null)
      {
        throw new ArgumentNullException("dataSource");
      }
      if (loadedGeneralData == null)
      {
        throw new ArgumentNullException("loadedGeneralData");
      }

      dataSource.Excluded = loadedGeneralData.excluded;
      dataSource.DashStyle = GetDashStyle(loadedGeneralData);

      dataSource.Replicate = loadedGeneralData.replicate; 
      // An excluded well loses its call here, but a stored calculated call read below still
      // replaces it.
      if (dataSource.Excluded)
      {
        dataSource.Call = null;
      }

      if (loadedCalculatedData != null)
      {
        dataSource.EditedCall = loadedCalculatedData.editedCall;

        if (loadedCalculatedData.concentrationSpecified)
        {
          dataSource.Concentration = loadedCalculatedData.concentration;
        }

        // Overwritten whenever calculated data exists; it becomes null when the stored failure
        // string is empty.
        dataSource.FailureType = GetFailureType(loadedCalculatedData);
				
        if (loadedCalculatedData.cqSpecified)
        {
          dataSource.Cq = loadedCalculatedData.cq;
        }
        if (loadedCalculatedData.callSpecified)
        {
          dataSource.Call = GetCall(loadedCalculatedData);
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
      }

      // Color comes from the general data whether or not calculated data exists.
      dataSource.ColorArgb = loadedGeneralData.colorArgb;
    }

    /// <summary>
    /// Creates a row that holds the stored graph ids, parsed with Guid.Parse, which throws on a
    /// malformed id. Means and errors are copied only when present in the calculated row; otherwise
    /// they keep the row's defaults. The caller attaches replicates afterwards.
    /// </summary>
    private AbsQuantStatisticalRow BuildStatisticalRow(absQuantStatisticalRowGeneralType loadedGeneralStatisticalRow,
                                                       absQuantStatisticalRowCalculatedType loadedCalculatedStatisticalRow)
    {
      if (loadedGeneralStatisticalRow == null)
      {
        throw new ArgumentNullException("loadedGeneralStatisticalRow");
      }

      AbsQuantStatisticalRow statisticalRow = new AbsQuantStatisticalRow();
      statisticalRow.GraphIds.AddRange(loadedGeneralStatisticalRow.graphIds.Select(g => Guid.Parse(g)));
      if (loadedCalculatedStatisticalRow != null)
      {
        if (loadedCalculatedStatisticalRow.concentrationErrorSpecified)
        {
          statisticalRow.ConcentrationError = loadedCalculatedStatisticalRow.concentrationError;
        }
        if (loadedCalculatedStatisticalRow.concentrationMeanSpecified)
        {
          statisticalRow.ConcentrationMean = loadedCalculatedStatisticalRow.concentrationMean;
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
    /// Maps the stored layout to the container: view count, splitter ratios and the settings of the
    /// four view slots. Each slot's element goes straight to GetViewUserSettings, which reads its
    /// shownViewId, so all four slots must be present.
    /// </summary>
    private UserConfigurationContainer BuildUserConfiguration(layoutConfigurationType loadedUserConfiguration)
    {
      if (loadedUserConfiguration == null)
      {
        throw new ArgumentNullException("loadedUserConfiguration");
      }

      UserConfigurationContainer userConfigurationContainer = new UserConfigurationContainer
                                                                {
                                                                  NumberOfShownViews = GetViewsCount(loadedUserConfiguration),
                                                                  SplitterPositions = GetSplitterPositions(loadedUserConfiguration),
                                                                  View1UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view1UserSettingsContainer),
                                                                  View2UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view2UserSettingsContainer),
                                                                  View3UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view3UserSettingsContainer),
                                                                  View4UserSettingsContainer = GetViewUserSettings(loadedUserConfiguration.view4UserSettingsContainer)
                                                                };
      return userConfigurationContainer;
    }

    /// <summary>
    /// Appends one gene setting per stored general gene entry, merged with the calculated gene
    /// entry of the same id, and then one sample setting per stored sample entry. Items are added
    /// to the existing lists, not swapped in for them. A matching calculated gene entry is
    /// optional, but two entries with the same id make SingleOrDefault throw.
    /// </summary>
    private void ReadStoredSettings(AbsQuantSettings settings, absQuantSettingsGeneralType loadedGeneralSettings, absQuantSettingsCalculatedType loadedCalculatedSettings)
    {
      if (settings == null)
      {
        throw new ArgumentNullException("settings");
      }
      if (loadedGeneralSettings == null)
      {
        throw new ArgumentNullException("loadedGeneralSettings");
      }

      foreach (absQuantGeneSettingsGeneralType loadedGeneralGeneSettings in loadedGeneralSettings.geneSettings)
      {
        absQuantGeneSettingsCalculatedType loadedCalculatedGeneSettings = null;
        if (loadedCalculatedSettings != null)
        {
          loadedCalculatedGeneSettings = loadedCalculatedSettings.geneSettings.SingleOrDefault(g => g.id == loadedGeneralGeneSettings.id);
        }
        AbsQuantGeneSettings geneSettings = BuildGeneSettings(loadedGeneralGeneSettings, loadedCalculatedGeneSettings);
        settings.GeneSettings.Add(geneSettings);
      }
      foreach (sampleSettingsType loadedSampleSettings in loadedGeneralSettings.sampleSettings)
      {
        AbsQuantSampleSettings sampleSettings = BuildSampleSettings(loadedSampleSettings);
        settings.SampleSettings.Add(sampleSettings);
      }
    }
	  #endregion

    #region Helper Functions
    /// <summary>
    /// Maps the stored call one to one onto CallValues. It returns null when no call was stored and
    /// throws on any value outside the four listed.
    /// </summary>
    private CallValues? GetCall(absQuantDataSourceCalculatedType absQuantDataSourceCalculated)
    {
      if (absQuantDataSourceCalculated == null)
      {
        throw new ArgumentNullException("absQuantDataSourceCalculated");
      }

      CallValues? dataSourceCall = null;
      
      if (absQuantDataSourceCalculated.callSpecified)
      {
        switch (absQuantDataSourceCalculated.call)
        {
          case callType.Positive:
            dataSourceCall = CallValues.Positive;
            break;
          case callType.Negative:
            dataSourceCall = CallValues.Negative;
            break;
          case callType.Invalid:
            dataSourceCall = CallValues.Invalid;
            break;
          case callType.NotAvailable:
            dataSourceCall = CallValues.NotAvailable;
            break;
          default:
            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,"Unknown call '{0}'.",absQuantDataSourceCalculated.call));
        }
      }
      return dataSourceCall;
    }

    /// <summary>
    /// Maps the stored dash style to the System.Drawing DashStyle of the same name. There is no
    /// Specified flag here, so the method either returns a style or throws for an unlisted value.
    /// </summary>
    private DashStyle GetDashStyle(absQuantDataSourceGeneralType absQuantDataSourceGeneral)
    {
      if (absQuantDataSourceGeneral == null)
      {
        throw new ArgumentNullException("absQuantDataSourceGeneral");
      }
      DashStyle dashStyle;
      switch (absQuantDataSourceGeneral.dashStyle)
      {
        case dataSourceBaseTypeDashStyle.Solid:
          dashStyle = DashStyle.Solid;
          break;
        case dataSourceBaseTypeDashStyle.Custom:
          dashStyle = DashStyle.Custom;
          break;
        case dataSourceBaseTypeDashStyle.Dash:
          dashStyle = DashStyle.Dash;
          break;
        case dataSourceBaseTypeDashStyle.DashDot:
          dashStyle = DashStyle.DashDot;
          break;
        case dataSourceBaseTypeDashStyle.DashDotDot:
          dashStyle = DashStyle.DashDotDot;
          break;
        case dataSourceBaseTypeDashStyle.Dot:
          dashStyle = DashStyle.Dot;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", absQuantDataSourceGeneral.dashStyle));
      }
      return dashStyle;
    }

	  /// <summary>
	  /// Rebuilds a flags value from a space-separated list of enum names by parsing each name and
	  /// OR-ing it into the result. Empty tokens from repeated spaces are skipped, a null or empty
	  /// string gives null, and an unknown name makes Enum.Parse throw. Example: for names A and B,
	  /// "A  B" splits into "A", "" and "B" and yields A | B.
	  /// </summary>
	  private FailureType? GetFailureType(absQuantDataSourceCalculatedType absQuantDataSourceCalculated)
    {
      if (absQuantDataSourceCalculated == null)
      {
        throw new ArgumentNullException("absQuantDataSourceCalculated");
      }

      FailureType? dataSourceFailureType = null;
      
      if (!string.IsNullOrEmpty(absQuantDataSourceCalculated.failureType))
      {
        string[] failures = absQuantDataSourceCalculated.failureType.Split(' ');

        foreach (string failure in failures)
        {
          if (!string.IsNullOrEmpty(failure))
          {
            FailureType failureValue = (FailureType)Enum.Parse(typeof(FailureType), failure);
            // The first parsed flag seeds the nullable, because OR-ing a value into a null
            // nullable enum gives null again.
            if (dataSourceFailureType.HasValue)
            {
              dataSourceFailureType |= failureValue;
            }
            else
            {
              dataSourceFailureType = failureValue;
            }
          }
        }
      }
      return dataSourceFailureType;
    }

  	/// <summary>
  	/// One-to-one mapping from the stored view count to ViewsCount; an unlisted value throws.
  	/// </summary>
  	private ViewsCount GetViewsCount(layoutConfigurationType layoutConfiguration)
    {
      if (layoutConfiguration == null)
      {
        throw new ArgumentNullException("layoutConfiguration");
      }
      ViewsCount showcountCount;
      switch (layoutConfiguration.numberOfShownViews)
      {
        case layoutConfigurationTypeNumberOfShownViews.None:
					showcountCount = ViewsCount.None;
					break;
        case layoutConfigurationTypeNumberOfShownViews.OneView:
          showcountCount = ViewsCount.OneView;
          break;
        case layoutConfigurationTypeNumberOfShownViews.TwoViews:
          showcountCount = ViewsCount.TwoViews;
          break;
        case layoutConfigurationTypeNumberOfShownViews.ThreeViews:
          showcountCount = ViewsCount.ThreeViews;
          break;
        case layoutConfigurationTypeNumberOfShownViews.FourViews:
          showcountCount = ViewsCount.FourViews;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                              "Unknown views count '{0}'.", layoutConfiguration.numberOfShownViews));
      }

      return showcountCount;
    }

  	/// <summary>
  	/// Copies the three splitter ratios unchanged from the stored splitterPosition element, which
  	/// must be present.
  	/// </summary>
  	private SplitterPositions GetSplitterPositions(layoutConfigurationType layoutConfiguration)
    {
      if (layoutConfiguration == null)
      {
        throw new ArgumentNullException("layoutConfiguration");
      }
      SplitterPositions splitterPositions = new SplitterPositions
                                              {
                                                BottomSplitPositionRatio = layoutConfiguration.splitterPosition.bottomSplitPositionRatio,
                                                MainSplitPositionRatio = layoutConfiguration.splitterPosition.mainSplitPositionRatio,
                                                TopSplitPositionRatio = layoutConfiguration.splitterPosition.topSplitPositionRatio
                                              };

      return splitterPositions;
    }

    /// <summary>
    /// Chooses the translator by the runtime type of the stored settings. Null settings leave
    /// UserSettings unset while ShownViewId is still copied; any other type throws.
    /// </summary>
    private ViewUserSettingsContainer GetViewUserSettings(viewUserSettingsContainerType viewUserSettings)
    {
      ViewUserSettingsContainer viewUserSettingsContainer = new ViewUserSettingsContainer();
      viewUserSettingsContainer.ShownViewId = viewUserSettings.shownViewId;
      userSettingsType userSettings = viewUserSettings.userSettings;
      if (userSettings is resultViewUserSettingsType)
      {
        viewUserSettingsContainer.UserSettings = TranslateResultViewUserSettings(userSettings);
      }
      else if (userSettings is heatMapUserSettings)
      {
        viewUserSettingsContainer.UserSettings = TranslateHeatMapUserSettings(userSettings);
      }
      else if (userSettings is lcChartUserSettingsType)
      {
        viewUserSettingsContainer.UserSettings = TranslateLcChartUserSettings(userSettings);
      }
			else if (userSettings != null)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
			}
      return viewUserSettingsContainer;
    }

    /// <summary>
    /// Both grids are carried as their stored XML settings string, so resultGridUserSettings and
    /// statisticalGridUserSettings must both be present.
    /// </summary>
    private ResultViewUserSettings TranslateResultViewUserSettings(userSettingsType userSettings)
    {
      resultViewUserSettingsType resultUserSettings = (resultViewUserSettingsType)userSettings;
      ResultViewUserSettings resultViewUserSettings = new ResultViewUserSettings();
      resultViewUserSettings.ResultGridUserSettings = new GridUserSettings();
      resultViewUserSettings.ResultGridUserSettings.XmlSettings = resultUserSettings.resultGridUserSettings.xmlSettings;
      resultViewUserSettings.StatisticalGridUserSettings = new GridUserSettings();
      resultViewUserSettings.StatisticalGridUserSettings.XmlSettings = resultUserSettings.statisticalGridUserSettings.xmlSettings;
      return resultViewUserSettings;
    }

    /// <summary>
    /// Copies the legend flag and selected dye and maps the heat map type by name. An unlisted type
    /// throws, so a new heat map type needs a case here before it can be loaded.
    /// </summary>
    private HeatMapUserSettings TranslateHeatMapUserSettings(userSettingsType userSettings)
    {
      heatMapUserSettings heatMapUserSettings = (heatMapUserSettings)userSettings;
      HeatMapUserSettings heatMapSettings = new HeatMapUserSettings();
      heatMapSettings.ShowLegend = heatMapUserSettings.showLegend;
      heatMapSettings.SelectedDye = heatMapUserSettings.selectedDye;
      switch (heatMapUserSettings.selectedHeatMapType)
      {
        case heatMapUserSettingsSelectedHeatMapType.Cq:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Cq;
          break;
        case heatMapUserSettingsSelectedHeatMapType.Call:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Call;
          break;
        case heatMapUserSettingsSelectedHeatMapType.Concentration:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Concentration;
          break;
				case heatMapUserSettingsSelectedHeatMapType.Epf:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Epf;
          break;
        case heatMapUserSettingsSelectedHeatMapType.Group:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Group;
          break;
				case heatMapUserSettingsSelectedHeatMapType.TmCount:
				  heatMapSettings.SelectedHeatMapType = HeatMapType.TmCount;
          break;
        case heatMapUserSettingsSelectedHeatMapType.Failure:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Failure;
          break;
				case heatMapUserSettingsSelectedHeatMapType.CombinedCall:
				  heatMapSettings.SelectedHeatMapType = HeatMapType.CombinedCall;
				  break;
        case heatMapUserSettingsSelectedHeatMapType.Custom:
          heatMapSettings.SelectedHeatMapType = HeatMapType.Custom;
          break;
        default:
          throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapUserSettings.selectedHeatMapType));
      }
      return heatMapSettings;
    }

    /// <summary>
    /// Only the selected dyes are carried over into the chart settings.
    /// </summary>
    private LcChartUserSettings TranslateLcChartUserSettings(userSettingsType userSettings)
    {
      lcChartUserSettingsType lcChartUserSettingsType = (lcChartUserSettingsType)userSettings;
      LcChartUserSettings lcChartUserSettings = new LcChartUserSettings();
      lcChartUserSettings.SelectedDyes = lcChartUserSettingsType.selectedDyes;

      return lcChartUserSettings;
    }

    /// <summary>
    /// Starts every statistic at NaN and both point arrays empty, so values with no stored data
    /// read as NaN rather than zero. It then applies stored user inputs and, last, calculated
    /// results.
    /// </summary>
    private AbsQuantGeneSettings BuildGeneSettings(absQuantGeneSettingsGeneralType loadedGeneralGeneSettings,
                                                  absQuantGeneSettingsCalculatedType loadedCalculatedGeneSettings)
    {
      AbsQuantGeneSettings geneSettings = new AbsQuantGeneSettings();
      geneSettings.CorrelationCoefficent = double.NaN;
      geneSettings.StandardErrorOfEstimate = double.NaN;
      geneSettings.Efficiency = double.NaN;
      geneSettings.Slope = double.NaN;
      geneSettings.YIntercept = double.NaN;
      geneSettings.TrendLinePoints = new DoublePoint[0];
      geneSettings.StandardPoints = new StandardPoint[0];

      if (loadedGeneralGeneSettings.cqMaxSpecified)
      {
        geneSettings.CqMax = loadedGeneralGeneSettings.cqMax;
      }
			// A stored efficiency counts as user-defined and wins over any calculated efficiency
			// below. Example: general efficiency 1.95 with calculated 1.90 leaves Efficiency at
			// 1.95.
			if (loadedGeneralGeneSettings.efficiencySpecified)
      {
        geneSettings.Efficiency = loadedGeneralGeneSettings.efficiency;
				geneSettings.IsEfficiencyUserDefined = true;
      }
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
      geneSettings.GeneName = loadedGeneralGeneSettings.geneName;
      geneSettings.Removed = loadedGeneralGeneSettings.removed;

      if (loadedCalculatedGeneSettings != null)
      {
        if(loadedCalculatedGeneSettings.efficiencySpecified && !geneSettings.IsEfficiencyUserDefined)
        {
          geneSettings.Efficiency = loadedCalculatedGeneSettings.efficiency;
        }
        // When calculated settings exist, their slope replaces any slope taken from the general
        // data; efficiency is the only value here with a user-defined guard.
        geneSettings.Slope = loadedCalculatedGeneSettings.slope;
        geneSettings.CorrelationCoefficent = loadedCalculatedGeneSettings.correlationCoefficent;
        geneSettings.StandardErrorOfEstimate = loadedCalculatedGeneSettings.standardErrorOfEstimate;
        geneSettings.StandardPoints = BuildStandardPoints(loadedCalculatedGeneSettings.standardPoints);
        // Trend line and standard points become converted arrays in the stored order.
        geneSettings.TrendLinePoints = loadedCalculatedGeneSettings.trendLinePoints.Select(t => BuildDoublePoint(t)).ToArray();
        geneSettings.YIntercept = loadedCalculatedGeneSettings.yIntercept;
      }
      return geneSettings;
    }

    /// <summary>
    /// Only the removed flag and the sample name are read from the stored sample settings.
    /// </summary>
    private AbsQuantSampleSettings BuildSampleSettings(sampleSettingsType loadedGeneralSampleSettings)
    {
      AbsQuantSampleSettings sampleSettings = new AbsQuantSampleSettings();
      sampleSettings.Removed = loadedGeneralSampleSettings.removed;
      sampleSettings.SampleName = loadedGeneralSampleSettings.sampleName;
      return sampleSettings;
    }

    /// <summary>
    /// Converts stored standard points in order. Each graph id is parsed with Guid.Parse, which
    /// throws FormatException on a malformed id.
    /// </summary>
    private StandardPoint[] BuildStandardPoints(standardPointType[] standardPoints)
    {
      List<StandardPoint> result = new List<StandardPoint>();
      foreach (standardPointType standardPointType in standardPoints)
      {
        StandardPoint standardPoint = new StandardPoint();
        standardPoint.DyeName = standardPointType.dyeName;
        standardPoint.ColorArgb = standardPointType.colorArgb;
        standardPoint.GraphIds = standardPointType.graphIds.Select(g => Guid.Parse(g)).ToArray();
        standardPoint.MasterReplicate = standardPointType.masterReplicate;
        standardPoint.Position = standardPointType.position;
        standardPoint.Value = BuildDoublePoint(standardPointType.value);
        result.Add(standardPoint);
      }
      return result.ToArray();
    }

    private DoublePoint BuildDoublePoint(doublePointType loadedDoublePoint)
    {
      return new DoublePoint {X = loadedDoublePoint.x, Y = loadedDoublePoint.y};
    }
    #endregion

    #region Overrides of DataModelBuilderBase
    /// <summary>
    /// Gives the manager the current DataModel together with the calculator, dirty state manager
    /// and windows provider; DataModel was set in the constructor.
    /// </summary>
    protected override DataModelCalculationManager CreateCalculationManager()
    {
      return new DataModelCalculationManager(DataModel, calculator, DirtyStateManager, windowsProvider);
    }

    /// <summary>
    /// Each new data source also receives the base's LastAmplificationCycle along with the graph
    /// and melting step id.
    /// </summary>
    protected override AbsQuantDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
    {
      return new AbsQuantDataSource(factGraph, meltingStepId, LastAmplificationCycle);
    }

		/// <summary>
		/// Path for a new analysis: extracts data sources for the model's current melting step,
		/// fills replicate data from the experiment's graphs per replicate, and builds statistical
		/// rows from scratch because nothing is stored.
		/// </summary>
		protected override AbsQuantAnalysisDataContainer ExtractData()
    {
      AbsQuantAnalysisDataContainer result = ExtractDomainModelData(DataModel.MeltingStepNumber);
      // Must run before CreateStatisticalData, which groups data sources by their Replicate.
      result.DataSource.FillReplicateData(Experiment.GetFactGraphsByReplicate(), PlateSize.Value);

      result.StatisticalRows = CreateStatisticalData(result.DataSource);

      return result;
    }
		
		/// <summary>
		/// Creates and initializes one data source per valid fact graph, numbered from 1 in the
		/// order GetValidFactGraphs returns them. The melting step number is first turned into a
		/// step id, and HasMeasuredData mirrors whether the experiment holds raw data.
		/// </summary>
		protected override AbsQuantAnalysisDataContainer ExtractDomainModelData(int? meltingStepNumber)
		{
		  List<AbsQuantDataSource> dataSources = new List<AbsQuantDataSource>();
		  Guid? meltingStepId = Experiment.GetMeltingStepId(meltingStepNumber);
		  IEnumerable<FactGraph> factGraphs = GetValidFactGraphs();
		  int i = 1;
		  foreach (FactGraph factGraph in factGraphs)
		  {
		    AbsQuantDataSource dataSource = CreateDataSource(factGraph, meltingStepId);
		    InitializeDataSource(dataSource, factGraph, i++);
		    dataSources.Add(dataSource);
		  }
		  AbsQuantAnalysisDataContainer dataContainer = new AbsQuantAnalysisDataContainer
		                                                  {
		                                                    DataSource = dataSources,
		                                                    HasMeasuredData = Experiment.HasRawData
		                                                  };
		  return dataContainer;
		}

		/// <summary>
		/// Refreshes the model in place from the current experiment. It re-extracts data sources,
		/// restores each well's exclusion and color, fills replicate data and failure settings
		/// again, rebuilds statistical rows, and then asks the calculation manager to update.
		/// </summary>
		protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
		{
			DataModel.StartInitialization(DataModelInitializationType.General);

			AbsQuantAnalysisDataContainer dataContainer = ExtractDomainModelData(DataModel.MeltingStepNumber);
			Dictionary<string, IEnumerable<FactGraph>> factGraphsPerReplicate = Experiment.GetFactGraphsByReplicate();

			// Events on both lists stay off until every source and row is rebuilt, so ListChanged
			// is not raised for each Clear and Add.
			DataModel.DataSource.RaiseListChangedEvents = false;
			DataModel.StatisticalDataSource.RaiseListChangedEvents = false;
      // The snapshot is taken before Clear so that AddDataSources can still find each well's
      // earlier Excluded and Color.
      AbsQuantDataSource[] oldDataSource = DataModel.DataSource.ToArray();

			DataModel.DataSource.Clear();
			AddDataSources(dataContainer.DataSource, oldDataSource);
			// Replicate data is filled on the model list after the sources are added and before
			// the rows are grouped by replicate.
			DataModel.DataSource.FillReplicateData(factGraphsPerReplicate, PlateSize.Value);

			FillFailureSettings(DataModel.FailureSettings);

			List<AbsQuantStatisticalRow> newStatisticalRows = CreateStatisticalData(DataModel.DataSource);
			DataModel.StatisticalDataSource.Clear();
			foreach (AbsQuantStatisticalRow statisticalRow in newStatisticalRows)
			{
				DataModel.StatisticalDataSource.Add(statisticalRow);
			}

			DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
			DataModel.DataSource.RaiseListChangedEvents = true;

			// Recalculation runs only after events on both lists are back on.
			DataModelCalculationManager.Update();
		}

	  /// <summary>
	  /// Drops the injected service references when disposing, then lets the base dispose.
	  /// </summary>
	  protected override void Dispose(bool disposing)
    {
	    if (disposing)
	    {
	      calculator = null;
	      windowsProvider = null;
	      dataModelDeserializer = null;
	    }
	    base.Dispose(disposing);
    }
	  #endregion

	  #region IAnalysisDataModelBuilder Members
    /// <summary>
    /// Path for a stored analysis: deserializes the general and calculated data, extracts data
    /// sources for the stored melting step, attaches the loaded objects to the container and lays
    /// the stored values over the sources. An InvalidOperationException from deserialization, or a
    /// missing general part, is logged and rethrown as DataModelBuildingException. A missing
    /// calculated part is allowed and leaves only general values applied.
    /// </summary>
    public override AbsQuantAnalysisDataContainer ExtractSerializedData(ModuleData serializedModuleData)
    {
      log.Info("Extracting analysis serialized data.");

      if (serializedModuleData == null)
      {
        throw new ArgumentNullException("serializedModuleData");
      }

      absQuantDataModelGeneralType generalLoadedValues;
      absQuantDataModelCalculatedType calculatedLoadedValues;
      try
      {
        generalLoadedValues = dataModelDeserializer.DeserializeGeneralData(serializedModuleData);
        calculatedLoadedValues = dataModelDeserializer.DeserializeCalculatedData(serializedModuleData);
      }
      catch (InvalidOperationException ex)
      {
        log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Abs Quant analysis (\"{0}\") xml-serialized data.", AnalysisName), ex);
        throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName), ex);
      }

      if (generalLoadedValues == null)
      {
        log.Error(string.Format(CultureInfo.CurrentCulture, "Error while deserializing Abs Quant analysis (\"{0}\") xml-serialized data.", AnalysisName));
        throw new DataModelBuildingException(string.Format(CultureInfo.CurrentCulture, Resources.DataModelBuildingErrorMessageFormat, AnalysisName));
      }

      // The melting step comes from the stored data, not the model, so the extracted sources match
      // the step the analysis was saved with.
      AbsQuantAnalysisDataContainer dataContainer = ExtractDomainModelData(generalLoadedValues.meltingStepNumber);
      if (dataContainer == null)
      {
        throw new InvalidOperationException("Extracted analysis data can not be null");
      }

      // The loaded objects stay on the container because UpdateDataModel(container) later reads
      // its layout, settings and melting step from them.
      dataContainer.GeneralLoadedData = generalLoadedValues;
      dataContainer.CalculatedLoadedData = calculatedLoadedValues;

      UpdateDataByLoadedValues(dataContainer);

      return dataContainer;
    }

    /// <summary>
    /// Applies a container to the model. When general data is present, layout, gene and sample
    /// settings and the melting step are loaded before the base update, and each data source is
    /// afterwards linked to its settings. The container's statistical rows are appended last.
    /// Without general data, only the base update, efficiency freezing and the row append take
    /// place.
    /// </summary>
    public override void UpdateDataModel(AbsQuantAnalysisDataContainer dataContainer)
    {
      if (dataContainer == null)
      {
        throw new ArgumentNullException("dataContainer");
      }

      if (dataContainer.GeneralLoadedData != null)
      {
        DataModel.LayoutManagerUserSettings = BuildUserConfiguration(dataContainer.GeneralLoadedData.layoutManagerUserSettings);

        absQuantSettingsCalculatedType loadedCalculatedSettings = null;
        if (dataContainer.CalculatedLoadedData != null)
        {
          loadedCalculatedSettings = dataContainer.CalculatedLoadedData.settings;
        }

	      // Change events are switched off while the stored settings are appended and switched on
	      // again afterwards.
	      DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
				DataModel.Settings.SampleSettings.RaiseListChangedEvents = false;
	      ReadStoredSettings(DataModel.Settings, dataContainer.GeneralLoadedData.settings, loadedCalculatedSettings);
				DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
				DataModel.Settings.SampleSettings.RaiseListChangedEvents = true;

        if (dataContainer.GeneralLoadedData.meltingStepNumberSpecified)
        {
          DataModel.MeltingStepNumber = dataContainer.GeneralLoadedData.meltingStepNumber;
        }
      }

      base.UpdateDataModel(dataContainer);

      // Without measured data, the efficiency of every gene setting is frozen.
      if (!DataModel.HasMeasuredData)
      {
        DataModel.Settings.GeneSettings.RaiseListChangedEvents = false;
        foreach (AbsQuantGeneSettings geneSetting in DataModel.Settings.GeneSettings)
        {
          geneSetting.IsEfficiencyFrozen = true;
        }
        DataModel.Settings.GeneSettings.RaiseListChangedEvents = true;
      }

      if (dataContainer.GeneralLoadedData != null)
      {
        DataModel.DataSource.RaiseListChangedEvents = false;
        foreach (AbsQuantDataSource item in DataModel.DataSource)
        {
          AbsQuantDataSource i = item;
          // First throws InvalidOperationException if no gene setting has the data source's gene
          // name, while a missing sample setting only leaves SampleSettings null. The local copy i
          // is what the two lambdas capture.
          item.GeneSettings = DataModel.Settings.GeneSettings.First(s => s.GeneName == i.GeneName);
          item.SampleSettings = DataModel.Settings.SampleSettings.FirstOrDefault(s => s.SampleName == i.SampleName);
        }
        DataModel.DataSource.RaiseListChangedEvents = true;
      }

      DataModel.StatisticalDataSource.RaiseListChangedEvents = false;
      foreach (AbsQuantStatisticalRow statisticalRow in dataContainer.StatisticalRows)
      {
        // Setting-dependent properties are refreshed after the data sources are linked to their
        // settings, just before each row is added to the model.
        statisticalRow.UpdateSettingDependentProperties();
        DataModel.StatisticalDataSource.Add(statisticalRow);
      }
      DataModel.StatisticalDataSource.RaiseListChangedEvents = true;
    }
    #endregion
	}
}
