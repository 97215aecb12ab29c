using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using log4net;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Dialogs;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Shell;

namespace Telvimex.LC120.Analysis.ModuleTests
{
    /// <summary>
    /// Starts the real shell application (services, main window and presenter as at a real start,
    /// without the splash screen) with the modules of the program's catalog, the analysis host and
    /// the analysis modules among them, and runs a test body with the shown window in place of the
    /// message loop. Each analysis module's tests use it through a harness naming the module's
    /// analysis and its view type.
    /// </summary>
    internal abstract class AnalysisModuleHarness<THarness, TView> : LC120ShellApplication
        where THarness : AnalysisModuleHarness<THarness, TView>
        where TView : Control
    {
        private readonly string analysisName;
        private Action<THarness> body;

        protected AnalysisModuleHarness(string analysisName)
        {
            this.analysisName = analysisName;
        }

        public LC120ShellFormPresenter Presenter
        {
            get { return this.Shell.Presenter; }
        }

        protected static void Run(THarness harness, Action<THarness> body)
        {
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            harness.body = body;
            harness.Run();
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

        /// <summary>
        /// The analysis host's view in the experiment's tab, brought to the front as a click on
        /// its tab does (the view reads its experiment when it is first shown).
        /// </summary>
        public AnalysisView AnalysisView(string experimentId)
        {
            XtraTabWorkspace workspace = (XtraTabWorkspace)this.Presenter.GetMainWorkspaceForExperiment(experimentId);
            AnalysisView view = workspace.SmartParts.OfType<AnalysisView>().Single();
            workspace.Activate(view);
            Application.DoEvents();
            return view;
        }

        /// <summary>The module's analyses of the experiment, in tab order.</summary>
        protected TView[] Views(string experimentId)
        {
            return this.AnalysisView(experimentId).AnalysisWorkspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>()
                .SelectMany(p => p.Controls.OfType<TView>()).ToArray();
        }

        /// <summary>Adds an analysis through the host's Add command and its choice dialog (further steps answer what comes next).</summary>
        public void AddAnalysis(string experimentId, string tabName, Ui followingSteps = null)
        {
            (followingSteps ?? new Ui())
                .First<ChooseAnalysis>(dialog =>
                {
                    Ui.Controls<RadioButton>(dialog).Single(r => r.Text == this.analysisName).Checked = true;
                    Ui.Controls<TextBox>(dialog).Single().Text = tabName;
                    Ui.Field<Button>(dialog, "btnOk").PerformClick();
                })
                .Run(() => this.AnalysisView(experimentId).Presenter.WorkItem.Commands["OpenNewAnalysisCommand"].Execute());
            Application.DoEvents();
        }

        /// <summary>The views the analysis shows in its four layout positions (null where none).</summary>
        public static UserControl[] ShownViews(TView analysis)
        {
            return LayoutPositions(analysis).Select(v => (UserControl)v.GetType().GetProperty("ShownView").GetValue(v)).ToArray();
        }

        /// <summary>The shown view of the type (shown first in position one when no position shows it).</summary>
        public static T ShowView<T>(TView analysis, string viewId) where T : UserControl
        {
            T shown = ShownViews(analysis).OfType<T>().FirstOrDefault();
            if (shown == null)
            {
                object first = LayoutPositions(analysis)[0];
                first.GetType().GetMethod("ShowView", new[] { typeof(string) }).Invoke(first, new object[] { viewId });
                Application.DoEvents();
                shown = (T)ShownViews(analysis)[0];
            }
            return shown;
        }

        /// <summary>The layout manager's four positions (its internal View controls).</summary>
        private static object[] LayoutPositions(TView analysis)
        {
            // Every analysis view has its LayoutViewManager property, through no common type.
            LayoutViewManager manager = (LayoutViewManager)typeof(TView).GetProperty("LayoutViewManager").GetValue(analysis);
            return Ui.Field<Array>(manager, "views").Cast<object>().ToArray();
        }

        /// <summary>Whether the main window's save dialog is shown (as the shell's ShowSaveFileDialog shows it).</summary>
        public bool SaveDialogShown()
        {
            System.Windows.Forms.Form form = Ui.Field<System.Windows.Forms.Form>(this.SaveDialog(), "form");
            return form != null && form.Visible;
        }

        /// <summary>Types the file name into the shown save dialog and presses its Save button.</summary>
        public void SaveAs(string path)
        {
            FileDialog dialog = this.SaveDialog();
            Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
        }

        private FileDialog SaveDialog()
        {
            return Ui.Field<FileDialog>(this.Shell, "saveFileDialog");
        }

        protected override void BeforeShellCreated()
        {
        }

        protected override void Start()
        {
            this.Shell.Show();
            Application.DoEvents();
            try
            {
                this.body((THarness)this);
            }
            finally
            {
                this.Presenter.CloseAllExperiments(false);
                this.Shell.Dispose();
            }
        }
    }

    /// <summary>
    /// Acts as the user on the windows an action opens (modal dialogs, message boxes): each step
    /// waits until its condition holds, then runs once, in order, from a timer on the UI thread.
    /// A failing step or a timeout closes the open dialogs and is rethrown after the action.
    /// </summary>
    internal sealed class Ui
    {
        private readonly List<KeyValuePair<Func<bool>, Action>> steps = new List<KeyValuePair<Func<bool>, Action>>();

        public Ui When(Func<bool> condition, Action step)
        {
            this.steps.Add(new KeyValuePair<Func<bool>, Action>(condition, step));
            return this;
        }

        /// <summary>Waits for a visible form of the type, then runs the step on it.</summary>
        public Ui On<TForm>(Action<TForm> step) where TForm : Form
        {
            return this.When(() => Find<TForm>() != null, () => step(Find<TForm>()));
        }

        /// <summary>As <see cref="On{TForm}"/>, put before the steps given so far.</summary>
        public Ui First<TForm>(Action<TForm> step) where TForm : Form
        {
            this.steps.Insert(0, new KeyValuePair<Func<bool>, Action>(() => Find<TForm>() != null, () => step(Find<TForm>())));
            return this;
        }

        /// <summary>Waits for the message box with the caption and presses its button.</summary>
        public Ui Answer(string caption, string button)
        {
            return this.When(
                () => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Text == caption),
                () => Controls<Button>(Application.OpenForms.Cast<Form>().Last(f => f.Visible && f.Text == caption)).First(b => b.Text.Replace("&", "") == button).PerformClick());
        }

        public void Run(Action action)
        {
            int next = 0;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (next >= this.steps.Count || failure != null)
                    {
                        return;
                    }
                    try
                    {
                        if (DateTime.Now > deadline)
                        {
                            throw new TimeoutException("Step " + next + " of the UI script did not come.");
                        }
                        if (this.steps[next].Key())
                        {
                            next++;
                            this.steps[next - 1].Value();
                        }
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray())
                        {
                            form.DialogResult = DialogResult.Cancel;
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
                while (next < this.steps.Count && failure == null && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                }
            }
            if (failure != null)
            {
                throw new InvalidOperationException("UI script failed: " + failure.Message, failure);
            }
            if (next < this.steps.Count)
            {
                throw new TimeoutException("The UI script stopped at step " + next + ".");
            }
        }

        public static TForm Find<TForm>() where TForm : Form
        {
            return Application.OpenForms.OfType<TForm>().LastOrDefault(f => f.Visible);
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

        /// <summary>A control or component the designer code keeps in a field (of the class or a base class).</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Lets the program run (its background work and messages) until the condition holds.</summary>
        public static void WaitUntil(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (DateTime.Now > deadline)
                {
                    throw new TimeoutException("The program did not get there in time.");
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
        }
    }
}
