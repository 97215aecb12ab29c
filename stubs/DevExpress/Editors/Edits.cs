// Stand-in for the DevExpress.XtraEditors editors (BaseEdit and its descendants), built on Windows Forms controls, written for this project.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

// The grid stand-in loads the cell value into an in-place editor without change events (LoadEditValue).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DevExpress.Grid")]

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: holds an EditValue, its Properties (repository item) and raises
    /// EditValueChanging/EditValueChanged. Descendants show the value in a hosted Windows Forms control.
    /// </summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem properties;
        private object editValue;
        private bool inSetValue;
        private bool loadingValue;
        private Timer bufferTimer;
        private string errorText;
        private DevExpress.Utils.ToolTipController toolTipController;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.PropertiesChanged += (s, e) => OnPropertiesChanged();
            properties.LookAndFeel.StyleChanged += (s, e) => UpdateStateAppearance();
            Disposed += (s, e) => properties.LookAndFeel.Dispose();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// An empty editor bound to a Nullable property writes null there, as .NET's binding does;
        /// Mono's binding would write its DataSourceNullValue (DBNull), which such a property refuses.
        /// </summary>
        private void NullableDataSourceNullValue()
        {
            foreach (Binding binding in DataBindings)
            {
                PropertyDescriptor property = ListBindingHelper.GetListItemProperties(binding.DataSource).Find(binding.BindingMemberInfo.BindingField, true);
                if (property != null && Nullable.GetUnderlyingType(property.PropertyType) != null)
                {
                    binding.DataSourceNullValue = null;
                }
            }
        }

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        /// <summary>True for editors with a text box (window colours); others show their parent's background.</summary>
        protected virtual bool UsesWindowColors { get { return false; } }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateStateAppearance();
        }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            return info != null ? info.CreateRepositoryItem() : new RepositoryItem();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return properties; } }
        public UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        public bool IsModified { get; set; }
        public bool InplaceType { get; set; }
        public BorderStyles BorderStyle { get { return properties.BorderStyle; } set { properties.BorderStyle = value; } }
        public SuperToolTip SuperTip { get; set; }
        public string ToolTip { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public event CustomDisplayTextEventHandler CustomDisplayText
        {
            add { properties.CustomDisplayText += value; }
            remove { properties.CustomDisplayText -= value; }
        }
        public DevExpress.Utils.ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Hook(this); }
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event InvalidValueExceptionEventHandler InvalidValue;

        /// <summary>The value the editor holds.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value, false); }
        }

        /// <summary>Sets the value; raises EditValueChanging (which may cancel) for a user's edit, and EditValueChanged.</summary>
        protected bool SetEditValue(object value, bool fromUser)
        {
            if (Equals(editValue, value) || inSetValue) return true;
            ChangingEventArgs ce = new ChangingEventArgs(editValue, value);
            if (!loadingValue && fromUser) OnEditValueChanging(ce);
            if (ce.Cancel) { UpdateDisplay(); return false; }
            inSetValue = true;
            try
            {
                editValue = ce.NewValue;
                if (fromUser) IsModified = true;
                UpdateDisplay();
            }
            finally { inSetValue = false; }
            if (fromUser && properties.EditValueChangedFiringMode == EditValueChangedFiringMode.Buffered)
            {
                if (bufferTimer == null)
                {
                    bufferTimer = new Timer();
                    bufferTimer.Tick += (s, e) => { bufferTimer.Stop(); OnEditValueChanged(); };
                }
                bufferTimer.Interval = Math.Max(1, properties.EditValueChangedDelay);
                bufferTimer.Stop();
                bufferTimer.Start();
            }
            else if (!loadingValue) OnEditValueChanged();
            return true;
        }

        /// <summary>Takes a value as the starting value (an in-place editor opened on a cell): no change events.</summary>
        internal void LoadEditValue(object value)
        {
            loadingValue = true;
            try { EditValue = value; }
            finally { loadingValue = false; }
        }

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            if (EditValueChanging != null) EditValueChanging(this, e);
            if (!e.Cancel) properties.RaiseEditValueChanging(this, e);
        }

        protected virtual void OnEditValueChanged()
        {
            if (editValue == null) NullableDataSourceNullValue();
            if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Shows the current value in the hosted control.</summary>
        protected virtual void UpdateDisplay() { Invalidate(); }

        protected virtual void OnPropertiesChanged()
        {
            Enabled = properties.Enabled;
            UpdateStateAppearance();
            UpdateDisplay();
        }

        /// <summary>
        /// Colours and font for the state (disabled, read-only, focused or normal): the state's
        /// appearance, then Appearance, then the skin; each property is set once.
        /// </summary>
        protected void UpdateStateAppearance()
        {
            AppearanceObject state = !Enabled ? properties.AppearanceDisabled : properties.ReadOnly ? properties.AppearanceReadOnly : ContainsFocus ? properties.AppearanceFocused : null;
            AppearanceObject normal = properties.Appearance;
            Color back = state != null && state.Options.UseBackColor ? state.BackColor : normal.Options.UseBackColor ? normal.BackColor
                : UsesWindowColors ? properties.LookAndFeel.GetSkinColor("Window") : Color.Transparent;
            Color fore = state != null && state.Options.UseForeColor ? state.ForeColor : normal.Options.UseForeColor ? normal.ForeColor : properties.LookAndFeel.GetSkinColor("WindowText");
            Font font = state != null && state.Options.UseFont ? state.Font : normal.Options.UseFont ? normal.Font : null;
            if (!back.IsEmpty && back != BackColor) { try { BackColor = back; } catch (ArgumentException) { BackColor = Color.FromArgb(255, back); } }
            if (!fore.IsEmpty && fore.A == 255 && fore != ForeColor) ForeColor = fore;
            if (font != null && !font.Equals(Font)) Font = font;
            foreach (Control c in Controls)
            {
                if (c is Button || c is Panel || c is ProgressBar || c is TrackBar) continue;
                if (c.BackColor != BackColor) { try { c.BackColor = BackColor; } catch (ArgumentException) { } }
                if (c.ForeColor != ForeColor) c.ForeColor = ForeColor;
                if (!c.Font.Equals(Font)) c.Font = Font;
            }
        }

        public override string Text
        {
            get { return properties.GetDisplayText(EditValue); }
            set { EditValue = value; }
        }

        public bool ReadOnly { get { return properties.ReadOnly; } set { properties.ReadOnly = value; } }

        public string ErrorText
        {
            get { return errorText; }
            set { errorText = value; Invalidate(); }
        }

        /// <summary>Runs validation as if the editor lost focus; false when it was cancelled.</summary>
        public virtual bool DoValidate()
        {
            if (!PostEditor()) return false;
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        /// <summary>Takes what the user typed into EditValue; false when it cannot be parsed.</summary>
        protected virtual bool PostEditor() { return true; }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!PostEditor()) { e.Cancel = true; return; }
            if (bufferTimer != null && bufferTimer.Enabled) { bufferTimer.Stop(); OnEditValueChanged(); }
            base.OnValidating(e);
            if (!e.Cancel) properties.RaiseValidating(this, e);
        }

        protected void RaiseInvalidValue(Exception ex, object value)
        {
            InvalidValueExceptionEventArgs e = new InvalidValueExceptionEventArgs(ex.Message, ex, value);
            if (InvalidValue != null) InvalidValue(this, e);
            properties.RaiseInvalidValue(this, e);
            ErrorText = e.ErrorText;
        }

        public virtual void Reset() { EditValue = null; }
        public void SendMouse(Point p, MouseButtons buttons) { OnMouseDown(new MouseEventArgs(buttons, 1, p.X, p.Y, 0)); OnMouseUp(new MouseEventArgs(buttons, 1, p.X, p.Y, 0)); }
        public virtual void SelectAll() { }
        public virtual void ShowPopup() { }
        public virtual void ClosePopup() { }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); UpdateStateAppearance(); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); UpdateStateAppearance(); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); UpdateStateAppearance(); }

        /// <summary>Passes the hosted control's keyboard and mouse events on as this editor's own.</summary>
        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled) properties.RaiseKeyDown(this, e); };
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => { OnKeyPress(e); if (!e.Handled) properties.RaiseKeyPress(this, e); };
            inner.Click += (s, e) => { OnClick(e); properties.RaiseClick(this, e); };
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(Translate(inner, e));
            inner.MouseUp += (s, e) => OnMouseUp(Translate(inner, e));
            inner.MouseMove += (s, e) => OnMouseMove(Translate(inner, e));
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.MouseWheel += (s, e) => OnMouseWheel(Translate(inner, e));
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.LostFocus += (s, e) => OnLostFocus(e);
        }

        private MouseEventArgs Translate(Control inner, MouseEventArgs e)
        {
            Point p = PointToClient(inner.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && bufferTimer != null) bufferTimer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A single-line text editor (hosts a TextBox).</summary>
    public class TextEdit : BaseEdit
    {
        private readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
        private bool updating;

        public TextEdit()
        {
            Box = CreateTextBox();
            Box.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Box.Dock = DockStyle.Fill;
            Controls.Add(Box);
            Controls.Add(buttonPanel);
            Padding = new Padding(2);
            Box.TextChanged += BoxTextChanged;
            Box.Enter += (s, e) => { if (!ReadOnly) ShowEditText(); };
            Box.Leave += (s, e) => { PostEditor(); UpdateDisplay(); };
            Box.KeyDown += BoxKeyDown;
            ForwardEvents(Box);
            ApplyProperties();
            Size = new Size(100, PreferredEditHeight);
        }

        public override string EditorTypeName { get { return "TextEdit"; } }
        protected override bool UsesWindowColors { get { return true; } }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        /// <summary>The hosted text box.</summary>
        protected internal TextBox Box { get; private set; }
        protected Panel ButtonPanel { get { return buttonPanel; } }
        protected virtual TextBox CreateTextBox() { return new TextBox(); }

        protected virtual int PreferredEditHeight { get { return Font.Height + 8; } }

        public int SelectionStart { get { return Box.SelectionStart; } set { Box.SelectionStart = value; } }
        public int SelectionLength { get { return Box.SelectionLength; } set { Box.SelectionLength = value; } }
        public string SelectedText { get { return Box.SelectedText; } set { Box.SelectedText = value; } }
        public override void SelectAll() { Box.SelectAll(); }
        public void Select(int start, int length) { Box.Select(start, length); }
        public void DeselectAll() { Box.DeselectAll(); }
        public void ScrollToCaret() { Box.ScrollToCaret(); }
        public bool IsEditorActive { get { return Box.Focused; } }
        public override bool Focused { get { return Box.Focused || base.Focused; } }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!Box.Focused && Box.CanFocus) Box.Focus();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Properties.AutoHeight && UsesAutoHeight) height = PreferredEditHeight;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected virtual bool UsesAutoHeight { get { return true; } }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (Properties.AutoHeight && UsesAutoHeight) Height = PreferredEditHeight;
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        protected virtual void ApplyProperties()
        {
            RepositoryItemTextEdit p = Properties;
            Box.ReadOnly = p.ReadOnly || TextReadOnly;
            Box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            Box.PasswordChar = p.PasswordChar;
            Box.UseSystemPasswordChar = p.UseSystemPasswordChar;
            Box.CharacterCasing = p.CharacterCasing;
            Box.HideSelection = p.HideSelection;
            if (p.Appearance.Options.UseTextOptions)
                Box.TextAlign = p.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : p.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            Box.Visible = !TextHidden;
            Padding = p.BorderStyle == BorderStyles.NoBorder ? Padding.Empty : new Padding(2);
        }

        /// <summary>True when the text cannot be typed (DisableTextEditor).</summary>
        protected virtual bool TextReadOnly { get { return false; } }
        protected virtual bool TextHidden { get { return false; } }

        /// <summary>The text to edit: the value under EditFormat.</summary>
        protected virtual string GetEditText()
        {
            object v = EditValue;
            if (v == null || v == DBNull.Value) return string.Empty;
            v = Properties.RaiseFormatEditValue(v);
            if (v is string) return (string)v;
            if (!Properties.EditFormat.IsEmpty) return Properties.EditFormat.GetDisplayText(v);
            if (Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric && !string.IsNullOrEmpty(Properties.Mask.EditMask) && v is IFormattable)
                return ((IFormattable)v).ToString(Properties.Mask.EditMask, CultureInfo.CurrentCulture);
            return Properties.DisplayFormat.GetDisplayText(v);
        }

        private void ShowEditText()
        {
            SetBoxText(GetEditText());
        }

        protected void SetBoxText(string text)
        {
            updating = true;
            try { if (Box.Text != text) Box.Text = text; }
            finally { updating = false; }
        }

        protected override void UpdateDisplay()
        {
            if (updating) return;
            SetBoxText(Box.Focused && !ReadOnly ? GetEditText() : Properties.GetDisplayText(EditValue));
            base.UpdateDisplay();
        }

        /// <summary>True when typing changes the value at once (plain text), false when it is parsed on leaving.</summary>
        protected virtual bool ParsesOnLeave { get { return Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.Numeric || (EditValue != null && !(EditValue is string)); } }

        private void BoxTextChanged(object sender, EventArgs e)
        {
            if (updating) return;
            if (!ParsesOnLeave)
            {
                updating = true;
                try { SetEditValue(Properties.ParseText(Box.Text, EditValue), true); }
                catch (FormatException) { }
                finally { updating = false; }
            }
            // Raised once the value is taken, so that a handler reads the new Text.
            OnTextChanged(EventArgs.Empty);
        }

        private void BoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !(Box.Multiline && Box.AcceptsReturn)) { PostEditor(); if (Box.Focused) ShowEditText(); }
            else if (e.KeyCode == Keys.Escape && IsModified) { ShowEditText(); }
        }

        protected override bool PostEditor()
        {
            if (ReadOnly || TextReadOnly || !Box.Focused && !ParsesOnLeave) return true;
            try
            {
                object v = Properties.ParseText(Box.Text, EditValue);
                updating = Box.Focused;
                try { SetEditValue(v, true); } finally { updating = false; }
                ErrorText = null;
                return true;
            }
            catch (FormatException ex)
            {
                RaiseInvalidValue(ex, Box.Text);
                return false;
            }
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Box.Multiline = true;
            Box.AcceptsReturn = true;
            Box.WordWrap = true;
            Box.ScrollBars = ScrollBars.Vertical;
            Size = new Size(100, 96);
        }

        public override string EditorTypeName { get { return "MemoEdit"; } }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        protected override bool UsesAutoHeight { get { return false; } }
        protected override bool ParsesOnLeave { get { return false; } }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            RepositoryItemMemoEdit p = base.Properties as RepositoryItemMemoEdit;
            if (p == null || !Box.Multiline) return;
            Box.ScrollBars = p.ScrollBars;
            Box.WordWrap = p.WordWrap;
            Box.AcceptsTab = p.AcceptsTab;
            Box.AcceptsReturn = p.AcceptsReturn;
        }

        public string[] Lines { get { return Box.Lines; } set { EditValue = string.Join(Environment.NewLine, value); } }
    }

    /// <summary>A text editor with buttons beside the text.</summary>
    public class ButtonEdit : TextEdit
    {
        private bool buttonsBuilt;

        public ButtonEdit()
        {
            buttonsBuilt = true;
            BuildButtons();
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        protected override bool TextReadOnly { get { RepositoryItemButtonEdit p = base.Properties as RepositoryItemButtonEdit; return p != null && p.TextEditStyle != TextEditStyles.Standard; } }
        protected override bool TextHidden { get { RepositoryItemButtonEdit p = base.Properties as RepositoryItemButtonEdit; return p != null && p.TextEditStyle == TextEditStyles.HideTextEditor; } }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (buttonsBuilt) BuildButtons();
        }

        private void BuildButtons()
        {
            RepositoryItemButtonEdit p = base.Properties as RepositoryItemButtonEdit;
            if (p == null) return;
            ButtonPanel.SuspendLayout();
            foreach (Control c in ButtonPanel.Controls) c.Dispose();
            ButtonPanel.Controls.Clear();
            int width = 0;
            bool fill = TextHidden;
            int count = p.Buttons.VisibleCount;
            for (int i = p.Buttons.Count - 1; i >= 0; i--)
            {
                EditorButton eb = p.Buttons[i];
                if (!eb.Visible) continue;
                foreach (Button b in CreateButtons(eb, i, fill && count == 1))
                {
                    width += b.Width;
                    ButtonPanel.Controls.Add(b);
                }
            }
            ButtonPanel.Width = fill ? Math.Max(width, Width) : width;
            ButtonPanel.Dock = fill ? DockStyle.Fill : DockStyle.Right;
            ButtonPanel.ResumeLayout();
        }

        /// <summary>The Windows Forms buttons that show an editor button (right to left).</summary>
        protected virtual Button[] CreateButtons(EditorButton eb, int index, bool fill)
        {
            Button b = new Button
            {
                Text = eb.Image != null ? eb.Caption : eb.DisplayText,
                Image = eb.Image,
                Enabled = eb.Enabled && Enabled,
                FlatStyle = FlatStyle.Flat,
                BackColor = SystemColors.Control,
                ForeColor = SystemColors.ControlText,
                TabStop = false,
                Dock = fill ? DockStyle.Fill : DockStyle.Right,
                Font = new Font(Font.FontFamily, Math.Max(6f, Font.Size - 1f)),
                Margin = Padding.Empty,
                Padding = Padding.Empty,
                Tag = eb,
                UseVisualStyleBackColor = false,
            };
            b.FlatAppearance.BorderSize = 1;
            b.FlatAppearance.BorderColor = SystemColors.ControlDark;
            b.Width = eb.Width > 0 ? eb.Width : Math.Max(18, TextRenderer.MeasureText(b.Text ?? string.Empty, b.Font).Width + 6);
            if (eb.Image != null && eb.Width <= 0) b.Width = Math.Max(b.Width, eb.Image.Width + 6);
            if (!string.IsNullOrEmpty(eb.ToolTip)) new ToolTip().SetToolTip(b, eb.ToolTip);
            b.Click += (s, e) => PerformButtonClick((EditorButton)((Button)s).Tag);
            return new[] { b };
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            foreach (Control c in ButtonPanel.Controls) c.Enabled = Enabled && ((EditorButton)c.Tag).Enabled;
        }

        /// <summary>Raises ButtonPressed and ButtonClick for the button, as a click on it does.</summary>
        public virtual void PerformButtonClick(EditorButton button)
        {
            if (!Enabled) return;
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(button);
            OnButtonPressed(e);
        }

        protected virtual void OnButtonPressed(ButtonPressedEventArgs e)
        {
            if (ButtonPressed != null) ButtonPressed(this, e);
            if (ButtonClick != null) ButtonClick(this, e);
            Properties.RaiseButtonClick(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            foreach (EditorButton b in Properties.Buttons)
                if (b.Shortcut.IsExist && b.Shortcut.Key == e.KeyData) { PerformButtonClick(b); e.Handled = true; return; }
        }
    }

    /// <summary>A button editor whose combo button opens a drop-down window.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private DevExpress.XtraEditors.Popup.PopupBaseForm popupForm;

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }
        public bool IsPopupOpen { get { return popupForm != null && popupForm.Visible; } }
        public event CancelEventHandler QueryPopUp;
        public event CloseUpEventHandler CloseUp;
        public event EventHandler Popup;
        public event EventHandler Closed;

        protected override void OnButtonPressed(ButtonPressedEventArgs e)
        {
            base.OnButtonPressed(e);
            if (e.Button.Kind == ButtonPredefines.Combo || e.Button.Kind == ButtonPredefines.DropDown) ShowPopup();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (TextReadOnly && !ReadOnly && Properties.ShowDropDown == ShowDropDown.SingleClick && e.Button == MouseButtons.Left && !IsPopupOpen) ShowPopup();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (TextReadOnly && !ReadOnly && Properties.ShowDropDown == ShowDropDown.DoubleClick && !IsPopupOpen) ShowPopup();
        }

        /// <summary>The control shown in the drop-down window; null for none.</summary>
        protected virtual Control CreatePopupControl() { return null; }
        protected virtual Size GetPopupSize(Control content) { return new Size(Math.Max(Width, Properties.PopupFormMinSize.Width), Math.Max(120, Properties.PopupFormMinSize.Height)); }

        public override void ShowPopup()
        {
            if (ReadOnly || !Enabled) return;
            CancelEventArgs ce = new CancelEventArgs();
            if (QueryPopUp != null) QueryPopUp(this, ce);
            if (ce.Cancel || !Properties.RaiseQueryPopUp(this)) return;
            Control content = CreatePopupControl();
            if (content == null) { OnPopupWithoutWindow(); return; }
            ClosePopup();
            popupForm = new DevExpress.XtraEditors.Popup.PopupBaseForm(content);
            popupForm.FormClosed += (s, e) =>
            {
                if (popupForm == s) popupForm = null;
                if (Closed != null) Closed(this, EventArgs.Empty);
                Properties.RaiseClosed(this);
            };
            if (Popup != null) Popup(this, EventArgs.Empty);
            Properties.RaisePopup(this);
            popupForm.ShowBelow(this, GetPopupSize(content));
        }

        /// <summary>What the editor does when it has no drop-down window (e.g. a dialog).</summary>
        protected virtual void OnPopupWithoutWindow() { }

        /// <summary>Closes the drop-down, taking the value when accept is true.</summary>
        protected void ClosePopup(bool accept, object value)
        {
            CloseUpEventArgs e = new CloseUpEventArgs(accept) { Value = value };
            if (CloseUp != null) CloseUp(this, e);
            Properties.RaiseCloseUp(this, e);
            if (popupForm != null) { DevExpress.XtraEditors.Popup.PopupBaseForm f = popupForm; popupForm = null; f.Close(); }
            if (e.AcceptValue) SetEditValue(e.Value, true);
            Box.Focus();
        }

        public override void ClosePopup() { if (popupForm != null) ClosePopup(false, EditValue); }
    }

    /// <summary>A text editor with a drop-down list of Properties.Items.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            if (SelectedValueChanged != null) SelectedValueChanged(this, EventArgs.Empty);
            Properties.RaiseSelectedIndexChanged(this);
        }

        protected override bool ParsesOnLeave { get { return !(EditValue == null || EditValue is string) ; } }

        /// <summary>A combo shows its item's text even with HideTextEditor (read-only, a click opens the list).</summary>
        protected override bool TextHidden { get { return false; } }

        protected override string GetEditText() { return Properties.GetDisplayText(EditValue); }

        protected override Control CreatePopupControl()
        {
            ListBox list = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.None, IntegralHeight = false, Font = Font };
            foreach (object o in Properties.Items) list.Items.Add(new ItemText(o, ItemDisplayText(o)));
            list.SelectedIndex = SelectedIndex;
            list.MouseClick += (s, e) => { if (list.SelectedIndex >= 0) ClosePopup(true, Properties.Items[list.SelectedIndex]); };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0) ClosePopup(true, Properties.Items[list.SelectedIndex]);
                else if (e.KeyCode == Keys.Escape) ClosePopup(false, EditValue);
            };
            return list;
        }

        protected virtual string ItemDisplayText(object item) { return Convert.ToString(item, CultureInfo.CurrentCulture); }

        protected override Size GetPopupSize(Control content)
        {
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.Items.Count)));
            return new Size(Math.Max(Width, Properties.PopupFormMinSize.Width), rows * (Font.Height + 2) + 4);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || ReadOnly || Properties.Items.Count == 0) return;
            if (e.KeyCode == Keys.Down && e.Alt || e.KeyCode == Keys.F4) { ShowPopup(); e.Handled = true; }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                int i = SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                if (i >= 0 && i < Properties.Items.Count) SetEditValue(Properties.Items[i], true);
                e.Handled = true;
            }
        }

        private sealed class ItemText
        {
            public ItemText(object item, string text) { Item = item; Text = text; }
            public object Item; public string Text;
            public override string ToString() { return Text; }
        }
    }

    /// <summary>A combo box whose items pair a value with a description.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }

        public new int SelectedIndex
        {
            get { ImageComboBoxItem i = Properties.Items.GetItem(EditValue); return i == null ? -1 : Properties.Items.IndexOf(i); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        public new object SelectedItem
        {
            get { return Properties.Items.GetItem(EditValue); }
            set { ImageComboBoxItem i = value as ImageComboBoxItem; EditValue = i != null ? i.Value : value; }
        }

        protected override Control CreatePopupControl()
        {
            ListBox list = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.None, IntegralHeight = false, Font = Font };
            foreach (ImageComboBoxItem o in Properties.Items) list.Items.Add(o);
            list.SelectedIndex = SelectedIndex;
            list.MouseClick += (s, e) => { if (list.SelectedIndex >= 0) ClosePopup(true, Properties.Items[list.SelectedIndex].Value); };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0) ClosePopup(true, Properties.Items[list.SelectedIndex].Value); };
            return list;
        }
    }

    /// <summary>A numeric editor with up/down buttons; the value is a decimal.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            base.EditValue = 0m;
            UpdateDisplay();
        }

        public override string EditorTypeName { get { return "SpinEdit"; } }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        protected override bool ParsesOnLeave { get { return true; } }

        /// <summary>Raised with EditValueChanged: a Windows Forms binding of Value writes back on it.</summary>
        public event EventHandler ValueChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        public decimal Value
        {
            get { object v = EditValue; return v == null || v == DBNull.Value ? 0m : Convert.ToDecimal(v, CultureInfo.CurrentCulture); }
            set { EditValue = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                if (value != null && value != DBNull.Value && !(value is decimal))
                {
                    try { value = Convert.ToDecimal(value, CultureInfo.CurrentCulture); } catch (FormatException) { } catch (InvalidCastException) { }
                }
                base.EditValue = value;
            }
        }

        /// <summary>The first button is drawn as the up/down pair; clicking a half spins the value.</summary>
        protected override Button[] CreateButtons(EditorButton eb, int index, bool fill)
        {
            Button[] plain = base.CreateButtons(eb, index, fill);
            if (index != 0 || eb.Image != null || eb.Caption.Length > 0 || eb.Kind == ButtonPredefines.SpinUp || eb.Kind == ButtonPredefines.SpinDown) return plain;
            Button down = plain[0];
            Button up = base.CreateButtons(eb, index, fill)[0];
            down.Text = "\u25BC";
            up.Text = "\u25B2";
            down.Width = up.Width = 18;
            up.Tag = new EditorButton(ButtonPredefines.SpinUp);
            down.Tag = new EditorButton(ButtonPredefines.SpinDown);
            return new[] { up, down };
        }

        protected override void OnButtonPressed(ButtonPressedEventArgs e)
        {
            base.OnButtonPressed(e);
            if (e.Button.Kind == ButtonPredefines.SpinUp || e.Button.Kind == ButtonPredefines.Up || e.Button.Kind == ButtonPredefines.SpinRight) Spin(1);
            else if (e.Button.Kind == ButtonPredefines.SpinDown || e.Button.Kind == ButtonPredefines.Down || e.Button.Kind == ButtonPredefines.SpinLeft) Spin(-1);
        }

        /// <summary>Moves the value by Increment in the given direction.</summary>
        public void Spin(int direction)
        {
            if (ReadOnly || !Enabled || !PostEditor()) return;
            SetEditValue(Properties.Clamp(Value + direction * Properties.Increment), true);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Up) { Spin(1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Spin(-1); e.Handled = true; }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Focused) Spin(Math.Sign(e.Delta));
        }
    }

    /// <summary>A check box editor; EditValue is ValueChecked/ValueUnchecked.</summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, AutoCheck = false };
        private readonly RadioButton radio = new RadioButton { Dock = DockStyle.Fill, AutoCheck = false, Visible = false };
        private bool syncing;

        public CheckEdit()
        {
            Controls.Add(box);
            Controls.Add(radio);
            base.EditValue = false;
            box.Click += (s, e) => Toggle();
            radio.Click += (s, e) => Toggle();
            box.KeyPress += (s, e) => { };
            ForwardEvents(box);
            ForwardEvents(radio);
            Size = new Size(75, 19);
            ApplyProperties();
            UpdateDisplay();
        }

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        private ButtonBase Shown { get { return IsRadio ? (ButtonBase)radio : box; } }
        private bool IsRadio { get { return Properties.CheckStyle == CheckStyles.Radio || Properties.RadioGroupIndex >= 0; } }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get { return Properties.GetCheckState(EditValue); }
            set { EditValue = Properties.GetValue(value); }
        }

        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        private void Toggle()
        {
            if (ReadOnly || !Enabled) return;
            if (IsRadio && Properties.RadioGroupIndex >= 0)
            {
                if (Checked) return;
                SetEditValue(Properties.ValueChecked, true);
                return;
            }
            CheckState next = CheckState == CheckState.Checked ? (Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked)
                : CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked;
            SetEditValue(Properties.GetValue(next), true);
        }

        protected override void OnEditValueChanged()
        {
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                {
                    CheckEdit other = c as CheckEdit;
                    if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked) other.Checked = false;
                }
            base.OnEditValueChanged();
            if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            if (CheckStateChanged != null) CheckStateChanged(this, EventArgs.Empty);
            Properties.RaiseCheckedChanged(this);
        }

        protected override void UpdateDisplay()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                box.CheckState = CheckState;
                radio.Checked = Checked;
            }
            finally { syncing = false; }
        }

        protected override void OnPropertiesChanged() { ApplyProperties(); base.OnPropertiesChanged(); }

        private void ApplyProperties()
        {
            box.Text = radio.Text = Properties.Caption;
            box.Visible = !IsRadio; radio.Visible = IsRadio;
            box.ThreeState = Properties.AllowGrayed;
            if (Properties.Appearance.Options.UseTextOptions)
                box.TextAlign = radio.TextAlign = Properties.Appearance.TextOptions.ToContentAlignment(ContentAlignment.MiddleLeft);
            if (Properties.GlyphAlignment == HorzAlignment.Center && string.IsNullOrEmpty(Properties.Caption))
                box.CheckAlign = radio.CheckAlign = ContentAlignment.MiddleCenter;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!Shown.Focused) Shown.Focus(); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); if (e.KeyChar == ' ') { Toggle(); e.Handled = true; } }
    }

    /// <summary>A group of radio buttons from Properties.Items; EditValue is the chosen item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = false, Padding = new Padding(2) };
        private bool building;

        public RadioGroup()
        {
            Controls.Add(panel);
            Size = new Size(100, 96);
            BuildButtons();
        }

        public override string EditorTypeName { get { return "RadioGroup"; } }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            Properties.RaiseSelectedIndexChanged(this);
        }

        protected override void OnPropertiesChanged() { BuildButtons(); base.OnPropertiesChanged(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); LayoutButtons(); }

        private void BuildButtons()
        {
            if (building) return;
            building = true;
            try
            {
                panel.SuspendLayout();
                foreach (Control c in panel.Controls) c.Dispose();
                panel.Controls.Clear();
                for (int i = 0; i < Properties.Items.Count; i++)
                {
                    RadioGroupItem item = Properties.Items[i];
                    RadioButton rb = new RadioButton { Text = item.Description, AutoCheck = false, Tag = i, Enabled = item.Enabled, Margin = new Padding(2), AutoSize = false };
                    rb.Click += (s, e) =>
                    {
                        if (ReadOnly || !Enabled) return;
                        int index = (int)((RadioButton)s).Tag;
                        if (index < Properties.Items.Count) SetEditValue(Properties.Items[index].Value, true);
                    };
                    ForwardEvents(rb);
                    panel.Controls.Add(rb);
                }
                panel.ResumeLayout();
                LayoutButtons();
                UpdateDisplay();
            }
            finally { building = false; }
        }

        private void LayoutButtons()
        {
            int n = panel.Controls.Count;
            if (n == 0) return;
            int cols = Properties.Columns > 0 ? Properties.Columns : (Width > Height * 2 && Height < 40 ? n : 1);
            int rows = (n + cols - 1) / cols;
            int w = Math.Max(20, (panel.ClientSize.Width - panel.Padding.Horizontal) / cols - 4);
            int h = Math.Max(Font.Height + 4, (panel.ClientSize.Height - panel.Padding.Vertical) / rows - 4);
            h = Math.Min(h, Font.Height + 10);
            foreach (Control c in panel.Controls) c.Size = new Size(w, h);
            panel.FlowDirection = FlowDirection.LeftToRight;
            panel.WrapContents = true;
        }

        protected override void UpdateDisplay()
        {
            int sel = SelectedIndex;
            foreach (Control c in panel.Controls)
            {
                RadioButton rb = c as RadioButton;
                if (rb != null) rb.Checked = (int)rb.Tag == sel;
            }
        }
    }

    /// <summary>Shows an image; EditValue is an Image or its bytes.</summary>
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill };

        public PictureEdit()
        {
            Controls.Add(box);
            ForwardEvents(box);
            Size = new Size(100, 96);
        }

        public override string EditorTypeName { get { return "PictureEdit"; } }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        public Image Image
        {
            get { return box.Image; }
            set { EditValue = value; }
        }

        protected override void UpdateDisplay()
        {
            object v = EditValue;
            byte[] bytes = v as byte[];
            if (bytes != null) { using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes)) box.Image = new Bitmap(Image.FromStream(ms)); }
            else box.Image = v as Image;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: box.SizeMode = box.Image != null && box.Image.Width <= box.Width && box.Image.Height <= box.Height ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Zoom; break;
                default: box.SizeMode = PictureBoxSizeMode.Normal; break;
            }
        }

        protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); UpdateDisplay(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); UpdateDisplay(); }
    }

    /// <summary>A colour editor: a swatch and text; the button opens the colour dialog.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        private readonly Panel swatch = new Panel { Dock = DockStyle.Left, Width = 18 };

        public ColorEdit()
        {
            Controls.Add(swatch);
            swatch.SendToBack();
            swatch.Paint += (s, e) =>
            {
                Rectangle r = new Rectangle(2, 3, swatch.Width - 5, swatch.Height - 7);
                using (Brush b = new SolidBrush(Color)) e.Graphics.FillRectangle(b, r);
                e.Graphics.DrawRectangle(Pens.Gray, r);
            };
            swatch.Click += (s, e) => ShowPopup();
            base.EditValue = Color.Empty;
        }

        public override string EditorTypeName { get { return "ColorEdit"; } }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        protected override bool TextReadOnly { get { return true; } }

        public Color Color
        {
            get
            {
                object v = EditValue;
                if (v is Color) return (Color)v;
                if (v is int) return Color.FromArgb((int)v);
                return Color.Empty;
            }
            set { EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        }

        protected override void UpdateDisplay()
        {
            base.UpdateDisplay();
            swatch.Invalidate();
        }

        protected override string GetEditText() { return Properties.GetDisplayText(EditValue); }

        /// <summary>
        /// Shows the Windows Forms colour dialog as a modal window. DevExpress's ColorEdit instead
        /// drops down its own colour window with tabs of colours under the editor.
        /// </summary>
        protected override void OnPopupWithoutWindow()
        {
            using (ColorDialog dlg = new ColorDialog { Color = Color, FullOpen = Properties.ShowCustomColors })
            {
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                    SetEditValue(Properties.StoreColorAsInteger ? (object)dlg.Color.ToArgb() : dlg.Color, true);
            }
        }
    }

    /// <summary>A drop-down list of data source rows; EditValue is the ValueMember of the chosen row.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }
        /// <summary>
        /// In this stub the text can never be typed, whatever TextEditStyle says. DevExpress's
        /// LookUpEdit lets the user type into the box by default to search the list.
        /// </summary>
        protected override bool TextReadOnly { get { return true; } }
        protected override string GetEditText() { return Properties.GetDisplayText(EditValue); }

        public object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }
        public object GetColumnValue(string fieldName) { return RepositoryItemLookUpEditBase.GetMemberValue(GetSelectedDataRow(), fieldName); }
        public int ItemIndex
        {
            get { return Properties.GetRows().IndexOf(GetSelectedDataRow()); }
            set
            {
                IList rows = Properties.GetRows();
                EditValue = value >= 0 && value < rows.Count ? RepositoryItemLookUpEditBase.GetMemberValue(rows[value], Properties.ValueMember) : null;
            }
        }
        public void ResetBindings() { UpdateDisplay(); }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        protected override Control CreatePopupControl()
        {
            ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, BorderStyle = System.Windows.Forms.BorderStyle.None, Font = Font };
            list.HeaderStyle = Properties.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            ArrayList fields = new ArrayList();
            foreach (LookUpColumnInfo c in Properties.Columns)
                if (c.Visible) { list.Columns.Add(c.Caption ?? c.FieldName, Math.Max(40, c.Width)); fields.Add(c); }
            if (fields.Count == 0)
            {
                list.Columns.Add(Properties.DisplayMember, Math.Max(60, Width - 8));
                fields.Add(new LookUpColumnInfo(Properties.DisplayMember));
            }
            object selected = GetSelectedDataRow();
            foreach (object row in Properties.GetRows())
            {
                string[] cells = new string[fields.Count];
                for (int i = 0; i < fields.Count; i++)
                {
                    LookUpColumnInfo c = (LookUpColumnInfo)fields[i];
                    object v = RepositoryItemLookUpEditBase.GetMemberValue(row, c.FieldName);
                    cells[i] = string.IsNullOrEmpty(c.FormatString) ? Convert.ToString(v, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, "{0:" + c.FormatString + "}", v);
                }
                ListViewItem item = new ListViewItem(cells) { Tag = row };
                list.Items.Add(item);
                if (row == selected) item.Selected = true;
            }
            Action accept = () =>
            {
                if (list.SelectedItems.Count > 0) ClosePopup(true, RepositoryItemLookUpEditBase.GetMemberValue(list.SelectedItems[0].Tag, Properties.ValueMember));
            };
            list.MouseClick += (s, e) => accept();
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) accept(); else if (e.KeyCode == Keys.Escape) ClosePopup(false, EditValue); };
            return list;
        }

        protected override Size GetPopupSize(Control content)
        {
            int rows = Math.Max(1, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.GetRows().Count)));
            int w = Math.Max(Math.Max(Width, Properties.PopupWidth), Properties.PopupFormMinSize.Width);
            int h = Math.Max((rows + (Properties.ShowHeader ? 1 : 0)) * (Font.Height + 6) + 6, Properties.PopupFormMinSize.Height);
            return new Size(w, h);
        }
    }

    /// <summary>A progress bar; EditValue and Position are the current step.</summary>
    public class ProgressBarControl : BaseEdit
    {
        private readonly TitledProgressBar bar = new TitledProgressBar { Dock = DockStyle.Fill };

        public ProgressBarControl()
        {
            bar.Title = () => Properties.ShowTitle ? Text : null;
            Controls.Add(bar);
            base.EditValue = 0;
            Size = new Size(100, 18);
            ApplyRange();
        }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        public int Position
        {
            get { object v = EditValue; return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v, CultureInfo.CurrentCulture); }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        public void Increment(int value) { Position += value; }
        public void PerformStep() { Position += Properties.Step; }

        protected override void OnPropertiesChanged() { ApplyRange(); base.OnPropertiesChanged(); }

        private void ApplyRange()
        {
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Step = Math.Max(1, Properties.Step);
            bar.Style = Properties.ProgressViewStyle == ProgressViewStyle.Solid ? ProgressBarStyle.Continuous : ProgressBarStyle.Blocks;
            UpdateDisplay();
        }

        protected override void UpdateDisplay()
        {
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
            Invalidate();
            bar.Invalidate();
        }

        /// <summary>Draws the display text (ShowTitle) over the bar once the bar has painted.</summary>
        private sealed class TitledProgressBar : ProgressBar
        {
            public Func<string> Title;

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                const int WM_PAINT = 0x000F;
                string text = m.Msg == WM_PAINT && Title != null ? Title() : null;
                if (String.IsNullOrEmpty(text)) return;
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, text, Font, ClientRectangle, Parent.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }

    /// <summary>A progress bar that runs without an end.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 };
        public MarqueeProgressBarControl() { Controls.Add(bar); Size = new Size(100, 18); }
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed;
        }
        public override string Text { get { return base.Text; } set { EditValue = value; } }
    }

    /// <summary>A track bar; EditValue and Value are its position.</summary>
    public class TrackBarControl : BaseEdit, ISupportInitialize
    {
        private readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill, AutoSize = false };
        private bool syncing;

        public TrackBarControl()
        {
            Controls.Add(bar);
            base.EditValue = 0;
            bar.ValueChanged += (s, e) => { if (!syncing) SetEditValue(bar.Value, true); };
            ForwardEvents(bar);
            Size = new Size(100, 45);
            ApplyRange();
        }

        public override string EditorTypeName { get { return "TrackBarControl"; } }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public event EventHandler ValueChanged;

        public int Value
        {
            get { object v = EditValue; return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v, CultureInfo.CurrentCulture); }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged() { ApplyRange(); base.OnPropertiesChanged(); }

        private void ApplyRange()
        {
            syncing = true;
            try
            {
                bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
                bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                bar.TickFrequency = Math.Max(1, Properties.TickFrequency);
                bar.LargeChange = Math.Max(1, Properties.LargeChange);
                bar.SmallChange = Math.Max(1, Properties.SmallChange);
                bar.TickStyle = Properties.TickStyle;
                bar.Orientation = Properties.Orientation;
                bar.Enabled = !ReadOnly;
            }
            finally { syncing = false; }
            UpdateDisplay();
        }

        protected override void UpdateDisplay()
        {
            syncing = true;
            try { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value)); }
            finally { syncing = false; }
        }
    }

    /// <summary>A list box with Appearance and LookAndFeel.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        public ListBoxControl()
        {
            IntegralHeight = false;
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Window", "WindowText");
        }
        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// Only stored here; nothing reads it, so the item under the mouse is never highlighted.
        /// DevExpress's ListBoxControl highlights that item when this is true.
        /// </summary>
        public bool HotTrackItems { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A list of check boxes; ItemCheck reports the index and its new state.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private DevExpress.Utils.ToolTipController toolTipController;

        public CheckedListBoxControl()
        {
            IntegralHeight = false;
            lookAndFeel = new UserLookAndFeel(this);
            StyleBinder.Bind(this, appearance, lookAndFeel, "Window", "WindowText");
            base.ItemCheck += (s, e) => BeginInvokeItemCheck(e.Index, e.NewValue);
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

        public DevExpress.Utils.ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; if (value != null) value.Hook(this); }
        }

        public new object DataSource { get { return base.DataSource; } set { base.DataSource = value; } }
        public new string DisplayMember { get { return base.DisplayMember; } set { base.DisplayMember = value; } }
        public new string ValueMember { get { return base.ValueMember; } set { base.ValueMember = value; } }

        private void BeginInvokeItemCheck(int index, CheckState state)
        {
            // ItemCheck is raised after the state changed, as the DevExpress list does.
            if (IsHandleCreated) BeginInvoke(new Action(() => RaiseItemCheck(index, state)));
            else RaiseItemCheck(index, state);
        }

        private void RaiseItemCheck(int index, CheckState state)
        {
            if (ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(index, state));
        }

        public object GetItem(int index) { return Items[index]; }
        public void SetItemChecked(int index, bool value, bool raise) { SetItemChecked(index, value); }
        public void CheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < Items.Count; i++) SetItemChecked(i, false); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
