namespace Telvimex.LabCore.UI.Controls.Controls
{
    public enum ButtonBarItemPosition
    {
        All,
        First,
        Last,
        Middle
    }

    public class CollectionViewGroup
    {
    }

    public enum DateFormatSpecifier
    {
        Default,
        FullDateTime,
        GeneralDateTime,
        LongDate,
        MonthDay,
        ShortDate,
        YearMonth
    }

    public enum DefaultButtonStyle
    {
        Auto,
        IconOnly,
        TextOnly
    }

    public class DropShadowVisibility
    {
    }

    public enum ElementAlignment
    {
        BottomToBaseline,
        TopToTop
    }

    public enum FlowBreaks
    {
        After,
        Before,
        BeforeAndAfter,
        None
    }

    public enum GroupMode
    {
        Primary
    }

    public interface IAttributeGridFocusable
    {
    }

    public interface IAttributeGridFocusableItem
    {
    }

    public interface IConfigurableColumn
    {
    }

    public interface IDefaultButtonHandler
    {
    }

    public interface IDefaultButtonHandlerScope
    {
    }

    public interface INotifyEditModeChanged
    {
    }

    public interface IPrintableControl
    {
    }

    public interface ITelvimexCaption
    {
    }

    public interface ITelvimexDefaultableButton
    {
    }

    public interface ITelvimexStructuredContentBoxAccess
    {
    }

    public interface IWizardNode
    {
    }

    public enum NoticeTextTemplate
    {
        None
    }

    public delegate void RoutedPropertyChangingEventHandler<T>(object sender, System.EventArgs e);

    public enum ScrollbarPaddingVisibility
    {
        Always,
        OnlyWithScrollbar
    }

    public enum ShadowOrientation
    {
        Left,
        Right,
        Top
    }

    public enum TaskbarButtonPriority
    {
        Low
    }

    public class TelvimexAttributeBase : System.Windows.Controls.Control
    {
    }

    public enum TelvimexAttributeGridVerticalSpacingMode
    {
        Wide
    }

    public class TelvimexButton : System.Windows.Controls.Button
    {
    }

    public class TelvimexCaption : System.Windows.Controls.ContentControl
    {
    }

    public class TelvimexCheckBox : System.Windows.Controls.CheckBox
    {
    }

    public class TelvimexComboBox : System.Windows.Controls.ComboBox
    {
    }

    public class TelvimexComboBoxItem : System.Windows.Controls.ComboBoxItem
    {
    }

    public class TelvimexFilter : System.Windows.Controls.Control
    {
    }

    public enum TelvimexHorizontalControlPositioning
    {
        Fill,
        Left,
        Right
    }

    public enum TelvimexIconOnlyDrilldownButton
    {
        DrilldownCommandProperty
    }

    public class TelvimexImage : System.Windows.Controls.Image
    {
    }

    public enum TelvimexInputState
    {
        Normal
    }

    public class TelvimexKeyEventArgs : System.EventArgs
    {
    }

    public class TelvimexTable : System.Windows.Controls.DataGrid
    {
    }

    public class TelvimexTextBox : System.Windows.Controls.TextBox
    {
    }

    public enum TelvimexVerticalControlPositioning
    {
        Bottom,
        Fill,
        Top
    }

    public enum ThumbType
    {
        Square
    }

    public enum ToggleBarSelectionMode
    {
        Single
    }

    public class XamlItemBindingOfItemsControl
    {
    }

    public class XamlItemBindingOfItemsControlAttribute : System.Attribute
    {
    }

}
