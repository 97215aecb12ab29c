/*
 * Turns a version 1.0 serialized Endpoint Genotyping data model (the SchemasV1 types) into the
 * current EndpointGenotypingDataModel, and hands the current model to an injected serializer when
 * it is written back. BuildDataModel is the single build path: it creates the new model and calls
 * the Fill helpers in a fixed order, and each helper copies one section (data sources, genes,
 * samples, display names, layout settings and analysis settings). The Map helpers translate each
 * stored enum or settings object into its current counterpart. Some of them fall back to a default
 * value for unlisted inputs, and others throw. The inherited Convert is reached through the
 * explicit IEpgDataModelConverter.Convert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using log4net;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    /// <summary>
    /// This class provides methods needed to convert data models for Endpoint Genotyping analysis.
    /// </summary>    
    public class EpgDataModelConverter : AnalysisDataModelConverter<Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingDataModel, 
        EndpointGenotypingDataModel, EndpointGenotypingDataSource, EndpointGenotypingSettings, 
        Infrastructure.Common.AnalysisModel.GeneSettings, Infrastructure.Common.AnalysisModel.SampleSettings, 
        epgDataModelGeneralType, epgDataModelCalculatedType>, IEpgDataModelConverter
    {
        /// <summary>
        /// Instance of <see cref="IEpgDataModelSerializer"/>.
        /// </summary>
        private IEpgDataModelSerializer dataModelSerializer;

        /// <summary>
        /// Logger used for logging.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(EpgDataModelConverter));

        /// <summary>
        /// Initializes a new instance of the <see cref="EpgDataModelConverter"/> class.
        /// </summary>
        /// <param name="dataModelSerializer">Instance of <see cref="IEpgDataModelSerializer"/>.</param>
        [InjectionConstructor]
        public EpgDataModelConverter([ServiceDependency] IEpgDataModelSerializer dataModelSerializer)
        {
            // The serializer is supplied by the ObjectBuilder container through the
            // ServiceDependency parameter. A null is rejected here so that Serialize can call
            // dataModelSerializer without checking it again.
            if (dataModelSerializer == null)
            {
                throw new ArgumentNullException("dataModelSerializer");
            }

            // The field is set only here. It is the only collaborator this converter holds, and it
            // is used only by Serialize.
            this.dataModelSerializer = dataModelSerializer;
        }

        /// <summary>
        /// Builds the data model.
        /// </summary>
        /// <param name="serializedDataModel">Serialized data model.</param>
        /// <returns>Instance of <see cref="EndpointGenotypingDataModel"/>.</returns>
        protected override EndpointGenotypingDataModel BuildDataModel(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingDataModel serializedDataModel)
        {
            // Builds the whole model in one pass. Any helper that throws (a
            // FileConversionException for missing data sources or settings, or an
            // InvalidOperationException from a strict enum mapping) aborts the build, so no
            // half-filled model is returned.
            var dataModel = new EndpointGenotypingDataModel();

            // Add data source.
            dataModel.DataSource = new BindingList<EndpointGenotypingDataSource>();
            // The BindingList must be assigned on the line above before this call, because
            // FillDataSources appends to dataModel.DataSource instead of creating its own list.
            this.FillDataSources(dataModel, serializedDataModel.DataSource);

            // Add dyes used in analysis.
            dataModel.DyesUsedInAnalysis = new List<string>(serializedDataModel.DyesUsedInAnalysis);            

            // Add genes.
            dataModel.EndpointGenotypingGenes = this.FillEpgGenes(serializedDataModel.EndpointGenotypingGenes);

            // Add samples.
            dataModel.EndpointGenotypingSamples = this.FillEpgSamples(serializedDataModel.EndpointGenotypingSamples);

            // Add diplay names.
            this.FillEpgDisplayNames(dataModel, serializedDataModel);            

            // Add layout manager settings.
            this.FillUserSettings(dataModel, serializedDataModel.LayoutManagerUserSettings);

            // Add melting step number.
            dataModel.MeltingStepNumber = serializedDataModel.MeltingStepNumber;

            // Add analysis settings.
            dataModel.Settings = new EndpointGenotypingSettings();
            // Settings is created on the line above before this call for the same reason:
            // FillSettings adds entries into dataModel.Settings.GeneSettings and SampleSettings
            // instead of assigning new collections.
            this.FillSettings(dataModel, serializedDataModel.Settings);

            // By this point every section of the stored model has been copied, or replaced by an
            // empty list for null genes or samples.
            return dataModel;
        }

        /// <summary>
        /// Fills the EPG display names.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="serializedDataModel">The serialized data model.</param>
        private void FillEpgDisplayNames(EndpointGenotypingDataModel dataModel, 
            Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingDataModel serializedDataModel)
        {
            // Copies the five group display names only when both models are present. Otherwise the
            // new model keeps whatever display names its constructor gives it.
            if (dataModel != null && serializedDataModel != null)
            {
                dataModel.HeterozygoteDisplayName = serializedDataModel.HeterozygoteDisplayName;
                dataModel.HomozygoteADisplayName = serializedDataModel.HomozygoteADisplayName;
                dataModel.HomozygoteBDisplayName = serializedDataModel.HomozygoteBDisplayName;
                dataModel.UnknownDisplayName = serializedDataModel.UnknownDisplayName;
                dataModel.NegativeDisplayName = serializedDataModel.NegativeDisplayName;
            }
        }

        /// <summary>
        /// Fills the EPG samples.
        /// </summary>
        /// <param name="epgSamples">The serialized EPG samples.</param>
        /// <returns>Binding list of EPG samples.</returns>
        private BindingList<EndpointGenotypingSample> FillEpgSamples(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingSample[] epgSamples)
        {
            // Always returns a list. A null sample array gives an empty BindingList rather than
            // null, so consumers of EndpointGenotypingSamples need no null check.
            var endpointGenotypingSamples = new BindingList<EndpointGenotypingSample>();

            if (epgSamples != null)
            {
                // Samples are appended in stored order, one new EndpointGenotypingSample per
                // stored sample, with no deduplication by name.
                foreach (var sample in epgSamples)
                {
                    // Each calculated field starts from the same stored value as its editable
                    // twin. For example, a stored sample with EPF1 = 0.8 and GroupType HomozygoteA
                    // gets EPF1 = EPF1Calculated = 0.8, and both GroupType and GroupTypeCalculated
                    // are HomozygoteA. Group, gallery and marker values go through the lenient
                    // mappers, so unlisted values become None instead of failing the conversion.
                    var epgSample = new EndpointGenotypingSample
                    {
                        Name = sample.Name,
                        GeneName = sample.GeneName,
                        Description = sample.Description,
                        Graph1Id = sample.Graph1Id,
                        Graph2Id = sample.Graph2Id,
                        SampleName = sample.SampleName,
                        EPF1Calculated = sample.EPF1,
                        EPF2Calculated = sample.EPF2,
                        EPF1 = sample.EPF1,
                        EPF2 = sample.EPF2,
                        GroupType = this.MapGroupType(sample.GroupType),
                        GroupTypeCalculated = this.MapGroupType(sample.GroupType),
                        GalleryType = this.MapGalleryType(sample.GalleryType),
                        MarkerShape = this.MapMarkerShape(sample.MarkerShape),
                        MarkerSize = sample.MarkerSize,
                        Excluded = sample.Excluded,
                        Removed = sample.Removed,
                        Tooltip = sample.Tooltip
                    };
                    endpointGenotypingSamples.Add(epgSample);
                }
            }

            // The returned list becomes dataModel.EndpointGenotypingSamples directly.
            return endpointGenotypingSamples;
        }

        /// <summary>
        /// Maps the marker shape.
        /// </summary>
        /// <param name="markerShape">The marker shape.</param>
        /// <returns>Instance of <see cref="ChartFX.WinForms.MarkerShape"/></returns>
        private ChartFX.WinForms.MarkerShape MapMarkerShape(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.MarkerShape markerShape)
        {
            // None is the starting value, so any stored marker shape not matched by a case below
            // comes back as ChartFX None and does not throw.
            var markerFxShape = ChartFX.WinForms.MarkerShape.None;

            // Each listed stored shape maps to the ChartFX marker shape of the same name.
            switch (markerShape)
            {
                case MarkerShape.Circle:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Circle;
                    break;
                case MarkerShape.Cross:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Cross;
                    break;
                case MarkerShape.Diamond:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Diamond;
                    break;
                case MarkerShape.HorizontalLine:
                    markerFxShape = ChartFX.WinForms.MarkerShape.HorizontalLine;
                    break;
                case MarkerShape.InvertedTriangle:
                    markerFxShape = ChartFX.WinForms.MarkerShape.InvertedTriangle;
                    break;
                case MarkerShape.Many:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Many;
                    break;
                case MarkerShape.Marble:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Marble;
                    break;
                case MarkerShape.None:
                    markerFxShape = ChartFX.WinForms.MarkerShape.None;
                    break;
                case MarkerShape.Picture:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Picture;
                    break;
                case MarkerShape.Rect:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Rect;
                    break;
                case MarkerShape.Triangle:
                    markerFxShape = ChartFX.WinForms.MarkerShape.Triangle;
                    break;
                case MarkerShape.VerticalLine:
                    markerFxShape = ChartFX.WinForms.MarkerShape.VerticalLine;
                    break;
                case MarkerShape.X:
                    markerFxShape = ChartFX.WinForms.MarkerShape.X;
                    break;
            }

            // Returns the matched shape, or None when no case matched.
            return markerFxShape;
        }

        /// <summary>
        /// Maps the type of the gallery.
        /// </summary>
        /// <param name="gallery">The gallery.</param>
        /// <returns>Instance of <see cref="ChartFX.WinForms.Gallery"/></returns>
        private ChartFX.WinForms.Gallery MapGalleryType(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.Gallery gallery)
        {
            // None is also the fallback here: a gallery value with no case below is returned as
            // ChartFX Gallery.None instead of raising an error.
            var galleryType = ChartFX.WinForms.Gallery.None;

            // Each case assigns a ChartFX gallery type, and any value left unmatched keeps the
            // None set above.
            switch (gallery)
            {
                case Gallery.CurveArea:
                    galleryType = ChartFX.WinForms.Gallery.CurveArea;
                    break;
                case Gallery.Curve:
                    galleryType = ChartFX.WinForms.Gallery.Curve;
                    break;
                case Gallery.Cube:
                    galleryType = ChartFX.WinForms.Gallery.Cube;
                    break;
                case Gallery.Contour:
                    galleryType = ChartFX.WinForms.Gallery.Contour;
                    break;
                case Gallery.Candlestick:
                    galleryType = ChartFX.WinForms.Gallery.Candlestick;
                    break;
                case Gallery.Bubble:
                    galleryType = ChartFX.WinForms.Gallery.Bubble;
                    break;
                case Gallery.Bar:
                    galleryType = ChartFX.WinForms.Gallery.Bar;
                    break;
                case Gallery.Area:
                    galleryType = ChartFX.WinForms.Gallery.Area;
                    break;
                case Gallery.Doughnut:
                    galleryType = ChartFX.WinForms.Gallery.Doughnut;
                    break;
                case Gallery.Gantt:
                    galleryType = ChartFX.WinForms.Gallery.Gantt;
                    break;
                case Gallery.HighLowClose:
                    galleryType = ChartFX.WinForms.Gallery.HighLowClose;
                    break;
                case Gallery.Lines:
                    galleryType = ChartFX.WinForms.Gallery.Lines;
                    break;
                case Gallery.None:
                    galleryType = ChartFX.WinForms.Gallery.None;
                    break;
                case Gallery.OpenHighLowClose:
                    galleryType = ChartFX.WinForms.Gallery.OpenHighLowClose;
                    break;
                case Gallery.Pareto:
                    galleryType = ChartFX.WinForms.Gallery.Pareto;
                    break;
                case Gallery.Pie:
                    galleryType = ChartFX.WinForms.Gallery.Pie;
                    break;
                case Gallery.Polar:
                    galleryType = ChartFX.WinForms.Gallery.Radar;
                    break;
                case Gallery.Pyramid:
                    galleryType = ChartFX.WinForms.Gallery.Pyramid;
                    break;
                case Gallery.Radar:
                    galleryType = ChartFX.WinForms.Gallery.Radar;
                    break;
                case Gallery.Scatter:
                    galleryType = ChartFX.WinForms.Gallery.Scatter;
                    break;
                case Gallery.Step:
                    galleryType = ChartFX.WinForms.Gallery.Step;
                    break;
                case Gallery.Surface:
                    galleryType = ChartFX.WinForms.Gallery.Surface;
                    break;
            }

            // The result is assigned to the sample's GalleryType in FillEpgSamples.
            return galleryType;
        }

        /// <summary>
        /// Fills the EPG genes.
        /// </summary>
        /// <param name="epgGenes">The serialized EPG genes.</param>
        /// <returns>Binding list of EPG genes.</returns>
        private BindingList<EndpointGenotypingGene> FillEpgGenes(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingGene[] epgGenes)
        {
            // Like FillEpgSamples, this returns an empty list for a null gene array, never null.
            var endpointGenotypingGenes = new BindingList<EndpointGenotypingGene>();

            if (epgGenes != null)
            {
                foreach (var gene in epgGenes)
                {
                    // Copies only the listed fields: the gene name, the two mark-area angles, the
                    // two unknown areas, the threshold value and the removed flag. Genes are kept
                    // in stored order.
                    var epgGene = new EndpointGenotypingGene
                    {
                        GeneName = gene.GeneName,
                        MarkArea1Angle1 = gene.MarkArea1Angle1,
                        MarkArea2Angle1 = gene.MarkArea2Angle1,
                        UnknownArea1 = gene.UnknownArea1,
                        UnknownArea2 = gene.UnknownArea2,
                        ThresholdValue = gene.ThresholdValue,
                        Removed = gene.Removed
                    };
                    endpointGenotypingGenes.Add(epgGene);
                }
            }

            // The returned list becomes dataModel.EndpointGenotypingGenes.
            return endpointGenotypingGenes;
        }

        /// <summary>
        /// Serializes the specified data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>Module data.</returns>
        protected override ModuleData Serialize(EndpointGenotypingDataModel dataModel)
        {
            // Writing back uses the current model type only. The check is made before the injected
            // serializer is called.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // All serialization work is done by the injected IEpgDataModelSerializer, which
            // produces the ModuleData.
            return this.dataModelSerializer.Serialize(dataModel);
        }

        /// <summary>
        /// Fills the data sources.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="dataSources">The data sources.</param>
        private void FillDataSources(EndpointGenotypingDataModel dataModel, 
            IEnumerable<Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingDataSource> dataSources)
        {
            // Unlike genes and samples, missing data sources are fatal. The error is logged and
            // then raised as a FileConversionException, which stops BuildDataModel.
            if (dataSources == null)
            {
                log.Error("EPG data model version 1.0 data sources cannot be null.");
                throw new Infrastructure.Interface.FileConversion.FileConversionException(
                    "Unable to convert EPG data model version 1.0 with null data sources array.");
            }

            // Each stored data source becomes one new EndpointGenotypingDataSource appended to
            // dataModel.DataSource, keeping stored order.
            foreach (var dataSource in dataSources)
            {
                // DashStyle uses the strict mapper, so one data source with an unlisted dash style
                // makes the whole conversion throw an InvalidOperationException.
                // CalculatedGroupType uses the lenient mapper and falls back to None.
                var dataSourceV2 = new EndpointGenotypingDataSource
                {
                    ColorArgb = dataSource.ColorArgb,
                    DashStyle = this.MapDashStyle(dataSource.DashStyle),
                    EPF = dataSource.EPF,
                    EPFCalculated = dataSource.EPFCalculated,
                    GraphId = dataSource.GraphId,
                    CalculatedGroupType = MapGroupType(dataSource.CalculatedGroupType),
                    Excluded = dataSource.Excluded,
                    Genotype = dataSource.Genotype
                };
                dataModel.DataSource.Add(dataSourceV2);
            }
        }

        /// <summary>
        /// Maps the type of the group.
        /// </summary>
        /// <param name="groupType">Serialized group type.</param>
        /// <returns>Instance of <see cref="GroupType"/></returns>
        private Infrastructure.Interface.Constants.GroupType MapGroupType(GroupType groupType)
        {
            // Starting at None means any stored group type without a case below is read as None.
            var endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.None;

            // Each of the six listed stored group types maps to the constant of the same name in
            // Infrastructure.Interface.Constants.GroupType.
            switch (groupType)
            {
                case GroupType.HomozygoteA:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.HomozygoteA;
                    break;
                case GroupType.HomozygoteB:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.HomozygoteB;
                    break;
                case GroupType.Heterozygote:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.Heterozygote;
                    break;
                case GroupType.Negative:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.Negative;
                    break;
                case GroupType.Unknown:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.Unknown;
                    break;
                case GroupType.None:
                    endpointGenotypingGroupType = Infrastructure.Interface.Constants.GroupType.None;
                    break;
            }

            // The same mapping serves sample GroupType, sample GroupTypeCalculated and data source
            // CalculatedGroupType.
            return endpointGenotypingGroupType;
        }

        /// <summary>
        /// Fills the user settings.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="userConfigurationContainer">The user configuration container.</param>
        private void FillUserSettings(EndpointGenotypingDataModel dataModel, 
            Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.UserConfigurationContainer userConfigurationContainer)
        {
            // Layout settings are optional. When the stored container is null,
            // LayoutManagerUserSettings keeps whatever the new model starts with.
            if (userConfigurationContainer != null)
            {
                // A fresh current-format container is built and then filled field by field from
                // the stored one.
                dataModel.LayoutManagerUserSettings = new 
                    Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings.UserConfigurationContainer();
                // MapViewsCount is strict, so an unlisted stored view count throws here and aborts
                // the build.
                dataModel.LayoutManagerUserSettings.NumberOfShownViews = 
                    this.MapViewsCount(userConfigurationContainer.NumberOfShownViews);
                dataModel.LayoutManagerUserSettings.SplitterPositions = 
                    this.GetSplitterPositions(userConfigurationContainer.SplitterPositions);
                // All four view slots are mapped with the same helper, whatever NumberOfShownViews
                // says. A slot is therefore converted even if it is not shown.
                dataModel.LayoutManagerUserSettings.View1UserSettingsContainer = 
                    this.MapViewUserSettings(userConfigurationContainer.View1UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View2UserSettingsContainer = 
                    this.MapViewUserSettings(userConfigurationContainer.View2UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View3UserSettingsContainer = 
                    this.MapViewUserSettings(userConfigurationContainer.View3UserSettingsContainer);
                dataModel.LayoutManagerUserSettings.View4UserSettingsContainer = 
                    this.MapViewUserSettings(userConfigurationContainer.View4UserSettingsContainer);
            }
        }

        /// <summary>
        /// Fills the settings.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="settings">The settings data.</param>
        private void FillSettings(EndpointGenotypingDataModel dataModel, 
            Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.EndpointGenotypingSettings settings)
        {
            // Analysis settings are required. A null value is logged and turned into a
            // FileConversionException, just like null data sources.
            if (settings == null)
            {
                log.Error("EPG data model version 1.0 settings cannot be null.");
                throw new Infrastructure.Interface.FileConversion.FileConversionException(
                    "Unable to convert EPG data model version 1.0 with null settings.");
            }

            // Gene settings are appended to dataModel.Settings.GeneSettings in stored order, each
            // through MapGeneSettings.
            foreach (var geneSettings in settings.GeneSettings)
            {
                var mappedGeneSettings = this.MapGeneSettings(geneSettings);
                dataModel.Settings.GeneSettings.Add(mappedGeneSettings);
            }

            // Sample settings are handled the same way, appended in stored order through
            // MapSampleSettings.
            foreach (var sampleSettings in settings.SampleSettings)
            {
                var mappedSampleSettings = this.MapSampleSettings(sampleSettings);
                dataModel.Settings.SampleSettings.Add(mappedSampleSettings);
            }            
        }

        /// <summary>
        /// Maps the gene settings.
        /// </summary>
        /// <param name="geneSettings">The serialized gene settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.AnalysisModel.GeneSettings"/>.</returns>
        private Infrastructure.Common.AnalysisModel.GeneSettings MapGeneSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.GeneSettings geneSettings)
        {
            // Only the gene name and the removed flag are carried into the shared GeneSettings
            // type.
            var settings = new Infrastructure.Common.AnalysisModel.GeneSettings
            {
                GeneName = geneSettings.GeneName,
                Removed = geneSettings.Removed
            };

            return settings;
        }

        /// <summary>
        /// Maps the sample settings.
        /// </summary>
        /// <param name="sampleSettings">The serialized sample settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.AnalysisModel.SampleSettings"/>.</returns>
        private Infrastructure.Common.AnalysisModel.SampleSettings MapSampleSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.SampleSettings sampleSettings)
        {
            // Only the sample name and the removed flag are carried into the shared SampleSettings
            // type.
            var settings = new Infrastructure.Common.AnalysisModel.SampleSettings
            {
                Removed = sampleSettings.Removed,
                SampleName = sampleSettings.SampleName
            };

            return settings;
        }

        /// <summary>
        /// Maps the dash style.
        /// </summary>
        /// <param name="dashStyle">The dash style.</param>
        /// <returns>Instance of <see cref="System.Drawing.Drawing2D.DashStyle"/></returns>
        /// <exception cref="System.InvalidOperationException">When unknown dash style.</exception>
        private System.Drawing.Drawing2D.DashStyle MapDashStyle(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.DashStyle dashStyle)
        {
            // The variable has no starting value. Each case either assigns it or, in the default
            // branch, throws, so the return always sees an assigned value.
            System.Drawing.Drawing2D.DashStyle mappedDashStyle;
            // Six stored dash styles map to the System.Drawing.Drawing2D value of the same name.
            switch (dashStyle)
            {
                case DashStyle.Custom:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                    break;
                case DashStyle.Dash:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case DashStyle.DashDot:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case DashStyle.DashDotDot:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;
                case DashStyle.Dot:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case DashStyle.Solid:
                    mappedDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                default:
                    // Any other value throws. For example, a stored value outside the six cases
                    // gives the message "Unknown dash style '<value>'." with the value formatted
                    // in the current culture.
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, 
                        "Unknown dash style '{0}'.", dashStyle));
            }

            return mappedDashStyle;
        }

        /// <summary>
        /// Maps the views count.
        /// </summary>
        /// <param name="viewsCount">The serialized views count.</param>
        /// <returns>Instance of <see cref="ViewsCount"/>.</returns>
        private Infrastructure.Common.Controls.LayoutView.ViewsCount MapViewsCount(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount viewsCount)
        {
            // This works the same way as MapDashStyle: every case assigns, and the default throws.
            Infrastructure.Common.Controls.LayoutView.ViewsCount mappedViewsCount;
            // Maps None and one to four views onto the LayoutView ViewsCount of the same name.
            switch (viewsCount)
            {
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount.None:
                    mappedViewsCount = Infrastructure.Common.Controls.LayoutView.ViewsCount.None;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount.OneView:
                    mappedViewsCount = Infrastructure.Common.Controls.LayoutView.ViewsCount.OneView;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount.TwoViews:
                    mappedViewsCount = Infrastructure.Common.Controls.LayoutView.ViewsCount.TwoViews;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount.ThreeViews:
                    mappedViewsCount = Infrastructure.Common.Controls.LayoutView.ViewsCount.ThreeViews;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewsCount.FourViews:
                    mappedViewsCount = Infrastructure.Common.Controls.LayoutView.ViewsCount.FourViews;
                    break;
                default:
                    // An unlisted stored count raises InvalidOperationException with the value in
                    // the message. Through FillUserSettings this ends the whole conversion.
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, 
                        "Unknown views count '{0}'.", viewsCount));
            }

            return mappedViewsCount;
        }

        /// <summary>
        /// Gets the splitter positions.
        /// </summary>
        /// <param name="splitterPositions">The serialized splitter positions.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions"/>.</returns>
        private Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions GetSplitterPositions(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.SplitterPositions splitterPositions)
        {
            // Copies the three split ratios (bottom, main and top) into a new current-format
            // SplitterPositions object.
            return new Infrastructure.Common.Controls.LayoutView.Settings.SplitterPositions
            {
                BottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                MainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                TopSplitPositionRatio = splitterPositions.TopSplitPositionRatio
            };
        }

        /// <summary>
        /// Maps the view user settings.
        /// </summary>
        /// <param name="viewUserSettings">The serialized view user settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer"/>.</returns>
        /// <exception cref="InvalidOperationException">When not supported type of user settings.</exception>
        private Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer MapViewUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsContainer viewUserSettings)
        {
            // Every slot gets a container, even when its stored UserSettings is null. Only
            // ShownViewId and the mapped settings are filled in.
            var container = new Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsContainer();
            container.ShownViewId = viewUserSettings.ShownViewId;
            var userSettings = viewUserSettings.UserSettings;

            // The type tests run in this order, and the first one that matches picks the mapper.
            // Each mapper then casts to the same type that was tested here.
            if (userSettings is Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ResultViewUserSettings)
            {
                container.UserSettings = this.MapResultViewUserSettings(userSettings);
            }
            else if (userSettings is Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapUserSettings)
            {
                container.UserSettings = this.MapHeatMapUserSettings(userSettings);
            }
            else if (userSettings is Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.LcChartUserSettings)
            {
                container.UserSettings = this.MapLcChartUserSettings(userSettings);
            }
            else if (userSettings is Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.GridUserSettings)
            {
                container.UserSettings = this.MapGridViewUserSettings(userSettings);
            }
            else if (userSettings is Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ScatterPlotUserSettings)
            {
                // Scatter plot settings map to the EPG-specific ScatterPlotUserSettings rather
                // than a shared Infrastructure type.
                container.UserSettings = this.MapScatterPlotUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                // A null UserSettings fails every type test and leaves container.UserSettings
                // unset. A non-null object of any other type is rejected, and the message names
                // its runtime type.
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, 
                    "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            // The container returned carries the shown view id, plus mapped settings when they
            // were present.
            return container;
        }

        /// <summary>
        /// Maps the scatter plot user settings.
        /// </summary>
        /// <param name="userSettings">The serialized scatter plot user settings.</param>
        /// <returns>Instance of <see cref="Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.ScatterPlotUserSettings"/>.</returns>
        private Infrastructure.Common.Controls.LayoutView.Settings.ViewUserSettingsBase MapScatterPlotUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsBase userSettings)
        {
            // This is a direct cast. It succeeds because MapViewUserSettings calls this method
            // only after the matching type test.
            var scatterPlotUserSettings = (Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ScatterPlotUserSettings)userSettings;

            // Only the selected gene is carried over into the EPG scatter plot settings.
            return new Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.ScatterPlotUserSettings
            {
                SelectedGene = scatterPlotUserSettings.SelectedGene
            };
        }

        /// <summary>
        /// Maps the result view user settings.
        /// </summary>
        /// <param name="userSettings">The serialized result view user settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.Controls.Grids.ResultViewUserSettings"/>.</returns>
        private Infrastructure.Common.Controls.Grids.ResultViewUserSettings MapResultViewUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsBase userSettings)
        {
            // The cast is safe for the same reason as in the other mappers: the caller has already
            // tested the type.
            var resultViewUserSettings = (Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ResultViewUserSettings)userSettings;

            // The result view holds two grids, the result grid and the statistical grid. Each gets
            // a new GridUserSettings with only its XmlSettings copied from the stored grid.
            var mappedSettings = new Infrastructure.Common.Controls.Grids.ResultViewUserSettings();
            mappedSettings.ResultGridUserSettings = new Infrastructure.Common.Controls.Grids.GridUserSettings();
            mappedSettings.ResultGridUserSettings.XmlSettings = resultViewUserSettings.ResultGridUserSettings.XmlSettings;
            mappedSettings.StatisticalGridUserSettings = new Infrastructure.Common.Controls.Grids.GridUserSettings();
            mappedSettings.StatisticalGridUserSettings.XmlSettings = resultViewUserSettings.StatisticalGridUserSettings.XmlSettings;

            return mappedSettings;            
        }

        /// <summary>
        /// Maps the heat map user settings.
        /// </summary>
        /// <param name="userSettings">The serialized heat map user settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.Controls.HeatMap.HeatMapUserSettings"/>.</returns>
        /// <exception cref="InvalidOperationException">If unsupported heat map type.</exception>
        private Infrastructure.Common.Controls.HeatMap.HeatMapUserSettings MapHeatMapUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsBase userSettings)
        {
            // Checked by MapViewUserSettings before this call, so the cast cannot fail on that
            // path.
            var heatMapUserSettings = (Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapUserSettings)userSettings;
            var mappedHeatMapSettings = new Infrastructure.Common.Controls.HeatMap.HeatMapUserSettings();
            // The legend flag and the selected dye are copied as they are. Only the heat map type
            // needs translating.
            mappedHeatMapSettings.ShowLegend = heatMapUserSettings.ShowLegend;
            mappedHeatMapSettings.SelectedDye = heatMapUserSettings.SelectedDye;
            // Maps the nine listed stored heat map types onto the Infrastructure HeatMapType of
            // the same name.
            switch (heatMapUserSettings.SelectedHeatMapType)
            {
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Cq:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Cq;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Call:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Call;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Concentration:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Concentration;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Epf:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Epf;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Group:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Group;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.TmCount:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.TmCount;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Failure:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Failure;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.CombinedCall:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.CombinedCall;
                    break;
                case Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.HeatMapType.Custom:
                    mappedHeatMapSettings.SelectedHeatMapType = Infrastructure.Common.Controls.HeatMap.HeatMapType.Custom;
                    break;
                default:
                    // Any other stored heat map type throws. This propagates through
                    // MapViewUserSettings and FillUserSettings and ends the conversion.
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, 
                        "Unknown heat map type '{0}'.", heatMapUserSettings.SelectedHeatMapType));
            }

            // The result is placed in the view slot's container by MapViewUserSettings.
            return mappedHeatMapSettings;
        }

        /// <summary>
        /// Maps the lc chart user settings.
        /// </summary>
        /// <param name="userSettings">The serialized lc chart user settings.</param>
        /// <returns>Instance of <see cref="Infrastructure.Common.Controls.Charts.LcChartUserSettings"/>.</returns>
        private Infrastructure.Common.Controls.Charts.LcChartUserSettings MapLcChartUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsBase userSettings)
        {
            // The cast matches the LcChartUserSettings type test in MapViewUserSettings.
            var lcChartUserSettings = (Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.LcChartUserSettings)userSettings;
            var mappedLcChartSettings = new Infrastructure.Common.Controls.Charts.LcChartUserSettings();
            // SelectedDyes is the only chart setting carried into the current model.
            mappedLcChartSettings.SelectedDyes = lcChartUserSettings.SelectedDyes;

            return mappedLcChartSettings;
        }

        /// <summary>
        /// Maps the grid view user settings.
        /// </summary>
        /// <param name="userSettings">The serialized grid view user settings.</param>
        /// <returns>Instance of <see cref="Telvimex.LC120.Infrastructure.Common.Controls.Grids.GridUserSettings"/>.</returns>
        private Infrastructure.Common.Controls.Grids.GridUserSettings MapGridViewUserSettings(Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.ViewUserSettingsBase userSettings)
        {
            // Plain grid views keep their layout only as XmlSettings, which is copied unchanged
            // into a new GridUserSettings.
            var gridUserSettings = (Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.SchemasV1.GridUserSettings)userSettings;            

            return new Infrastructure.Common.Controls.Grids.GridUserSettings
            {
                XmlSettings = gridUserSettings.XmlSettings
            };
        }

        #region IEpgDataModelConverter Members

        /// <summary>
        /// Converts the serialized Endpoint Genotyping data model, compatibility checks if required 
        /// and creates a data model.
        /// </summary>
        /// <param name="dataModel">The serialized Endpoint Genotyping data model.</param>
        /// <returns>Endpoint Genotyping data model.</returns>
        ModuleData IEpgDataModelConverter.Convert(XmlElement[] dataModel)
        {
            // This entry point is reachable only through an IEpgDataModelConverter reference. It
            // hands the stored XML elements to the inherited Convert, for which this class
            // supplies the BuildDataModel and Serialize overrides.
            return base.Convert(dataModel);
        }

        #endregion
    }
}
