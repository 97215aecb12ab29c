/*
 * Manages the analysis instances of one experiment. Each instance is created through a registered
 * analysis module, shown as a tab page and mirrored as a DimAnalysis record in the experiment's
 * domain model. When the view is ready, the saved "Analysis" module data (one general XML part and
 * one calculated XML part) is deserialized, and each instance that passes validation is re-added
 * through AddAnalysis. On the ExperimentSaving event, each tab's current data is pulled from its
 * module and serialized back into the two parts. Tab pages are linked to instances through their
 * Tag, which holds an AnalysisInstanceInfo. AddAnalysis only succeeds for module ids that
 * InitializeModuleList has already registered.
 */
using System.Globalization;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData;
using Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData;
using Telvimex.LC120.Analysis.Properties;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using System.Xml;
using DevExpress.XtraTab;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using log4net;

    public class AnalysisViewPresenter : Presenter<IAnalysisView>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisViewPresenter));
        private readonly IWindowsProviderService windowsProviderService;

        /// <summary>
        /// Modules keyed by their Id, filled by InitializeModuleList; Dictionary.Add throws
        /// ArgumentException if two modules share an Id. Every lookup of an instance's ModuleId
        /// goes through here.
        /// </summary>
        private Dictionary<string, IAnalysisModule> aviableAnalysisModulesDictionary = new Dictionary<string, IAnalysisModule>();
        private List<string> disabledModules = new List<string>();
        /// <summary>
        /// Instance id to AnalysisInstanceInfo for every instance AddAnalysis attached to a tab;
        /// OnCloseView walks it to release each instance in its module.
        /// </summary>
        private Dictionary<string, AnalysisInstanceInfo> openedAnalyses = new Dictionary<string, AnalysisInstanceInfo>();
        /// <summary>
        /// Holds the same keys as the module dictionary, because both are added together in
        /// InitializeModuleList, so the lookup in AvailableAnalysisNames finds a module for each
        /// item.
        /// </summary>
        private Dictionary<string, ChooseAnalysis.AnalysisItem> availableAnalysisNames = new Dictionary<string, ChooseAnalysis.AnalysisItem>();
        /// <summary>
        /// Both ids are set in OnViewReady and passed to every module call that adds, reads or
        /// removes an instance.
        /// </summary>
        private string analysisId;
        private string experimentId;

        public AnalysisViewPresenter([ServiceDependency] IWindowsProviderService windowsProviderService)
        {
            if (windowsProviderService == null)
            {
                throw new ArgumentNullException("windowsProviderService");
            }

            this.windowsProviderService = windowsProviderService;
        }

        /// <summary>
        /// Modules are told to remove each open instance before the dictionary is cleared, because
        /// the removal needs the dictionary to find the module by ModuleId.
        /// </summary>
        public override void OnCloseView()
        {
            foreach (var instance in openedAnalyses.Values)
            {
                aviableAnalysisModulesDictionary[instance.ModuleId].RemoveAnalysis(experimentId, instance.AnalysisInstanceId);
            }

            aviableAnalysisModulesDictionary.Clear();
            CloseView();

            // Dropping the subscription stops ExperimentSavingHandler from serializing tabs after
            // this view is gone.
            WorkItem.EventTopics["topic://ExperimentSaving"].RemoveSubscription(this, "ExperimentSavingHandler");
            View.AnalysisLoosingFocus -= View_AnalysisLoosingFocus;
        }

        /// <summary>
        /// HasRawData is taken from the first experiment of the first project in the container. The
        /// ids are then read, and saved instances are restored before the focus handler is
        /// attached.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            var parent = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            var mod = parent.Controller.GetDomainModelContainer();
            if (parent != null && mod.DimStudy.DimProject.First().DimExperiment.First().HasRawData == true) 
            {
                View.HasRawData = true;
            }
            else
            {
                View.HasRawData = false;
            }
            

            // The ids must be set before InitializeAnalysisInstances, since AddAnalysis passes
            // experimentId and analysisId to the modules.
            experimentId = WorkItem.Parent.FindWorkItemCollectionId();
            analysisId = WorkItem.FindWorkItemCollectionId();

            var experiment = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            var moduleData = experiment.Controller.GetModuleData("Analysis");

            // load and restore analysis instances
           
            InitializeAnalysisInstances(moduleData);

            View.AnalysisLoosingFocus += View_AnalysisLoosingFocus;
          
        }

        #region properties

        /// <summary>
        /// Before returning, each item's Enabled flag is recomputed by asking its module
        /// CanPerformAnalysis against the current first experiment. If the parent is not an
        /// experiment work item, the flags keep their last values. The live dictionary is returned,
        /// so callers see and can change the stored items.
        /// </summary>
        internal Dictionary<string, ChooseAnalysis.AnalysisItem> AvailableAnalysisNames
        {
            get 
            {
                var parent = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
                DimExperiment dimExp = null;

                if (parent != null)
                {
                    dimExp = parent.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
                }

                if (dimExp != null)
                {
                    foreach (KeyValuePair<string, ChooseAnalysis.AnalysisItem> gui in availableAnalysisNames)
                    {
                        var mod = aviableAnalysisModulesDictionary[gui.Key];
                        gui.Value.Enabled = mod.CanPerformAnalysis(dimExp);
                    }
                }

                return availableAnalysisNames;
            }
        }

        public IEnumerable<string> DisabledModules
        {
            get { return disabledModules; }
        }
        #endregion

       
        /// <summary>
        /// Appends a record to the project of the first experiment without checking for an existing
        /// record with the same ID.
        /// </summary>
        private void AddAnalysisInDomainModel(Guid id, string type, string name, DateTime? dateCreated, DateTime? dateModified)
        {
            var parent = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            var exp = parent.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
            exp.DimProject.DimAnalysis.Add(new DimAnalysis
            {
                ID = id,
                Name = name,
                Type = type,
                CreationDate = dateCreated,
                LastEditDate = dateModified
            });
        }

        /// <summary>
        /// Builds one analysisInstanceType per tab whose Tag is an AnalysisInstanceInfo, in
        /// WorkspacePages order. The saved name is the tab text, so a rename done through
        /// RenameAnalysis is what gets written.
        /// </summary>
        private analysisData CreateGeneralAnalysisData()
        {
            analysisData data = new analysisData();
           var parent = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            List<analysisInstanceType> analysisInstances = new List<analysisInstanceType>();
            foreach (XtraTabPage tabPage in View.WorkspacePages.Values)
            {
                if (tabPage.Tag != null)
                {
                    var instanceInfo = tabPage.Tag as AnalysisInstanceInfo;
                    if (instanceInfo != null)
                    {
                        var exp = parent.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
                        // Single requires exactly one record with this id. AddAnalysis creates it
                        // and RemoveAnalysis deletes it, so a tab and its record exist together.
                        var domainModel = exp.DimProject.DimAnalysis.Single(a => a.ID == Guid.Parse(instanceInfo.AnalysisInstanceId));
                        var module = aviableAnalysisModulesDictionary[instanceInfo.ModuleId];

                        var analysis = new analysisInstanceType
                            {
                                type = module.Id,
                                name = tabPage.Text,
                                id = instanceInfo.AnalysisInstanceId,
                                instanceData = new Interface.ModuleDataSchema.AnalysisGeneralData.instanceDataBaseType() { Any = instanceInfo.Data.GeneralData }
                            };
                        // The Specified flags tell the XML serializer whether to write the date; a
                        // null CreationDate leaves the attribute out.
                        if (domainModel.CreationDate != null)
                        {
                            analysis.dateCreatedSpecified = true;
                            analysis.dateCreated = domainModel.CreationDate.Value;
                        }
                        else
                        {
                            analysis.dateCreatedSpecified = false;
                        }
                        // A dirty instance gets its LastEditDate stamped with the current time in
                        // the domain model as well as in the output. For example, a renamed
                        // analysis is saved with the save time, while an untouched one keeps its
                        // stored date, or no date if it never had one.
                        if (parent.Controller.IsModuleDirty(instanceInfo.AnalysisInstanceId))
                        {
                            domainModel.LastEditDate = DateTime.Now;
                            analysis.dateModifiedSpecified = true;
                            analysis.dateModified = domainModel.LastEditDate.Value;
                        }
                        else if (domainModel.LastEditDate != null)
                        {
                            analysis.dateModifiedSpecified = true;
                            analysis.dateModified = domainModel.LastEditDate.Value;
                        }
                        else
                        {
                            analysis.dateModifiedSpecified = false;
                        }

                        analysisInstances.Add(analysis);
                    }
                }
            }

            data.analysisInstance = analysisInstances.ToArray();
            return data;
        }

        /// <summary>
        /// Only instances whose CalculatedData has at least one element are included. When no
        /// instance has any, null is returned and UpdateDomainModel leaves CalculatedData unset.
        /// </summary>
        private analysisCalulatedData CreateCalculatedAnalysisData()
        {
            var analysisInstances = new List<analysisInstanceBaseType>();

            foreach (XtraTabPage tabPage in View.WorkspacePages.Values)
            {
                if (tabPage.Tag != null)
                {
                    var instanceInfo = tabPage.Tag as AnalysisInstanceInfo;
                    if (instanceInfo != null)
                    {
                        var calculatedData = instanceInfo.Data.CalculatedData;
                        if (calculatedData != null && calculatedData.Length > 0)
                        {
                            var analysis = new analysisInstanceBaseType()
                            {
                                instanceData = new Interface.ModuleDataSchema.AnalysisCalculatedData.instanceDataBaseType()
                            };
                            analysis.instanceData.Any = calculatedData;
                            analysis.id = instanceInfo.AnalysisInstanceId;
                            analysisInstances.Add(analysis);
                        }
                    }
                }
            }

            analysisCalulatedData data = null;
            if (analysisInstances.Count > 0)
            {
                data = new analysisCalulatedData {analysisInstance = analysisInstances.ToArray()};
            }

            return data;
        }

        /// <summary>
        /// A null moduleData restores nothing. If either XML part fails to deserialize, an error is
        /// shown and no instance is restored at all, even when the general part was read
        /// successfully. Instances that fail ValidateAnalysis are skipped one by one.
        /// </summary>
        private void InitializeAnalysisInstances(ModuleData moduleData)
        {
            if (moduleData != null)
            {
                analysisData data = null;
                analysisCalulatedData calculatedData = null;

                // data deserialzation
                try
                {
                    data = XmlHelpers.Deserialize<analysisData>(moduleData.GeneralData);
                    calculatedData = XmlHelpers.Deserialize<analysisCalulatedData>(moduleData.CalculatedData);
                }
                catch (InvalidOperationException e)
                {
                    log.Error("Error while extracting analysis data.", e);
                    windowsProviderService.PerformWithoutWaitCursor(() => windowsProviderService.ShowErrorMessage(Resources.AnalysisDeserializationErrorMessage, Resources.GenericErrorCaption));
                    log.Info("Opening experiment without analysis instances.");
                    return;
                }

                if (data != null && data.analysisInstance != null)
                {
                    foreach (var analysisInstance in data.analysisInstance)
                    {
                        bool analyzsisValidated = ValidateAnalysis(analysisInstance);
                        if (analyzsisValidated)
                        {
                            var instanceData = new ModuleData();
                            instanceData.GeneralData = analysisInstance.instanceData.Any;
                            if (calculatedData != null && calculatedData.analysisInstance != null)
                            {
                                // Calculated data is matched to the general entry by id.
                                // SingleOrDefault throws InvalidOperationException if two
                                // calculated entries share an id, and this call is outside the try
                                // block.
                                var calculatedInstance = calculatedData.analysisInstance
                                                                       .SingleOrDefault(a => a.id == analysisInstance.id);
                                if (calculatedInstance != null && calculatedInstance.instanceData != null)
                                {
                                    instanceData.CalculatedData = calculatedInstance.instanceData.Any;
                                }
                            }

                            string type = analysisInstance.type;
                            string analysisName = analysisInstance.name;
                            string instanceId = analysisInstance.id;
                            // The Specified flags become nullable dates, so an absent date in the
                            // file stays null in the DimAnalysis record.
                            DateTime? dateCreated = analysisInstance.dateCreatedSpecified ? analysisInstance.dateCreated : (DateTime?) null;
                            DateTime? dateModified = analysisInstance.dateModifiedSpecified ? analysisInstance.dateModified : (DateTime?) null;

                            // The saved type is passed as the module id. If no module with that id
                            // is registered, AddAnalysis only logs a warning and the instance is
                            // not restored.
                            AddAnalysis(type, analysisName, instanceId, dateCreated, dateModified, instanceData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The id must parse as a Guid, then the type must be non-blank. The id is checked first,
        /// so an instance with both problems produces only the id message. The name is not checked.
        /// </summary>
        private bool ValidateAnalysis(analysisInstanceType analysisInstance)
        {
            bool analyzsisValidated = true;
            Guid instanceId;
            if (!Guid.TryParse(analysisInstance.id, out instanceId))
            {
                log.ErrorFormat(CultureInfo.CurrentCulture, "Analysis \"{0}\" does not contain valid id in extension data.", analysisInstance.name);
                windowsProviderService.PerformWithoutWaitCursor(() =>
                    windowsProviderService.ShowErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.AnalysisIncompleteDataErrorMessageFormat, analysisInstance.name, analysisInstance.type, "id"), Resources.GenericErrorCaption));
                log.InfoFormat(CultureInfo.CurrentCulture, "Opening experiment without analysis \"{0}\".", analysisInstance.name);
                analyzsisValidated = false;
            }
            else if (string.IsNullOrWhiteSpace(analysisInstance.type))
            {
                log.ErrorFormat(CultureInfo.CurrentCulture, "Analysis \"{0}\" does not contain valid type in extension data.", analysisInstance.name);
                windowsProviderService.PerformWithoutWaitCursor(() =>
                    windowsProviderService.ShowErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.AnalysisIncompleteDataErrorMessageFormat, analysisInstance.name, analysisInstance.type, "type"), Resources.GenericErrorCaption));
                log.InfoFormat(CultureInfo.CurrentCulture, "Opening experiment without analysis \"{0}\".", analysisInstance.name);
                analyzsisValidated = false;
            }

            return analyzsisValidated;
        }

        /// <summary>
        /// The dirty flag is keyed by the instance id, which CreateGeneralAnalysisData later reads
        /// through IsModuleDirty to decide whether to stamp LastEditDate.
        /// </summary>
        private void MarkAnalysisAsDirty(string analysisInstanceId)
        {
            var mod = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            mod.Controller.SetDirtyFlag(analysisInstanceId, true);
        }

        /// <summary>
        /// The flag is keyed by the module name "Analysis" rather than by an instance, for changes
        /// such as a removal where the instance no longer exists.
        /// </summary>
        private void MarkAsDirty()
        {
            var mod = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            mod.Controller.SetDirtyFlag("Analysis", true);
        }

        /// <summary>
        /// An id with no matching record is ignored.
        /// </summary>
        private void RemoveAnalysisFromDomainModel(Guid id)
        {
            var mod = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            var exp = mod.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
            var domainModel = exp.DimProject.DimAnalysis.FirstOrDefault(a => a.ID == id);
            if (domainModel != null)
            {
                exp.DimProject.DimAnalysis.Remove(domainModel);
            }
        }

        private void RenameAnalysisInDomainModel(Guid id, string newName)
        {
            var mod = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
            var exp = mod.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
            var analysis = exp.DimProject.DimAnalysis.FirstOrDefault(a => a.ID == id);
            if (analysis != null)
            {
                analysis.Name = newName;
            }
        }

        /// <summary>
        /// Each tab's data is refreshed from its module first, so the two Create methods serialize
        /// current state rather than what was loaded.
        /// </summary>
        private void UpdateDomainModel()
        {
            UpdateAnalysisInstancesData();

            var analysisData = CreateGeneralAnalysisData();
            var calculatedData = CreateCalculatedAnalysisData();
            ModuleData data = new ModuleData();

            // data serialzation
            XmlDocument document;
            XmlDocument document2;
            try
            {
                document = XmlHelpers.Serialize(analysisData);
                data.GeneralData = new[] {document.DocumentElement};
                if (calculatedData != null)
                {
                    document2 = XmlHelpers.Serialize(calculatedData);
                    data.CalculatedData = new[] {document2.DocumentElement};
                }
            }
            catch (InvalidOperationException e)
            {
                log.Error("Error while serializing analysis data.", e);
                windowsProviderService.PerformWithoutWaitCursor(() => windowsProviderService.ShowErrorMessage(Resources.AnalysisSerializationErrorMessage, Resources.GenericErrorCaption));
                return;
            }

            var controller = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;

            // SetModuleData is only reached when serialization succeeds, so a failure leaves the
            // stored module data as it was.
            controller.Controller.SetModuleData("Analysis", data);
        }

        /// <summary>
        /// Replaces each tagged tab's Data with what its module returns for the instance.
        /// </summary>
        private void UpdateAnalysisInstancesData()
        {
            foreach (XtraTabPage tabPage in View.WorkspacePages.Values)
            {
                if (tabPage.Tag != null)
                {
                    AnalysisInstanceInfo instanceInfo = tabPage.Tag as AnalysisInstanceInfo;
                    var mod = aviableAnalysisModulesDictionary[instanceInfo.ModuleId];
                    instanceInfo.Data = mod.GetInstanceData(experimentId, instanceInfo.AnalysisInstanceId);
                }
            }
        }

        /// <summary>
        /// The module decides whether the instance is added and whether a tab page is created for
        /// it. On success, the first tab page with a null Tag is claimed for the new instance. For
        /// example, with two tagged tabs and one new untagged tab, the untagged one gets the
        /// AnalysisInstanceInfo. openedAnalyses.Add throws if the instance id is already open.
        /// </summary>
        public void AddAnalysis(string moduleId, string analysisName, string newAnalysisInstanceId, DateTime? dateCreated, DateTime? dateModified, ModuleData instanceData)
        {
            if (aviableAnalysisModulesDictionary.ContainsKey(moduleId))
            {
                var mod = aviableAnalysisModulesDictionary[moduleId];
                var analysisAdded = mod.AddAnalysis(experimentId, analysisId, View.WorkspaceName, analysisName, newAnalysisInstanceId, instanceData);
                if (analysisAdded)
                {
                    foreach (var tabPage in View.WorkspacePages.Values)
                    {
                        if (tabPage.Tag == null)
                        {
                            var instanceInfo = new AnalysisInstanceInfo();
                            instanceInfo.AnalysisInstanceId = newAnalysisInstanceId;
                            instanceInfo.ModuleId = moduleId;
                            tabPage.Tag = instanceInfo;
                            openedAnalyses.Add(instanceInfo.AnalysisInstanceId, instanceInfo);
                            // Padding is set only when a tab is first claimed here.
                            tabPage.Padding = new Padding(5);

                            break;
                        }
                    }
                    // The record keeps module.Id as its Type, as the saved XML does. Guid.Parse
                    // throws FormatException on a malformed id; ids restored from file were
                    // already checked by ValidateAnalysis.
                    AddAnalysisInDomainModel(Guid.Parse(newAnalysisInstanceId), mod.Id, analysisName, dateCreated, dateModified);
                    // A new analysis with no stored data is flagged dirty so that its first save
                    // stamps a modification date. Instances restored with data stay clean.
                    if (instanceData == null || instanceData.IsEmpty)
                    {
                        MarkAnalysisAsDirty(newAnalysisInstanceId);
                    }
                }
                else
                {
                    log.InfoFormat(CultureInfo.CurrentCulture, "Analysis '{0}' (type: '{1}') was not added for the experiment {2}.", analysisName, moduleId, experimentId);
                }
            }
            else
            {
                log.WarnFormat(CultureInfo.CurrentCulture, "Unable to add analysis '{0}' ({1}) - module '{2}' is not available.", analysisName, newAnalysisInstanceId, moduleId);
            }
        }


        /// <summary>
        /// ThreadOption.Publisher runs the handler on the thread that fires the topic, so the
        /// module data is updated before the publisher continues.
        /// </summary>
        [EventSubscription("topic://ExperimentSaving", ThreadOption.Publisher)]
        public void ExperimentSavingHandler(object sender, EventArgs<string> e)
        {
            UpdateDomainModel();
        }

        /// <summary>
        /// A null array registers nothing. If the parent is not an experiment work item,
        /// CanPerformAnalysis receives a null experiment for the initial Enabled flags.
        /// </summary>
        public void InitializeModuleList(Interface.IAnalysisModule[] availableAnalysisModules)
        {
            if (availableAnalysisModules != null)
            {
                var experiment = WorkItem.Parent as ControlledWorkItem<ExperimentWorkItemController>;
                DimExperiment dimExp = null;

                if (experiment != null)
                {
                    dimExp = experiment.Controller.GetDomainModel().DimProject.First().DimExperiment.First();
                }

                foreach (Interface.IAnalysisModule module in availableAnalysisModules)
                {
                    var moduleId = module.Id;
                    aviableAnalysisModulesDictionary.Add(moduleId, module);
                    var item = new ChooseAnalysis.AnalysisItem { DisplayName = module.AnalysisName, Enabled = module.CanPerformAnalysis(dimExp) };
                    availableAnalysisNames.Add(moduleId, item);
                }
            }
        }

        /// <summary>
        /// Tags that are not AnalysisInstanceInfo are ignored. The tab page itself is not removed
        /// here. The module instance, the openedAnalyses entry and the domain record are dropped,
        /// and the general "Analysis" flag is set, because the instance id no longer exists.
        /// </summary>
        public void RemoveAnalysis(Control analysisPage)
        {
            if (analysisPage != null && analysisPage.Tag != null && analysisPage.Tag is AnalysisInstanceInfo)
            {
                var instanceInfo = analysisPage.Tag as AnalysisInstanceInfo;
                aviableAnalysisModulesDictionary[instanceInfo.ModuleId].RemoveAnalysis(experimentId, instanceInfo.AnalysisInstanceId);
                openedAnalyses.Remove(instanceInfo.AnalysisInstanceId);
                RemoveAnalysisFromDomainModel(Guid.Parse(instanceInfo.AnalysisInstanceId));
                MarkAsDirty();
            }
        }

        /// <summary>
        /// The new name goes onto the tab text, which CreateGeneralAnalysisData saves, and into the
        /// domain record. The instance is then flagged dirty.
        /// </summary>
        public void RenameAnalysis(Control analysisPage, string newName)
        {
            if (analysisPage != null && analysisPage.Tag != null && analysisPage.Tag is AnalysisInstanceInfo)
            {
                var instanceInfo = analysisPage.Tag as AnalysisInstanceInfo;
                analysisPage.Text = newName;
                RenameAnalysisInDomainModel(Guid.Parse(instanceInfo.AnalysisInstanceId), newName);
                MarkAnalysisAsDirty(instanceInfo.AnalysisInstanceId);
            }
        }

        /// <summary>
        /// Forwards the view's focus-loss event to all descendant work items under the
        /// AnalysisLoosingFocus topic.
        /// </summary>
        private void View_AnalysisLoosingFocus(object sender, AnalysisLoosingFocusEventArgs e)
        {
            WorkItem.FireEventInDescendants("topic://AnalysisLoosingFocus", this, e);
        }
    }
}
