/*
 * Plays the user's part for windows an action opens on the UI thread. On adds a readiness check
 * and a step to an ordered list. Run starts a 50 ms Windows Forms timer, calls the action, and
 * then pumps messages until every step has run, one has failed, or 60 seconds have passed. Each
 * timer tick handles at most one thing: an open message box first, otherwise the next step when
 * its check holds. The tick handler and Run share the step index and the failure variable, and the
 * failure is turned into an exception only after the timer is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telvimex.LC120.RunEditor.Tests
{
    /// <summary>
    /// Acts as the user on the windows an action opens (modal dialogs, message boxes): each step
    /// waits until its condition holds, then runs once, in order, from a timer on the UI thread.
    /// Message boxes the script does not expect are answered with their first button and their
    /// texts collected; a failing step or a timeout closes the open dialogs and is rethrown after
    /// the action.
    /// </summary>
    internal sealed class UiScript
    {
        /// <summary>
        /// The key is the readiness check and the value is the step; Run walks the list with its
        /// own index.
        /// </summary>
        private readonly List<KeyValuePair<Func<bool>, Action>> steps = new List<KeyValuePair<Func<bool>, Action>>();

        /// <summary>
        /// Texts of the message boxes that were answered, in the order they were answered; Run
        /// never clears the list.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>Waits for a visible form of the type, then runs the step on it.</summary>
        public UiScript On<TForm>(Action<TForm> step) where TForm : Form
        {
            // Find is called again when the step runs, so the step gets the last visible form of
            // that type at that moment.
            this.steps.Add(new KeyValuePair<Func<bool>, Action>(() => Find<TForm>() != null, () => step(Find<TForm>())));
            return this;
        }

        public void Run(Action action)
        {
            int next = 0;
            Exception failure = null;
            // One deadline covers the whole run, not each step.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // A Windows Forms timer ticks on this thread only while messages are pumped, either by
            // a modal dialog's loop while the action runs or by the DoEvents calls below.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // After a failure, ticks do nothing, so closing the dialogs cannot set off
                    // further steps.
                    if (failure != null)
                    {
                        return;
                    }
                    try
                    {
                        // Message boxes are recognised by their type name; LastOrDefault picks the
                        // most recently opened one.
                        Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && f.GetType().Name.Contains("MessageBox"));
                        if (box != null)
                        {
                            // Reads the private text field when the form's type has one; otherwise
                            // the box's caption is recorded.
                            var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            this.Messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
                            // The first button in the depth-first order of Controls.
                            Controls<Button>(box).First().PerformClick();
                            // A tick that answers a box returns, so the next step waits for a
                            // later tick.
                            return;
                        }
                        // Checked before the early return below; otherwise a finished script would
                        // never notice a dialog left open after the deadline.
                        if (DateTime.Now > deadline && next >= this.steps.Count && Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal))
                        {
                            throw new TimeoutException("A dialog the UI script answered stayed open.");
                        }
                        if (next >= this.steps.Count)
                        {
                            return;
                        }
                        if (DateTime.Now > deadline)
                        {
                            throw new TimeoutException("Step " + next + " of the UI script did not come.");
                        }
                        if (this.steps[next].Key())
                        {
                            // The index moves on before the step runs. A step that opens a modal
                            // dialog blocks inside it while nested ticks continue, so those ticks
                            // serve the following step rather than repeating this one.
                            next++;
                            this.steps[next - 1].Value();
                        }
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        // Closed newest first from a snapshot, because closing forms changes
                        // OpenForms; Cancel makes each ShowDialog return.
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray())
                        {
                            form.DialogResult = DialogResult.Cancel;
                            form.Close();
                        }
                    }
                };
                timer.Start();
                // If the action shows a modal dialog, this call returns only after that dialog
                // closes, while ticks run inside its loop.
                action();
                // Keeps ticks running for the steps whose windows appear after the action has
                // returned.
                while (next < this.steps.Count && failure == null && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                }
                // One more pass handles messages posted by the last step before the timer is
                // disposed.
                Application.DoEvents();
            }
            if (failure != null)
            {
                // The step's exception is kept as the inner exception.
                throw new InvalidOperationException("The UI script failed: " + failure.Message, failure);
            }
            if (next < this.steps.Count)
            {
                throw new TimeoutException("Step " + next + " of the UI script did not come.");
            }
        }

        private static TForm Find<TForm>() where TForm : Form
        {
            // The last visible form of the type is the most recently opened one.
            return Application.OpenForms.OfType<TForm>().LastOrDefault(f => f.Visible);
        }

        /// <summary>
        /// Walks depth-first, yielding each matching control before the matching controls nested
        /// inside it.
        /// </summary>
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
    }
}
