// Stand-in for DevExpress.XtraEditors.Repository (editor settings shared by an editor and by grid cells), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }

    /// <summary>
    /// Settings and events of an editor. An editor owns one; a grid column or bar item holds one and
    /// makes editors from it (CreateEditor), whose events then reach this item's handlers too.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private static readonly object editValueChanged = new object(), editValueChanging = new object(), validating = new object(),
            customDisplayText = new object(), parseEditValue = new object(), formatEditValue = new object(), click = new object(),
            keyPress = new object(), keyDown = new object(), propertiesChanged = new object(), invalidValue = new object();

        private readonly AppearanceObject appearance = new AppearanceObject(), appearanceDisabled = new AppearanceObject(),
            appearanceFocused = new AppearanceObject(), appearanceReadOnly = new AppearanceObject();
        private readonly UserLookAndFeel lookAndFeel;
        private readonly FormatInfo displayFormat = new FormatInfo(), editFormat = new FormatInfo();
        private bool readOnly, enabled = true, autoHeight = true, allowFocused = true;
        private string nullText = string.Empty;
        private int lockCount;
        private RepositoryItem source;

        public RepositoryItem()
        {
            lookAndFeel = new UserLookAndFeel(this);
            EventHandler changed = (s, e) => OnPropertiesChanged();
            appearance.Changed += changed; appearanceDisabled.Changed += changed; appearanceFocused.Changed += changed; appearanceReadOnly.Changed += changed;
            displayFormat.Changed += changed; editFormat.Changed += changed;
        }

        public virtual string EditorTypeName { get { return string.Empty; } }
        [Browsable(false)] public BaseEdit OwnerEdit { get; internal set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool IsLoading { get; private set; }

        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnPropertiesChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; OnPropertiesChanged(); } }
        public bool AllowFocused { get { return allowFocused; } set { allowFocused = value; OnPropertiesChanged(); } }
        public string NullText { get { return nullText; } set { nullText = value ?? string.Empty; OnPropertiesChanged(); } }
        /// <summary>
        /// In this stub, setting BorderStyle or another of the plain auto-properties on these items
        /// raises no PropertiesChanged; only setters that call OnPropertiesChanged notify
        /// listeners. DevExpress raises PropertiesChanged when such a setting changes.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public ExportMode ExportMode { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; } = 300;
        public bool AllowHtmlDraw { get; set; }
        public string AccessibleName { get; set; }

        public AppearanceObject Appearance { get { return appearance; } }
        public AppearanceObject AppearanceDisabled { get { return appearanceDisabled; } }
        public AppearanceObject AppearanceFocused { get { return appearanceFocused; } }
        public AppearanceObject AppearanceReadOnly { get { return appearanceReadOnly; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public FormatInfo DisplayFormat { get { return displayFormat; } }
        public FormatInfo EditFormat { get { return editFormat; } }

        public event EventHandler EditValueChanged { add { Events.AddHandler(editValueChanged, value); } remove { Events.RemoveHandler(editValueChanged, value); } }
        public event ChangingEventHandler EditValueChanging { add { Events.AddHandler(editValueChanging, value); } remove { Events.RemoveHandler(editValueChanging, value); } }
        public event CancelEventHandler Validating { add { Events.AddHandler(validating, value); } remove { Events.RemoveHandler(validating, value); } }
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Events.AddHandler(customDisplayText, value); } remove { Events.RemoveHandler(customDisplayText, value); } }
        public event ConvertEditValueEventHandler ParseEditValue { add { Events.AddHandler(parseEditValue, value); } remove { Events.RemoveHandler(parseEditValue, value); } }
        public event ConvertEditValueEventHandler FormatEditValue { add { Events.AddHandler(formatEditValue, value); } remove { Events.RemoveHandler(formatEditValue, value); } }
        public event InvalidValueExceptionEventHandler InvalidValue { add { Events.AddHandler(invalidValue, value); } remove { Events.RemoveHandler(invalidValue, value); } }
        public event EventHandler Click { add { Events.AddHandler(click, value); } remove { Events.RemoveHandler(click, value); } }
        public event KeyPressEventHandler KeyPress { add { Events.AddHandler(keyPress, value); } remove { Events.RemoveHandler(keyPress, value); } }
        public event KeyEventHandler KeyDown { add { Events.AddHandler(keyDown, value); } remove { Events.RemoveHandler(keyDown, value); } }
        public event EventHandler PropertiesChanged { add { Events.AddHandler(propertiesChanged, value); } remove { Events.RemoveHandler(propertiesChanged, value); } }

        public void BeginUpdate() { lockCount++; }
        public void EndUpdate() { if (--lockCount == 0) OnPropertiesChanged(); }
        public void CancelUpdate() { lockCount--; }
        public virtual void BeginInit() { IsLoading = true; }
        public virtual void EndInit() { IsLoading = false; OnPropertiesChanged(); }

        protected internal virtual void OnPropertiesChanged()
        {
            if (lockCount > 0) return;
            EventHandler h = (EventHandler)Events[propertiesChanged];
            if (h != null) h(this, EventArgs.Empty);
        }

        /// <summary>Copies the settings and event handlers of another item.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                // Handlers are not copied here. The item keeps the source, and Handler adds the
                // source's list when an event is raised, so handlers later added to or removed
                // from the source still count. DevExpress instead copies the source's handler list
                // during Assign.
                source = item;
                readOnly = item.readOnly; enabled = item.enabled; autoHeight = item.autoHeight; allowFocused = item.allowFocused; nullText = item.nullText;
                // EditValueChangedDelay, AllowHtmlDraw and AccessibleName are not copied here and
                // keep this item's values, while DevExpress's Assign copies all of an item's
                // settings.
                BorderStyle = item.BorderStyle; ExportMode = item.ExportMode; EditValueChangedFiringMode = item.EditValueChangedFiringMode; Tag = item.Tag; Name = item.Name;
                appearance.Assign(item.appearance); appearanceDisabled.Assign(item.appearanceDisabled);
                appearanceFocused.Assign(item.appearanceFocused); appearanceReadOnly.Assign(item.appearanceReadOnly);
                displayFormat.Assign(item.displayFormat); editFormat.Assign(item.editFormat);
                lookAndFeel.Assign(item.lookAndFeel);
            }
            finally { EndUpdate(); }
        }

        /// <summary>An editor for this item: its settings copied, its events reaching this item's handlers.</summary>
        public virtual BaseEdit CreateEditor()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            if (info == null) throw new InvalidOperationException("No editor registered as " + EditorTypeName);
            BaseEdit edit = info.CreateEditor();
            edit.Properties.Assign(this);
            return edit;
        }

        /// <summary>The text shown for a value (DisplayFormat, then CustomDisplayText).</summary>
        public string GetDisplayText(object editValue) { return GetDisplayText(displayFormat, editValue); }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            string text;
            if (editValue == null || editValue == DBNull.Value) text = nullText;
            else text = (format ?? displayFormat).GetDisplayText(editValue);
            return RaiseCustomDisplayText(editValue, text);
        }

        public virtual IVisualBrick GetBrick(PrintCellHelperInfo info)
        {
            ITextBrick brick = info.PS.CreateTextBrick();
            brick.Text = GetDisplayText(info.EditValue);
            return brick;
        }

        public virtual object Clone()
        {
            RepositoryItem item = (RepositoryItem)Activator.CreateInstance(GetType());
            item.Assign(this);
            return item;
        }

        private Delegate Handler(object key)
        {
            Delegate d = Events[key];
            return source != null && source != this ? Delegate.Combine(d, source.Handler(key)) : d;
        }

        protected internal string RaiseCustomDisplayText(object value, string text)
        {
            CustomDisplayTextEventHandler h = (CustomDisplayTextEventHandler)Handler(customDisplayText);
            if (h == null) return text;
            CustomDisplayTextEventArgs e = new CustomDisplayTextEventArgs(value, text);
            h(OwnerEdit ?? (object)this, e);
            return e.DisplayText;
        }

        protected internal void RaiseEditValueChanged(object sender, EventArgs e) { EventHandler h = (EventHandler)Handler(editValueChanged); if (h != null) h(sender, e); }
        protected internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { ChangingEventHandler h = (ChangingEventHandler)Handler(editValueChanging); if (h != null) h(sender, e); }
        protected internal void RaiseValidating(object sender, CancelEventArgs e) { CancelEventHandler h = (CancelEventHandler)Handler(validating); if (h != null) h(sender, e); }
        protected internal void RaiseInvalidValue(object sender, InvalidValueExceptionEventArgs e) { InvalidValueExceptionEventHandler h = (InvalidValueExceptionEventHandler)Handler(invalidValue); if (h != null) h(sender, e); }
        protected internal void RaiseClick(object sender, EventArgs e) { EventHandler h = (EventHandler)Handler(click); if (h != null) h(sender, e); }
        protected internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPressEventHandler h = (KeyPressEventHandler)Handler(keyPress); if (h != null) h(sender, e); }
        protected internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyEventHandler h = (KeyEventHandler)Handler(keyDown); if (h != null) h(sender, e); }

        protected internal object RaiseParseEditValue(object value)
        {
            ConvertEditValueEventHandler h = (ConvertEditValueEventHandler)Handler(parseEditValue);
            if (h == null) return value;
            ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(value);
            h(OwnerEdit ?? (object)this, e);
            return e.Value;
        }

        protected internal object RaiseFormatEditValue(object value)
        {
            ConvertEditValueEventHandler h = (ConvertEditValueEventHandler)Handler(formatEditValue);
            if (h == null) return value;
            ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(value);
            h(OwnerEdit ?? (object)this, e);
            return e.Value;
        }

        /// <summary>The raw handler list of another item's event, for subclasses that add events.</summary>
        protected Delegate GetHandler(object key) { return Handler(key); }
        protected EventHandlerList EventList { get { return Events; } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly MaskProperties mask = new MaskProperties();
        private int maxLength;
        private char passwordChar;

        public override string EditorTypeName { get { return "TextEdit"; } }
        public MaskProperties Mask { get { return mask; } }
        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public CharacterCasing CharacterCasing { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
        public bool AutoComplete { get; set; } = true;

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemTextEdit t = item as RepositoryItemTextEdit;
                if (t == null) return;
                // UseSystemPasswordChar and AutoComplete are not copied here, unlike DevExpress's
                // Assign.
                mask.Assign(t.mask); maxLength = t.maxLength; passwordChar = t.passwordChar; NullValuePrompt = t.NullValuePrompt;
                NullValuePromptShowForEmptyValue = t.NullValuePromptShowForEmptyValue; AllowNullInput = t.AllowNullInput; CharacterCasing = t.CharacterCasing;
                HideSelection = t.HideSelection; ValidateOnEnterKey = t.ValidateOnEnterKey;
            }
            finally { EndUpdate(); }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (mask.UseMaskAsDisplayFormat && mask.MaskType == MaskType.Numeric && !string.IsNullOrEmpty(mask.EditMask) && editValue is IFormattable)
                return RaiseCustomDisplayText(editValue, ((IFormattable)editValue).ToString(mask.EditMask, mask.Culture ?? CultureInfo.CurrentCulture));
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>Turns typed text into an edit value (a decimal under a numeric mask).</summary>
        public virtual object ParseText(string text, object oldValue)
        {
            object value = text;
            if (mask.MaskType == MaskType.Numeric || oldValue is decimal || oldValue is double || oldValue is int || oldValue is float)
            {
                if (string.IsNullOrEmpty(text)) return AllowNullInput == DefaultBoolean.False ? oldValue : null;
                decimal d;
                if (!decimal.TryParse(text, NumberStyles.Any, mask.Culture ?? CultureInfo.CurrentCulture, out d)) throw new FormatException("Invalid value: " + text);
                value = oldValue == null || oldValue is decimal ? (object)d : Convert.ChangeType(d, oldValue.GetType(), CultureInfo.CurrentCulture);
            }
            return RaiseParseEditValue(value);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public int LinesCount { get; set; }
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemMemoEdit m = item as RepositoryItemMemoEdit;
            if (m != null) { LinesCount = m.LinesCount; ScrollBars = m.ScrollBars; WordWrap = m.WordWrap; AcceptsReturn = m.AcceptsReturn; AcceptsTab = m.AcceptsTab; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private static readonly object buttonClick = new object(), buttonPressed = new object();
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
            CreateDefaultButton();
            buttons.HoldsDefaults = true;
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick { add { EventList.AddHandler(buttonClick, value); } remove { EventList.RemoveHandler(buttonClick, value); } }
        public event ButtonPressedEventHandler ButtonPressed { add { EventList.AddHandler(buttonPressed, value); } remove { EventList.RemoveHandler(buttonPressed, value); } }

        public virtual void CreateDefaultButton() { buttons.Add(new EditorButton(ButtonPredefines.Ellipsis)); }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemButtonEdit b = item as RepositoryItemButtonEdit;
                if (b != null) { buttons.Assign(b.buttons); textEditStyle = b.textEditStyle; }
            }
            finally { EndUpdate(); }
        }

        protected internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // One call runs the ButtonPressed handlers and then the ButtonClick handlers. In
            // DevExpress, ButtonPressed fires when a button is pressed down and ButtonClick fires
            // after it is released.
            ButtonPressedEventHandler h = (ButtonPressedEventHandler)GetHandler(buttonPressed);
            if (h != null) h(sender, e);
            h = (ButtonPressedEventHandler)GetHandler(buttonClick);
            if (h != null) h(sender, e);
        }
    }

    /// <summary>Settings of an editor with a drop-down window.</summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        private static readonly object queryPopUp = new object(), closeUp = new object(), popup = new object(), closed = new object();
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
        public ShowDropDown ShowDropDown { get; set; }
        public Size PopupFormMinSize { get; set; }
        public Size PopupFormSize { get; set; }
        public int PopupFormWidth { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public bool CloseUpKey { get; set; }
        public bool ImmediatePopup { get; set; }

        public event CancelEventHandler QueryPopUp { add { EventList.AddHandler(queryPopUp, value); } remove { EventList.RemoveHandler(queryPopUp, value); } }
        public event CloseUpEventHandler CloseUp { add { EventList.AddHandler(closeUp, value); } remove { EventList.RemoveHandler(closeUp, value); } }
        public event EventHandler Popup { add { EventList.AddHandler(popup, value); } remove { EventList.RemoveHandler(popup, value); } }
        public event EventHandler Closed { add { EventList.AddHandler(closed, value); } remove { EventList.RemoveHandler(closed, value); } }

        protected internal bool RaiseQueryPopUp(object sender)
        {
            CancelEventHandler h = (CancelEventHandler)GetHandler(queryPopUp);
            CancelEventArgs e = new CancelEventArgs();
            if (h != null) h(sender, e);
            return !e.Cancel;
        }
        protected internal void RaisePopup(object sender) { EventHandler h = (EventHandler)GetHandler(popup); if (h != null) h(sender, EventArgs.Empty); }
        protected internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { CloseUpEventHandler h = (CloseUpEventHandler)GetHandler(closeUp); if (h != null) h(sender, e); }
        protected internal void RaiseClosed(object sender) { EventHandler h = (EventHandler)GetHandler(closed); if (h != null) h(sender, EventArgs.Empty); }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemPopupBase p = item as RepositoryItemPopupBase;
            // ShowPopupShadow, PopupBorderStyle, CloseUpKey and ImmediatePopup are not copied
            // here, unlike DevExpress's Assign.
            if (p != null) { ShowDropDown = p.ShowDropDown; PopupFormMinSize = p.PopupFormMinSize; PopupFormSize = p.PopupFormSize; PopupFormWidth = p.PopupFormWidth; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private static readonly object selectedIndexChanged = new object(), selectedValueChanged = new object();
        private readonly ComboBoxItemCollection items;

        public RepositoryItemComboBox()
        {
            items = CreateItemCollection();
            items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        protected virtual ComboBoxItemCollection CreateItemCollection() { return new ComboBoxItemCollection(); }
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public ComboBoxItemCollection Items { get { return items; } }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public new bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public bool Sorted { get; set; }
        public bool UseCtrlScroll { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public event EventHandler SelectedIndexChanged { add { EventList.AddHandler(selectedIndexChanged, value); } remove { EventList.RemoveHandler(selectedIndexChanged, value); } }
        public event EventHandler SelectedValueChanged { add { EventList.AddHandler(selectedValueChanged, value); } remove { EventList.RemoveHandler(selectedValueChanged, value); } }

        protected internal void RaiseSelectedIndexChanged(object sender)
        {
            EventHandler h = (EventHandler)GetHandler(selectedIndexChanged); if (h != null) h(sender, EventArgs.Empty);
            h = (EventHandler)GetHandler(selectedValueChanged); if (h != null) h(sender, EventArgs.Empty);
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemComboBox c = item as RepositoryItemComboBox;
                // Sorted, DropDownItemHeight, UseCtrlScroll, CycleOnDblClick and
                // AppearanceDropDown are not copied here, unlike DevExpress's Assign.
                if (c != null) { items.Assign(c.items); DropDownRows = c.DropDownRows; AutoComplete = c.AutoComplete; CaseSensitiveSearch = c.CaseSensitiveSearch; }
            }
            finally { EndUpdate(); }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        protected override ComboBoxItemCollection CreateItemCollection() { return new ImageComboBoxItemCollection(); }
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            ImageComboBoxItem item = Items.GetItem(editValue);
            return item != null ? RaiseCustomDisplayText(editValue, item.Description) : base.GetDisplayText(format, editValue);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue, increment = 1m;

        public override string EditorTypeName { get { return "SpinEdit"; } }
        /// <summary>One button, drawn as the up/down pair.</summary>
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton()); }
        public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get { return increment; } set { increment = value; } }
        public bool IsFloatValue { get; set; } = true;
        public Orientation SpinStyle { get; set; }

        /// <summary>The numeric format of the value (e.g. "n2"); shown when no DisplayFormat is set.</summary>
        public string EditMask
        {
            get { return Mask.EditMask; }
            set { Mask.EditMask = value; Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric; OnPropertiesChanged(); }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if ((format == null || format.IsEmpty) && !string.IsNullOrEmpty(Mask.EditMask) && editValue is IFormattable)
                return RaiseCustomDisplayText(editValue, ((IFormattable)editValue).ToString(Mask.EditMask, Mask.Culture ?? CultureInfo.CurrentCulture));
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>The value kept within MinValue..MaxValue (no limit when both are 0).</summary>
        public decimal Clamp(decimal value)
        {
            if (minValue == 0 && maxValue == 0) return value;
            return Math.Max(minValue, Math.Min(maxValue, value));
        }

        public override object ParseText(string text, object oldValue)
        {
            if (string.IsNullOrEmpty(text)) return AllowNullInput == DefaultBoolean.True ? null : oldValue;
            string t = text;
            string fs = Mask.EditMask;
            decimal d;
            if (!decimal.TryParse(t, NumberStyles.Any, Mask.Culture ?? CultureInfo.CurrentCulture, out d))
            {
                t = t.Trim().TrimEnd('%').Trim();
                if (!decimal.TryParse(t, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) throw new FormatException("Invalid value: " + text);
                if (fs != null && fs.StartsWith("p", StringComparison.OrdinalIgnoreCase)) d /= 100m;
            }
            // IsFloatValue false gives a whole-number mask, unless a mask set afterwards names decimals ("n1").
            int decimals;
            if (!IsFloatValue) d = Math.Round(d, fs != null && fs.Length > 1 && "nNfF".IndexOf(fs[0]) >= 0 && int.TryParse(fs.Substring(1), out decimals) ? decimals : 0);
            return RaiseParseEditValue(Clamp(d));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemSpinEdit s = item as RepositoryItemSpinEdit;
            // SpinStyle is not copied here, unlike DevExpress's Assign.
            if (s != null) { minValue = s.minValue; maxValue = s.maxValue; increment = s.increment; IsFloatValue = s.IsFloatValue; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private static readonly object checkedChanged = new object(), checkStateChanged = new object();
        private string caption = "Check";

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public string Caption { get { return caption; } set { caption = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public StyleIndeterminate NullStyle { get; set; }
        public bool AllowGrayed { get; set; }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public HorzAlignment GlyphVAlignment { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public event EventHandler CheckedChanged { add { EventList.AddHandler(checkedChanged, value); } remove { EventList.RemoveHandler(checkedChanged, value); } }
        public event EventHandler CheckStateChanged { add { EventList.AddHandler(checkStateChanged, value); } remove { EventList.RemoveHandler(checkStateChanged, value); } }

        protected internal void RaiseCheckedChanged(object sender)
        {
            EventHandler h = (EventHandler)GetHandler(checkedChanged); if (h != null) h(sender, EventArgs.Empty);
            h = (EventHandler)GetHandler(checkStateChanged); if (h != null) h(sender, EventArgs.Empty);
        }

        public CheckState GetCheckState(object value)
        {
            if (Equals(value, ValueChecked) || (value is bool && (bool)value && ValueChecked is bool)) return CheckState.Checked;
            if (Equals(value, ValueUnchecked) || (value is bool && !(bool)value)) return CheckState.Unchecked;
            if (value == null || value == DBNull.Value)
                return NullStyle == StyleIndeterminate.Unchecked ? CheckState.Unchecked : NullStyle == StyleIndeterminate.Checked ? CheckState.Checked : CheckState.Indeterminate;
            return CheckState.Indeterminate;
        }

        public object GetValue(CheckState state)
        {
            return state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            return RaiseCustomDisplayText(editValue, GetCheckState(editValue) == CheckState.Checked ? "Checked" : GetCheckState(editValue) == CheckState.Unchecked ? "Unchecked" : string.Empty);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemCheckEdit c = item as RepositoryItemCheckEdit;
            if (c != null)
            {
                caption = c.caption; CheckStyle = c.CheckStyle; RadioGroupIndex = c.RadioGroupIndex; NullStyle = c.NullStyle; AllowGrayed = c.AllowGrayed;
                ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed;
            }
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private static readonly object selectedIndexChanged = new object();
        private readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
        public RepositoryItemRadioGroup() { items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName { get { return "RadioGroup"; } }
        public RadioGroupItemCollection Items { get { return items; } }
        public int Columns { get; set; }
        public bool EnableFocusRect { get; set; }
        public event EventHandler SelectedIndexChanged { add { EventList.AddHandler(selectedIndexChanged, value); } remove { EventList.RemoveHandler(selectedIndexChanged, value); } }
        protected internal void RaiseSelectedIndexChanged(object sender) { EventHandler h = (EventHandler)GetHandler(selectedIndexChanged); if (h != null) h(sender, EventArgs.Empty); }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int i = items.GetItemIndexByValue(editValue);
            return i >= 0 ? RaiseCustomDisplayText(editValue, items[i].Description) : base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemRadioGroup r = item as RepositoryItemRadioGroup;
            if (r != null) { items.Assign(r.items); Columns = r.Columns; }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public HorzAlignment PictureAlignment { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) { return RaiseCustomDisplayText(editValue, string.Empty); }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public bool StoreColorAsInteger { get; set; }
        public HorzAlignment ColorAlignment { get; set; }

        /// <summary>The text shown beside the colour swatch.</summary>
        protected virtual string GetColorDisplayText(Color editValue)
        {
            if (editValue.IsEmpty) return string.Empty;
            if (editValue.IsNamedColor) return editValue.Name;
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}", editValue.R, editValue.G, editValue.B);
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is int) editValue = Color.FromArgb((int)editValue);
            if (editValue is Color) return RaiseCustomDisplayText(editValue, GetColorDisplayText((Color)editValue));
            return base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemColorEdit c = item as RepositoryItemColorEdit;
            if (c != null) { ShowSystemColors = c.ShowSystemColors; ShowWebColors = c.ShowWebColors; ShowCustomColors = c.ShowCustomColors; StoreColorAsInteger = c.StoreColorAsInteger; }
        }
    }

    /// <summary>A drop-down list of the rows of a data source; the edit value is the ValueMember of the chosen row.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object dataSource;
        private string displayMember = string.Empty, valueMember = string.Empty;

        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public int DropDownRows { get; set; } = 7;
        public int PopupWidth { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public SearchMode SearchMode { get; set; }
        public string NullValuePromptText { get; set; }

        /// <summary>The rows of the data source.</summary>
        public IList GetRows()
        {
            object ds = dataSource;
            IListSource ls = ds as IListSource;
            if (ls != null) ds = ls.GetList();
            IList list = ds as IList;
            if (list != null) return list;
            ArrayList a = new ArrayList();
            IEnumerable en = ds as IEnumerable;
            if (en != null) foreach (object o in en) a.Add(o);
            return a;
        }

        public static object GetMemberValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(member, true);
            return pd == null ? null : pd.GetValue(row);
        }

        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (object row in GetRows())
                if (Equals(GetMemberValue(row, valueMember), keyValue)) return row;
            return null;
        }

        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            IList rows = GetRows();
            return rowIndex >= 0 && rowIndex < rows.Count ? GetMemberValue(rows[rowIndex], fieldName) : null;
        }

        public object GetKeyValueByDisplayText(string displayText)
        {
            foreach (object row in GetRows())
                if (Convert.ToString(GetMemberValue(row, displayMember), CultureInfo.CurrentCulture) == displayText) return GetMemberValue(row, valueMember);
            return null;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue == DBNull.Value) return RaiseCustomDisplayText(editValue, NullText);
            object row = GetDataSourceRowByKeyValue(editValue);
            string text = row == null ? Convert.ToString(editValue, CultureInfo.CurrentCulture) : (format ?? DisplayFormat).GetDisplayText(GetMemberValue(row, displayMember));
            return RaiseCustomDisplayText(editValue, text);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemLookUpEditBase l = item as RepositoryItemLookUpEditBase;
            if (l != null) { dataSource = l.dataSource; displayMember = l.displayMember; valueMember = l.valueMember; DropDownRows = l.DropDownRows; PopupWidth = l.PopupWidth; SearchMode = l.SearchMode; }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        private readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public LookUpColumnInfoCollection Columns { get { return columns; } }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }

        public void ForceInitialize() { OnPropertiesChanged(); }

        /// <summary>Makes one column per public property of the rows.</summary>
        public void PopulateColumns()
        {
            columns.Clear();
            IList rows = GetRows();
            PropertyDescriptorCollection props = null;
            ITypedList typed = DataSource as ITypedList;
            if (typed != null) props = typed.GetItemProperties(null);
            else if (rows.Count > 0) props = TypeDescriptor.GetProperties(rows[0]);
            else if (DataSource != null) props = ListBindingHelper.GetListItemProperties(DataSource);
            if (props == null) return;
            foreach (PropertyDescriptor pd in props)
                if (pd.IsBrowsable) columns.Add(new LookUpColumnInfo(pd.Name, pd.DisplayName));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemLookUpEdit l = item as RepositoryItemLookUpEdit;
            if (l != null)
            {
                columns.Clear();
                // Both items end up holding the same LookUpColumnInfo objects. ShowLines and
                // ThrowExceptionOnInvalidLookUpEditValueType are not copied here, unlike
                // DevExpress's Assign.
                foreach (LookUpColumnInfo c in l.columns) columns.Add(c);
                ShowHeader = l.ShowHeader; ShowFooter = l.ShowFooter;
            }
        }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public bool ShowTitle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }

    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool PercentView { get; set; } = true;

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue == DBNull.Value) return base.GetDisplayText(format, editValue);
            decimal pos = Convert.ToDecimal(editValue, CultureInfo.CurrentCulture);
            if (PercentView)
            {
                decimal range = Maximum - Minimum;
                decimal pct = range == 0 ? 0 : (pos - Minimum) * 100m / range;
                return RaiseCustomDisplayText(editValue, ((int)Math.Round(pct)).ToString(CultureInfo.CurrentCulture) + "%");
            }
            return base.GetDisplayText(format, editValue);
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10;
        public override string EditorTypeName { get { return "TrackBarControl"; } }
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public int SmallChange { get; set; } = 1;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public Orientation Orientation { get; set; }
        public bool HighlightSelectedRange { get; set; }
        public bool ShowValueToolTip { get; set; }
    }

    /// <summary>The repository items of a component (bar manager, grid, vertical grid).</summary>
    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public int Add(RepositoryItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) Add(i); }
        public void Remove(RepositoryItem item) { List.Remove(item); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
        public RepositoryItem Add(string editorTypeName)
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[editorTypeName];
            RepositoryItem item = info.CreateRepositoryItem();
            Add(item);
            return item;
        }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { if (container != null) container.Add(this); }
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}
