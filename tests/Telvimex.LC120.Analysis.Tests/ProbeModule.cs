/*
 * Supplies the analysis modules that the shell tests load. ProbeModule registers two
 * ProbeAnalysisModule instances with the analysis host when the module loader calls Load. Each
 * module keeps one ProbeView per analysis, keyed by analysis id: it shows the view in the host's
 * workspace, serializes its layout and a fixed result, and disposes it on removal. The module is
 * also its own single batch result type, adding a Layout column and writing one row per exported
 * analysis. ProbeView counts and stores what the host asks of it, so tests can check those calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Analysis.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Tests
{
    /// <summary>
    /// Plays the part of an analysis module (as 023-031 do once they build): registers with the
    /// analysis host in Load, "Probe" (batch exportable, needs amplification data) and "Absent"
    /// (never possible).
    /// </summary>
    public class ProbeModule : ModuleInit
    {
        private readonly WorkItem rootWorkItem;

        [InjectionConstructor]
        public ProbeModule([ServiceDependency] WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            // Get must find the analysis host's work item, so the host's module has to be loaded
            // first. ShellHarness loads this assembly after base.LoadModules.
            WorkItem analysisWorkItem = this.rootWorkItem.WorkItems.Get("0B5D4600-F075-42C3-9E50-AE3DA3196744");
            IAnalysisModuleRegistration registry = analysisWorkItem.Services.Get<IAnalysisModuleRegistration>();
            // A null experiment gives false.
            registry.RegisterAnalysisModule(new ProbeAnalysisModule(this.rootWorkItem, "Probe", "Probe Analysis", e => e != null && e.HasAmplificationData));
            registry.RegisterAnalysisModule(new ProbeAnalysisModule(this.rootWorkItem, "Absent", "Absent Analysis", e => false));
        }
    }

    /// <summary>
    /// Opens a <see cref="ProbeView"/> per analysis in the host's workspace; its data is the
    /// layout (general) and a fixed result (calculated); the batch export writes the layout.
    /// </summary>
    public class ProbeAnalysisModule : IAnalysisModule, IBatchExportable, IBatchResultType
    {
        private readonly WorkItem rootWorkItem;
        private readonly Func<DimExperiment, bool> canPerform;
        /// <summary>
        /// Add throws if an analysis id is added twice.
        /// </summary>
        private readonly Dictionary<string, ProbeView> views = new Dictionary<string, ProbeView>();

        public ProbeAnalysisModule(WorkItem rootWorkItem, string id, string name, Func<DimExperiment, bool> canPerform)
        {
            this.rootWorkItem = rootWorkItem;
            this.Id = id;
            this.AnalysisName = name;
            this.canPerform = canPerform;
        }

        public string Id { get; private set; }

        public string AnalysisName { get; private set; }

        public string ModuleId
        {
            get { return this.Id; }
        }

        public string Name
        {
            get { return this.AnalysisName + " Results"; }
        }

        public IEnumerable<ProbeView> Views
        {
            get { return this.views.Values; }
        }

        public bool CanPerformAnalysis(DimExperiment experiment)
        {
            return this.canPerform(experiment);
        }

        /// <summary>
        /// The analysis work item is found under the experiment's work item, and its ProbeCommand
        /// backs the view's tool bar button. Saved data, when present, restores the layout from the
        /// first general element and the result from the first calculated element. The method
        /// returns true in every case.
        /// </summary>
        public bool AddAnalysis(string experimentId, string analysisWorkItemId, string analysisWorkspaceId, string analysisName, string analysisId, ModuleData instanceData)
        {
            WorkItem analysisWorkItem = this.rootWorkItem.WorkItems.Get(experimentId).WorkItems.Get(analysisWorkItemId);
            ProbeView view = new ProbeView { Name = analysisName, AnalysisId = analysisId, ToolBarCommand = analysisWorkItem.Commands["ProbeCommand"] };
            if (instanceData != null && !instanceData.IsEmpty)
            {
                // int.Parse with the invariant culture reads back the number GetInstanceData
                // wrote. A missing attribute yields an empty string, which makes it throw.
                view.ViewsCount = (ViewsCount)int.Parse(instanceData.GeneralData[0].GetAttribute("layout"), CultureInfo.InvariantCulture);
                view.RestoredResult = instanceData.CalculatedData == null ? null : instanceData.CalculatedData[0].GetAttribute("value");
            }
            analysisWorkItem.Workspaces[analysisWorkspaceId].Show(view, new XtraTabSmartPartInfo { Title = analysisName });
            // The view is shown before it is registered, so a duplicate id throws after the tab
            // already exists.
            this.views.Add(analysisId, view);
            return true;
        }

        public void RemoveAnalysis(string experimentId, string analysisInstanceId)
        {
            ProbeView view;
            // An unknown id is ignored. A known view is taken out of the dictionary and then
            // disposed.
            if (this.views.TryGetValue(analysisInstanceId, out view))
            {
                this.views.Remove(analysisInstanceId);
                view.Dispose();
            }
        }

        public ModuleData GetInstanceData(string experimentId, string analysisInstanceId)
        {
            // The indexer throws KeyNotFoundException for an id that has no view.
            ProbeView view = this.views[analysisInstanceId];
            XmlDocument document = new XmlDocument();
            XmlElement general = document.CreateElement("probe");
            general.SetAttribute("layout", ((int)view.ViewsCount).ToString(CultureInfo.InvariantCulture));
            XmlElement calculated = document.CreateElement("probeResult");
            // The result is always "42", whatever the view holds.
            calculated.SetAttribute("value", "42");
            return new ModuleData { GeneralData = new[] { general }, CalculatedData = new[] { calculated } };
        }

        public IEnumerable<IAnalysisInstance> GetAnalysisInstances(string experimentId)
        {
            // ToArray takes a snapshot, so later removals do not disturb the caller's enumeration.
            return this.views.Values.Cast<IAnalysisInstance>().ToArray();
        }

        public IEnumerable<IBatchResultType> GetSupportedBatchResultTypes()
        {
            return new IBatchResultType[] { this };
        }

        public void UpdateResultTableDefinition(IBatchResultType batchResultType, DataTable dataTable)
        {
            dataTable.Columns.Add(new DataColumn { ColumnName = "Layout", Caption = "Layout", DataType = typeof(string) });
        }

        /// <summary>
        /// Only the Layout column is filled, from the saved general data. The return value of 1
        /// counts the one row added.
        /// </summary>
        public int Export(DomainModelContainer domainModelContainer, string analysisName, ModuleData analysisData, IBatchResultType batchResultType, DataTable dataTable, IGlobalConfigurationService globalConfigurationService, IList<string> errors)
        {
            DataRow row = dataTable.NewRow();
            row["Layout"] = analysisData.GeneralData[0].GetAttribute("layout");
            dataTable.Rows.Add(row);
            return 1;
        }
    }

    /// <summary>The main view of a probe analysis, as the host's tab and context menu drive it.</summary>
    public class ProbeView : UserControl, INotificationsReceiver, IAnalysisInstance
    {
        public ProbeView()
        {
            this.ViewsCount = ViewsCount.OneView;
        }

        public string AnalysisId { get; set; }

        public string RestoredResult { get; set; }

        public Command ToolBarCommand { get; set; }

        public int SettingsShown { get; private set; }

        public ViewsCount ViewsCount { get; set; }

        public ModuleData GetSerializedData()
        {
            return null;
        }

        public void ShowSettingsDialog()
        {
            this.SettingsShown++;
        }

        public void OnShow1SectionClick()
        {
            this.ViewsCount = ViewsCount.OneView;
        }

        public void OnShow2SectionsClick()
        {
            this.ViewsCount = ViewsCount.TwoViews;
        }

        public void OnShow3SectionsClick()
        {
            this.ViewsCount = ViewsCount.ThreeViews;
        }

        public void OnShow4SectionsClick()
        {
            this.ViewsCount = ViewsCount.FourViews;
        }

        public void ManageContextSensitiveToolBar(IShellExtensionService shellExtensionService)
        {
            // The "Probe" caption is what the tool bar test looks for between Add Analysis and
            // Delete Analysis.
            shellExtensionService.AddToolBarItem("Probe", null, this.ToolBarCommand);
        }

        public void HandleExceptionOnUi(Exception exception)
        {
        }
    }
}
