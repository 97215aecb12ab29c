/*
 * Tracks, for one work item, which modules hold unsaved changes and which elements are still
 * loading, and gives access to the experiment domain model kept in the work item's State under
 * ExperimentDomainModelKey. Module data is read and written through that container, keyed by the
 * single experiment id found in the study. The loading set drives Loaded, and LoadedStateChanged
 * is raised only when AddElementBeingLoaded or RemoveElementBeingLoaded flips it.
 * DomainModelChanged passes a change on to every child work item except the one that started it.
 * The Disposed hook is only attached in Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using System.Globalization;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Interface.BusinessEntities
{
    public class ExperimentWorkItemController : WorkItemController
    {
        /// <summary>
        /// Gets a value indicating whether all modules in the domain model have been initialized or are still loading.
        /// </summary>
        public bool Loaded
        {
            get
            {
                // True exactly when the loading set is empty, so it is also true before any
                // element has been added.
                return this.elementsInLoadingState.Count == 0;
            }
        }

        /// <summary>
        /// Occurs when the <see cref="Loaded"/> property changes.
        /// </summary>
        public event EventHandler LoadedStateChanged;

        /// <summary>
        /// Raises the <see cref="LoadedStateChanged"/> event.
        /// </summary>
        /// <param name="eventArgs">The event data.</param>
        protected void OnDataBuildingError(EventArgs eventArgs)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            EventHandler temp = this.LoadedStateChanged;
            if (temp != null)
            {
                temp(this, eventArgs);
            }
        }


        /// <summary>
        /// Ids of modules with unsaved changes. SetDirtyFlag adds each id at most once, so the list
        /// works as a set, and IsDirty is true while any id remains.
        /// </summary>
        List<string> modulesWithChagesToPersist = new List<string>();

        public bool IsDirty
        {
            get
            {
                return modulesWithChagesToPersist.Count > 0;
            }
        }


        public void ClearDirtyFlag()
        {
            modulesWithChagesToPersist.Clear();
        }


        public bool IsModuleDirty(string moduleId)
        {
            return modulesWithChagesToPersist.Contains(moduleId);
        }

        public void SetDirtyFlag(string moduleId, bool isDirty)
        {
            // Only two of the four cases change the list: a present id with isDirty false is
            // removed, and an absent id with isDirty true is added. Repeating a call with the same
            // value leaves the list unchanged.
            if (modulesWithChagesToPersist.Contains(moduleId))
            {
                if(!isDirty)
                    modulesWithChagesToPersist.Remove(moduleId);
            }
            else
            {
                if(isDirty)
                    modulesWithChagesToPersist.Add(moduleId);
            }
        }

        /// <summary>
        /// Ids of elements still loading; Loaded is derived from this set being empty.
        /// </summary>
        HashSet<string> elementsInLoadingState = new HashSet<string>();


        #region IWorkItemController Members

        /// <summary>
        /// Activates the work item.
        /// </summary>
        public void ActivateWorkItem()
        {
        }

        /// <summary>
        /// Forwards a domain model change to the other child work items.
        /// </summary>
        /// <param name="initiatingWorkItem">The initiating work item.</param>
        /// <param name="scopeOfChanges">The scope of changes.</param>
        public void DomainModelChanged(WorkItem initiatingWorkItem, ScopeOfChanges scopeOfChanges)
        {
            // Each child of this controller's work item gets the topic except the initiating one,
            // which is compared by reference and so is not notified of its own change.
            foreach (KeyValuePair<string, WorkItem> item in WorkItem.WorkItems)
            {
                if (item.Value != initiatingWorkItem)
                {
                    // A fresh args object per child keeps one receiver's changes to ScopeOfChanges
                    // from reaching the others.
                    DomainModelChangedEventArgs e = new DomainModelChangedEventArgs()
                    {
                        ScopeOfChanges = scopeOfChanges,
                    };

                    // Descendants scope publishes on that child and the work items beneath it.
                    item.Value.EventTopics[EventTopicNames.DomainModelChanged].Fire(this,
                        e, item.Value, PublicationScope.Descendants);
                }
            }
        }

        /// <summary>
        /// Gets the available categories.
        /// </summary>
        public DimCategory[] GetAvailableCategories()
        {
            // An empty array is returned when there is no work item, or when the state entry is
            // missing or is not a DomainModelContainer. Callers can therefore enumerate the result
            // without checking for null.
            DimCategory[] categories = new DimCategory[0];

            if (WorkItem != null)
            {
                DomainModelContainer container = WorkItem.State[Infrastructure.Interface.Constants.InfrastructureConstants.ExperimentDomainModelKey] as DomainModelContainer;
                if (container != null)
                    return container.AvailableCategories.ToArray();
            }

            return categories;
        }

        /// <summary>
        /// Gets the domain model.
        /// </summary>
        /// <returns>Returns DimStudy</returns>
        public DimStudy GetDomainModel()
        {
            // Stays null when there is no work item or no container.
            DimStudy dimStudy = null;

            if (WorkItem != null)
            {
                DomainModelContainer container = WorkItem.State[Infrastructure.Interface.Constants.InfrastructureConstants.ExperimentDomainModelKey] as DomainModelContainer;
                if (container != null)
                    dimStudy = container.DimStudy;
            }
            return dimStudy;
        }

        /// <summary>
        /// Gets the domain model container.
        /// </summary>
        /// <returns>Returns domain model container</returns>
        public DomainModelContainer GetDomainModelContainer()
        {
            DomainModelContainer container = null;

            if (WorkItem != null)
            {
                container = (WorkItem.State[Infrastructure.Interface.Constants.InfrastructureConstants.ExperimentDomainModelKey] as DomainModelContainer);
            }
            return container;
        }

        /// <summary>
        /// Calculates the dye thresholds for the given dye
        /// </summary>
        /// <param name="dyeNames">Dye names</param>
        /// <returns>Calculated threshold parameters for the given dyes</returns>
        public Dictionary<String, double> GetDyeThresholds(params string[] dyeNames)
        {
            var service = this.WorkItem.Services.Get<ICalculationService>();

            // dyeNames is passed only to the service; the dictionary keys come from the dye
            // categories in the domain model.
            var channelThresholds = service.GetChannelThresholdDefinition(dyeNames);

            // Each category whose QualifierKey equals Dye (2) becomes an entry: its Name maps to
            // the threshold at the index parsed from its Qualifier text, so a dye with Qualifier
            // "1" gets channelThresholds[1]. A non-numeric Qualifier throws FormatException, and
            // two dye categories with the same Name make ToDictionary throw ArgumentException.
            var result = this.GetAvailableCategories()
                        .Where(x => (x.QualifierKey == (short)CategoryQualifier.Dye))
                        .ToDictionary(dye => dye.Name,
                                      dye => channelThresholds[Int32.Parse(dye.Qualifier, CultureInfo.InvariantCulture)]);

            return result;
        }

        /// <summary>
        /// Gets the module data.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        public ModuleData GetModuleData(string moduleId)
        {
            // Stays null when the state holds no container.
            ModuleData data = null;
            DomainModelContainer container = WorkItem.State[InfrastructureConstants.ExperimentDomainModelKey] as DomainModelContainer;

            if (container != null)
            {
                // SelectMany flattens every project's experiments to their ids; Single throws
                // InvalidOperationException unless the whole study has exactly one experiment.
                string experimentId = container.DimStudy.DimProject.SelectMany(p => p.DimExperiment, (p, e) => e.ExperimentId).Single();
                data = container.GetModuleData(experimentId, moduleId);
            }

            return data;
        }

        #endregion

        public override void Run()
        {
            // base.Run runs first. The Disposed handler is attached only here, so only a
            // controller that was run drops its dirty-module list on disposal.
            base.Run();

            WorkItem.Disposed += new EventHandler(WorkItem_Disposed);
        }

        #region IWorkItemController Members

        /// <summary>
        /// Runs the work item.
        /// </summary>
        public void RunWorkItem()
        {
        }

        /// <summary>
        /// Sets the module data.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="data">The data.</param>
        public void SetModuleData(string moduleId, ModuleData data)
        {
            DomainModelContainer container = WorkItem.State[InfrastructureConstants.ExperimentDomainModelKey] as DomainModelContainer;

            if (container != null)
            {
                // Same experiment lookup as GetModuleData; with no container the write is skipped
                // without notice.
                string experimentId = container.DimStudy.DimProject.SelectMany(p => p.DimExperiment, (p, e) => e.ExperimentId).Single();
                container.WriteModuleData(experimentId, moduleId, data);
            }
        }

        #endregion

        public void AddElementBeingLoaded(string elementId)
        {
            if (elementId == null)
                throw new ArgumentNullException("elementId");

            // Loaded is sampled before the change so the event fires only on a transition.
            // Starting empty, adding "a" raises it (true to false), adding "b" does not, removing
            // "a" does not, and removing "b" raises it again (false to true).
            bool wasLoaded = this.Loaded;

            // An id already present is left as it is, so one removal clears it however often it
            // was added.
            if (!this.elementsInLoadingState.Contains(elementId))
            {
                this.elementsInLoadingState.Add(elementId);
            }

            if (this.Loaded != wasLoaded)
            {
                this.OnDataBuildingError(EventArgs.Empty);
            }
        }

        public void RemoveElementBeingLoaded(string elementId)
        {
            if (elementId == null)
                throw new ArgumentNullException("elementId");

            bool wasLoaded = this.Loaded;

            // An unknown id is ignored; Loaded cannot change, so no event is raised.
            if (this.elementsInLoadingState.Contains(elementId))
            {
                this.elementsInLoadingState.Remove(elementId);
            }

            if (this.Loaded != wasLoaded)
            {
                this.OnDataBuildingError(EventArgs.Empty);
            }
        }

        void WorkItem_Disposed(object sender, EventArgs e)
        {
            // Drops the dirty-module list once the work item is disposed.
            this.modulesWithChagesToPersist = null;
        }
    }
}
