/*
 * Converts an endpoint genotyping data model into two generated schema objects: a general part and
 * a calculated part. The general part holds the display attributes of each data source, the genes
 * and samples, the dyes, the genotype display names, the gene and sample settings, the melting
 * step and the layout of four view slots. The calculated part holds the EPF, genotype and group of
 * each data source and the group of each sample. Each part is built by walking the model's
 * collections into lists that end as arrays, and model enums are mapped to schema enums case by
 * case. Unknown dash styles, view counts, heat map types and user settings types throw
 * InvalidOperationException, while an unmatched group type falls back to None. The interface
 * Serialize call is forwarded to the base class Serialize.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Drawing.Drawing2D;

    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
    using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
    using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
    using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Common.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.Constants;

    /// <summary>
    /// The generic arguments bind the base serializer to this module's model, data source,
    /// settings, gene and sample settings types, and to the two schema root types that the
    /// overrides below return. IEpgDataModelSerializer is implemented explicitly at the end of the
    /// class.
    /// </summary>
    public class EpgDataModelSerializer :
        AnalysisDataModelSerializer
            <EndpointGenotypingDataModel,
                EndpointGenotypingDataSource,
                EndpointGenotypingSettings,
                Telvimex.LC120.Infrastructure.Common.AnalysisModel.GeneSettings,
                Telvimex.LC120.Infrastructure.Common.AnalysisModel.SampleSettings,
                Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral.epgDataModelGeneralType,
                Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated.epgDataModelCalculatedType>,
        IEpgDataModelSerializer
    {

        /// <summary>
        /// Builds the general root step by step: data sources, genes, samples, dyes and display
        /// names are filled first, then settings and layout. DataSource is enumerated without a
        /// null check, so it must be non-null. The settings and user settings checks run after the
        /// earlier steps, so a model missing either of them throws and no partial object is
        /// returned.
        /// </summary>
        protected override epgDataModelGeneralType GetGeneralData(EndpointGenotypingDataModel dataModel)
        {
            epgDataModelGeneralType dataModelGeneral = new epgDataModelGeneralType();

            List<epgDataSourceGeneralType> dataSources = new List<epgDataSourceGeneralType>();
            foreach (EndpointGenotypingDataSource dataSource in dataModel.DataSource)
            {
                dataSources.Add(GetDataSourceGeneralData(dataSource));
            }
            dataModelGeneral.dataSource = dataSources.ToArray();
            dataModelGeneral.endpointGenotypingGenes = GetEpgGenes(dataModel);
            dataModelGeneral.endpointGenotypingSamples = GetEpgSamplesGeneral(dataModel);

            // When the model has no dye list, dyesUsedInAnalysis stays unset (null) rather than
            // becoming an empty array.
            if (dataModel.DyesUsedInAnalysis != null)
            {
                dataModelGeneral.dyesUsedInAnalysis = dataModel.DyesUsedInAnalysis.ToArray();
            }

            SetEpgDisplayNames(dataModelGeneral, dataModel);

            // Settings are required because GetGeneralSettings reads their gene and sample
            // collections directly.
            if (dataModel.Settings == null)
            {
                throw new InvalidOperationException("Endpoint genotyping data model settings have to be available.");
            }
            dataModelGeneral.settings = GetGeneralSettings(dataModel.Settings);

            // A nullable step number sets two fields. For example, 3 gives meltingStepNumber 3
            // with the flag true. Null sets the flag to false and leaves the number at its
            // default, so readers must check the flag before using the value.
            if (dataModel.MeltingStepNumber != null)
            {
                dataModelGeneral.meltingStepNumber = dataModel.MeltingStepNumber.Value;
                dataModelGeneral.meltingStepNumberSpecified = true;
            }
            else
            {
                dataModelGeneral.meltingStepNumberSpecified = false;
            }

            // Layout user settings are required because GetUserConfiguration reads the splitter
            // positions and all four view containers from them.
            if (dataModel.LayoutManagerUserSettings == null)
            {
                throw new InvalidOperationException("Endpoint genotyping user settings have to be available.");
            }
            dataModelGeneral.layoutManagerUserSettings = GetUserConfiguration(dataModel.LayoutManagerUserSettings);

            return dataModelGeneral;
        }

        /// <summary>
        /// Builds the calculated root with one entry per data source, in the same order as the
        /// general part, plus one group entry per sample. The data source is linked to its general
        /// entry through the same GraphId string, which is called graphId in the general part and
        /// id here.
        /// </summary>
        protected override epgDataModelCalculatedType GetCalculatedData(EndpointGenotypingDataModel dataModel)
        {
            epgDataModelCalculatedType dataModelCalculated = new epgDataModelCalculatedType();

            List<epgDataSourceCalculatedType> dataSources = new List<epgDataSourceCalculatedType>();
            foreach (EndpointGenotypingDataSource dataSource in dataModel.DataSource)
            {
                dataSources.Add(GetDataSourceCalculatedData(dataSource));
            }
            dataModelCalculated.dataSource = dataSources.ToArray();
            dataModelCalculated.endpointGenotypingSamples = GetEpgSamplesCalculated(dataModel);

            return dataModelCalculated;
        }

        #region General
        /// <summary>
        /// Copies the colour, mapped dash style, exclusion flag and graph id string. The graph id
        /// string is the key that GetDataSourceCalculatedData also uses.
        /// </summary>
        private epgDataSourceGeneralType GetDataSourceGeneralData(EndpointGenotypingDataSource dataSource)
        {
            return new epgDataSourceGeneralType
                       {
                           colorArgb = dataSource.ColorArgb,
                           dashStyle = MapDashStyle(dataSource.DashStyle),
                           excluded = dataSource.Excluded,
                           graphId = dataSource.GraphId.ToString()
                       };
        }

        /// <summary>
        /// Copies the five genotype group labels as they are, so a null label stays null in the
        /// schema object.
        /// </summary>
        private void SetEpgDisplayNames(epgDataModelGeneralType epgDataModelGeneral, EndpointGenotypingDataModel dataModel)
        {
            epgDataModelGeneral.heterozygoteDisplayName = dataModel.HeterozygoteDisplayName;
            epgDataModelGeneral.homozygoteADisplayName = dataModel.HomozygoteADisplayName;
            epgDataModelGeneral.homozygoteBDisplayName = dataModel.HomozygoteBDisplayName;
            epgDataModelGeneral.negativeDisplayName = dataModel.NegativeDisplayName;
            epgDataModelGeneral.unknownDisplayName = dataModel.UnknownDisplayName;
        }

        /// <summary>
        /// A null sample collection gives an empty array, not null. Each sample carries its own id,
        /// two graph id strings and its naming and exclusion fields. The id string matches the id
        /// that GetEpgSamplesCalculated writes for the same sample.
        /// </summary>
        private epgSampleGeneralType[] GetEpgSamplesGeneral(EndpointGenotypingDataModel dataModel)
        {
            List<epgSampleGeneralType> epgSamples = new List<epgSampleGeneralType>();
            if (dataModel.EndpointGenotypingSamples != null)
            {
                foreach (EndpointGenotypingSample epgSample in dataModel.EndpointGenotypingSamples)
                {
                    var epgSampleToAdd =
                        new epgSampleGeneralType
                            {
                                id = epgSample.Id.ToString(),
                                name = epgSample.Name,
                                description = epgSample.Description,
                                sampleName = epgSample.SampleName,
                                geneName = epgSample.GeneName,
                                graphId1 = epgSample.Graph1Id.ToString(),
                                graphId2 = epgSample.Graph2Id.ToString(),
                                tooltip = epgSample.Tooltip,
                                excluded = epgSample.Excluded,
                                removed = epgSample.Removed
                            };

                    // Each optional EPF value is written with its Specified flag. For example,
                    // EPF1Calculated 0.42 sets epf1 to 0.42 and epf1Specified to true. Null sets
                    // the flag to false and leaves epf1 at its default.
                    epgSampleToAdd.epf1Specified = epgSample.EPF1Calculated != null;
                    if (epgSample.EPF1Calculated != null)
                    {
                        epgSampleToAdd.epf1 = epgSample.EPF1Calculated.Value;
                    }
                    epgSampleToAdd.epf2Specified = epgSample.EPF2Calculated != null;
                    if (epgSample.EPF2Calculated != null)
                    {
                        epgSampleToAdd.epf2 = epgSample.EPF2Calculated.Value;
                    }

                    epgSamples.Add(epgSampleToAdd);
                }
            }
           
            return epgSamples.ToArray();
        }

        /// <summary>
        /// A null gene collection gives an empty array. Each gene contributes its id string, name,
        /// threshold, removed flag, the two unknown area values and the mark area angle fields set
        /// below.
        /// </summary>
        private epgGeneGeneralType[] GetEpgGenes(EndpointGenotypingDataModel dataModel)
        {
            List<epgGeneGeneralType> epgGenes = new List<epgGeneGeneralType>();
            if (dataModel.EndpointGenotypingGenes != null)
            {
                foreach (EndpointGenotypingGene epgGene in dataModel.EndpointGenotypingGenes)
                {
                    var epgGeneToAdd =
                        new epgGeneGeneralType
                        {
                            id = epgGene.Id.ToString(),
                            unknownArea1 = epgGene.UnknownArea1,
                            unknownArea2 = epgGene.UnknownArea2,
                            removed = epgGene.Removed,
                            thresholdValue = epgGene.ThresholdValue,
                            geneName = epgGene.GeneName,
                            markArea1Angle1 = epgGene.MarkArea1Angle1,
                            markArea1Angle2 = epgGene.MarkArea2Angle1
                        };

                    epgGenes.Add(epgGeneToAdd);
                }
            }

            return epgGenes.ToArray();
        }


        /// <summary>
        /// Maps each of the six System.Drawing.Drawing2D dash styles to the schema value of the
        /// same name. Only a value outside these six, such as an out-of-range cast integer, reaches
        /// the throw.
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
            }

            // The message embeds the offending value, formatted with the current culture.
            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
        }

        /// <summary>
        /// Gene and sample settings are enumerated without null checks, so both collections must
        /// exist on the settings object. The resulting arrays keep the source order.
        /// </summary>
        private epgSettingsGeneralType GetGeneralSettings(EndpointGenotypingSettings settings)
        {
            var epgSettings = new epgSettingsGeneralType();

            var epgGeneSettings = new List<geneSettingsGeneralType>();
            foreach (Infrastructure.Common.AnalysisModel.GeneSettings geneSettings in settings.GeneSettings)
            {
                epgGeneSettings.Add(GetGeneralGeneSettings(geneSettings));
            }
            epgSettings.geneSettings = epgGeneSettings.ToArray();

            var epgSampleSettings = new List<sampleSettingsType>();
            foreach (Infrastructure.Common.AnalysisModel.SampleSettings sampleSettings in settings.SampleSettings)
            {
                epgSampleSettings.Add(GetGeneralSampleSettings(sampleSettings));
            }
            epgSettings.sampleSettings = epgSampleSettings.ToArray();

            return epgSettings;
        }

        /// <summary>
        /// Only the gene name, id string and removed flag are kept. Any other members of the gene
        /// settings are not written.
        /// </summary>
        private geneSettingsGeneralType GetGeneralGeneSettings(Infrastructure.Common.AnalysisModel.GeneSettings geneSettings)
        {
            return new geneSettingsGeneralType
                       {
                           geneName = geneSettings.GeneName,
                           id = geneSettings.Id.ToString(),
                           removed = geneSettings.Removed
                       };
        }

        /// <summary>
        /// Only the sample name and removed flag are kept. No id is written for sample settings,
        /// unlike gene settings.
        /// </summary>
        private sampleSettingsType GetGeneralSampleSettings(Infrastructure.Common.AnalysisModel.SampleSettings sampleSettings)
        {
            return new sampleSettingsType
                       {
                           removed = sampleSettings.Removed,
                           sampleName = sampleSettings.SampleName
                       };
        }

        /// <summary>
        /// Translates all four view slots whatever the number of shown views. Each container is
        /// passed to GetViewUserSettings, which reads ShownViewId at once, so none of the four may
        /// be null.
        /// </summary>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            return new layoutConfigurationType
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
        /// Maps the count enum to the schema names, for example Two to TwoViews. Any value other
        /// than None through Four throws.
        /// </summary>
        private layoutConfigurationTypeNumberOfShownViews GetViewsCount(ViewsCount viewsCount)
        {
            switch (viewsCount)
            {
                case ViewsCount.None:
                    return layoutConfigurationTypeNumberOfShownViews.None;
                case ViewsCount.One:
                    return layoutConfigurationTypeNumberOfShownViews.OneView;
                case ViewsCount.Two:
                    return layoutConfigurationTypeNumberOfShownViews.TwoViews;
                case ViewsCount.Three:
                    return layoutConfigurationTypeNumberOfShownViews.ThreeViews;
                case ViewsCount.Four:
                    return layoutConfigurationTypeNumberOfShownViews.FourViews;
            }

            throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
        }

        /// <summary>
        /// The three splitter ratios are copied unchanged. No range check is made here.
        /// </summary>
        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            return new splitterPositionType
                       {
                           bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                           mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                           topSplitPositionRatio = splitterPositions.TopSplitPositionRatio
                       };
        }

        /// <summary>
        /// Chooses a translator from the runtime type of the settings, testing the types in a fixed
        /// order, and the first matching check wins. Null user settings leave userSettings unset,
        /// so the container carries only the shown view id. Any other non-null type throws with its
        /// type name in the message.
        /// </summary>
        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            var viewUserSettingsContainer = new viewUserSettingsContainerType();
        
            viewUserSettingsContainer.shownViewId = viewUserSettings.ShownViewId;
            var userSettings = viewUserSettings.UserSettings;
            if (userSettings is ResultViewUserSettings)
            {
                viewUserSettingsContainer.userSettings = TranslateResultViewUserSettings(userSettings);
            }
            else if (userSettings is HeatMapUserSettings)
            {
                viewUserSettingsContainer.userSettings = TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is LcChartUserSettings)
            {
                viewUserSettingsContainer.userSettings = TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings is GridUserSettings)
            {
                viewUserSettingsContainer.userSettings = TranslateGridUserSettings(userSettings);
            }
            else if (userSettings is ScatterPlotUserSettings)
            {
                viewUserSettingsContainer.userSettings = TranslateScatterPlotUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            return viewUserSettingsContainer;
        }
    
        /// <summary>
        /// Only the selected gene is written for a scatter plot. The cast is valid because
        /// GetViewUserSettings calls this only after its type check.
        /// </summary>
        private scatterPlotUserSettingsType TranslateScatterPlotUserSettings(ViewUserSettingsBase userSettings)
        {
            var scatterPlotUserSettings = (ScatterPlotUserSettings)userSettings;
            return new scatterPlotUserSettingsType
                       {
                           selectedGene = scatterPlotUserSettings.SelectedGene
                       };
        }

        /// <summary>
        /// Wraps the result grid and the statistical grid each in its own grid settings object
        /// holding the XML settings. Both sub-settings must be non-null, because their XmlSettings
        /// are read directly.
        /// </summary>
        private resultViewUserSettingsType TranslateResultViewUserSettings(ViewUserSettingsBase userSettings)
        {
            var resultViewUserSettings = (ResultViewUserSettings)userSettings;

            var resultViewUserSettingsType = new resultViewUserSettingsType();
            resultViewUserSettingsType.resultGridUserSettings = new gridUserSettingsType();
            resultViewUserSettingsType.resultGridUserSettings.xmlSettings = resultViewUserSettings.ResultGridUserSettings.XmlSettings;
            resultViewUserSettingsType.statisticalGridUserSettings = new gridUserSettingsType();
            resultViewUserSettingsType.statisticalGridUserSettings.xmlSettings =
                resultViewUserSettings.StatisticalGridUserSettings.XmlSettings;
        
            return resultViewUserSettingsType;
        }

        /// <summary>
        /// Copies the legend flag and selected dye, then maps the heat map type to the schema value
        /// of the same name. The nine known types are mapped, and any other value throws.
        /// </summary>
        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            var heatMapUserSettings = (HeatMapUserSettings)userSettings;

            var heatMapUserSettingsType = new heatMapUserSettings();
            heatMapUserSettingsType.showLegend = heatMapUserSettings.ShowLegend;
            heatMapUserSettingsType.selectedDye = heatMapUserSettings.SelectedDye;
            switch (heatMapUserSettings.SelectedHeatMapType)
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
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapUserSettings.SelectedHeatMapType));
            }

            return heatMapUserSettingsType;
        }

        /// <summary>
        /// Only the selected dyes are written for an LC chart view.
        /// </summary>
        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            var lcChartUserSettings = (LcChartUserSettings)userSettings;

            var lcChartUserSettingsType = new lcChartUserSettingsType();
            lcChartUserSettingsType.selectedDyes = lcChartUserSettings.SelectedDyes;
                                                   
            return lcChartUserSettingsType;
        }

        /// <summary>
        /// The grid layout is carried as its XmlSettings value, unchanged.
        /// </summary>
        private gridUserSettingsType TranslateGridUserSettings(ViewUserSettingsBase userSettings)
        {
            var gridUserSettings = (GridUserSettings)userSettings;

            var gridUserSettingsType = new gridUserSettingsType();
            gridUserSettingsType.xmlSettings = gridUserSettings.XmlSettings;

            return gridUserSettingsType;
        }

        #endregion

        /// <summary>
        /// The id comes from GraphId, the same string written as graphId in the general part. This
        /// lets the two parts be matched per data source. The group type is mapped through
        /// MapEpgGroupType, and the genotype is copied as is.
        /// </summary>
        private epgDataSourceCalculatedType GetDataSourceCalculatedData(EndpointGenotypingDataSource dataSource)
        {
            var epgDataSourceCalculated = new epgDataSourceCalculatedType
                                              {
                                                  id = dataSource.GraphId.ToString(),
                                                  calculatedGroupType = MapEpgGroupType(dataSource.CalculatedGroupType)
                                              };

            // EPF follows the same Specified pattern as the sample EPF values. For example, 1.7
            // gives epf 1.7 with the flag true, and null gives the flag false.
            epgDataSourceCalculated.epfSpecified = dataSource.EPF != null;
            if (dataSource.EPF != null)
            {
                epgDataSourceCalculated.epf = dataSource.EPF.Value;
            }
            epgDataSourceCalculated.genotype = dataSource.Genotype;

            return epgDataSourceCalculated;
        }

        /// <summary>
        /// Gives one entry per sample, holding its id and mapped calculated group, or an empty
        /// array when the model or its sample collection is null.
        /// </summary>
        private epgSampleCalculatedType[] GetEpgSamplesCalculated(EndpointGenotypingDataModel dataModel)
        {
            var samples = new List<epgSampleCalculatedType>();
            if (dataModel != null && dataModel.EndpointGenotypingSamples != null)
            {
                foreach (EndpointGenotypingSample dataModelSample in dataModel.EndpointGenotypingSamples)
                {
                    var sample = new epgSampleCalculatedType
                                     {
                                         id = dataModelSample.Id.ToString(),
                                         groupType = MapEpgGroupType(dataModelSample.GroupTypeCalculated)
                                     };
                    samples.Add(sample);
                }
            }

            return samples.ToArray();
        }

        /// <summary>
        /// Maps allele groups to genotype names: AB to Heterozygote, A to HomozygoteA, B to
        /// HomozygoteB. Negative and Unknown keep their names. Unlike the other mappers in this
        /// class, it never throws: Undefined and any unmatched value both yield None.
        /// </summary>
        private groupTypeType MapEpgGroupType(GroupType groupType)
        {
            switch (groupType)
            {
                case GroupType.AB:
                    return groupTypeType.Heterozygote;
                case GroupType.A:
                    return groupTypeType.HomozygoteA;
                case GroupType.B:
                    return groupTypeType.HomozygoteB;
                case GroupType.Negative:
                    return groupTypeType.Negative;
                case GroupType.Unknown:
                    return groupTypeType.Unknown;
                case GroupType.Undefined:
                    return groupTypeType.None;
            }

            return groupTypeType.None;
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IEpgDataModelSerializer
        /// reference. It returns the ModuleData produced by the base class Serialize.
        /// </summary>
        ModuleData IEpgDataModelSerializer.Serialize(EndpointGenotypingDataModel dataModel)
        {
            return base.Serialize(dataModel);
        }
    }
}
