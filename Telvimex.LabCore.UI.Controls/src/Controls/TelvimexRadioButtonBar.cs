using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Radiobutton Bar with dynamic view model and event handling
    /// </summary>
    public class TelvimexRadioButtonBar : Grid
    {
        /// <summary>
        /// DependencyProperty representing the command executed by the bar when a button is checked.
        /// </summary>
        public static readonly DependencyProperty ButtonCheckedCommandProperty = DependencyProperty.Register("ButtonCheckedCommand", typeof(ICommand), typeof(TelvimexRadioButtonBar), null);

        /// <summary>
        /// DependencyProperty representing the CheckedButtonNameProperty used by the bar to check other buttons.
        /// </summary>
        public static readonly DependencyProperty CheckedButtonNameProperty = DependencyProperty.Register("CheckedButtonName", typeof(string), typeof(TelvimexRadioButtonBar), new PropertyMetadata(null, CheckedButtonNameChanged));



        /// <summary>
        /// Private delegate behind ButtonChecked, invoked from RaiseButtonChecked.
        /// </summary>
        private EventHandler<TelvimexRadioButtonCheckedEventArgs> _buttonCheckedEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexRadioButtonBar" /> class.
        /// </summary>
        public TelvimexRadioButtonBar()
        {
            // ButtonItems is only turned into buttons when Loaded fires. Items added afterwards
            // get no button until the next Loaded.
            ButtonItems = new ObservableCollection<TelvimexRadioButtonBarItem>();
            Loaded += TelvimexRadioButtonBarLoaded;
            HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }

        /// <summary>
        /// Gets or sets Command which will be executed on a button checked.
        /// </summary>
        public ICommand ButtonCheckedCommand
        {
            get { return (ICommand)GetValue(ButtonCheckedCommandProperty); }
            set { SetValue(ButtonCheckedCommandProperty, value); }
        }

        /// <summary>
        /// Restores the given dedicated initially checked button on view restore
        /// </summary>
        public string InitiallyCheckedButton
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the collection of TelvimexRadioButtonBarItems.
        /// </summary>
        public ObservableCollection<TelvimexRadioButtonBarItem> ButtonItems
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the checked button.
        /// </summary>
        public ToggleButton CheckedButton
        {
            // The checked button is derived from the children rather than stored. Setting null
            // unchecks every button and leaves CheckedButtonName unchanged.
            get { return GetCheckedButton(); }
            set { SetCheckedButton(value); }
        }

        /// <summary>
        /// Gets or sets the name of the checked button.
        /// </summary>
        public string CheckedButtonName
        {
            get { return (string)GetValue(CheckedButtonNameProperty); }
            set { SetValue(CheckedButtonNameProperty, value); }
        }

        /// <summary>
        /// Occurs when Button checked.
        /// </summary>
        public event EventHandler<TelvimexRadioButtonCheckedEventArgs> ButtonChecked
        {
            add { _buttonCheckedEvent += value; }
            remove { _buttonCheckedEvent -= value; }
        }

        /// <summary>
        /// Gets the toggle button by buttonName.
        /// </summary>
        /// <param name="name">Name of the button.</param>
        public TelvimexButtonBarItemButton GetButtonByName(string name)
        {
            // Returns null before the first Loaded, while Children is still empty.
            return Children.OfType<TelvimexButtonBarItemButton>().FirstOrDefault(btn => btn.Name == name);
        }

        /// <summary>
        /// Raises the <see cref="E:ButtonChecked"/> event.
        /// </summary>
        /// <param name="buttonName">Name of the button.</param>
        protected virtual void RaiseButtonChecked(string buttonName)
        {
            var command = ButtonCheckedCommand;
            if (command != null)
            {
                // The command runs before the event. Each of them receives its own args instance.
                command.Execute(new TelvimexRadioButtonCheckedEventArgs(buttonName));
            }

            if (_buttonCheckedEvent != null)
            {
                _buttonCheckedEvent(this, new TelvimexRadioButtonCheckedEventArgs(buttonName));
            }
        }

        /// <summary>
        /// Handles the Loaded event of the TelvimexRadioButtonBar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TelvimexRadioButtonBarLoaded(object sender, RoutedEventArgs e)
        {
            UpdateChildControls();
        }

        /// <summary>
        /// Updates the child controls.
        /// </summary>
        private void UpdateChildControls()
        {
            // The grid is rebuilt from scratch so that a repeated Loaded does not add buttons,
            // rows or columns twice.
            Children.Clear();
            RowDefinitions.Clear();
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ColumnDefinitions.Clear();

            int i = 0;
            ToggleButton previousOpenedButton = null;
            foreach (var item in ButtonItems)
            {
                var position = ButtonBarItemPosition.Middle;

                // The single-item case has to be tested before i == 0, otherwise a lone button
                // would be First. For three items the positions are First, Middle, Last; for one
                // item it is All.
                if (ButtonItems.Count == 1)
                {
                    position = ButtonBarItemPosition.All;
                }
                else if (i == 0)
                {
                    position = ButtonBarItemPosition.First;
                }
                else if (i == ButtonItems.Count - 1)
                {
                    position = ButtonBarItemPosition.Last;
                }

                // Each item gets its own Auto column, and button i goes into column i.
                var columnDefinition = new ColumnDefinition { Width = GridLength.Auto };
                ColumnDefinitions.Add(columnDefinition);

                // When several item names equal InitiallyCheckedButton, or both are null, several
                // buttons may start checked. The SetCheckedButton call after the loop reduces this
                // to one.
                var btn = new TelvimexButtonBarItemButton
                {
                    Name = item.ButtonName,
                    IsChecked = item.ButtonName == InitiallyCheckedButton,
                    ButtonBarItemPosition = position,
                    Icon = item.ButtonIconStyle,
                    Content = item.Content
                };
                SetColumn(btn, i);
                btn.Click += ToggleButtonClick;

                // The last matching button wins.
                if (btn.Name == InitiallyCheckedButton)
                {
                    previousOpenedButton = btn;
                }

                ToolTipService.SetToolTip(btn, item.ButtonTooltip);
                // Button must be assigned before HandleEnabling, which does nothing while Button
                // is null. Later changes to item.IsEnabled only reach the button through another
                // HandleEnabling call.
                item.Button = btn;
                item.HandleEnabling(item.IsEnabled);

                Children.Add(btn);
                i++;
            }

            // This runs only after all buttons are children, because SetCheckedButton walks
            // Children. It also updates CheckedButtonName but does not raise ButtonChecked.
            if (previousOpenedButton != null)
            {
                SetCheckedButton(previousOpenedButton);
            }
        }

        /// <summary>
        /// Toggle Button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleButtonClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ToggleButton)
            {
                var button = (ToggleButton)e.OriginalSource;
                // ToggleButton has already flipped its own state by the time Click arrives.
                // Forcing the clicked button checked means clicking the checked button again does
                // not uncheck it.
                SetCheckedButton(button);
                RaiseButtonChecked(button.Name);
            }
        }

        /// <summary>
        /// Sets Checked Button and unchecks all other buttons.
        /// </summary>
        /// <param name="toggleButton"></param>
        private void SetCheckedButton(ToggleButton toggleButton)
        {
            // Only ToggleButton children are touched. Passing null unchecks all of them.
            foreach (var child in Children)
            {
                if (child is ToggleButton)
                {
                    ((ToggleButton)child).IsChecked = child == toggleButton;
                }
            }

            /* Fix for invoking Command Validation on checked button*/
            if (toggleButton != null)
            {
                // SetCurrentValue keeps a binding on CheckedButtonName in place. The change
                // callback finds this same button and calls back into this method; the second pass
                // assigns the same name, so the cycle stops there.
                SetCurrentValue(CheckedButtonNameProperty, toggleButton.Name);
            }
        }

        /// <summary>
        /// Unchecks all buttons
        /// </summary>
        private void UncheckButtons()
        {
            foreach (var child in Children)
            {
                if (child is ToggleButton)
                {
                    ((ToggleButton)child).IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Retrieve the Checked Button from Children List
        /// </summary>
        /// <returns></returns>
        private ToggleButton GetCheckedButton()
        {
            // Returns the first checked button when several are checked, and null when none is.
            return Children.OfType<ToggleButton>().FirstOrDefault(child => child.IsChecked == true);
        }

        /// <summary>
        /// CheckedButtonName on Changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void CheckedButtonNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as TelvimexRadioButtonBar;

            if (obj == null)
            {
                return;
            }

            // A null or unknown name matches no button, so everything is unchecked. Before Loaded
            // there are no children, so the name has no effect; the initial build uses
            // InitiallyCheckedButton instead.
            var btn = obj.Children.OfType<ToggleButton>().FirstOrDefault(x => x.Name.Equals(e.NewValue));
            if (btn != null)
            {
                obj.SetCheckedButton(btn);
            }
            else
            {
                obj.UncheckButtons();
            }
        }
    }

    /// <summary>
    /// Button class supporting theming of TelvimexRadioButtonBar.
    /// </summary>
    public class TelvimexButtonBarItemButton : ToggleButton
    {
        /// <summary>
        /// Identifies the <see cref="Icon"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(
                "Icon",
                typeof(Style),
                typeof(TelvimexButtonBarItemButton),
                null);

        /// <summary>
        /// Identifies the <see cref="ButtonBarItemPosition"/> dependency property.
        /// </summary>
        internal static readonly DependencyPropertyKey ButtonBarItemPositionPropertyKey = DependencyProperty.RegisterReadOnly(
            "ButtonBarItemPosition",
            typeof(ButtonBarItemPosition),
            typeof(TelvimexButtonBarItemButton),
             new PropertyMetadata(ButtonBarItemPosition.All));

        /// <summary>
        /// Identifies the <see cref="ButtonBarItemPosition"/> dependency property.
        /// </summary>
        internal static readonly DependencyProperty ButtonBarItemPositionProperty = ButtonBarItemPositionPropertyKey.DependencyProperty;

        /// <summary>
        /// Static constructor override default style.
        /// </summary>
        static TelvimexButtonBarItemButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TelvimexButtonBarItemButton),
                new FrameworkPropertyMetadata(typeof(TelvimexButtonBarItemButton)));
        }

        /// <summary>
        /// Gets or sets the button bar item position.
        /// </summary>
        /// <value>
        /// The button bar item position.
        /// </value>
        internal ButtonBarItemPosition ButtonBarItemPosition
        {
            get
            {
                return (ButtonBarItemPosition)GetValue(ButtonBarItemPositionProperty);
            }

            set
            {
                // The key is internal, so only code in this assembly can assign the position. The
                // default is All.
                SetValue(ButtonBarItemPositionPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public Style Icon
        {
            get
            {
                return (Style)GetValue(IconProperty);
            }

            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// Called before the LostFocus event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }
    }

    /// <summary>
    /// Single Button Model/Code for TelvimexRadioButtonBar.
    /// This class handles tooltip and content of each button.
    /// </summary>
    public class TelvimexRadioButtonBarItem : FrameworkElement
    {
        /// <summary>
        /// DependencyProperty representing the ButtonTooltipProperty used by the TelvimexRadioButtonBarItem/>
        /// </summary>
        public static readonly DependencyProperty ButtonTooltipProperty = DependencyProperty.Register("ButtonTooltip", typeof(string), typeof(TelvimexRadioButtonBarItem), null);

        /// <summary>
        /// DependencyProperty representing the ContentProperty used by the TelvimexRadioButtonBarItem/>
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(TelvimexRadioButtonBarItem), null);

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexRadioButtonBarItem" /> class.
        /// </summary>
        public TelvimexRadioButtonBarItem()
        {
            // This is only a starting value. The button follows it only when HandleEnabling runs.
            IsEnabled = true;
        }

        /// <summary>
        /// Gets or sets the button tooltip.
        /// </summary>
        /// <value>
        /// The button tooltip.
        /// </value>
        public string ButtonTooltip
        {
            get { return (string)GetValue(ButtonTooltipProperty); }
            set { SetValue(ButtonTooltipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the button.
        /// </summary>
        /// <value>
        /// The name of the button.
        /// </value>
        public string ButtonName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the button icon style.
        /// </summary>
        /// <value>
        /// The button icon.
        /// </value>
        public Style ButtonIconStyle
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Content
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the button.
        /// </summary>
        /// <value>
        /// The button.
        /// </value>
        public TelvimexButtonBarItemButton Button
        {
            get;
            set;
        }

        /// <summary>
        /// Handles the enabling.
        /// </summary>
        /// <param name="handle">if set to <c>true</c> [handle].</param>
        public void HandleEnabling(bool handle)
        {
            // Before the bar has built the button, this call does nothing.
            if (Button != null)
            {
                Button.IsEnabled = handle;
            }
        }
    }

    /// <summary>
    /// Checked Event Argument class holding the buttons name.
    /// </summary>
    public class TelvimexRadioButtonCheckedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexRadioButtonCheckedEventArgs" /> class.
        /// </summary>
        public TelvimexRadioButtonCheckedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexRadioButtonCheckedEventArgs" /> class.
        /// </summary>
        /// <param name="checkedButtonName">Name of the checked button.</param>
        public TelvimexRadioButtonCheckedEventArgs(string checkedButtonName)
            : this()
        {
            // The name is fixed at construction. The parameterless constructor leaves it null.
            CheckedButtonName = checkedButtonName;
        }

        /// <summary>
        /// Gets the name of the checked button.
        /// </summary>
        /// <value>
        /// The name of the checked button.
        /// </value>
        public string CheckedButtonName { get; private set; }
    }
}
