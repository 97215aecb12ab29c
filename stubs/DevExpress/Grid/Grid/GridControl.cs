// Stand-in for DevExpress.XtraGrid.GridControl (the control that hosts a view over its DataSource), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : CollectionBase
    {
        private readonly GridControl owner;

        internal ViewRepositoryCollection(GridControl owner) { this.owner = owner; }

        public BaseView this[int index] { get { return (BaseView)List[index]; } }

        public int Add(BaseView view) { return List.Contains(view) ? List.IndexOf(view) : List.Add(view); }

        public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }

        public void Remove(BaseView view) { if (List.Contains(view)) List.Remove(view); }

        public bool Contains(BaseView view) { return List.Contains(view); }

        protected override void OnInsertComplete(int index, object value)
        {
            var v = (BaseView)value;
            if (v.GridControl != owner) v.GridControl = owner;
        }
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { base.AddRange(nodes); }
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    /// <summary>The record navigator bar; kept as settings, the grid scrolls with its scroll bar.</summary>
    public class ControlNavigator
    {
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public string Name { get; set; }
    }

    /// <summary>
    /// Shows its main view (a GridView unless a subclass names another registered view) over the
    /// rows of DataSource, with scroll bars, in-place editors and printing.
    /// </summary>
    public class GridControl : Control, ISupportInitialize, IPrintable, INavigatableControl
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;

        private readonly InfoCollection availableViews = new InfoCollection();
        private readonly ViewRepositoryCollection viewCollection;
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly UserLookAndFeel lookAndFeel;
        private readonly VScrollBar vScroll = new VScrollBar { Visible = false };
        private readonly HScrollBar hScroll = new HScrollBar { Visible = false };
        private BaseView mainView, defaultView;
        private object dataSource;
        private string dataMember = string.Empty;
        private int initCount;
        private bool updatingScroll;
        private BaseEdit inplaceEditor;
        private DevExpress.Utils.ToolTipController toolTipController;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            viewCollection = new ViewRepositoryCollection(this);
            lookAndFeel = new UserLookAndFeel(this);
            lookAndFeel.StyleChanged += (s, e) => Invalidate();
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            vScroll.Scroll += (s, e) => { if (!updatingScroll && MainView is GridView) ((GridView)MainView).TopRowIndex = e.NewValue; };
            hScroll.Scroll += (s, e) => { if (!updatingScroll && MainView is GridView) ((GridView)MainView).LeftCoord = e.NewValue; };
            RegisterAvailableViewsCore(availableViews);
            defaultView = CreateDefaultView();
            if (defaultView != null) SetMainView(defaultView);
        }

        protected override Size DefaultSize { get { return new Size(400, 200); } }

        public InfoCollection AvailableViews { get { return availableViews; } }
        public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();

        /// <summary>Shows the tool tips its GetActiveObjectInfo handlers give for the point under the mouse.</summary>
        public DevExpress.Utils.ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Hook(this); }
        }

        public void ForceInitialize() { OnEndInit(); }
        /// <summary>
        /// Both of these are only stored. The grid creates no detail views from the level tree or
        /// from data relations, so no master-detail rows appear. DevExpress shows detail views for
        /// the relations its nodes name.
        /// </summary>
        public bool ShowOnlyPredefinedDetails { get; set; }
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public bool IsFocused { get { return ContainsFocus; } }
        /// <summary>
        /// This always returns the main view. In DevExpress the focused view can be a detail view,
        /// and this stub never creates one.
        /// </summary>
        public BaseView FocusedView { get { return mainView; } }
        public BaseView DefaultView { get { return mainView; } }
        public bool IsLoading { get { return initCount > 0; } }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (value == null || value == mainView) return;
                BaseView old = mainView;
                SetMainView(value);
                if (old != null && old == defaultView && old != value)
                {
                    viewCollection.Remove(old);
                    defaultView = null;
                }
            }
        }

        private void SetMainView(BaseView view)
        {
            if (mainView != null) HideEditor();
            mainView = view;
            if (view.GridControl != this) view.GridControl = this;
            viewCollection.Add(view);
            var cv = view as ColumnView;
            if (cv != null) cv.BindData();
            UpdateScrollBars();
            Invalidate();
        }

        internal void OnMainViewDisposed(BaseView view)
        {
            if (mainView == view) mainView = null;
        }

        [AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource == value) return;
                dataSource = value;
                OnDataSourceChanged();
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? string.Empty; OnDataSourceChanged(); }
        }

        private void OnDataSourceChanged()
        {
            var cv = mainView as ColumnView;
            if (cv != null) cv.BindData();
            UpdateScrollBars();
            Invalidate();
        }

        public void RefreshDataSource()
        {
            var cv = mainView as ColumnView;
            if (cv != null) cv.BindData();
        }

        public virtual void BeginInit() { initCount++; }

        public virtual void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) OnEndInit();
        }

        protected virtual void OnEndInit()
        {
            var cv = mainView as ColumnView;
            if (cv != null) cv.BindData();
            UpdateScrollBars();
        }

        public void BeginUpdate() { if (mainView != null) mainView.BeginUpdate(); }
        public void EndUpdate() { if (mainView != null) mainView.EndUpdate(); }

        /// <summary>The registrators of the views this grid can create; subclasses add their own.</summary>
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }

        protected virtual BaseView CreateDefaultView() { return CreateView("GridView"); }

        public BaseView CreateView(string name)
        {
            BaseInfoRegistrator r = availableViews[name];
            if (r == null) return null;
            BaseView view = r.CreateView(this);
            if (view != null && view.GridControl != this) view.GridControl = this;
            return view;
        }

        internal Rectangle ViewRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (vScroll.Visible) r.Width -= vScroll.Width;
                if (hScroll.Visible) r.Height -= hScroll.Height;
                return r;
            }
        }

        internal void OnViewLayoutChanged(BaseView view)
        {
            if (view != mainView) return;
            UpdateScrollBars();
            Invalidate();
        }

        private void UpdateScrollBars()
        {
            var gv = mainView as GridView;
            if (gv == null || updatingScroll) return;
            updatingScroll = true;
            try
            {
                // Measured from no bars, so bars that are no longer needed go away.
                vScroll.Visible = hScroll.Visible = false;
                for (int pass = 0; pass < 2; pass++)
                {
                    int max = gv.MaxTopRowIndex;
                    vScroll.Visible = max > 0;
                    Rectangle vr = ViewRectangle;
                    gv.ViewInfo.Calc(vr);
                    int over = gv.OptionsView.ColumnAutoWidth ? 0 : gv.ViewInfo.TotalColumnsWidth - (vr.Width - gv.ViewInfo.IndicatorWidth);
                    hScroll.Visible = over > 0;
                }
                Rectangle v = ViewRectangle;
                vScroll.SetBounds(ClientSize.Width - vScroll.Width, 0, vScroll.Width, v.Height);
                hScroll.SetBounds(0, ClientSize.Height - hScroll.Height, v.Width, hScroll.Height);
                if (vScroll.Visible)
                {
                    int visible = gv.VisibleRowCount;
                    vScroll.Minimum = 0;
                    vScroll.LargeChange = Math.Max(1, visible);
                    vScroll.SmallChange = 1;
                    vScroll.Maximum = gv.MaxTopRowIndex + vScroll.LargeChange - 1;
                    vScroll.Value = Math.Min(gv.TopRowIndex, gv.MaxTopRowIndex);
                }
                if (hScroll.Visible)
                {
                    int width = Math.Max(1, v.Width - gv.ViewInfo.IndicatorWidth);
                    hScroll.Minimum = 0;
                    hScroll.LargeChange = width;
                    hScroll.SmallChange = 20;
                    hScroll.Maximum = gv.ViewInfo.TotalColumnsWidth;
                    hScroll.Value = Math.Max(0, Math.Min(gv.LeftCoord, hScroll.Maximum - hScroll.LargeChange + 1));
                }
            }
            finally { updatingScroll = false; }
        }

        #region In-place editors
        internal void ShowInplaceEditor(BaseEdit editor, Rectangle bounds, bool visible)
        {
            inplaceEditor = editor;
            editor.KeyDown += InplaceKeyDown;
            // An editor that is not drawn (the check box) is still the grid's child, hidden.
            if (!visible) { editor.Visible = false; Controls.Add(editor); return; }
            editor.Bounds = bounds;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Leave += InplaceLeave;
            editor.Focus();
            editor.SelectAll();
        }

        internal void HideInplaceEditor(BaseEdit editor)
        {
            editor.KeyDown -= InplaceKeyDown;
            editor.Leave -= InplaceLeave;
            if (inplaceEditor == editor) inplaceEditor = null;
            bool hadFocus = editor.ContainsFocus;
            if (Controls.Contains(editor)) Controls.Remove(editor);
            BeginInvoke(editor.Dispose);
            if (hadFocus) Focus();
        }

        private void HideEditor()
        {
            var cv = mainView as ColumnView;
            if (cv != null) cv.HideEditor();
        }

        private void InplaceLeave(object sender, EventArgs e)
        {
            var cv = mainView as ColumnView;
            if (cv != null && cv.ActiveEditor == sender && !ContainsPopup(sender as BaseEdit)) cv.CloseEditor();
        }

        private static bool ContainsPopup(BaseEdit edit)
        {
            var popup = edit as PopupBaseEdit;
            return popup != null && popup.IsPopupOpen;
        }

        private void InplaceKeyDown(object sender, KeyEventArgs e)
        {
            var gv = mainView as GridView;
            if (gv == null || e.Handled) return;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    gv.HideEditor();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    if (ContainsPopup(sender as BaseEdit) || (sender is MemoEdit && !e.Control)) return;
                    gv.CloseEditor();
                    e.Handled = true;
                    break;
                case Keys.Tab:
                case Keys.Up:
                case Keys.Down:
                    if (ContainsPopup(sender as BaseEdit) || sender is MemoEdit) return;
                    if (!gv.CloseEditor()) return;
                    gv.Handler.OnKeyDown(e);
                    break;
            }
        }
        #endregion

        #region Input and painting
        protected override void OnPaint(PaintEventArgs e)
        {
            if (mainView != null) mainView.Draw(e.Graphics, ViewRectangle);
            else e.Graphics.Clear(BackColor);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            var cv = mainView as ColumnView;
            if (cv != null && cv.IsEditing) cv.CloseEditor();
            UpdateScrollBars();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateScrollBars();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter: case Keys.Escape:
                    return true;
                case Keys.Tab:
                    var gv = mainView as GridView;
                    return gv != null && gv.OptionsNavigation.UseTabKey && (keyData & Keys.Control) == 0;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!ContainsFocus) Focus();
            if (mainView != null) mainView.Handler.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mainView != null) mainView.Handler.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mainView != null) mainView.Handler.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (mainView != null) mainView.Handler.OnMouseWheel(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (mainView != null) mainView.Handler.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && mainView != null) mainView.Handler.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (mainView != null) mainView.Handler.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && mainView != null) mainView.Handler.OnKeyPress(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (mainView != null) { mainView.RaiseGotFocus(); mainView.Invalidate(); }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (mainView != null) { mainView.RaiseLostFocus(); mainView.Invalidate(); }
        }
        #endregion

        /// <summary>Moves the focused row of the main view as a record navigator button asks.</summary>
        public void DoAction(NavigatorButtonType type)
        {
            var gv = mainView as GridView;
            if (gv == null || gv.RowCount == 0) return;
            int h = gv.FocusedRowHandle, page = gv.VisibleRowCount;
            switch (type)
            {
                case NavigatorButtonType.First: h = 0; break;
                case NavigatorButtonType.PrevPage: h -= page; break;
                case NavigatorButtonType.Prev: h -= 1; break;
                case NavigatorButtonType.Next: h += 1; break;
                case NavigatorButtonType.NextPage: h += page; break;
                case NavigatorButtonType.Last: h = gv.RowCount - 1; break;
                // Buttons that add, remove or edit a record do nothing in this stub. In DevExpress
                // the navigator changes the data source for them.
                default: return;
            }
            gv.FocusedRowHandle = Math.Max(0, Math.Min(gv.RowCount - 1, h));
        }

        #region Printing
        public PrintTable GetPrintTable()
        {
            var gv = mainView as GridView;
            return gv != null ? gv.GetPrintTable() : new PrintTable();
        }

        public void Print() { var gv = mainView as GridView; if (gv != null) gv.Print(); }
        public void PrintDialog() { var gv = mainView as GridView; if (gv != null) gv.PrintDialog(); }
        public void ShowPrintPreview() { var gv = mainView as GridView; if (gv != null) gv.ShowPrintPreview(); }
        /// <summary>
        /// This opens the same plain preview as ShowPrintPreview. DevExpress shows a preview window
        /// with a ribbon instead.
        /// </summary>
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }
        public void ExportToText(string filePath) { var gv = mainView as GridView; if (gv != null) gv.ExportToText(filePath); }
        public void ExportToCsv(string filePath) { var gv = mainView as GridView; if (gv != null) gv.ExportToCsv(filePath); }
        public void ExportToXls(string filePath) { var gv = mainView as GridView; if (gv != null) gv.ExportToXls(filePath); }
        public void ExportToHtml(string filePath) { var gv = mainView as GridView; if (gv != null) gv.ExportToHtml(filePath); }
        public void ExportToPdf(string filePath) { var gv = mainView as GridView; if (gv != null) gv.ExportToPdf(filePath); }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (BaseView v in viewCollection.Cast<BaseView>().ToList()) v.Dispose();
                lookAndFeel.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
