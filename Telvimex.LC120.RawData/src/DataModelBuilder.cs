/*
 * Builds and maintains the raw data workspace's model, with one RawDataSource row for each valid
 * fact graph of the experiment, plus melting steps and replicate information. BuildDataModel must
 * run first: it creates the binding list, restores layout user settings when saved module XML is
 * given, and subscribes to ListChanged so that later row edits mark the experiment dirty.
 * UpdateDataModel rebuilds the rows from the domain model, carries each surviving row's exclusion
 * and colors over by graph id, and keeps its own rebinding from setting the dirty flag.
 * UpdateDomainModel writes exclusion and color back to the fact graphs, and Dispose removes the
 * ListChanged subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using log4net;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Data;
using Telvimex.LC120.Infrastructure.Common.DataModel;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.RawData.Constants;
using Telvimex.LC120.RawData.Properties;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// This class provides means for building the data model used by the raw data workspace.
    /// </summary>
    public class DataModelBuilder : DataModelBuilder<RawDataModel, RawDataSource>
    {
        #region --- fields ---

        /// <summary>
        /// Gives the default color for a plate position name; InitializeDataSource uses it for
        /// every row.
        /// </summary>
        private IColorResolvers colorResolver;
        /// <summary>
        /// Gates DataSource_ListChanged. It is cleared only around ResetBindings in
        /// UpdateDataModel, so the reset event raised there does not mark the experiment dirty.
        /// </summary>
        private bool handleDataSourceChange = true;

        #endregion

        #region --- constructors ---

        /// <summary>
        /// The base constructor runs first with the same arguments. PlateSize must hold a value
        /// before CreateDataModel is called, because that method reads PlateSize.Value.
        /// </summary>
        public DataModelBuilder(DomainModelContainer domainModelContainer, IDirtyStateManager dirtyStateManager, AnalyticalViewsControllerBase analyticalViewsControllerBase, IGlobalConfigurationService globalConfigurationService, IColorResolvers colResolver)
            : base(domainModelContainer, analyticalViewsControllerBase, dirtyStateManager, globalConfigurationService)
        {
            // This check runs only after the base constructor has already received the argument.
            if (analyticalViewsControllerBase == null)
            {
                throw new ArgumentNullException("analyticalViewsControllerBase");
            }

            if (colResolver == null)
            {
                throw new ArgumentNullException("colResolver");
            }

            this.colorResolver = colResolver;

            if (!PlateSize.HasValue)
            {
                // Load Plate Size from the global configuration if not set
                PlateSize = GlobalConfigurationService.GetGlobalConfiguration().PlateSize;
            }

            // Create a new instance of the model and attach it to the DataModel property
            CreateDataModel();
        }

        #endregion

        #region --- methods ---

        /// <summary>
        /// Relies on PlateSize having a value, which the constructor takes from the global
        /// configuration if none is set.
        /// </summary>
        private void CreateDataModel()
        {
            DataModel = new RawDataModel();

            DataModel.PlateSize = PlateSize.Value;
            DataModel.DyeOrderDefinition = GetDyeOrderDefinition();
        }

        /// <summary>
        /// Numbers rows from 1 in enumeration order, so the third valid fact graph gets number 3.
        /// No melting step id is passed, and no valid graphs gives an empty list.
        /// </summary>
        private IList<RawDataSource> ExtractData()
        {
            List<RawDataSource> rawDataSourceList = new List<RawDataSource>();

            IEnumerable<FactGraph> validFactGraphs = GetValidFactGraphs();
            int graphCounter = 1;

            foreach (FactGraph validFactGraph in validFactGraphs)
            {
                RawDataSource rawSource = CreateDataSource(validFactGraph, default(Guid?));
                InitializeDataSource(rawSource, validFactGraph, graphCounter++);

                rawDataSourceList.Add(rawSource);
            }

            return rawDataSourceList;
        }

        /// <summary>
        /// Builds MeltingSteps in DataModel.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        private void FillMeltingSteps(DimExperiment experiment)
        {
            // Clearing first keeps a second build from duplicating the steps.
            DataModel.MeltingSteps.Clear();
            // Id comes from the step's ID, but the points to leave out are looked up by the step's
            // Number.
            DataModel.MeltingSteps.AddRange(from s in experiment.GetMeltingSteps() select new RawDataModel.MeltingStep() { Name = s.ThermalProgram.Name, Id = s.ID, PointsToLeaveOutCount = experiment.GetMeltingPointsToLeaveOut(s.Number) });
        }

        #region --- load module data and layout manager user settings into data model ---

        /// <summary>
        /// Deserializes in two stages: first the outer rawData schema, then its any-elements into a
        /// UserConfigurationContainer. Only InvalidOperationException is caught; it is logged and
        /// the method returns, leaving the model's current LayoutManagerUserSettings unchanged.
        /// </summary>
        private void LoadModuleDataIntoDataModel(XmlElement[] instanceData)
        {
            // Deserialize
            ModuleDataSchema.rawData moduleData = null;

            try
            {
                moduleData = Core.XmlHelpers.Deserialize<ModuleDataSchema.rawData>(instanceData);
            }
            catch (InvalidOperationException ioe)
            {
                log.Error("Error while deserializing RawData serialized data.", ioe);
                return;
            }

            // parsing ok
            if (moduleData != null && moduleData.layoutUserSettings != null)
            {
                // extract for deserialization
                XmlElement[] xmlElements = moduleData.layoutUserSettings.Any;

                UserConfigurationContainer userConfigurationContainer = null;

                try
                {
                    userConfigurationContainer = Core.XmlHelpers.Deserialize<UserConfigurationContainer>(xmlElements, ViewUserSettingTypes.SupportedTypes);
                }
                catch (InvalidOperationException ioe)
                {
                    log.Error("Error while deserializing RawData layout user settings data.", ioe);
                    return;
                }

                if (userConfigurationContainer != null)
                {
                    DataModel.LayoutManagerUserSettings = userConfigurationContainer;
                }
                else
                {
                    // An empty settings result only logs a warning, so the model keeps its
                    // existing layout settings.
                    log.Warn("Raw Data layout settings not available.");
                }
            }
            else
            {
                log.Warn("Raw Data layout settings not available.");
            }
        }

        #endregion --- load module data and layout manager user settings into data model ---

        /// <summary>
        /// Creates a new DataSource for a FactGraph object.
        /// </summary>
        /// <param name="factGraph">The FactGraph object.</param>
        /// <returns>A newly initialized DataSource.</returns>
        protected override RawDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId)
        {
            // The melting step id is ignored, and every row gets the base class's
            // LastAmplificationCycle.
            return new RawDataSource(factGraph, LastAmplificationCycle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the subscription made in BuildDataModel, so the list no longer calls back
                // into this builder.
                DataModel.DataSource.ListChanged -= new ListChangedEventHandler(DataSource_ListChanged);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills a given DataSource with a given FactGraph.
        /// </summary>
        /// <param name="dataSource">The DataSource.</param>
        /// <param name="factGraph">The FactGraph.</param>
        protected override void InitializeDataSource(RawDataSource dataSource, FactGraph factGraph, int number)
        {
            // Initialize base properties
            base.InitializeDataSource(dataSource, factGraph, number);

            // RawData specific initializing

            // Excluded
            if (factGraph.IsExcluded != null)
            {
                // A missing exclusion flag counts as not excluded.
                dataSource.Excluded = factGraph.IsExcluded.Value;
            }
            else
            {
                dataSource.Excluded = false;
            }

            // Concentration, known for the standards
            if (factGraph.DimReaction.DimCategory.Name == SampleType.Standard.GetDescription())
            {
                // Only the Standard category keeps a concentration, matched by comparing the
                // category name with the enum's description text. Other categories get null even
                // when GeneConcentration has a value.
                dataSource.Concentration = factGraph.GeneConcentration;
            }
            else
            {
                dataSource.Concentration = null;
            }

            // ConditionName
            if (factGraph.DimReaction.DimCondition != null)
            {
                // A missing condition gives an empty string, not null.
                dataSource.ConditionName = factGraph.DimReaction.DimCondition.Name;
            }
            else
            {
                dataSource.ConditionName = string.Empty;
            }

            // Color
            var defaultColor = this.colorResolver.GetDefaultColorForPosition(factGraph.DimReaction.DimPosition.Name);
            // Starts with the position's default color; a stored color that parses replaces it
            // below.
            dataSource.Color = defaultColor;

            int intColor;

            // The stored color is an ARGB int written as decimal text, the form UpdateDomainModel
            // produces. For example, "-65536" is 0xFFFF0000, which is opaque red. Text that does
            // not parse leaves the default color.
            if (!string.IsNullOrEmpty(factGraph.Color) && int.TryParse(factGraph.Color, out intColor))
            {
                dataSource.Color = Color.FromArgb(intColor);
            }

            // DefaultColor is always the position color, even when a stored color overrides Color.
            dataSource.DefaultColor = defaultColor;
        }

        /// <summary>
        /// Updates the data model.
        /// </summary>
        /// <param name="scopeOfChanges"></param>
        protected override void UpdateDataModel(ScopeOfChanges scopeOfChanges)
        {
            // List events are switched off so that clearing and re-adding rows raise no per-item
            // ListChanged, and therefore no dirty flag.
            DataModel.StartInitialization(DataModelInitializationType.Update);
            DataModel.DataSource.RaiseListChangedEvents = false;

            // The old rows are copied out before Clear so their user edits can still be read
            // afterwards.
            RawDataSource[] currentItems = DataModel.DataSource.ToArray();

            DataModel.DataSource.Clear();

            IList<RawDataSource> newDataSource = ExtractData();

            foreach (RawDataSource item in newDataSource)
            {
                // Rows are matched by GraphId. Graphs with no old row keep the values set by
                // InitializeDataSource, and old rows whose graph is gone are dropped.
                RawDataSource itemToUpdate = currentItems.FirstOrDefault(i => i.GraphId == item.GraphId);

                if (itemToUpdate != null)
                {
                    // Only exclusion and the two colors carry over; every other field comes fresh
                    // from the domain model.
                    item.Excluded = itemToUpdate.Excluded;
                    item.Color = itemToUpdate.Color;
                    item.DefaultColor = itemToUpdate.DefaultColor;
                }

                DataModel.DataSource.Add(item);
            }

            // Build info about related replicates
            Dictionary<string, IEnumerable<FactGraph>> replicates = Experiment.GetFactGraphsByReplicate();
            // Replicate data is filled only after every row has been added, so it sees the full
            // list.
            DataModel.DataSource.FillReplicateData(replicates, PlateSize.Value);

            DataModel.DataSource.RaiseListChangedEvents = true;

            // ResetBindings raises a reset event; with the gate closed, that event does not set
            // IsDirty. The finally block reopens the gate even if a handler throws.
            handleDataSourceChange = false;

            try
            {
                DataModel.DataSource.ResetBindings();
            }
            finally
            {
                handleDataSourceChange = true;
            }

            DataModel.FinishInitialization();
        }

        #endregion

        /// <summary>
        /// While the gate is open, any change to the list, such as an edit, an add or a remove,
        /// sets the dirty flag.
        /// </summary>
        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (handleDataSourceChange)
            {
                DirtyStateManager.IsDirty = true;
            }
        }

        /// <summary>
        /// Non-null instanceData means saved module data is being loaded and selects Load
        /// initialization; null selects New.
        /// </summary>
        public void BuildDataModel(XmlElement[] instanceData)
        {
            log.Debug("Building experiment Raw Data model.");

            DataModelInitializationType initializationType = DataModelInitializationType.New;
            if (instanceData != null)
            {
                initializationType = DataModelInitializationType.Load;
            }

            DataModel.StartInitialization(initializationType);

            // The extracted rows are wrapped in a new BindingList, which replaces any earlier data
            // source.
            BindingList<RawDataSource> dataSource = new BindingList<RawDataSource>(ExtractData());

            DataModel.DataSource = dataSource;
            FillMeltingSteps(Experiment);

            // Build info about related replicates
            Dictionary<string, IEnumerable<FactGraph>> replicates = Experiment.GetFactGraphsByReplicate();
            DataModel.DataSource.FillReplicateData(replicates, PlateSize.Value);

            if (instanceData != null)
            {
                // Layout user settings are restored only when saved data is present.
                LoadModuleDataIntoDataModel(instanceData);
            }

            // Subscribing last means none of the setup above marks the experiment dirty.
            DataModel.DataSource.ListChanged += new ListChangedEventHandler(DataSource_ListChanged);

            DataModel.FinishInitialization();
        }

        /// <summary>
        /// A graph with no matching row is left unchanged. SingleOrDefault throws if two rows share
        /// a GraphId.
        /// </summary>
        public void UpdateDomainModel()
        {
            IEnumerable<FactGraph> validFactGraphs = GetValidFactGraphs();

            foreach (FactGraph factGraph in validFactGraphs)
            {
                RawDataSource dataRow = DataModel.DataSource.Where(d => d.GraphId.Equals(factGraph.ID)).SingleOrDefault();

                if (dataRow != null)
                {
                    factGraph.IsExcluded = dataRow.Excluded;
                    // The color is written as its ARGB int in invariant decimal text, the same
                    // form InitializeDataSource parses back.
                    factGraph.Color = dataRow.Color.ToArgb().ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        #region Fields (1)

        /// <summary>
        /// The class logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataModelBuilder));

        #endregion Fields
    }
}
