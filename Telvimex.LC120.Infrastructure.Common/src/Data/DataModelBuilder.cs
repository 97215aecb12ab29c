namespace Telvimex.LC120.Infrastructure.Common.Data
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;

	using log4net;
	using Microsoft.Practices.CompositeUI.EventBroker;
	using Telvimex.LC120.Core;
	using Telvimex.LC120.Infrastructure.Common.DataModel;
	using Telvimex.LC120.Infrastructure.Interface;
	using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
	using Telvimex.LC120.Infrastructure.Interface.Constants;
	using Telvimex.LC120.Infrastructure.Interface.DomainModel;
	using Telvimex.LC120.Infrastructure.Interface.Services;

	/// <summary>
	/// The /// DataModelBuilder&lt;TDataModel, TDataSource&gt; represents the,
	/// base object for builders creating data models.
	/// </summary>
	/// <typeparam name="TDataModel">The type of the data model.</typeparam>
	/// <typeparam name="TDataSource">The type of the data source.</typeparam>
	public abstract class DataModelBuilder<TDataModel, TDataSource> : IDisposable
		where TDataModel : DataModelBase<TDataSource>
		where TDataSource : DataSourceBase
	{
		#region Constants and Fields

		/// <summary>
		/// The default value for data source color.
		/// </summary>
		protected static readonly Color DefaultDataSourceColor = Color.FromArgb(155, 67, 123, 181);
		/// <summary>
		/// One logger per closed generic type, since static fields are not shared across different
		/// type arguments.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger((typeof(DataModelBuilder<TDataModel, TDataSource>)));
		private AnalyticalViewsControllerBase analyticalViewsControllerBase;
		private TDataModel dataModel;
		private IDirtyStateManager dirtyStateManager;
		private DomainModelContainer domainModelContainer;
		private DimExperiment experiment;
		private IGlobalConfigurationService globalConfigurationService;
		private int? lastAmplificationCycle;
		private Size? plateSize;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the /// DataModelBuilder&lt;TDataModel, TDataSource&gt; class.
		/// </summary>
		/// <param name="domainModelContainer">The domain model container.</param>
		/// <param name="analyticalViewsControllerBase">The a controller base object.</param>
		/// <param name="dirtyStateManager">The /// dirty state manager.</param>
		/// <param name="globalConfigurationService">The /// global configuration service.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="domainModelContainer"/> is <see langword="null"/>.
		/// <para>-or-</para>
		/// <para><paramref name="globalConfigurationService"/> is <see langword="null"/>.</para></exception>
		/// <exception cref="System.InvalidOperationException">The domain model container does not contain any experiment.</exception>
		public DataModelBuilder(
			DomainModelContainer domainModelContainer,
			AnalyticalViewsControllerBase analyticalViewsControllerBase,
			IDirtyStateManager dirtyStateManager,
			IGlobalConfigurationService globalConfigurationService)
		{
			if (domainModelContainer == null)
			{
				throw new ArgumentNullException("domainModelContainer");
			}

			if (globalConfigurationService == null)
			{
				throw new ArgumentNullException("globalConfigurationService");
			}

			this.domainModelContainer = domainModelContainer;
			this.analyticalViewsControllerBase = analyticalViewsControllerBase;
			this.dirtyStateManager = dirtyStateManager;
			this.globalConfigurationService = globalConfigurationService;
			this.experiment = domainModelContainer.Experiment;
			if (this.experiment == null)
			{
				throw new InvalidOperationException("Data model builder needs a domain model containing at least one experiment.");
			}

			// Read once here; later changes to the experiment do not update this value.
			this.lastAmplificationCycle = this.experiment.GetFirstAmplificationStepFinalCycle();

			// Only the first run sets the plate size; with no run PlateSize stays null and
			// InitializeDataSource fails on PlateSize.Value.
			DimRun dimRun = this.experiment.DimRun.FirstOrDefault();
			if (dimRun != null)
			{
				this.plateSize = new Size(dimRun.PlateColumnsCount, dimRun.PlateRowsCount);
			}

			// Without a controller the builder never subscribes, so domain model changes do not
			// reach UpdateDataModel.
			if (this.analyticalViewsControllerBase != null)
			{
				// Handlers are looked up by method name, so renaming DomainModelChangedHandler
				// breaks this subscription and the removal in Dispose. UserInterface runs the
				// handler on the UI thread.
				this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://DomainModelChanged"].AddSubscription(
					this,
					"DomainModelChangedHandler",
					this.AnalyticalViewsControllerBase.WorkItem,
					ThreadOption.UserInterface);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the data model.
		/// </summary>
		public TDataModel DataModel
		{
			get { return this.dataModel; }
			protected set { this.dataModel = value; }
		}

		/// <summary>
		/// Gets the controller base.
		/// </summary>
		/// <value>
		/// The controller base.
		/// </value>
		protected AnalyticalViewsControllerBase AnalyticalViewsControllerBase
		{
			get { return this.analyticalViewsControllerBase; }
		}

		/// <summary>
		/// Gets the dirty state manager.
		/// </summary>
		/// <value>
		/// The dirty state manager.
		/// </value>
		protected IDirtyStateManager DirtyStateManager
		{
			get { return dirtyStateManager; }
		}

		/// <summary>
		/// Gets the domain model container.
		/// </summary>
		/// <value>
		/// The domain model container.
		/// </value>
		protected DomainModelContainer DomainModelContainer
		{
			get { return this.domainModelContainer; }
		}

		/// <summary>
		/// Gets the first experiment.
		/// </summary>
		/// <value>
		/// The experiment.
		/// </value>
		protected DimExperiment Experiment
		{
			get { return this.experiment; }
		}

		/// <summary>
		/// Gets the global configuration service.
		/// </summary>
		/// <value>
		/// The global configuration service.
		/// </value>
		protected IGlobalConfigurationService GlobalConfigurationService
		{
			get { return this.globalConfigurationService; }
		}

		/// <summary>
		/// Gets the last amplification cycle.
		/// </summary>
		/// <value>
		/// The last amplification cycle.
		/// </value>
		protected int? LastAmplificationCycle
		{
			get { return lastAmplificationCycle; }
		}

		/// <summary>
		/// Gets or sets the size of the plate.
		/// </summary>
		/// <value>
		/// The size of the plate.
		/// </value>
		protected Size? PlateSize
		{
			get { return plateSize; }
			set { plateSize = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Handles the <see cref="E:Telvimex.LC120.Infrastructure.Interface.BusinessEntities.AnalyticalViewsControllerBase.DomainModelChanged"/> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="AnalyticalViewsControllerBase.DomainModelChangedEventArgs"/> instance containing the event data.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "CAB event handler.")]
		public void DomainModelChangedHandler(object sender, DomainModelChangedEventArgs e)
		{
			// A null argument is ignored, so no update happens.
			if (e != null)
			{
				UpdateDataModel(e.ScopeOfChanges);
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removes the subscription first, so no event arrives while fields are being
				// nulled. Without this the event broker could still call a disposed builder.
				if (analyticalViewsControllerBase != null)
				{
					this.AnalyticalViewsControllerBase.WorkItem.EventTopics["topic://DomainModelChanged"].RemoveSubscription(
						this,
						"DomainModelChangedHandler");
				}

				this.domainModelContainer = null;
				this.experiment = null;
				this.dataModel = default(TDataModel);
				this.analyticalViewsControllerBase = null;
				this.dirtyStateManager = null;
				this.globalConfigurationService = null;
			}
		}

		/// <summary>
		/// Gets the dye order definition.
		/// </summary>
		/// <returns>
		/// A sequence of dye names.
		/// </returns>
		protected IEnumerable<string> GetDyeOrderDefinition()
		{
			// Returns an empty list when the container is already released, so callers need not
			// check for null.
			IEnumerable<string> dyeOrderDefinition = new List<string>();

			if (domainModelContainer != null)
			{
				dyeOrderDefinition = domainModelContainer.GetDyeOrderDefinition();
			}

			return dyeOrderDefinition;
		}

		/// <summary>
		/// Gets the valid fact graphs.
		/// </summary>
		/// <returns>
		/// A sequence of fact graphs.
		/// </returns>
		protected virtual IEnumerable<FactGraph> GetValidFactGraphs()
		{
			// Reactions whose category business key is 5 are left out. Graphs are sorted by
			// numeric position, then by dye name, so well 10 follows well 9 rather than well 1.
			var query = from r in experiment.DimReaction
			            from g in r.FactGraph
			            where !(r.DimCategory.BusinessKey == 5)
			            orderby int.Parse(g.DimReaction.DimPosition.Name, NumberStyles.Any, CultureInfo.InvariantCulture), g.DimGene.DimCategory.Name
			            select g;

			// ToArray runs the query now, so results reflect the experiment as it is at this call.
			return query.ToArray();
		}

		/// <summary>
		/// Initializes the data source data.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		/// <param name="factGraph">The fact graph.</param>
		/// <param name="number">The number.</param>
		/// <exception cref="System.ArgumentNullException">factGraph</exception>
		/// <exception cref="Telvimex.LC120.Core.PositionStringException">The position of the fact graph could not be converted from string to point.</exception>
		/// <exception cref="Telvimex.LC120.Core.NumberToPositionException">The position of the fact graph could not be converted from number to string.</exception>
		/// <exception cref="Telvimex.LC120.Core.ColorToStringException">Cannot convert a condition color to a string.</exception>
		/// <exception cref="FormatException">
		/// The template color ARGB value is not in the expected format.</exception>
		protected virtual void InitializeDataSource(TDataSource dataSource, FactGraph factGraph, int number)
		{
			if (factGraph == null)
			{
				throw new ArgumentNullException("factGraph");
			}

			dataSource.GraphId = factGraph.ID;
			// The numeric position is turned into a plate position string for this plate size.
			// PlateSize must be set, or Value throws InvalidOperationException.
			dataSource.Position = NumberToPositionConverter.Convert(factGraph.DimReaction.DimPosition.Name, this.PlateSize.Value);
			Point point = PositionStringToPointConverter.Convert(dataSource.Position);
			// X goes to the row and Y to the column, following the point the converter returns.
			dataSource.RowIndex = point.X;
			dataSource.ColumnIndex = point.Y;
			dataSource.Number = number;
			dataSource.Dye = factGraph.DimGene.DimCategory.Name;
			dataSource.SampleName = factGraph.DimReaction.SampleDescription;
			dataSource.SampleType = factGraph.DimReaction.DimCategory.Name;
			dataSource.SampleTypeKey = factGraph.DimReaction.DimCategory.BusinessKey;
			dataSource.SampleTypeColor = ColorToStringConverter.ConvertBack(factGraph.DimReaction.DimCategory.Color);
			// Undefined genes get the configured default name, so every data source has a gene
			// name.
			dataSource.GeneName =
				factGraph.DimGene.IsDefined == true
				? factGraph.DimGene.TargetId
				: this.GlobalConfigurationService.GetGlobalConfiguration().SampleEditorConstraintConfiguration.DefaultGeneName;
			dataSource.Notes = factGraph.DimReaction.Note;
			dataSource.PreparationNote = factGraph.DimReaction.PreparationNote;
			// With no condition the name is an empty string, never null.
			if (factGraph.DimReaction.DimCondition != null)
			{
				dataSource.ConditionName = factGraph.DimReaction.DimCondition.Name;
			}
			else
			{
				dataSource.ConditionName = string.Empty;
			}

			// The default colour is applied first so a missing or unparsable template colour still
			// leaves a colour set. DefaultColor is only set when the template colour parses.
			dataSource.Color = DefaultDataSourceColor;
			int argb;
			// NumberStyles.Any and the invariant culture keep parsing the same on every machine
			// locale.
			if (!string.IsNullOrEmpty(factGraph.TemplateColor) && int.TryParse(factGraph.TemplateColor, NumberStyles.Any, CultureInfo.InvariantCulture, out argb))
			{
				dataSource.Color = Color.FromArgb(argb);
				dataSource.DefaultColor = dataSource.Color;
			}
		}

		/// <summary>
		/// Creates the data source.
		/// </summary>
		/// <param name="factGraph">The fact graph.</param>
		/// <param name="meltingStepId">Identifier of the melting step.</param>
		/// <returns>
		/// The data source.
		/// </returns>
		protected abstract TDataSource CreateDataSource(FactGraph factGraph, Guid? meltingStepId);

		/// <summary>
		/// Updates the data model.
		/// </summary>
		/// <param name="scopeOfChanges">The scope of changes.</param>
		protected abstract void UpdateDataModel(ScopeOfChanges scopeOfChanges);

		#endregion
	}
}
