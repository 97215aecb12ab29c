using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Telvimex.LC120.Analysis.ModuleTests
{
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

        /// <summary>Opens the editor's drop-down and picks the item showing the text, as the user does.</summary>
        public static void Pick(DevExpress.XtraEditors.PopupBaseEdit edit, string text)
        {
            edit.ShowPopup();
            Control list = Find<DevExpress.XtraEditors.Popup.PopupBaseForm>().Controls[0];
            if (list is ListView)
            {
                ((ListView)list).Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            }
            else
            {
                ((ListBox)list).SelectedIndex = ((ListBox)list).FindStringExact(text);
            }
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        /// <summary>Presses the left button at one pixel of the control, moves to another and lets go, as the user drags.</summary>
        public static void Drag(Control control, System.Drawing.Point from, System.Drawing.Point to)
        {
            foreach (var step in new[] { Tuple.Create("OnMouseDown", from), Tuple.Create("OnMouseMove", to), Tuple.Create("OnMouseUp", to) })
            {
                typeof(Control).GetMethod(step.Item1, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
            }
            Application.DoEvents();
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
