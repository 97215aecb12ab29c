// Stand-in for DevExpress.XtraEditors.Controls, .Mask, .Registrator, .ViewInfo, .Drawing and .Popup helper types, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Imitates DevExpress editor helper types: enums, event arguments, editor buttons and item
    /// collections that report their changes through CollectionChanged, an editor registry filled
    /// with the built-in editors at first use, a painter that draws only text, and a borderless
    /// popup window shown under its owner.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Minus, Plus, Redo, Undo, Delete, OK, DropDown, Search, Clear, Separator }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16 }
    public enum StyleIndeterminate { Unchecked, Checked, Inactive, InactiveChecked }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum SearchMode { OnlyInPopup, AutoFilter, AutoComplete, AutoSearch }
    public enum ProgressViewStyle { Broken, Solid }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D }
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    /// <summary>A button of a ButtonEdit.</summary>
    public class EditorButton
    {
        private string caption = string.Empty;
        private bool visible = true, enabled = true;
        internal event EventHandler Changed;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { this.caption = caption; }
        /// <summary>
        /// enableImageTransparency is accepted but not stored here, unlike DevExpress, where the
        /// button keeps it in its EnableImageTransparency property.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption)
        {
            Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageLocation = imageLocation; Image = image;
            Shortcut = shortcut; ToolTip = toolTip; Tag = tag; SuperTip = superTip;
            if (appearance != null) Appearance.Assign(appearance);
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, true) { }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, null, null, true) { }
        /// <summary>
        /// The hovered, pressed and disabled appearances are accepted and dropped in this stub,
        /// whereas the DevExpress button keeps each of them in an appearance property of its own.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, enableImageTransparency) { }
        /// <summary>
        /// toolTipAnchor and the three state appearances are ignored here, and image transparency
        /// is passed on as true; DevExpress stores the anchor in the button's ToolTipAnchor
        /// property.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance, SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed, SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image, shortcut, appearance, toolTip, tag, superTip, true) { }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public int Width { get; set; } = -1;
        public bool IsLeft { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public Image Image { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object Tag { get; set; }
        public bool IsDefaultButton { get; set; }
        public SerializableAppearanceObject Appearance { get; } = new SerializableAppearanceObject();
        public EditorButtonCollection Collection { get; internal set; }
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }

        /// <summary>The text the button shows: its caption, or a sign for its kind.</summary>
        public string DisplayText
        {
            get
            {
                if (caption.Length > 0 || Kind == ButtonPredefines.Glyph) return caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown: return "\u25BC";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B2";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "X";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    default: return "...";
                }
            }
        }

        public void Assign(EditorButton b)
        {
            Kind = b.Kind; caption = b.caption; visible = b.visible; enabled = b.enabled; Width = b.Width; IsLeft = b.IsLeft;
            ImageLocation = b.ImageLocation; Image = b.Image; Shortcut = b.Shortcut; ToolTip = b.ToolTip; SuperTip = b.SuperTip; Tag = b.Tag;
            Appearance.Assign(b.Appearance);
        }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
        internal void RaiseChangedInternal() { OnChanged(); }
    }

    public enum ToolTipAnchor { Default, Object, Cursor }

    public class EditorButtonCollection : CollectionBase
    {
        public event CollectionChangeEventHandler CollectionChanged;
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }

        /// <summary>True while the collection holds only the buttons the editor made itself; buttons added then replace them.</summary>
        internal bool HoldsDefaults { get; set; }

        public int Add(EditorButton button)
        {
            if (HoldsDefaults) { HoldsDefaults = false; Clear(); }
            return List.Add(button);
        }

        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
        public void Insert(int index, EditorButton button) { List.Insert(index, button); }
        public void Remove(EditorButton button) { List.Remove(button); }
        public int IndexOf(EditorButton button) { return List.IndexOf(button); }
        public bool Contains(EditorButton button) { return List.Contains(button); }
        public int VisibleCount { get { int n = 0; foreach (EditorButton b in List) if (b.Visible) n++; return n; } }

        public void Assign(EditorButtonCollection source)
        {
            HoldsDefaults = false;
            Clear();
            foreach (EditorButton b in source) { EditorButton c = new EditorButton(); c.Assign(b); Add(c); }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            EditorButton b = (EditorButton)value;
            b.Collection = this;
            b.Changed += ButtonChanged;
            Raise(CollectionChangeAction.Add, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((EditorButton)value).Changed -= ButtonChanged;
            Raise(CollectionChangeAction.Remove, value);
        }

        protected override void OnClearComplete() { Raise(CollectionChangeAction.Refresh, null); }
        private void ButtonChanged(object sender, EventArgs e) { Raise(CollectionChangeAction.Refresh, sender); }
        private void Raise(CollectionChangeAction a, object o) { if (CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(a, o)); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public ChangingEventArgs(object oldValue, object newValue, bool cancel) : base(cancel) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(string errorText, Exception exception, object value)
        {
            ErrorText = errorText; Exception = exception; Value = value; ExceptionMode = ExceptionMode.DisplayError;
        }
        public string ErrorText { get; set; }
        public Exception Exception { get; private set; }
        public object Value { get; private set; }
        public ExceptionMode ExceptionMode { get; set; }
    }
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; private set; }
        public CheckState State { get; private set; }
    }
    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

    public class ItemCheckingEventArgs : CancelEventArgs
    {
        public ItemCheckingEventArgs(int index, CheckState newValue, CheckState oldValue) { Index = index; NewValue = newValue; OldValue = oldValue; }
        public int Index { get; private set; }
        public CheckState NewValue { get; set; }
        public CheckState OldValue { get; private set; }
    }
    public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(bool accept) { AcceptValue = accept; }
        public bool AcceptValue { get; set; }
        public object Value { get; set; }
    }
    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    /// <summary>Items of a combo box.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        public event CollectionChangeEventHandler CollectionChanged;
        private int lockCount;
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { BeginUpdate(); try { foreach (object o in items) List.Add(o); } finally { EndUpdate(); } }
        public void AddRange(ICollection items) { BeginUpdate(); try { foreach (object o in items) List.Add(o); } finally { EndUpdate(); } }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public void Remove(object item) { List.Remove(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public bool Contains(object item) { return List.Contains(item); }
        public void BeginUpdate() { lockCount++; }
        public void EndUpdate() { if (--lockCount == 0) Raise(); }
        public void Assign(ComboBoxItemCollection source) { BeginUpdate(); try { Clear(); foreach (object o in source) List.Add(o); } finally { EndUpdate(); } }
        protected override void OnInsertComplete(int index, object value) { Raise(); }
        protected override void OnRemoveComplete(int index, object value) { Raise(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { Raise(); }
        protected override void OnClearComplete() { Raise(); }
        private void Raise() { if (lockCount == 0 && CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null)); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) { Value = value; }
        public ImageComboBoxItem(string description) { Description = description; Value = description; }
        public ImageComboBoxItem(object value, int imageIndex) { Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return Description ?? Convert.ToString(Value); }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } }
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (ImageComboBoxItem i in List) if (Equals(i.Value, value)) return i;
            return null;
        }
        public void AddEnum(Type enumType)
        {
            foreach (object v in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(v.ToString(), v));
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        private string description;
        private bool enabled = true;
        internal RadioGroupItemCollection Owner;
        public object Value { get; set; }
        /// <summary>A change of the description or the enabled state is shown by the radio group at once.</summary>
        public string Description { get { return description; } set { description = value; if (Owner != null) Owner.Raise(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; if (Owner != null) Owner.Raise(); } }
        public object Tag { get; set; }
        public override string ToString() { return Description; }
    }

    public class RadioGroupItemCollection : CollectionBase
    {
        public event CollectionChangeEventHandler CollectionChanged;
        public RadioGroupItem this[int index] { get { return (RadioGroupItem)List[index]; } }
        public int Add(RadioGroupItem item) { return List.Add(item); }
        public void AddRange(RadioGroupItem[] items) { foreach (RadioGroupItem i in items) List.Add(i); }
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i;
            return -1;
        }
        public void Assign(RadioGroupItemCollection source) { Clear(); foreach (RadioGroupItem i in source) List.Add(i); }
        protected override void OnInsertComplete(int index, object value) { ((RadioGroupItem)value).Owner = this; Raise(); }
        protected override void OnRemoveComplete(int index, object value) { Raise(); }
        protected override void OnClearComplete() { Raise(); }
        internal void Raise() { if (CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null)); }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment) { SortOrder = sortOrder; }
        /// <summary>
        /// allowSort is accepted but ignored in this stub, while the DevExpress column keeps it in
        /// its AllowSort property.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder, DefaultBoolean allowSort)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder) { }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public HorzAlignment Alignment { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
    }

    public class LookUpColumnInfoCollection : CollectionBase
    {
        public LookUpColumnInfo this[int index] { get { return (LookUpColumnInfo)List[index]; } }
        public LookUpColumnInfo this[string fieldName]
        {
            get { foreach (LookUpColumnInfo c in List) if (c.FieldName == fieldName) return c; return null; }
        }
        public int Add(LookUpColumnInfo column) { return List.Add(column); }
        public void AddRange(LookUpColumnInfo[] columns) { foreach (LookUpColumnInfo c in columns) List.Add(c); }
        public int VisibleCount { get { int n = 0; foreach (LookUpColumnInfo c in List) if (c.Visible) n++; return n; } }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = string.Empty;
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool BeepOnError { get; set; }
        public char PlaceHolder { get; set; } = '_';
        public AutoCompleteType AutoComplete { get; set; }
        public System.Globalization.CultureInfo Culture { get; set; }
        public void Assign(MaskProperties m)
        {
            MaskType = m.MaskType; EditMask = m.EditMask; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; IgnoreMaskBlank = m.IgnoreMaskBlank;
            SaveLiteral = m.SaveLiteral; ShowPlaceHolders = m.ShowPlaceHolders; BeepOnError = m.BeepOnError; PlaceHolder = m.PlaceHolder; Culture = m.Culture;
        }
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    using DevExpress.XtraEditors.Drawing;

    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; private set; }
    }

    public enum EditImageIndexes { TextEdit, ButtonEdit, ColorEdit, ComboBoxEdit }

    /// <summary>Ties an editor name to its editor and repository item classes.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, null) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; Image = image;
        }
        /// <summary>
        /// The image index is ignored and the editor gets no image, whereas DevExpress uses the
        /// index to pick the editor's built-in image.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes imageIndex)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, (Image)null) { }

        public string Name { get; private set; }
        public Type EditorType { get; private set; }
        public Type PropertiesType { get; private set; }
        public Type ViewInfoType { get; private set; }
        public BaseEditPainter Painter { get; private set; }
        public bool DesignTimeVisible { get; private set; }
        public Image Image { get; private set; }

        public BaseEdit CreateEditor() { return (BaseEdit)Activator.CreateInstance(EditorType); }
        public RepositoryItem CreateRepositoryItem() { return (RepositoryItem)Activator.CreateInstance(PropertiesType); }
    }

    public class EditorClassInfoCollection : CollectionBase
    {
        public EditorClassInfo this[int index] { get { return (EditorClassInfo)List[index]; } }
        public EditorClassInfo this[string name]
        {
            get { foreach (EditorClassInfo i in List) if (i.Name == name) return i; return null; }
        }
        public int Add(EditorClassInfo info)
        {
            EditorClassInfo old = this[info.Name];
            if (old != null) List.Remove(old);
            return List.Add(info);
        }
        public bool Contains(string name) { return this[name] != null; }
    }

    /// <summary>The editors known by name; the built-in ones are registered at first use.</summary>
    public class EditorRegistrationInfo
    {
        private static EditorRegistrationInfo defaultInfo;
        private readonly EditorClassInfoCollection editors = new EditorClassInfoCollection();

        public static EditorRegistrationInfo Default
        {
            get
            {
                if (defaultInfo == null)
                {
                    defaultInfo = new EditorRegistrationInfo();
                    defaultInfo.RegisterBuiltIn();
                }
                return defaultInfo;
            }
        }

        public EditorClassInfoCollection Editors { get { return editors; } }

        private void Reg(string name, Type edit, Type item, BaseEditPainter painter)
        {
            // Every editor is registered with BaseEditViewInfo as its view info type, unlike
            // DevExpress, which registers a view info class per editor, such as TextEditViewInfo
            // for TextEdit.
            editors.Add(new EditorClassInfo(name, edit, item, typeof(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo), painter, true));
        }

        private void RegisterBuiltIn()
        {
            Reg("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), new TextEditPainter());
            Reg("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), new ButtonEditPainter());
            Reg("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), new TextEditPainter());
            Reg("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), new ButtonEditPainter());
            Reg("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), new CheckEditPainter());
            Reg("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), new ButtonEditPainter());
            Reg("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), new ButtonEditPainter());
            Reg("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup), new BaseEditPainter());
            Reg("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), new BaseEditPainter());
            Reg("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit), new ColorEditPainter());
            Reg("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), new ButtonEditPainter());
            Reg("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), new BaseEditPainter());
            Reg("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar), new BaseEditPainter());
            Reg("TrackBarControl", typeof(TrackBarControl), typeof(RepositoryItemTrackBar), new BaseEditPainter());
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; private set; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }
    }
    public class TextEditViewInfo : BaseEditViewInfo { public TextEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ButtonEditViewInfo : TextEditViewInfo { public ButtonEditViewInfo(RepositoryItem item) : base(item) { } }
    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ColorEditViewInfo : PopupBaseEditViewInfo { public ColorEditViewInfo(RepositoryItem item) : base(item) { } }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>Draws an editor's display text into a cell (used for in-place display).</summary>
    public class BaseEditPainter : ObjectPainter
    {
        /// <summary>
        /// Only the display text is drawn, in the window-text colour, vertically centred and cut
        /// with an ellipsis; DevExpress painters also draw borders, buttons, check marks and skins.
        /// Arguments that are not ControlGraphicsInfoArgs, or that lack a view info or Graphics,
        /// draw nothing.
        /// </summary>
        public override void DrawObject(ObjectInfoArgs e)
        {
            ControlGraphicsInfoArgs info = e as ControlGraphicsInfoArgs;
            if (info == null || info.ViewInfo == null || e.Graphics == null) return;
            string text = info.ViewInfo.Item.GetDisplayText(info.ViewInfo.EditValue);
            TextRenderer.DrawText(e.Graphics, text, info.ViewInfo.Item.Appearance.Font, e.Bounds, SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
    /// <summary>
    /// These painters add nothing to the base painter, so a check or colour editor also paints just
    /// its text, not the check box or colour box DevExpress draws.
    /// </summary>
    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class CheckEditPainter : BaseEditPainter { }
    public class ColorEditPainter : ButtonEditPainter { }

    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(bounds) { ViewInfo = viewInfo; Cache = cache; }
        public BaseEditViewInfo ViewInfo { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The drop-down window of a popup editor: a borderless window that closes when it loses focus.</summary>
    public class PopupBaseForm : Form
    {
        private readonly Control content;
        /// <summary>
        /// The DevExpress popup form is built for the editor that owns it; this one wraps any
        /// control, fills itself with it and closes when it is deactivated.
        /// </summary>
        public PopupBaseForm(Control content)
        {
            this.content = content;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Padding = new Padding(1);
            BackColor = SystemColors.ControlDark;
            content.Dock = DockStyle.Fill;
            content.BackColor = SystemColors.Window;
            Controls.Add(content);
            Deactivate += (s, e) => { if (Visible) Close(); };
        }
        public Control Content { get { return content; } }
        public void ShowBelow(Control owner, Size size)
        {
            Point p = owner.PointToScreen(new Point(0, owner.Height));
            Rectangle screen = Screen.FromControl(owner).WorkingArea;
            Size = new Size(size.Width + 2, size.Height + 2);
            if (p.Y + Height > screen.Bottom) p.Y = owner.PointToScreen(Point.Empty).Y - Height;
            Location = new Point(Math.Max(screen.Left, Math.Min(p.X, screen.Right - Width)), p.Y);
            Show(owner.FindForm());
            content.Focus();
        }
    }
}
