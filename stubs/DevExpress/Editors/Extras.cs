// Stand-in for DevExpress.XtraEditors.DXErrorProvider, DevExpress.XtraWizard and DevExpress.XtraVerticalGrid, built on Windows Forms, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>Shows an error icon with a tool tip beside a control.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly Dictionary<Control, ErrorType> types = new Dictionary<Control, ErrorType>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : this() { if (container != null) container.Add(this); }
        public DXErrorProvider(ContainerControl parentControl) : this() { ContainerControl = parentControl; }

        public ContainerControl ContainerControl { get { return provider.ContainerControl; } set { provider.ContainerControl = value; } }
        public bool HasErrors { get { foreach (ErrorType t in types.Values) if (t != ErrorType.None) return true; return false; } }

        public void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }

        /// <summary>
        /// The errorType is only recorded for GetErrorType and HasErrors. Every type gets the same
        /// Windows Forms error icon in this stub, unlike DevExpress, whose DXErrorProvider picks
        /// the icon by ErrorType.
        /// </summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            types[control] = string.IsNullOrEmpty(errorText) ? ErrorType.None : errorType;
            provider.SetError(control, errorText ?? string.Empty);
        }

        public string GetError(Control control) { return control == null ? null : provider.GetError(control); }
        public ErrorType GetErrorType(Control control) { ErrorType t; return control != null && types.TryGetValue(control, out t) ? t : ErrorType.None; }
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { provider.SetIconAlignment(control, alignment); }
        public void ClearErrors() { foreach (Control c in new List<Control>(types.Keys)) SetError(c, null); }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A rule that decides whether a control's value is valid.</summary>
    public abstract class ValidationRuleBase
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; } = ErrorType.Critical;
        public abstract bool Validate(Control control, object value);
    }

    public class ValidationRule : ValidationRuleBase
    {
        public override bool Validate(Control control, object value) { return true; }
    }

    /// <summary>Validates controls by their rules and shows the errors.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly DXErrorProvider errors = new DXErrorProvider();
        private readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) : this() { if (container != null) container.Add(this); }

        public void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (control == null) return;
            if (rule == null) { rules.Remove(control); errors.SetError(control, null); }
            else rules[control] = rule;
        }

        public ValidationRuleBase GetValidationRule(Control control) { ValidationRuleBase r; return rules.TryGetValue(control, out r) ? r : null; }
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) { errors.SetIconAlignment(control, alignment); }

        /// <summary>Checks every control that has a rule; true when all pass.</summary>
        public bool Validate()
        {
            bool ok = true;
            foreach (KeyValuePair<Control, ValidationRuleBase> p in rules) ok &= Validate(p.Key);
            return ok;
        }

        public bool Validate(Control control)
        {
            ValidationRuleBase rule;
            if (!rules.TryGetValue(control, out rule)) return true;
            BaseEdit edit = control as BaseEdit;
            bool valid = rule.Validate(control, edit != null ? edit.EditValue : control.Text);
            errors.SetError(control, valid ? null : rule.ErrorText, rule.ErrorType);
            return valid;
        }

        public void RemoveControlError(Control control) { errors.SetError(control, null); }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) errors.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraEditors.Container
{
    /// <summary>Named by a using only.</summary>
    public class EditorContainer : Control { }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Named by a using only; the program shows no ribbon.</summary>
    public class RibbonControl : Control { }
}

namespace DevExpress.XtraBars.Utils
{
    /// <summary>Named by a using only.</summary>
    public static class BarUtilites { }
}

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; private set; }
        public Direction Direction { get; private set; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardPageChangingEventArgs : WizardPageChangedEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) : base(prevPage, page, direction) { }
        public bool Cancel { get; set; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>A command button of the wizard.</summary>
    public class ButtonInfo : SimpleButton { }
    public class WizardButton : ButtonInfo
    {
        // Whether the wizard shows the button, also while the wizard itself is hidden (Visible then reads false).
        internal bool Shown = true;
        protected override void SetVisibleCore(bool value) { Shown = value; base.SetVisibleCore(value); }
    }

    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        internal CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton prev, WizardButton next, WizardButton finish, WizardButton cancel)
        {
            Page = page; PrevButton = prev; NextButton = next; FinishButton = finish; CancelButton = cancel;
        }
        public BaseWizardPage Page { get; private set; }
        public WizardButton PrevButton { get; private set; }
        public WizardButton NextButton { get; private set; }
        public WizardButton FinishButton { get; private set; }
        public WizardButton CancelButton { get; private set; }
    }
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    /// <summary>A page of a wizard.</summary>
    public class BaseWizardPage : XtraPanelBase
    {
        private bool allowBack = true, allowNext = true, allowFinish = true, allowCancel = true;
        [Browsable(false)] public WizardControl Owner { get; internal set; }
        public bool AllowBack { get { return allowBack; } set { allowBack = value; UpdateOwner(); } }
        public bool AllowNext { get { return allowNext; } set { allowNext = value; UpdateOwner(); } }
        public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; UpdateOwner(); } }
        public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; UpdateOwner(); } }
        private void UpdateOwner() { if (Owner != null) Owner.UpdateButtons(); }
    }

    public class XtraPanelBase : Panel
    {
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; } }
    }

    public class WizardPage : BaseWizardPage
    {
        /// <summary>
        /// DescriptionText is only stored and never drawn in this stub. DevExpress's WizardPage
        /// shows its Text and DescriptionText in a header above the page content, and this stub
        /// draws no header at all.
        /// </summary>
        public string DescriptionText { get; set; }
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        /// <summary>
        /// IntroductionText and ProceedText are only stored, never drawn, unlike DevExpress, whose
        /// welcome page displays them.
        /// </summary>
        public string IntroductionText { get; set; }
        public string ProceedText { get; set; }
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        /// <summary>
        /// FinishText and ProceedText are only stored, never drawn, unlike DevExpress, whose
        /// completion page displays them.
        /// </summary>
        public string FinishText { get; set; }
        public string ProceedText { get; set; }
    }

    public class WizardPageCollection : CollectionBase
    {
        private readonly WizardControl owner;
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public BaseWizardPage this[int index] { get { return (BaseWizardPage)List[index]; } }
        public int Add(BaseWizardPage page) { return List.Add(page); }
        public void AddRange(BaseWizardPage[] pages) { foreach (BaseWizardPage p in pages) Add(p); }
        public int IndexOf(BaseWizardPage page) { return List.IndexOf(page); }
        protected override void OnInsertComplete(int index, object value) { owner.PageAdded((BaseWizardPage)value); }
    }

    /// <summary>Shows one page at a time with Back/Next/Finish/Cancel buttons.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private readonly WizardPageCollection pages;
        private readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly WizardButton prev = new WizardButton(), next = new WizardButton(), finish = new WizardButton(), cancel = new WizardButton();
        private BaseWizardPage selected;
        private bool useCancelButton = true;

        public WizardControl()
        {
            pages = new WizardPageCollection(this);
            prev.Text = "< Back"; next.Text = "Next >"; finish.Text = "Finish"; cancel.Text = "Cancel";
            base.Controls.Add(buttonBar);
            // The buttons sit over the bar in the wizard's own coordinates, where callers place their own buttons.
            foreach (WizardButton b in new[] { prev, next, finish, cancel }) { b.Size = new Size(80, 26); base.Controls.Add(b); }
            prev.Click += (s, e) => Move(-1);
            next.Click += (s, e) => Move(1);
            finish.Click += (s, e) =>
            {
                CancelEventArgs ce = new CancelEventArgs();
                if (FinishClick != null) FinishClick(this, ce);
                if (!ce.Cancel) { Form f = FindForm(); if (f != null && f.Modal) f.DialogResult = DialogResult.OK; }
            };
            cancel.Click += (s, e) =>
            {
                CancelEventArgs ce = new CancelEventArgs();
                if (CancelClick != null) CancelClick(this, ce);
                if (!ce.Cancel) { Form f = FindForm(); if (f != null) { f.DialogResult = DialogResult.Cancel; if (!f.Modal) f.Close(); } }
            };
            buttonBar.Resize += (s, e) => LayoutButtons();
            buttonBar.LocationChanged += (s, e) => LayoutButtons();
            Dock = DockStyle.Fill;
        }

        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        public WizardPageCollection Pages { get { return pages; } }
        /// <summary>
        /// LookAndFeel, Appearance and Image are only held in this stub and never change how the
        /// wizard is drawn, unlike DevExpress, which applies them to the wizard.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Image Image { get; set; }
        public string NextText { get { return next.Text; } set { next.Text = value; } }
        public string PreviousText { get { return prev.Text; } set { prev.Text = value; } }
        public string FinishText { get { return finish.Text; } set { finish.Text = value; } }
        public string CancelText { get { return cancel.Text; } set { cancel.Text = value; } }
        public bool UseCancelButton { get { return useCancelButton; } set { useCancelButton = value; UpdateButtons(); } }

        public void BeginInit() { }
        public void EndInit() { if (selected == null && pages.Count > 0) SelectedPage = pages[0]; }

        public BaseWizardPage SelectedPage
        {
            get { return selected; }
            set { SelectPage(value, Direction.Forward); }
        }

        public int SelectedPageIndex { get { return selected == null ? -1 : pages.IndexOf(selected); } }

        internal void PageAdded(BaseWizardPage page)
        {
            page.Owner = this;
            if (page.Parent != this) base.Controls.Add(page);
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            page.BringToFront();
            if (selected == null) SelectPage(page, Direction.Forward);
        }

        private void Move(int step)
        {
            int i = SelectedPageIndex + step;
            if (i < 0 || i >= pages.Count) return;
            WizardCommandButtonClickEventArgs e = new WizardCommandButtonClickEventArgs(selected);
            WizardCommandButtonClickEventHandler h = step > 0 ? NextClick : PrevClick;
            if (h != null) h(this, e);
            if (e.Handled) return;
            SelectPage(pages[i], step > 0 ? Direction.Forward : Direction.Backward);
        }

        private void SelectPage(BaseWizardPage page, Direction direction)
        {
            if (page == selected || page == null) return;
            WizardPageChangingEventArgs ce = new WizardPageChangingEventArgs(selected, page, direction);
            if (SelectedPageChanging != null) SelectedPageChanging(this, ce);
            if (ce.Cancel) return;
            BaseWizardPage old = selected;
            selected = page;
            foreach (BaseWizardPage p in pages) p.Visible = p == selected;
            UpdateButtons();
            if (SelectedPageChanged != null) SelectedPageChanged(this, new WizardPageChangedEventArgs(old, selected, direction));
        }

        internal void UpdateButtons()
        {
            int i = SelectedPageIndex;
            bool last = i == pages.Count - 1;
            prev.Visible = i > 0;
            prev.Enabled = selected != null && selected.AllowBack;
            next.Visible = !last;
            next.Enabled = selected != null && selected.AllowNext;
            finish.Visible = last;
            finish.Enabled = selected != null && selected.AllowFinish;
            cancel.Visible = useCancelButton;
            cancel.Enabled = selected == null || selected.AllowCancel;
            LayoutButtons();
            if (CustomizeCommandButtons != null) CustomizeCommandButtons(this, new CustomizeCommandButtonsEventArgs(selected, prev, next, finish, cancel));
        }

        private void LayoutButtons()
        {
            int x = buttonBar.Right - 10;
            int y = buttonBar.Top + (buttonBar.Height - 26) / 2;
            foreach (WizardButton b in new[] { cancel, finish, next, prev })
            {
                if (!b.Shown) continue;
                x -= b.Width;
                b.Location = new Point(x, y);
                x -= 6;
            }
        }

        /// <summary>Controls added here that are not pages (e.g. extra buttons) sit over the button bar.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is BaseWizardPage) && e.Control != buttonBar) e.Control.BringToFront();
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public string FieldName { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public RepositoryItem RowEdit { get; set; }
        public bool ReadOnly { get; set; }
        public object Value { get; set; }
        public Image Image { get; set; }
    }

    public class VGridOptionsRow
    {
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInFilterPopup { get; set; }
    }

    /// <summary>A row of a vertical grid: one property of the records.</summary>
    public class BaseRow
    {
        private bool visible = true;
        internal event EventHandler Changed;
        public string Name { get; set; }
        public RowProperties Properties { get; } = new RowProperties();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public VGridOptionsRow OptionsRow { get; } = new VGridOptionsRow();
        public int Height { get; set; } = -1;
        public bool Visible { get { return visible; } set { visible = value; if (Changed != null) Changed(this, EventArgs.Empty); } }
        /// <summary>
        /// Expanded and ChildRows have no effect here. The grid fills itself only from the
        /// top-level rows, and ChildRows is built without an owner, so adding to it never refreshes
        /// anything. In DevExpress, child rows are shown nested under their parent and collapse
        /// with Expanded.
        /// </summary>
        public bool Expanded { get; set; } = true;
        public object Tag { get; set; }
        public VGridRows ChildRows { get; } = new VGridRows(null);
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; }
    }

    /// <summary>
    /// A category row shows here as an ordinary read-only row with value cells. In DevExpress, a
    /// category row is a header row that groups the rows beneath it.
    /// </summary>
    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }

    public class VGridRows : CollectionBase
    {
        private readonly DevExpress.XtraVerticalGrid.VGridControlBase owner;
        internal VGridRows(DevExpress.XtraVerticalGrid.VGridControlBase owner) { this.owner = owner; }
        public BaseRow this[int index] { get { return (BaseRow)List[index]; } }
        public BaseRow this[string name] { get { foreach (BaseRow r in List) if (r.Name == name) return r; return null; } }
        public int Add(BaseRow row) { return List.Add(row); }
        public void AddRange(BaseRow[] rows) { foreach (BaseRow r in rows) List.Add(r); }
        public BaseRow GetRowByFieldName(string fieldName) { foreach (BaseRow r in List) if (r.Properties.FieldName == fieldName) return r; return null; }
        protected override void OnInsertComplete(int index, object value) { ((BaseRow)value).Changed += Changed; if (owner != null) owner.RefreshLayout(); }
        protected override void OnRemoveComplete(int index, object value) { if (owner != null) owner.RefreshLayout(); }
        protected override void OnClearComplete() { if (owner != null) owner.RefreshLayout(); }
        private void Changed(object sender, EventArgs e) { if (owner != null) owner.RefreshLayout(); }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    using DevExpress.XtraVerticalGrid.Rows;

    public class VGridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
        public bool ResizeRowValues { get; set; } = true;
        public bool UseEnterAsTab { get; set; }
    }

    public class VGridOptionsMenu { public bool EnableContextMenu { get; set; } }

    public class VGridOptionsView
    {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        /// <summary>
        /// ShowButtons and ShowRootCategories are stored but never read in this stub, unlike
        /// DevExpress, where they control expand buttons and root category rows.
        /// </summary>
        public bool ShowButtons { get; set; } = true;
        public bool ShowRootCategories { get; set; } = true;
    }

    public class VGridAppearanceCollection
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ModifiedRecordValue { get; } = new AppearanceObject();
        public AppearanceObject RecordValue { get; } = new AppearanceObject();
        public AppearanceObject RowHeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject Category { get; } = new AppearanceObject();
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value) { Row = row; RecordIndex = recordIndex; Value = value; }
        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>A grid whose rows are properties and whose columns are records (shown in a DataGridView).</summary>
    public class VGridControlBase : Control, ISupportInitialize
    {
        private readonly DataGridView view = new DataGridView();
        private readonly VGridRows rows;
        private readonly UserLookAndFeel lookAndFeel;
        private readonly VGridAppearanceCollection appearance = new VGridAppearanceCollection();
        private int recordWidth = 100, rowHeaderWidth = 100, initCount;
        private bool filling;

        public VGridControlBase()
        {
            rows = new VGridRows(this);
            lookAndFeel = new UserLookAndFeel(this);
            view.Dock = DockStyle.Fill;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.AllowUserToOrderColumns = false;
            view.ColumnHeadersVisible = false;
            view.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            view.BackgroundColor = SystemColors.Window;
            view.BorderStyle = BorderStyle.None;
            view.EditMode = DataGridViewEditMode.EditOnEnter;
            view.CellEndEdit += ViewCellEndEdit;
            view.DataError += (s, e) => e.ThrowException = false;
            view.MouseClick += (s, e) => OnClick(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            view.MouseDoubleClick += (s, e) => OnDoubleClick(e);
            Controls.Add(view);
            DevExpress.XtraEditors.StyleBinder.Bind(this, null, lookAndFeel, "Window", "WindowText");
            appearance.Empty.Changed += (s, e) => { if (appearance.Empty.Options.UseBackColor) view.BackgroundColor = appearance.Empty.BackColor; };
        }

        public event CellValueChangedEventHandler CellValueChanged;

        public VGridRows Rows { get { return rows; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public VGridAppearanceCollection Appearance { get { return appearance; } }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public VGridOptionsMenu OptionsMenu { get; } = new VGridOptionsMenu();
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public int RecordWidth { get { return recordWidth; } set { recordWidth = value; RefreshLayout(); } }
        public int RowHeaderWidth { get { return rowHeaderWidth; } set { rowHeaderWidth = value; RefreshLayout(); } }
        public int RecordCount { get { return Records.Count; } }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (--initCount <= 0) { initCount = 0; RefreshLayout(); } }

        /// <summary>The records shown, one per column.</summary>
        protected virtual IList Records { get { return new object[0]; } }

        /// <summary>Rebuilds the cells from the rows and records.</summary>
        public void RefreshLayout()
        {
            if (initCount > 0) return;
            filling = true;
            try
            {
                IList records = Records;
                view.Rows.Clear();
                view.Columns.Clear();
                view.RowHeadersWidth = Math.Max(4, rowHeaderWidth);
                view.CellBorderStyle = OptionsView.ShowHorzLines || OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
                for (int c = 0; c < Math.Max(1, records.Count); c++)
                {
                    // Every cell is a plain text box cell in this stub. RowEdit only formats the
                    // shown text and parses edited text, and RepositoryItems is never used.
                    // DevExpress instead edits each cell in place with the row's repository
                    // editor, such as a combo box or check box.
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn { Width = Math.Max(20, recordWidth), SortMode = DataGridViewColumnSortMode.NotSortable };
                    if (records.Count <= 1) col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    view.Columns.Add(col);
                }
                foreach (BaseRow row in rows)
                {
                    if (!row.Visible) continue;
                    int i = view.Rows.Add();
                    DataGridViewRow gr = view.Rows[i];
                    gr.Tag = row;
                    gr.HeaderCell.Value = row.Properties.Caption ?? row.Properties.FieldName;
                    if (row.Height > 0) gr.Height = row.Height;
                    bool readOnly = !OptionsBehavior.Editable || row.Properties.ReadOnly || row is CategoryRow;
                    gr.ReadOnly = readOnly;
                    if (row.Appearance.Options.UseTextOptions)
                        gr.DefaultCellStyle.Alignment = row.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
                            : row.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                    for (int c = 0; c < records.Count; c++) gr.Cells[c].Value = GetDisplayText(row, records[c]);
                }
            }
            finally { filling = false; }
        }

        public override void Refresh() { RefreshLayout(); base.Refresh(); }

        private static PropertyDescriptor Property(object record, string field)
        {
            return record == null || string.IsNullOrEmpty(field) ? null : TypeDescriptor.GetProperties(record).Find(field, true);
        }

        public object GetCellValue(BaseRow row, int recordIndex)
        {
            IList records = Records;
            if (recordIndex < 0 || recordIndex >= records.Count) return null;
            PropertyDescriptor pd = Property(records[recordIndex], row.Properties.FieldName);
            return pd == null ? row.Properties.Value : pd.GetValue(records[recordIndex]);
        }

        private string GetDisplayText(BaseRow row, object record)
        {
            PropertyDescriptor pd = Property(record, row.Properties.FieldName);
            object v = pd == null ? row.Properties.Value : pd.GetValue(record);
            if (row.Properties.RowEdit != null && row.Properties.Format.IsEmpty) return row.Properties.RowEdit.GetDisplayText(v);
            return row.Properties.Format.GetDisplayText(v);
        }

        /// <summary>Writes an edited cell back into its record's property.</summary>
        private void ViewCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A read-only row (a grid that is not editable) never writes back what its cell holds.
            if (filling || e.RowIndex < 0 || view.Rows[e.RowIndex].ReadOnly) return;
            BaseRow row = view.Rows[e.RowIndex].Tag as BaseRow;
            IList records = Records;
            if (row == null || e.ColumnIndex >= records.Count) return;
            object record = records[e.ColumnIndex];
            PropertyDescriptor pd = Property(record, row.Properties.FieldName);
            string text = Convert.ToString(view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, CultureInfo.CurrentCulture);
            if (pd != null && !pd.IsReadOnly)
            {
                try
                {
                    object value;
                    RepositoryItemTextEdit te = row.Properties.RowEdit as RepositoryItemTextEdit;
                    if (te != null) value = te.ParseText(text, pd.GetValue(record));
                    else value = pd.Converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
                    if (value != null && !pd.PropertyType.IsInstanceOfType(value))
                        value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType, CultureInfo.CurrentCulture);
                    pd.SetValue(record, value);
                    if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(row, e.ColumnIndex, value));
                }
                catch (FormatException) { }
                catch (InvalidCastException) { }
                catch (OverflowException) { }
                catch (ArgumentException) { }
            }
            BeginInvokeRefresh();
        }

        private void BeginInvokeRefresh()
        {
            if (IsHandleCreated) BeginInvoke(new Action(RefreshLayout)); else RefreshLayout();
        }
    }

    /// <summary>Shows the records of a data source.</summary>
    public class VGridControl : VGridControlBase
    {
        private object dataSource;

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                IBindingList old = ListOf(dataSource) as IBindingList;
                if (old != null) old.ListChanged -= ListChanged;
                dataSource = value;
                IBindingList nw = ListOf(dataSource) as IBindingList;
                if (nw != null) nw.ListChanged += ListChanged;
                RefreshLayout();
            }
        }

        /// <summary>
        /// DataMember is ignored here, because Records always takes the list straight from
        /// DataSource. DevExpress uses DataMember to pick which list inside the data source to
        /// show.
        /// </summary>
        public string DataMember { get; set; }

        private void ListChanged(object sender, ListChangedEventArgs e) { RefreshLayout(); }

        private static IList ListOf(object ds)
        {
            if (ds == null) return null;
            return ListBindingHelper.GetList(ds) as IList;
        }

        protected override IList Records { get { return ListOf(dataSource) ?? new object[0]; } }
    }

    /// <summary>Shows the properties of one object.</summary>
    public class PropertyGridControl : VGridControlBase
    {
        private object selectedObject;
        public object SelectedObject { get { return selectedObject; } set { selectedObject = value; RefreshLayout(); } }
        protected override IList Records { get { return selectedObject == null ? new object[0] : new[] { selectedObject }; } }
    }
}
