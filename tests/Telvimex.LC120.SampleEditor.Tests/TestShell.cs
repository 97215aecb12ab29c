using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library;
using Telvimex.LC120.Infrastructure.Shell;

namespace Telvimex.LC120.SampleEditor.Tests
{
    /// <summary>
    /// Starts the program as its start does (the program's services, the shell form whose
    /// presenter is the shell services, the sample editor module from its assembly) and runs a
    /// test body in place of the message loop.
    /// </summary>
    internal sealed class TestShell : SmartClientApplication<WorkItem, LC120ShellForm>
    {
        private readonly Action<TestShell> body;

        private TestShell(Action<TestShell> body)
        {
            this.body = body;
        }

        public LC120ShellFormPresenter ShellPresenter
        {
            get { return this.Shell.Presenter; }
        }

        public WorkItem Root
        {
            get { return this.RootWorkItem; }
        }

        public static void Run(Action<TestShell> body)
        {
            Exception failure = null;
            // Windows Forms (clipboard, dialogs) wants a single threaded apartment.
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    new TestShell(body).Run();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>
        /// Opens a new experiment in the shell and gets the sample editor's view of it.
        /// </summary>
        public SampleView NewExperiment()
        {
            this.ShellPresenter.NewExperiment();
            Application.DoEvents();
            return this.SampleView(this.LastExperimentId());
        }

        /// <summary>
        /// Saves an experiment as the shell does (the modules first write their edits to the
        /// experiment) into a file, and opens the file in the shell.
        /// </summary>
        public SampleView SaveAndReopen(string experimentId, string path)
        {
            WorkItem experiment = this.RootWorkItem.WorkItems.Get(experimentId);
            experiment.FireEventInDescendants("topic://ExperimentSaving", this, new EventArgs<string>(experimentId));
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, (DomainModelContainer)experiment.State["ExperimentDomainModel"]);
            this.ShellPresenter.LoadFile(path);
            Application.DoEvents();
            return this.SampleView(this.LastExperimentId());
        }

        public SampleView SampleView(string experimentId)
        {
            WorkItem experiment = this.RootWorkItem.WorkItems.Get(experimentId);
            return experiment.WorkItems.Select(w => w.Value).SelectMany(w => w.SmartParts.FindByType<SampleView>()).Single();
        }

        public ExperimentWorkItemController ExperimentController(string experimentId)
        {
            return this.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId).Controller;
        }

        public string LastExperimentId()
        {
            return this.RootWorkItem.WorkItems.Where(w => w.Value is ControlledWorkItem<ExperimentWorkItemController>).Select(w => w.Key).Last();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            this.Shell.Presenter.RootWorkItem = this.RootWorkItem;
            this.RootWorkItem.Services.Add<IShellExtensionService>(this.Shell.Presenter);
            this.RootWorkItem.Services.Add<IShellInformationProviderService>(this.Shell.Presenter);
        }

        /// <summary>
        /// Loads the sample editor module as the catalog does (the shell's other modules need
        /// the shell's own start).
        /// </summary>
        protected override void LoadModules()
        {
            this.RootWorkItem.Services.Get<IModuleLoaderService>().Load(this.RootWorkItem, new ModuleInfo("Telvimex.LC120.SampleEditor.dll"));
        }

        protected override void Start()
        {
            this.Shell.Presenter.OnViewReady();
            this.Shell.Show();
            this.body(this);
        }
    }
}
