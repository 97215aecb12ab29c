namespace Telvimex.LabCore.UI.Controls.Controls
{
    public enum ButtonBarItemPosition
    {
        All,
        First,
        Last,
        Middle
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

    /// <summary>The sides of a control that show a drop shadow.</summary>
    [System.Flags]
    public enum DropShadowVisibility
    {
        None = 0,
        Left = 1,
        Right = 2,
        Bottom = 4,
        All = Left | Right | Bottom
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

    /// <summary>A grid whose attributes take part in focus navigation.</summary>
    public interface IAttributeGridFocusable
    {
        System.Collections.Generic.IEnumerable<IAttributeGridFocusableItem> FocusElements { get; }
    }

    /// <summary>An attribute that can take the focus through its control.</summary>
    public interface IAttributeGridFocusableItem
    {
        System.Windows.Controls.Control FocusedItem { get; }
    }

    /// <summary>A table column the user can show or hide in the column configuration.</summary>
    public interface IConfigurableColumn
    {
        /// <summary>The text the configuration lists the column under when its header has none.</summary>
        string ConfigColumnDisplayText { get; }

        /// <summary>Whether the column always stays visible.</summary>
        bool IsImmutableColumn { get; }
    }

    /// <summary>Keeps the buttons that may act as default (Enter) button of a screen part.</summary>
    public interface IDefaultButtonHandler
    {
        void RegisterDefaultButton(ITelvimexDefaultableButton button);

        void UnregisterDefaultButton(ITelvimexDefaultableButton button);
    }

    /// <summary>The screen part a default button handler watches: its focus and its keys.</summary>
    public interface IDefaultButtonHandlerScope
    {
        event System.Windows.RoutedEventHandler GotFocus;

        event System.Windows.RoutedEventHandler LostFocus;

        event System.EventHandler<TelvimexKeyEventArgs> KeyDown;

        ITelvimexDefaultableButton FocusedButton { get; }

        bool IsFocusInScope { get; }
    }

    /// <summary>Tells when editing starts and finishes.</summary>
    public interface INotifyEditModeChanged
    {
        event System.EventHandler EditingStarted;

        event System.EventHandler EditingFinished;
    }


    /// <summary>The caption of a view or section.</summary>
    public interface ITelvimexCaption
    {
        string CaptionText { get; }
    }

    /// <summary>A button that can be invoked as the default button of its scope.</summary>
    public interface ITelvimexDefaultableButton
    {
        event System.EventHandler CanInvokeChanged;

        bool CanInvoke { get; }

        bool IsCurrentDefault { get; set; }

        void Invoke();
    }

    /// <summary>What the style mappers of a structured content box may use of the box.</summary>
    public interface ITelvimexStructuredContentBoxAccess
    {
        event System.EventHandler<ContentActionEventArgs> ContentActionOccurred;

        void TriggerContentActionOccurredCommand(ContentActionEventArgs args);

        Contexts.RscbPermanentContext AddPermanentContext(Contexts.RscbPermanentContext context);

        System.Uri ResolveResource(string resourcePath);

        System.Uri ResolveResource(string baseResourceName, string resourceName);

        void GetResourceAsync(string resourceName, Telvimex.LabCore.AsyncQueryCallback<System.IO.Stream> callback);
    }

    /// <summary>A step of a wizard as its progress indicator shows it.</summary>
    public interface IWizardNode
    {
        bool IsFirst { get; set; }

        bool IsCurrent { get; set; }

        bool IsNext { get; set; }

        bool IsLast { get; set; }

        string Title { get; }

        string StepTitle { get; set; }
    }

    public enum NoticeTextTemplate
    {
        None
    }

    /// <summary>Handles a property that is about to change (and may be cancelled).</summary>
    public delegate void RoutedPropertyChangingEventHandler<T>(object sender, RoutedPropertyChangingEventArgs<T> e);

    /// <summary>The old and new value of a property that is about to change; Cancel keeps the old value.</summary>
    public class RoutedPropertyChangingEventArgs<T> : System.Windows.RoutedEventArgs
    {
        public RoutedPropertyChangingEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }

        public T NewValue { get; private set; }

        public bool Cancel { get; set; }
    }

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


    public enum TelvimexAttributeGridVerticalSpacingMode
    {
        Wide
    }





    public class TelvimexComboBoxItem : System.Windows.Controls.ComboBoxItem
    {
    }


    public enum TelvimexHorizontalControlPositioning
    {
        Fill,
        Left,
        Right
    }



    public enum TelvimexInputState
    {
        Normal
    }

    /// <summary>A key press handed on by a default button scope; Handled goes back to the key event.</summary>
    public class TelvimexKeyEventArgs : System.EventArgs
    {
        public TelvimexKeyEventArgs(System.Windows.Input.Key key)
        {
            Key = key;
        }

        public System.Windows.Input.Key Key { get; private set; }

        public bool Handled { get; set; }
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


    /// <summary>Marks a binding property of a column that is evaluated against each item of the items control.</summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class XamlItemBindingOfItemsControlAttribute : System.Attribute
    {
    }

}
