using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.XtraTab;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell;
using Telvimex.LC120.Infrastructure.Shell.Demo;

namespace Telvimex.LC120.RawData.Tests
{
    /// <summary>
    /// Starts the real shell application (services, main window and presenter as at a real start,
    /// without the splash screen) with the sample editor, raw data and reports modules loaded in
    /// the catalog's order (the raw data tab is not the first one), and runs a test body with the
    /// shown window in place of the message loop.
    /// </summary>
    internal sealed class ShellHarness : LC120ShellApplication
    {
        private readonly Action<ShellHarness> body;

        private ShellHarness(Action<ShellHarness> body)
        {
            this.body = body;
        }

        public LC120ShellFormPresenter Presenter
        {
            get { return this.Shell.Presenter; }
        }

        public static void Run(Action<ShellHarness> body)
        {
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            new ShellHarness(body).Run();
        }

        /// <summary>
        /// The demo quantification run as an instrument records it: acquisition times of the
        /// amplification and melting readings, the real integration time of each dye.
        /// </summary>
        public DomainModelContainer RecordedRun()
        {
            return DemoExperimentGenerator.CreateQuantification(this.RootWorkItem.Services.Get<IDefaultModelFactoryService>());
        }

        /// <summary>Saves the experiment to the file and opens it as File > Open does; returns its id.</summary>
        public string Open(DomainModelContainer experiment, string path)
        {
            this.RootWorkItem.Services.Get<IFileHandlerService>().SaveFile(path, experiment);
            return this.Open(path);
        }

        public string Open(string path)
        {
            this.Presenter.LoadFile(path);
            Application.DoEvents();
            return this.Presenter.ActiveExperimentId;
        }

        public ExperimentWorkItemController Experiment(string experimentId)
        {
            return this.RootWorkItem.WorkItems.Get<ControlledWorkItem<ExperimentWorkItemController>>(experimentId).Controller;
        }

        /// <summary>The raw data view in the experiment's tab, after the user has opened its tab.</summary>
        public RawDataView RawDataView(string experimentId)
        {
            XtraTabWorkspace workspace = (XtraTabWorkspace)this.Presenter.GetMainWorkspaceForExperiment(experimentId);
            RawDataView view = workspace.SmartParts.OfType<RawDataView>().Single();
            workspace.SelectedTabPage = (XtraTabPage)view.Parent;
            Application.DoEvents();
            return view;
        }

        /// <summary>All controls of the type below the parent, depth first.</summary>
        public static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T grandChild in Controls<T>(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>A control or component a class keeps in a private field.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Runs the action; each step runs once, in order, on the first modal window of its type
        /// that is shown meanwhile (from a timer on the UI thread).
        /// </summary>
        public static void OnDialogs(Action action, params KeyValuePair<Type, Action<Form>>[] steps)
        {
            int next = 0;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (failure == null && DateTime.Now > deadline)
                    {
                        // A window nobody expected (or none at all): the open dialogs are closed.
                        failure = new TimeoutException("The dialog of step " + next + " was not shown; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Where(f => f.Modal).Select(f => f.Text)));
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray())
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }
                    Form dialog = next < steps.Length ? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && steps[next].Key.IsInstanceOfType(f)) : null;
                    if (dialog != null && failure == null)
                    {
                        next++;
                        try
                        {
                            steps[next - 1].Value(dialog);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            dialog.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            if (failure != null)
            {
                throw new InvalidOperationException("A dialog step failed: " + failure.Message, failure);
            }
            if (next < steps.Length)
            {
                throw new InvalidOperationException("The dialog of step " + next + " was not shown.");
            }
        }

        public static KeyValuePair<Type, Action<Form>> On<TForm>(Action<TForm> step) where TForm : Form
        {
            return new KeyValuePair<Type, Action<Form>>(typeof(TForm), f => step((TForm)f));
        }

        protected override void BeforeShellCreated()
        {
        }

        protected override void LoadModules()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            this.RootWorkItem.Services.Get<IModuleLoaderService>(true).Load(
                this.RootWorkItem,
                new ModuleInfo(Path.Combine(folder, "Telvimex.LC120.SampleEditor.dll")),
                new ModuleInfo(Path.Combine(folder, "Telvimex.LC120.RawData.dll")),
                new ModuleInfo(Path.Combine(folder, "Telvimex.LC120.Reports.dll")));
        }

        protected override void Start()
        {
            this.Shell.Show();
            Application.DoEvents();
            try
            {
                this.body(this);
            }
            finally
            {
                this.Presenter.CloseAllExperiments(false);
                this.Shell.Dispose();
            }
        }
    }
}
