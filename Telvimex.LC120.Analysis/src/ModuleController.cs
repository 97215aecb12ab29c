//-------------------------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

using Telvimex.LC120.Analysis.Services;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Constants;
using Telvimex.LC120.Analysis.Interface.Services;
using DevExpress.XtraEditors;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Analysis.Interface.ModuleDataSchema;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common;
using log4net;
using Telvimex.LC120.Analysis.Properties;
using System.Diagnostics.CodeAnalysis;

namespace Telvimex.LC120.Analysis
{
    #region Analyses Code
    //--------------------------------------------------------------------------------
    #region Analysis ModuleController
    /// <summary>
    /// Module Controller for the Analysis Module...
    /// </summary>
    public class ModuleController : WorkItemController, 
        IAnalysisModuleRegistration, 
        IReportableModule, IFileConvertableModule, IModuleController
    {
        /// <summary>
        /// Shared logger for all instances, used by the file conversion paths to record progress
        /// and failures before exceptions are thrown.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ModuleController));

        /// <summary>
        /// Registered analysis modules in registration order; that order decides report page
        /// numbering, navigation order and which converter wins when several share an identifier.
        /// </summary>
        private List<IAnalysisModule> analysisModules = new List<IAnalysisModule>();
        /// <summary>
        /// Assigned in Run; the opening handler and ExtendMenu both dereference it, so Run must
        /// have executed before either is reached.
        /// </summary>
        private IShellExtensionService shellExtensionService;

        /// <summary>
        /// Runs on the publisher's thread when an experiment closes; e.Data carries the id under
        /// which the experiment work item is looked up in the root work item.
        /// </summary>
        [EventSubscription("topic://ExperimentClosing", ThreadOption.Publisher)]
        public void ExperimentClosingHandler(object sender, ControlKit.EventArgs<string> e)
        {
            if (e != null)
            {
                string experimentWorkItemId = e.Data;
                WorkItem ewiWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentWorkItemId);
                // An unknown id, like null event args, leaves everything untouched.
                if (ewiWorkItem != null)
                {
                    // Analysis work items are found by type because the opening handler gives each
                    // one a random GUID id that is not kept anywhere.
                    ICollection<ControlledWorkItem<AnalysisWorkItemController>> analysisWorkItems = ewiWorkItem.WorkItems.FindByType<ControlledWorkItem<AnalysisWorkItemController>>();
                    foreach (ControlledWorkItem<AnalysisWorkItemController> analysisWorkItem in analysisWorkItems)
                    {
                        // Controller cleanup runs before Terminate and removal, and all three
                        // happen for each child found, so no analysis work item stays attached to
                        // the closed experiment.
                        analysisWorkItem.Controller.CleanUp();
                        analysisWorkItem.Terminate();
                        ewiWorkItem.WorkItems.Remove(analysisWorkItem);
                    }
                }
            }
        }

        /// <summary>
        /// Creates one analysis work item each time an experiment opens, as a child of that
        /// experiment's work item.
        /// </summary>
        [EventSubscription("topic://ExperimentOpening", ThreadOption.Publisher)]
        public void ExperimentOpeningHandler(object sender, ControlKit.EventArgs<string> e)
        {
            if (e != null)
            {
                string experimentWorkItemId = e.Data;
                WorkItem ewiWorkItem = WorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentWorkItemId);
                // Nothing is created when the event args are null or the experiment work item
                // cannot be found.
                if (ewiWorkItem != null)
                {
                    // A fresh GUID keeps the child key unique, so reopening never collides with an
                    // existing entry.
                    var ewiAnalysisWorkItemId = Guid.NewGuid().ToString();
                    var ewiAnalysisWorkItem = ewiWorkItem.WorkItems.AddNew<ControlledWorkItem<AnalysisWorkItemController>>(ewiAnalysisWorkItemId);
                    // The controller gets the experiment's main workspace and a copy of the
                    // modules registered so far; ToArray snapshots the list, so modules registered
                    // later are not seen by this work item.
                    ewiAnalysisWorkItem.Controller.Run(shellExtensionService.GetMainWorkspaceForExperiment(experimentWorkItemId), analysisModules.ToArray());
                    ewiAnalysisWorkItem.Activate();
                }
            }
        }

        #region WorkItemController Implementation
        //------------------------------------------------------------
        /// <summary>
        /// Module Initializer.
        /// </summary>
        public override void Run()
        {
            // The shell service is fetched first because ExtendMenu and the opening handler use
            // it.
            shellExtensionService = WorkItem.Services.Get<IShellExtensionService>();
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
        }
        //------------------------------------------------------------
        /// <summary>
        /// Method to add services to the main shell.
        /// </summary>
        private void AddServices()
        {
            // Registers this controller as the registration service so other modules can add their
            // analysis modules to the list.
            WorkItem.Services.Add<IAnalysisModuleRegistration>(this);
            // AddNew builds the provider and registers it under its interface in the same service
            // collection.
            WorkItem.Services.AddNew<AnalysisInformationProvider, IAnalysisInformationProvider>();
        }
        //------------------------------------------------------------
        private void AddViews()
        {
        }
        //------------------------------------------------------------
        /// <summary>
        /// Method to add Experiment Menu items.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
          MessageId = "Telvimex.LC120.Infrastructure.Interface.Services.IShellExtensionService.AddShortcutToWorkspaceMenu(System.String,System.String)", 
          Justification = "String is retreived from constants.")]
        private void ExtendMenu()
        {
            shellExtensionService.AddShortcutToWorkspaceMenu("Analysis", "Analysis");
        }
        //------------------------------------------------------------
        private void ExtendToolStrip()
        {
        }
        #endregion

        #region IAnalysisModuleRegistration Implementation
        //------------------------------------------------------------
        /// <summary>
        /// Returns a collection of the registered analysis modules
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IAnalysisModule> GetRegisteredAnalysisModules()
        {
            // Returns a read-only wrapper over the live list, so callers cannot add modules but do
            // see ones registered afterwards.
            return analysisModules.AsReadOnly();
        }
        //------------------------------------------------------------
        /// <summary>
        /// Registers an analysis module with the analysis module controller
        /// </summary>
        /// <param name="analysisModule">the analysis module to register</param>
        public void RegisterAnalysisModule(IAnalysisModule analysisModule)
        {
            // Neither null nor duplicates are rejected; a module registered twice has its
            // instances reported and searched twice.
            analysisModules.Add(analysisModule);
        }

        #endregion

        #region IReportableModule Implementation

        /// <summary>
        /// Writes one HTML page per reportable analysis instance into path, named as in
        /// CreateReportHtml, without the index page.
        /// </summary>
        public void SaveReportAsHtml(string experimentId, string path)
        {
            WorkItem
                .RootWorkItem
                .WorkItems
                .Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId);
            // Numbering restarts at 1 for each module and counts only instances that implement
            // IReportProvider.
            foreach (IAnalysisModule module in analysisModules)
            {
                int i = 0;
                foreach (IReportProvider provider in module.GetAnalysisInstances(experimentId).OfType<IReportProvider>())
                {
                    i++;
                    // For a module named Melt with report-providing instances A and C and a
                    // non-provider B between them, the files are melt001.html and melt002.html;
                    // past 999 the number grows to four digits.
                    provider.ReportAsHtml(path, module.AnalysisName.ToLowerInvariant() + i.ToString("000", CultureInfo.InvariantCulture) + ".html");
                }
            }
        }

        /// <summary>
        /// Writes one page per reportable instance, then an index page called name in path listing
        /// them by analysis, plus the shared stylesheet, and returns a navigation node holding the
        /// per-instance items.
        /// </summary>
        public INavigationItem CreateReportHtml(string experimentId, string path, string name)
        {
            #region create individual files

            //id to link to the corresponding page in the report
            Dictionary<string, NameValueCollection> linkGroups
                = new Dictionary<string, NameValueCollection>();

            //navigation list
            List<INavigationItem> navigation = new List<INavigationItem>();
            //for now create one file per analysis module
            foreach (IAnalysisModule module in analysisModules)
            {
                //get all analysis instances
                IEnumerable<IAnalysisInstance> instances = module.GetAnalysisInstances(experimentId);
                // The counter is per module and increments only for providers, so file names match
                // those SaveReportAsHtml produces for the same instances.
                int i = 0;
                foreach (IAnalysisInstance instance in instances)
                {
                    IReportProvider provider = instance as IReportProvider;
                    if (provider != null)
                    {
                        i++;
                        //combine settings and results in one file
                        string fileName
                            = module.AnalysisName.ToLowerInvariant()
                            + i.ToString("000", CultureInfo.InvariantCulture)
                            + ".html";
                        // Each provider writes its page and returns its navigation entry, which
                        // becomes a child of the node returned at the end.
                        navigation.Add(provider.ReportAsHtml(path, fileName));
                        // Groups are keyed by the original-case analysis name while file names use
                        // the lower-case form; modules sharing a name share one group.
                        if (!linkGroups.ContainsKey(module.AnalysisName))
                        {
                            linkGroups.Add(module.AnalysisName, new NameValueCollection());
                        }
                        // NameValueCollection keeps every value added under a repeated key, so two
                        // instances with the same name become two links with identical text in one
                        // group.
                        linkGroups[module.AnalysisName].Add(instance.Name, fileName);
                    }
                }
            }

            #endregion

            #region create report base

            //nav list
            StringBuilder navListItems = new StringBuilder();
            // Builds a definition list: one dt heading per analysis name followed by one dd link
            // per instance file.
            foreach (string name2 in linkGroups.Keys)
            {
                NameValueCollection value = linkGroups[name2];
                if (value != null && value.Count > 0)
                {
                    navListItems.AppendLine(String.Format(CultureInfo.InvariantCulture, "<dt>{0}</dt>", name2));
                    foreach (string key in value.AllKeys)
                    {
                        // GetValues returns every file recorded for this instance name, in the
                        // order added.
                        string[] fileNames = value.GetValues(key);
                        if (fileNames != null)
                        {
                            foreach (string fileName in fileNames)
                            {
                                // Link text is the instance name and the link target comes from
                                // resources.
                                navListItems.AppendLine(String.Format(CultureInfo.InvariantCulture
                                    , "<dd><a href=\"{0}\" target=\"{1}\">{2}</a></dd>"
                                    , fileName, Resources.NavLinksTarget, key));
                            }
                        }
                    }
                }
            }
            // The template is a composite format string with the nav list in slot {0}, so any
            // literal braces in it must be doubled or String.Format throws FormatException.
            string report = String.Format(CultureInfo.InvariantCulture
                , Resources.HtmlReportTemplate, navListItems.ToString());
            // The index page is written to path/name, replacing any existing file of that name.
            using (StreamWriter folder = new StreamWriter(Path.Combine(path, name)))
            {
                folder.Write(report);
                folder.Close();
            }
            // The stylesheet is written next to the index page under its resource name, also
            // replacing an existing file.
            using (StreamWriter style = new StreamWriter(Path.Combine(path, Resources.HtmlReportStyleName)))
            {
                style.Write(Resources.HtmlReportStyle);
                style.Close();
            }

            #endregion

            // The node bundles the per-instance navigation items; it is still built, with an empty
            // list, when no instance is reportable.
            return new NavigationItem("Analysis", navigation) { Index = 4, Id = "analysis_nav_list", IsExpandable = true };
        }

        public string ReportFileName
        {
            // Constant; it does not depend on the experiment.
            get { return "analysis.html"; }
        }

        #endregion

        #region IFileConvertableModule Members

        public string ModuleDataIdentifier
        {
            // Constant key for this module's data block; sub-modules are matched by the same kind
            // of key in ConvertAnalysisData.
            get { return "Analysis"; }
        }

        /// <summary>
        /// Turns version 1.0 analysis data into the split general and calculated form, handing each
        /// instance's payload to the sub-module whose identifier matches its type.
        /// </summary>
        public ModuleData Convert(XmlElement[] oldModuleData)
        {
            ModuleData newModuleData = new ModuleData();
            #region Handle old module data
            analysisData oldData = null;
            try
            {
                // Deserialization failures surfacing as InvalidOperationException are logged and
                // rethrown as FileConversionException with the original as inner exception; other
                // exception types pass through unchanged.
                oldData = Core.XmlHelpers.Deserialize<analysisData>(oldModuleData);
            }
            catch (InvalidOperationException exception)
            {
                log.Error("Unable to deseriale analysis module data version 1.0.", exception);
                throw new FileConversionException("Error while deserializing analysis module data version 1.0.", exception);
            }
            #endregion
            #region Convert old format to new format and serialize it.
            // When nothing deserializes, an empty ModuleData with neither data array set is
            // returned.
            if (oldData != null)
            {
                Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisData newGeneralData
                    = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisData();
                Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisCalulatedData newCalculatedData
                    = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisCalulatedData();
                // Fills both new objects in place; any sub-module conversion failure propagates
                // from here and aborts the whole conversion.
                ConvertAnalysisData(oldData.analysisInstance, newGeneralData, newCalculatedData);
                try
                {
                    XmlDocument generalDoc = Core.XmlHelpers.Serialize<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisData>(newGeneralData);
                    XmlDocument calculatedDoc = Core.XmlHelpers.Serialize<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisCalulatedData>(newCalculatedData);
                    // Each part is stored as a one-element array holding the serialized document's
                    // root element.
                    newModuleData.GeneralData = new XmlElement[] { generalDoc.DocumentElement };
                    newModuleData.CalculatedData = new XmlElement[] { calculatedDoc.DocumentElement };
                }
                catch (InvalidOperationException exception)
                {
                    log.Error("Unable to serialize the converted analysis module data.", exception);
                    throw new FileConversionException("Error serializing the converted analysis module data.", exception);
                }
            }
            #endregion
            return newModuleData;
        }

        /// <summary>
        /// Converts each old instance into a pair of parallel entries, one in the general data and
        /// one in the calculated data, sharing the same id and position.
        /// </summary>
        private void ConvertAnalysisData(analysisInstanceType[] analysisInstances, Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisData generalData,
            Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisCalulatedData calculatedData)
        {
            // With a null input array, neither output array is assigned.
            if (analysisInstances != null)
            {
                List<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisInstanceType> convertedInstances
                    = new List<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisInstanceType>();
                List<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisInstanceBaseType> convertedCalculatedInstance
                    = new List<Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisInstanceBaseType>();
                foreach (analysisInstanceType oldAnalysisInstance in analysisInstances)
                {
                    // only convert when any module specific data is available
                    if (oldAnalysisInstance.instanceData != null)
                    {
                        log.InfoFormat(CultureInfo.CurrentCulture
                            , "Converting analysis module '{0}' data (id = '{1}', name = '{2}') from version 1.0."
                            , oldAnalysisInstance.type
                            , oldAnalysisInstance.id
                            , oldAnalysisInstance.name);
                        // Picks the first registered module that supports conversion and whose
                        // identifier equals the instance type exactly, using case-sensitive
                        // ordinal comparison.
                        IFileConvertableModule converter = GetRegisteredAnalysisModules()
                            .OfType<IFileConvertableModule>()
                            .FirstOrDefault(delegate(IFileConvertableModule m) { return m.ModuleDataIdentifier == oldAnalysisInstance.type; });
                        // A single unmatched type aborts the conversion of every instance, with
                        // the error logged before the exception is thrown.
                        if (converter == null)
                        {
                            log.ErrorFormat(CultureInfo.CurrentCulture
                                , "Analysis module to convert '{0}' not available."
                                , oldAnalysisInstance.type);
                            throw new FileConversionException(
                                String.Format(CultureInfo.CurrentCulture
                                , "Unable to convert analysis module '{0}' data - module was not found or does not support file conversion."
                                , oldAnalysisInstance.type));
                        }
                        Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisInstanceType convertedInstance
                            = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisInstanceType();
                        Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisInstanceBaseType convertedCalculatedInstances
                            = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisInstanceBaseType();
                        // Both new objects are filled in place and added only after conversion
                        // succeeds, so the two lists stay in step.
                        ConvertAnalysisInstance(oldAnalysisInstance, convertedInstance, convertedCalculatedInstances, converter);
                        convertedInstances.Add(convertedInstance);
                        convertedCalculatedInstance.Add(convertedCalculatedInstances);
                        log.InfoFormat(CultureInfo.CurrentCulture
                            , "Analysis module '{0}' data (id = '{1}', name = '{2}') successfully converted from the version 1.0."
                            , oldAnalysisInstance.type
                            , oldAnalysisInstance.id
                            , oldAnalysisInstance.name);
                    }
                }
                // Skipped instances appear in neither array, so the output can be shorter than the
                // input.
                generalData.analysisInstance = convertedInstances.ToArray();
                calculatedData.analysisInstance = convertedCalculatedInstance.ToArray();
            }
        }

        /// <summary>
        /// Copies the instance metadata, runs the sub-module converter on the raw payload and
        /// places its two results into the general and calculated entries; instanceData must be
        /// non-null, which the caller checks.
        /// </summary>
        private void ConvertAnalysisInstance(
            analysisInstanceType originalAnalysisInstance,
            Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.analysisInstanceType analysisInstance,
            Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.analysisInstanceBaseType calculatedAnalysisInstance,
            IFileConvertableModule converter)
        {
            // Each Specified flag is copied with its value so that an absent date stays absent
            // when serialized.
            analysisInstance.dateCreatedSpecified = originalAnalysisInstance.dateCreatedSpecified;
            analysisInstance.dateCreated = originalAnalysisInstance.dateCreated;
            analysisInstance.dateModifiedSpecified = originalAnalysisInstance.dateModifiedSpecified;
            analysisInstance.dateModified = originalAnalysisInstance.dateModified;
            analysisInstance.id = originalAnalysisInstance.id;
            analysisInstance.name = originalAnalysisInstance.name;
            analysisInstance.type = originalAnalysisInstance.type;
            // The calculated entry carries only the id, which ties it to its general entry.
            calculatedAnalysisInstance.id = originalAnalysisInstance.id;
            ModuleData moduleData = null;
            try
            {
                // The converter receives the old payload elements unchanged.
                moduleData = converter.Convert(originalAnalysisInstance.instanceData.Any);
            }
            catch (FileConversionException)
            {
                log.Error(String.Format(CultureInfo.CurrentCulture
                    , "Error while converting analysis module '{0}' data (id = '{1}', name = '{2}') from version 1.0."
                    , analysisInstance.type, analysisInstance.id, analysisInstance.name));
                // A bare throw keeps the original stack trace after the instance context is
                // logged; other exception types propagate without this log entry.
                throw;
            }
            analysisInstance.instanceData = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData.instanceDataBaseType();
            // General and calculated payloads go to separate wrappers, matching the split done in
            // Convert.
            analysisInstance.instanceData.Any = moduleData.GeneralData;
            calculatedAnalysisInstance.instanceData = new Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData.instanceDataBaseType();
            calculatedAnalysisInstance.instanceData.Any = moduleData.CalculatedData;
        }

        #endregion
    }
    //--------------------------------------------------------------------------------
    #endregion
    #endregion
}
