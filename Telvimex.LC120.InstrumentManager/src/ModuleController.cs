using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.InstrumentManager.Controls;
using Telvimex.LC120.InstrumentManager.Model;
using Telvimex.LC120.InstrumentManager.Properties;
using Telvimex.LC120.InstrumentManagerModule.Interface;
using Telvimex.LC120.InstrumentManagerModule.Interface.Constants;

namespace Telvimex.LC120.InstrumentManager
{
    /// <summary>
    /// Module controller of the Instrument Manager: a Tools menu entry shows the Instrument Manager
    /// in a window, and the experiment files the user opens there are handed to the shell.
    /// </summary>
    public class ModuleController : WorkItemController, IModuleController
    {
        /// <summary>
        /// Id of the Instrument Manager view in the module's work item.
        /// </summary>
        public const string InstrumentManagerViewId = "InstrumentManagerView";

        private IShellExtensionService shellExtensionService;

        /// <summary>
        /// Raised with the experiment files to open; the shell subscribes to this topic.
        /// </summary>
        [EventPublication(EventTopicNames.OpenExperimentsFromInstrument, PublicationScope.Global)]
        public event EventHandler<EventArgs<OpenExperiementsFromInstrumentManagerEventArgs>> OpenExperimentsFromInstrument;

        /// <summary>
        /// Gets or sets the file the instrument list is kept in; by default Instruments.xml in the
        /// user's application data folder.
        /// </summary>
        public string InstrumentListFile { get; set; }

        /// <summary>
        /// Runs this instance.
        /// </summary>
        public override void Run()
        {
            this.shellExtensionService = this.WorkItem.Services.Get<IShellExtensionService>();
            if (this.InstrumentListFile == null)
            {
                this.InstrumentListFile = Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "Instruments.xml");
            }

            this.AddWorkspaces();
            this.ExtendMenu();
        }

        /// <summary>
        /// Shows the Instrument Manager, created with the instruments saved before on first use.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        [CommandHandler(CommandNames.ShowInstrumentManager)]
        public void ShowInstrumentManagerHandler(object sender, EventArgs e)
        {
            bool isNew = !this.WorkItem.SmartParts.Contains(InstrumentManagerViewId);
            if (isNew)
            {
                var newView = this.WorkItem.SmartParts.AddNew<InstrumentManagerView>(InstrumentManagerViewId);
                this.WorkItem.RegisterSmartPartInfo(newView, new WindowSmartPartInfo { Title = "Instrument Manager", Width = 1100, Height = 650 });
            }

            var view = this.ShowViewInWorkspace<InstrumentManagerView>(InstrumentManagerViewId, WorkspaceNames.InstrumentManagerWorkspace);

            // The instruments are handed over once the view is shown and listens to its list, so it
            // shows the details of the instrument it selects.
            if (isNew)
            {
                this.InitializeView(view);
            }
        }

        private void AddWorkspaces()
        {
            // The Instrument Manager window belongs to the shell's window.
            IWin32Window owner = this.WorkItem.RootWorkItem.Items.FindByType<Form>().FirstOrDefault();
            this.WorkItem.Workspaces.Add(new WindowWorkspace(owner), WorkspaceNames.InstrumentManagerWorkspace);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Menu captions of the modules are literals.")]
        private void ExtendMenu()
        {
            this.shellExtensionService.AddToolsMenuItem("Instrument Manager", this.WorkItem.Commands[CommandNames.ShowInstrumentManager]);
        }

        private void InitializeView(InstrumentManagerView view)
        {
            var storageHandler = new InstrumentXmlStorageHandler(this.InstrumentListFile);
            foreach (var instrument in storageHandler.Load())
            {
                view.InstrumentsHandler.AddInstrument(instrument);
            }

            view.SetStorageHandler(storageHandler);
            view.SelectedDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            view.ExperimentFileValidator = IsExperimentFile;
            view.OpenExperimentsClicked += this.ViewOpenExperimentsClicked;

            var defaultInstrument = view.InstrumentsHandler.Instruments.FirstOrDefault(instrument => instrument.IsDefault);
            if (defaultInstrument != null)
            {
                view.SelectInstrument(defaultInstrument.Id);
            }
        }

        /// <summary>
        /// Experiment files are the unprocessed and processed experiments the instrument takes.
        /// </summary>
        private static bool IsExperimentFile(string path)
        {
            string extension = Path.GetExtension(path);
            return string.Equals(extension, Settings.Default.UnProcessedFileExtension, StringComparison.OrdinalIgnoreCase)
                || string.Equals(extension, Settings.Default.ProcessedFileExtension, StringComparison.OrdinalIgnoreCase);
        }

        private void ViewOpenExperimentsClicked(object sender, OpenExperimentsEventArgs e)
        {
            if (this.OpenExperimentsFromInstrument != null)
            {
                this.OpenExperimentsFromInstrument(
                    this,
                    new EventArgs<OpenExperiementsFromInstrumentManagerEventArgs>(new OpenExperiementsFromInstrumentManagerEventArgs(e.ExperimentFiles)));
            }
        }
    }
}
