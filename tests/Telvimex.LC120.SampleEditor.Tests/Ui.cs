using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Telvimex.LC120.SampleEditor.Tests
{
    /// <summary>
    /// What a user does with the controls: finds them, clicks, presses keys, and answers the
    /// dialog that opens next.
    /// </summary>
    internal static class Ui
    {
        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            return All(parent).OfType<T>().First(c => name == null || c.Name == name);
        }

        public static void Click(Control parent, string buttonName)
        {
            Find<Button>(parent, buttonName).PerformClick();
        }

        /// <summary>
        /// Presses a key on a control, as the keyboard does.
        /// </summary>
        public static void PressKey(Control control, Keys keyData)
        {
            MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            onKeyDown.Invoke(control, new object[] { new KeyEventArgs(keyData) });
        }

        /// <summary>
        /// Runs the answer on the next modal form of the given type as soon as it is shown.
        /// </summary>
        public static void WhenShown<TForm>(Action<TForm> answer) where TForm : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
