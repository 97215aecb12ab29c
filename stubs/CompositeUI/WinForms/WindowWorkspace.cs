// Stand-in for Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace and WindowSmartPartInfo
// (Composite UI Application Block), written for this project: a workspace that shows each smart
// part in a window of its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Title becomes the window's caption; Width and Height its client size.</summary>
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }

    /// <summary>
    /// Show puts the smart part (a control) into a new window owned by the workspace's owner,
    /// titled and sized from its WindowSmartPartInfo (the one given, else the one registered with
    /// WorkItem.RegisterSmartPartInfo), and shows it; showing it again activates its window.
    /// Activating a window makes its smart part the active one and raises SmartPartActivated.
    /// Close, or the user closing the window, takes the smart part out of the window (it stays
    /// with its work item and can be shown again); disposing the smart part closes its window.
    /// </summary>
    public class WindowWorkspace : IWorkspace
    {
        private readonly IWin32Window owner;
        private readonly Dictionary<Control, Form> windows = new Dictionary<Control, Form>();
        private object activeSmartPart;

        public WindowWorkspace()
            : this(null)
        {
        }

        public WindowWorkspace(IWin32Window owner)
        {
            this.owner = owner;
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        public object ActiveSmartPart
        {
            get { return activeSmartPart; }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<object> SmartParts
        {
            get { return windows.Keys.Cast<object>().ToList().AsReadOnly(); }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = AsControl(smartPart);
            Form window;
            if (windows.TryGetValue(control, out window))
            {
                window.Activate();
                return;
            }
            WindowSmartPartInfo info = smartPartInfo == null
                ? SmartPartInfoLookup.Find<WindowSmartPartInfo>(control)
                : SmartPartInfoLookup.Convert<WindowSmartPartInfo>(smartPartInfo);
            window = new Form
            {
                Text = info.Title ?? String.Empty,
                ShowInTaskbar = false,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent
            };
            if (info.Width > 0 && info.Height > 0)
            {
                window.ClientSize = new Size(info.Width, info.Height);
            }
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            windows.Add(control, window);
            control.Disposed += OnSmartPartDisposed;
            window.Activated += (sender, e) => SetActive(control);
            window.FormClosing += (sender, e) => RemoveSmartPart(control);
            window.Show(owner);
        }

        /// <summary>Closes the smart part's window (the smart part is not disposed).</summary>
        public void Close(object smartPart)
        {
            Control control = AsControl(smartPart);
            Form window;
            if (windows.TryGetValue(control, out window))
            {
                RemoveSmartPart(control);
                window.Close();
            }
        }

        private void OnSmartPartDisposed(object sender, EventArgs e)
        {
            Close(sender);
        }

        private void RemoveSmartPart(Control control)
        {
            Form window;
            if (!windows.TryGetValue(control, out window))
            {
                return;
            }
            windows.Remove(control);
            control.Disposed -= OnSmartPartDisposed;
            if (activeSmartPart == control)
            {
                activeSmartPart = null;
            }
            if (!control.IsDisposed)
            {
                window.Controls.Remove(control);
            }
        }

        private void SetActive(Control control)
        {
            activeSmartPart = control;
            if (SmartPartActivated != null)
            {
                SmartPartActivated(this, new WorkspaceEventArgs(control));
            }
        }

        private static Control AsControl(object smartPart)
        {
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            Control control = smartPart as Control;
            if (control == null)
            {
                throw new ArgumentException("The smart part must be a control.", "smartPart");
            }
            return control;
        }
    }
}
