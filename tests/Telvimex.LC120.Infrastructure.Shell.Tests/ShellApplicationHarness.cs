using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    /// <summary>
    /// Starts the real shell application (services, main window, its presenter and commands as
    /// at a real start, without the splash screen) and runs a test body with the shown window in
    /// place of the message loop.
    /// </summary>
    internal sealed class ShellApplicationHarness : LC120ShellApplication
    {
        private readonly Action<ShellApplicationHarness> body;

        private ShellApplicationHarness(Action<ShellApplicationHarness> body)
        {
            this.body = body;
        }

        public LC120ShellFormPresenter Presenter
        {
            get { return this.Shell.Presenter; }
        }

        public static void Run(Action<ShellApplicationHarness> body)
        {
            Log = LogManager.GetLogger(typeof(LC120ShellApplication));
            new ShellApplicationHarness(body).Run();
        }

        /// <summary>
        /// Runs the action and answers the modal dialog it opens (a message box or dialog form)
        /// with the given result; returns the texts the dialog showed in controls and its caption (a
        /// message box draws its message itself).
        /// </summary>
        public static string AnswerDialog(DialogResult answer, Action action)
        {
            return AnswerDialogs(action, answer);
        }

        /// <summary>Answers the modal dialogs the action opens one after another, in order.</summary>
        public static string AnswerDialogs(Action action, params DialogResult[] answers)
        {
            List<string> texts = new List<string>();
            Queue<DialogResult> pending = new Queue<DialogResult>(answers);
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                    if (dialog != null)
                    {
                        before.Add(dialog);
                        if (pending.Count == 1)
                        {
                            timer.Stop();
                        }
                        texts.Add(dialog.Text);
                        texts.AddRange(AllControls(dialog).Select(c => c.Text));
                        dialog.DialogResult = pending.Dequeue();
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return string.Join("\n", texts);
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
                this.body(this);
            }
            finally
            {
                this.Presenter.CloseAllExperiments(false);
                this.Shell.Dispose();
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
