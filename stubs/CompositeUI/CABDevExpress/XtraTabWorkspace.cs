// Stand-in for CABDevExpress.Workspaces.XtraTabWorkspace (CAB extension for DevExpress controls),
// written for this project: a workspace that shows each smart part on its own tab page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.SmartPartInfos;
using DevExpress.XtraTab;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

namespace CABDevExpress.Workspaces
{
    /// <summary>
    /// Show puts the smart part (a control) on a new tab page titled from its XtraTabSmartPartInfo
    /// (the one given, else the one registered with WorkItem.RegisterSmartPartInfo) and selects
    /// it; showing it again selects its page. Selecting a page makes its smart part the active one
    /// and raises SmartPartActivated. Close, or disposing the smart part, removes its page.
    /// </summary>
    public class XtraTabWorkspace : XtraTabControl, IWorkspace
    {
        private readonly Dictionary<Control, XtraTabPage> pages = new Dictionary<Control, XtraTabPage>();
        private object activeSmartPart;

        public XtraTabWorkspace()
        {
            TabPages.CollectionChanged += OnTabPagesCollectionChanged;
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        [Browsable(false)]
        public object ActiveSmartPart
        {
            get { return activeSmartPart; }
        }

        [Browsable(false)]
        public System.Collections.ObjectModel.ReadOnlyCollection<object> SmartParts
        {
            get { return pages.Keys.Cast<object>().ToList().AsReadOnly(); }
        }

        /// <summary>The smart parts shown, each with its tab page.</summary>
        [Browsable(false)]
        public ReadOnlyDictionary<Control, XtraTabPage> Pages
        {
            get { return new ReadOnlyDictionary<Control, XtraTabPage>(pages); }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = AsControl(smartPart);
            XtraTabPage page;
            if (!pages.TryGetValue(control, out page))
            {
                page = new XtraTabPage();
                ApplyInfo(page, smartPartInfo == null
                    ? SmartPartInfoLookup.Find<XtraTabSmartPartInfo>(control)
                    : SmartPartInfoLookup.Convert<XtraTabSmartPartInfo>(smartPartInfo));
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                pages.Add(control, page);
                control.Disposed += OnSmartPartDisposed;
                TabPages.Add(page);
            }
            else if (smartPartInfo != null)
            {
                ApplyInfo(page, SmartPartInfoLookup.Convert<XtraTabSmartPartInfo>(smartPartInfo));
            }
            Activate(control);
        }

        public void Activate(object smartPart)
        {
            Control control = AsControl(smartPart);
            XtraTabPage page;
            if (!pages.TryGetValue(control, out page))
            {
                throw new ArgumentException("The smart part is not shown in this workspace.", "smartPart");
            }
            if (SelectedTabPage != page)
            {
                SelectedTabPage = page;
            }
            else if (activeSmartPart != control)
            {
                SetActive(control);
            }
        }

        /// <summary>Removes the smart part's page (the smart part is not disposed).</summary>
        public void Close(object smartPart)
        {
            // Unlike the Composite UI Application Block workspaces, which raise SmartPartClosing
            // first and let a handler cancel the close, this stub removes the page at once and
            // raises no closing event.
            RemoveSmartPart(AsControl(smartPart));
        }

        private void OnSmartPartDisposed(object sender, EventArgs e)
        {
            RemoveSmartPart((Control)sender);
        }

        private void RemoveSmartPart(Control control)
        {
            XtraTabPage page;
            if (!pages.TryGetValue(control, out page))
            {
                return;
            }
            pages.Remove(control);
            control.Disposed -= OnSmartPartDisposed;
            if (activeSmartPart == control)
            {
                activeSmartPart = null;
            }
            if (!control.IsDisposed)
            {
                page.Controls.Remove(control);
            }
            TabPages.Remove(page);
            page.Dispose();
        }

        private void OnTabPagesCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                XtraTabPage page = (XtraTabPage)e.Element;
                foreach (Control control in pages.Where(p => p.Value == page).Select(p => p.Key).ToList())
                {
                    pages.Remove(control);
                    control.Disposed -= OnSmartPartDisposed;
                    if (activeSmartPart == control)
                    {
                        activeSmartPart = null;
                    }
                }
                OnTabPageRemoved(page);
            }
        }

        /// <summary>Called after a page has left TabPages.</summary>
        protected virtual void OnTabPageRemoved(XtraTabPage page)
        {
        }

        protected override void OnSelectedPageChanged(TabPageChangedEventArgs e)
        {
            Control control = e.Page == null ? null : pages.Where(p => p.Value == e.Page).Select(p => p.Key).FirstOrDefault();
            activeSmartPart = control;
            base.OnSelectedPageChanged(e);
            if (control != null)
            {
                SetActive(control);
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

        private static void ApplyInfo(XtraTabPage page, XtraTabSmartPartInfo info)
        {
            page.Text = info.Title ?? String.Empty;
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
