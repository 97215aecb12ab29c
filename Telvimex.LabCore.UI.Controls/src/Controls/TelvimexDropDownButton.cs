using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telvimex.LabCore;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// The button is a ComboBox so it can reuse the drop-down popup and item containers, but its
    /// ItemsSource is always rebuilt from Actions and never set by callers. Actions is the XAML
    /// content property, so child elements become drop-down entries.
    /// </summary>
    [ContentProperty("Actions")]
    public class TelvimexDropDownButton : ComboBox
    {
        #region constants

        /// <summary>
        /// Shifts the popup one pixel left so its border lines up with the button's border.
        /// MeasureOverride adds the same offset when it right-aligns the popup.
        /// </summary>
        private const double HorizontalPopupOffset = -1;

        #endregion

        #region fields

        /// <summary>
        /// Stays false until the first Loaded. Before that, collection changes do not rebuild the
        /// item list, and OnLoaded builds it once.
        /// </summary>
        private bool canResetActionsList;
        private TelvimexBorderBase borderBase;
        private Popup popup;
        private TelvimexBorderBase dropDownShape;
        /// <summary>
        /// Set during measuring and read when choosing which corner of the drop-down shape stays
        /// square. It never goes back to Stretch once it has changed.
        /// </summary>
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Stretch;

        /// <summary>
        /// Read-only so only the control can set it. It defaults to true, meaning the popup opens
        /// below the button.
        /// </summary>
        private static readonly DependencyPropertyKey IsBottomAlignedPropertyKey = DependencyProperty.RegisterReadOnly("IsBottomAligned", typeof(bool), typeof(TelvimexDropDownButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion

        #region dependency properties
        /// <summary>
        /// DependencyProperty <c>ActionsProperty</c>.
        /// </summary>
        public static readonly DependencyProperty ActionsProperty = DependencyProperty.Register("Actions", typeof(ObservableCollection<TelvimexDropDownAction>), typeof(TelvimexDropDownButton), new PropertyMetadata(ActionsPropertyChanged));

        /// <summary>
        /// DependencyProperty <c>DefaultStyle</c>.
        /// </summary>
        public static readonly DependencyProperty DefaultStyleProperty = DependencyProperty.Register("DefaultStyle", typeof(DefaultButtonStyle), typeof(TelvimexDropDownButton), new PropertyMetadata(DefaultButtonStyle.Auto, DefaultStylePropertyChanged));

        /// <summary>
        /// DependencyProperty <c>CommandProperty</c>.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>CommandParameterProperty</c>.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>ContentProperty</c>.
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>ContentTemplateProperty</c>.
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>IconProperty</c>.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Style), typeof(TelvimexDropDownButton), null);

        /// <summary>
        /// DependencyProperty <c>IconForegroundProperty</c>.
        /// </summary>
        public static readonly DependencyProperty IconForegroundProperty = DependencyProperty.Register("IconForeground", typeof(Brush), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>IsRestrictedProperty</c>.
        /// </summary>
        public static readonly DependencyProperty IsRestrictedProperty = DependencyProperty.Register("IsRestricted", typeof(bool), typeof(TelvimexDropDownButton), null);

        /// <summary>
        /// DependencyProperty <c>RestrictedCommandProperty</c>.
        /// </summary>
        public static readonly DependencyProperty RestrictedCommandProperty = DependencyProperty.Register("RestrictedCommand", typeof(ICommand), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>RestrictedCommandParameterProperty</c>.
        /// </summary>
        public static readonly DependencyProperty RestrictedCommandParameterProperty = DependencyProperty.Register("RestrictedCommandParameter", typeof(object), typeof(TelvimexDropDownButton), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty <c>RestrictedMessageProperty</c>.
        /// </summary>
        public static readonly DependencyProperty RestrictedMessageProperty = DependencyProperty.Register("RestrictedMessage", typeof(string), typeof(TelvimexDropDownButton), new PropertyMetadata(null));
        #endregion

        #region public properties

        #region Actions
        /// <summary>
        /// List of actions to display in the DropDown.
        /// Items can be attached to events.
        /// </summary>
        public ObservableCollection<TelvimexDropDownAction> Actions
        {
            get { return (ObservableCollection<TelvimexDropDownAction>)GetValue(ActionsProperty); }
            set
            {
                // Keep this as a single SetValue: ActionsPropertyChanged must run for every
                // assignment so the collection handlers and DataContext bindings move with the
                // value.
                SetValue(ActionsProperty, value);
            }
        }
        #endregion

        #region TelvimexDropDownButtonCommand
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set{ SetValue(CommandProperty, value); }
        }
        #endregion

        #region TelvimexDropDownButtonCommandParameter
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set{ SetValue(CommandParameterProperty, value); }
        }
        #endregion

        #region Content
        /// <summary>
        /// Get or Set the content of the button
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        #endregion

        #region ContentTemplate
        /// <summary>
        /// Get or Set the template for the content of the button
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set{ SetValue(ContentTemplateProperty, value); }
        }
        #endregion

        #region Icon
        /// <summary>
        /// Get or Set the style of the icon displayed in the button
        /// </summary>
        public Style Icon
        {
            get { return (Style)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        #endregion

        #region IconForeground
        /// <summary>
        /// Get or Sets the icon foreground color
        /// </summary>
        public Brush IconForeground
        {
            get { return (Brush)GetValue(IconForegroundProperty); }
            set { SetValue(IconForegroundProperty, value); }
        }
        #endregion

        #region IsRestricted
        public bool IsRestricted
        {
            get { return (bool)GetValue(IsRestrictedProperty); }
            set { SetValue(IsRestrictedProperty, value); }
        }
        #endregion

        #region DefaultStyle
        /// <summary>
        /// Get or Set the default style to use.
        /// </summary>
        public DefaultButtonStyle DefaultStyle
        {
            get { return (DefaultButtonStyle)GetValue(DefaultStyleProperty); }
            set { SetValue(DefaultStyleProperty, value); }
        }
        #endregion

        #region RestrictedCommand
        public ICommand RestrictedCommand
        {
            get { return (ICommand)GetValue(RestrictedCommandProperty); }
            set { SetValue(RestrictedCommandProperty, value); }
        }
        #endregion

        #region RestrictedCommandParameter
        public object RestrictedCommandParameter
        {
            get { return GetValue(RestrictedCommandParameterProperty); }
            set { SetValue(RestrictedCommandParameterProperty, value); }
        }
        #endregion

        #region RestrictedMessage
        public string RestrictedMessage
        {
            get { return (string)GetValue(RestrictedMessageProperty); }
            set { SetValue(RestrictedMessageProperty, value); }
        }
        #endregion

        #region IsBottomAligned
        public bool IsBottomAligned
        {
            get { return (bool)GetValue(IsBottomAlignedPropertyKey.DependencyProperty); }
            // The setter goes through the read-only key, so XAML and outside bindings cannot write
            // it even though the setter is public.
            set { SetValue(IsBottomAlignedPropertyKey, value); }
        }

        /// <summary>
        /// IsBottomAligned Read only dependency property Identifier
        /// </summary>
        public static readonly DependencyProperty IsBottomAlignedProperty = IsBottomAlignedPropertyKey.DependencyProperty;
        #endregion

        #region AutoResizeOnIconOnly
        /// <summary>
        /// If set, resizes the button to hide additional space when button shows icon only
        /// </summary>
        public bool AutoResizeOnIconOnly { get; set; }
        #endregion

        #region DefaultActionType
        /// <summary>
        /// Specifies the type of assignable action that should be executed by default when there is a single mouse-click on the button.
        /// Does not open the drop-down menu by default when a value is set.
        /// null or invalid types are ignored.
        /// </summary>
        public Type DefaultActionType { get; set; }
        #endregion

        #region IsIconOnly

        protected internal bool IsIconOnly { get; set; }
        #endregion

        protected ICallout Callout { get; set; }

        #endregion

        static TelvimexDropDownButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexDropDownButton), new FrameworkPropertyMetadata(typeof(TelvimexDropDownButton)));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TelvimexDropDownButton()
        {
            // Uses SetCurrentValue so each instance gets its own collection without overriding a
            // value that a style or binding may supply. A shared default instance in the metadata
            // would be used by every button.
            SetCurrentValue(ActionsProperty, new ObservableCollection<TelvimexDropDownAction>());
            AutoResizeOnIconOnly = false;
            
        }

        /// <summary>
        /// Behaves as button or shows the dropdown list if defined
        /// </summary>
        public void Invoke()
        {
            // A Command takes priority over the drop-down: when one is set, Invoke never toggles
            // the list.
            if (Command != null)
            {
                Command.Execute(CommandParameter);
            }
            else
            {
                IsDropDownOpen = !IsDropDownOpen;
            }
        }

        /// <summary>
        /// Get all the implemented templated parts and sets up the event handlers
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Unsubscribe first, because the template can be applied more than once. Without this,
            // handlers would be attached twice and the old parts would keep references to this
            // control.
            UnsubscribeEvents();

            base.OnApplyTemplate();
            borderBase = GetTemplateChild("PART_BorderBase") as TelvimexBorderBase;
            popup = GetTemplateChild("PART_Popup") as Popup;
            dropDownShape = GetTemplateChild("PART_DropDownShape") as TelvimexBorderBase;

            // Resolves Auto to a concrete style once Content and Icon are known. This is done here
            // because they may not be set yet when the constructor runs.
            DefaultStyleChanged();

            if (popup != null)
            {
                popup.HorizontalOffset = HorizontalPopupOffset;
            }

            SubscribeEvents();
        }

        protected override DependencyObject GetContainerForItemOverride() { return new TelvimexComboBoxItem(); }

        #region Focus handling

        /// <summary>
        /// Activates forwarding of focus on popup, because it is not a child of common visual tree. 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // The popup is not in the control's visual tree, so focus that moves into it counts as
            // lost focus. TrackFocus is called to follow focus there.
            UITools.TrackFocus(this);
        }

        #endregion

        protected override Size MeasureOverride(Size constraint)
        {
            var measuredSize = base.MeasureOverride(constraint);

            if (popup != null)
            {
                // Positions are measured against the application root so the check below can tell
                // whether the drop-down would run past the root's right edge.
                var rootTransform = TransformToVisual(UIApplication.Current.RootVisual);
                var controlStartPoint = rootTransform.Transform(new Point(0, 0));

                if (dropDownShape != null)
                {
                    var horizontalOffset = HorizontalPopupOffset;

                    // Example: the control starts at X=900, the drop-down is 200 wide and the root
                    // is 1000 wide. Since 1100 > 1000, the popup is right-aligned by offsetting it
                    // by (button width - 200 - 1).
                    if ((controlStartPoint.X + dropDownShape.ActualWidth) > UIApplication.Current.RootVisual.DesiredSize.Width)
                    {
                        horizontalOffset = measuredSize.Width - dropDownShape.ActualWidth + HorizontalPopupOffset;
                        horizontalAlignment = HorizontalAlignment.Right;
                    }
                    else if (dropDownShape.ActualWidth > ActualWidth)
                    {
                        // The drop-down is wider than the button but fits on screen, so it grows
                        // to the right and its left edge stays flush with the button.
                        horizontalAlignment = HorizontalAlignment.Left;
                    }
                    popup.HorizontalOffset = horizontalOffset;
                }
            }

            return measuredSize;
        }

        /// <summary>
        /// Clearing Callout lets the next restricted click show the message again. While it is set,
        /// further clicks are ignored.
        /// </summary>
        protected void CalloutClosed(object sender, EventArgs e) { Callout = null; }

        #region private methods

        private void ActionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var action in e.OldItems.Cast<TelvimexDropDownAction>())
                {
                    // Removed actions stop inheriting the button's DataContext, so they don't keep
                    // bindings to it.
                    action.ClearValue(DataContextProperty);
                }
            }

            if (e.NewItems != null)
            {
                foreach (var action in e.NewItems.Cast<TelvimexDropDownAction>())
                {
                    action.Bind(DataContextProperty, this, DataContextProperty);
                }
            }

            // Before the first load, the list is built in OnLoaded instead of on every change.
            if (canResetActionsList)
            {
                InitializeActionsList();
            }
        }

        private void ExecuteClickAction(object sender, RoutedEventArgs e, TelvimexDropDownAction action)
        {
            if (action != null)
            {
                action.ExecuteClickAction(sender, e);
                // The list closes after any action runs, so selection-triggered actions don't
                // leave the popup open.
                IsDropDownOpen = false;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            //Content has to be initialized if drop down list is not opened (e.g. if the current view state is invisible)
            if (!canResetActionsList)
            {
                InitializeActionsList();
            }

            canResetActionsList = true;
        }

        private void OnDropDownShapeLoaded(object sender, RoutedEventArgs e)
        {
            // Ensure rendering is completed.
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A non-negative Y means the shape's top is at or below the button, so the
                    // popup opened downward.
                    IsBottomAligned = dropDownShape.TranslatePoint(new Point(0, 0), this).Y >= 0;
                    SetDropDownShapeCornerRadius();
                }));
        }

        private void SetDropDownShapeCornerRadius()
        {
            // Corners are only reshaped when the drop-down is wider than the button. Otherwise the
            // value from the template is kept.
            if (dropDownShape.ActualWidth > ActualWidth)
            {
                var cornerRadius = new CornerRadius(VsgParameterMapping.Instance.R);

                // The corner that touches the button is squared so the button and drop-down join
                // seamlessly. That is top-left when the popup opens below, and bottom-left when it
                // opens above.
                if (horizontalAlignment == HorizontalAlignment.Left || horizontalAlignment == HorizontalAlignment.Stretch)
                {
                    if (IsBottomAligned)
                    {
                        cornerRadius.TopLeft = 0;
                    }
                    else
                    {
                        cornerRadius.BottomLeft = 0;
                    }
                }
                else if(horizontalAlignment == HorizontalAlignment.Right)
                {
                    if (IsBottomAligned)
                    {
                        cornerRadius.TopRight = 0;
                    }
                    else
                    {
                        cornerRadius.BottomRight = 0;
                    }    
                }

                dropDownShape.CornerRadius = cornerRadius;
            }
        }


        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Rebuilt on every open so the items reflect the current Actions and their current
            // property values.
            InitializeActionsList();
        }

        private void OnDropDownShapeSizeChanged(object sender, EventArgs eventArgs)
        {
            // A new drop-down size can change whether it fits in the root, so MeasureOverride has
            // to recompute the offset.
            InvalidateMeasure();
        }

        /// <summary>
        /// Rebuilds the ItemsSource from the actions
        /// </summary>
        private void InitializeActionsList()
        {
            // A fresh collection replaces the old one completely, which also clears the current
            // selection.
            ItemsSource = new ObservableCollection<TelvimexDropDownActionItem>();

            if (Actions != null)
            {
                foreach (var action in Actions)
                {
                    AddActionToItemsSource(action, (ObservableCollection<TelvimexDropDownActionItem>)ItemsSource);
                }
            }
        }

        private static void AddActionToItemsSource(TelvimexDropDownAction action, ObservableCollection<TelvimexDropDownActionItem> items)
        {
            var contentBinding = new MultiBinding();
            contentBinding.Bindings.Add(new Binding { Path = new PropertyPath(TelvimexDropDownAction.ContentProperty), Source = action });
            contentBinding.Bindings.Add(new Binding { Path = new PropertyPath(TelvimexDropDownAction.CaptionProperty), Source = action });
            contentBinding.NotifyOnSourceUpdated = true;
            // Content takes priority over Caption. Setting both makes the converter throw.
            contentBinding.Converter = new ContentCaptionConverter();

            var item = new TelvimexDropDownActionItem { Action = action };
            item.SetBinding(ContentControl.ContentProperty, contentBinding);
            item.Bind(IsEnabledProperty, action, IsEnabledProperty);
            item.Bind(VisibilityProperty, action, VisibilityProperty);
            // Copies the action's automation id to the item container so UI automation can find
            // the entry.
            AutomationProperties.SetAutomationId(item, AutomationProperties.GetAutomationId(action));

            items.Add(item);
        }

        private static void ActionsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var button = (TelvimexDropDownButton)sender;

            // Detaches from the old collection so that the changes it receives later no longer
            // reach this button.
            if (args.OldValue != null)
            {
                var oldActions = (ObservableCollection<TelvimexDropDownAction>)args.OldValue;
                oldActions.CollectionChanged -= button.ActionsCollectionChanged;

                foreach (var action in oldActions)
                {
                    action.ClearValue(DataContextProperty);
                }
            }

            if (args.NewValue != null)
            {
                var newActions = (ObservableCollection<TelvimexDropDownAction>)args.NewValue;
                newActions.CollectionChanged += button.ActionsCollectionChanged;

                foreach (var action in newActions)
                {
                    // Each action is a FrameworkElement outside the visual tree, so DataContext is
                    // bound explicitly. Otherwise bindings inside actions would have no data
                    // source.
                    action.Bind(DataContextProperty, sender, DataContextProperty);
                }
            }
        }

        private static void DefaultStylePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var button = obj as TelvimexDropDownButton;

            if (button != null)
            {
                button.DefaultStyleChanged();
            }
        }

        private void OnSelectionChangedExecuteDropDownAction(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            // SelectedItem is null when the list is rebuilt. That raises SelectionChanged, but no
            // action must run for it.
            if (SelectedItem != null)
            {
                var selected = ((TelvimexDropDownActionItem) SelectedItem).Action;
                ExecuteClickAction(SelectedItem, new RoutedEventArgs(),selected);
            }
        }

        private void ExecuteRestrictedAction()
        {
            var message = RestrictedMessage;

            // The button itself becomes the parameter when none is given. It is written back to
            // the property, so it stays set afterwards.
            if (RestrictedCommandParameter == null)
            {
                RestrictedCommandParameter = this;
            }

            // When RestrictedCommand exists but cannot execute, nothing happens, and no callout is
            // shown either.
            if (RestrictedCommand != null && RestrictedCommand.CanExecute(RestrictedCommandParameter))
            {
                RestrictedCommand.Execute(RestrictedCommandParameter);
            }
            else if (RestrictedCommand == null)
            {
                // Only one callout is shown at a time, and CalloutClosed clears the reference.
                if (Callout != null)
                {
                    return;
                }

                var callout = ServiceLocator.Current.Resolve<ICalloutService>();

                string showMessage = message;

                if (string.IsNullOrEmpty(showMessage))
                {
                    showMessage = UIResources.DefaultRestrictedMessage;
                }

                Callout = callout.ShowCallout(this, showMessage,
                    new CalloutConfiguration { StaysOpen = false });

                if (Callout != null)
                {
                    Callout.Closed += CalloutClosed;
                }
            }
        }
        #endregion

        #region Events

        private void SubscribeEvents()
        {
            Loaded += OnLoaded;
            DropDownOpened += OnDropDownOpened;
            SelectionChanged += OnSelectionChangedExecuteDropDownAction;

            if (borderBase != null)
            {
                // The preview handler runs first, and marking the event handled stops the normal
                // click from reaching OnMouseLeftButtonDown while the button is restricted.
                borderBase.PreviewMouseLeftButtonDown += CheckRestriction;
                borderBase.MouseLeftButtonDown += OnMouseLeftButtonDown;
            }

            if (dropDownShape != null)
            {
                dropDownShape.SizeChanged += OnDropDownShapeSizeChanged;
                dropDownShape.Loaded += OnDropDownShapeLoaded;
            }
        }

        private void UnsubscribeEvents()
        {
            Loaded -= OnLoaded;
            DropDownOpened -= OnDropDownOpened;
            SelectionChanged -= OnSelectionChangedExecuteDropDownAction;

            if (borderBase != null)
            {
                borderBase.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                borderBase.PreviewMouseLeftButtonDown -= CheckRestriction;
            }
            if (dropDownShape != null)
            {
                dropDownShape.SizeChanged -= OnDropDownShapeSizeChanged;
                dropDownShape.Loaded -= OnDropDownShapeLoaded;
            }
        }

        private void CheckRestriction(object sender, MouseButtonEventArgs args)
        {
            if (IsRestricted)
            {
                args.Handled = true;
                ExecuteRestrictedAction();
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            if (!IsRestricted && Command == null)
            {
                var behaviorExecuted = false;

                if (DefaultActionType != null && Actions != null)
                {
                    // Only the first action of the given type is used. If none matches, the click
                    // falls back to opening the list.
                    var action = Actions.FirstOrDefault(a => DefaultActionType.IsInstanceOfType(a));
                    if (action != null)
                    {
                        action.ExecuteClickAction(this, new RoutedEventArgs());
                        behaviorExecuted = true;
                    }
                }

                if (!behaviorExecuted)
                {
                    IsDropDownOpen = !IsDropDownOpen;
                }
            }

            // With a Command set, a click executes the command when it can and never opens the list.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        private void DefaultStyleChanged()
        {
            if (DefaultStyle == DefaultButtonStyle.Auto)
            {
                // Writing DefaultStyle re-enters DefaultStylePropertyChanged. That call sees a
                // non-Auto value and stops, so there is no recursion.
                DefaultStyle = (Content == null && Icon != null)
                                   ? DefaultButtonStyle.IconOnly
                                   : DefaultButtonStyle.TextOnly;
            }
        }

        #endregion

        #region private classes

        internal class ContentCaptionConverter : IMultiValueConverter
        {
            #region Implementation of IMultiValueConverter

            /// <summary>
            /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
            /// </summary>
            /// <returns>
            /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
            /// </returns>
            /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
            /// <param name="targetType">The type of the binding target property.</param>
            /// <param name="parameter">The converter parameter to use.</param>
            /// <param name="culture">The culture to use in the converter.</param>
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                Guard.ArgumentIsNotNull(values, () => values);

                var content = values[0];
                var caption = values[1] as string;
                // Content wins when present. Caption is returned otherwise, which may be null.
                if (content != null)
                {
                    if (caption != null)
                    {
                        throw new InvalidOperationException("TelvimexDropDownAction: Caption and Content properties cannot be used at the same time.");
                    }

                    return content;
                }

                return caption;
            }

            /// <summary>
            /// Converting back is not supported.
            /// </summary>
            /// <param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }

            #endregion
        }
        #endregion
    }
}
