/*
 * Lays out a collection of toggle buttons inside the templated panel as one horizontal strip. It
 * rounds only the outer corners of the end buttons, overlaps neighbours, and sets each button's
 * drop shadow sides from whether its neighbours are enabled. A change to the collection property
 * rewires handlers and rebuilds the panel, and so does a change to the items inside it. In Single
 * mode, the Checked, CheckedChanging and measure hooks keep exactly one button checked. Nothing is
 * laid out until OnApplyTemplate has found the panel.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Describes a menu, where any number of children items may be defined as Telvimex <see cref="T:Telvimex.Common.UI.Controls.TelvimexToggleButton"/>
    /// objects. Child items will be arranged horizontally, filling the width of the control as described
    /// in specifications.
    /// </summary>
    [ContentProperty("TelvimexToggleBarButtons")]
    public class TelvimexToggleBar : Control
    {
        /// <summary>
        /// Identified the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleBar.TelvimexToggleBarButtons" /> dependency property
        /// </summary>
        public static readonly DependencyProperty TelvimexToggleBarButtonsProperty =
            DependencyProperty.Register(
                "TelvimexToggleBarButtons",
                typeof(ObservableCollection<TelvimexToggleBarButton>),
                typeof(TelvimexToggleBar),
                new PropertyMetadata(null, TelvimexToggleButtonsChanged));

        /// <summary>
        /// Identified the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleBar.SelectionMode" /> dependency property
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(
                "SelectionMode",
                typeof(ToggleBarSelectionMode),
                typeof(TelvimexToggleBar),
                new PropertyMetadata(ToggleBarSelectionMode.Single));


        /// <summary>
        /// Identified the <see cref="P:Telvimex.Common.UI.Controls.TelvimexToggleBar.CheckChangedCommand" /> dependency property
        /// </summary>
        public static readonly DependencyProperty CheckChangedCommandProperty =
            DependencyProperty.Register(
                "CheckChangedCommand",
                typeof(ICommand),
                typeof(TelvimexToggleBar),
                new PropertyMetadata(null));

        /// <summary>
        /// Null until OnApplyTemplate finds PART_ContentPanel, and it stays null if the template
        /// lacks it or it is not a StackPanel; both layout methods return early while it is null.
        /// </summary>
        private StackPanel stackPanel;

        static TelvimexToggleBar()
        {
            // Points the default style key at this type, so a theme style keyed by
            // TelvimexToggleBar supplies the template holding PART_ContentPanel.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexToggleBar), new FrameworkPropertyMetadata(typeof(TelvimexToggleBar)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexToggleBar"/> class.
        /// </summary>
        public TelvimexToggleBar()
        {
            // The registered default is null, so each instance creates its own collection here;
            // setting it runs TelvimexToggleButtonsChanged, which subscribes to the new collection
            // from the start.
            TelvimexToggleBarButtons = new ObservableCollection<TelvimexToggleBarButton>();
        }

        /// <summary>
        /// Gets or sets the command that is invoked when the check state of any child TelvimexToggleButton changes.
        /// </summary>
        public ICommand CheckChangedCommand
        {
            get { return (ICommand)GetValue(CheckChangedCommandProperty); }
            set { SetValue(CheckChangedCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether only one or multiple check buttons are allowed to be checkd at the same time.
        /// The mode must only be changed before the ToggleBar is displayed, otherwise it may have no or undefined effect.
        /// </summary>
        public ToggleBarSelectionMode SelectionMode
        {
            get { return (ToggleBarSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a collection of <see cref="T:Telvimex.Common.UI.Controls.TelvimexToggleButton"/> to be displayed inside this bar.
        /// </summary>
        public ObservableCollection<TelvimexToggleBarButton> TelvimexToggleBarButtons
        {
            get { return (ObservableCollection<TelvimexToggleBarButton>)GetValue(TelvimexToggleBarButtonsProperty); }
            set { SetValue(TelvimexToggleBarButtonsProperty, value); }
        }

        /// <summary>
        /// Called when figure out each part of the template by Name
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            stackPanel = GetTemplateChild("PART_ContentPanel") as StackPanel;
            // Buttons added before the template existed were skipped by UpdateButtons, so they are
            // placed now.
            UpdateButtons();
        }

        /// <summary>
        /// Runs whenever the collection property is replaced, including the constructor's
        /// assignment.
        /// </summary>
        private static void TelvimexToggleButtonsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var toggleBar = sender as TelvimexToggleBar;

            if (toggleBar != null)
            {
                var oldValue = (ObservableCollection<TelvimexToggleBarButton>)args.OldValue;

                if (oldValue != null)
                {
                    // Detaches this bar from the old collection and from each of its buttons, so
                    // they no longer uncheck or reshade the buttons of this bar.
                    oldValue.CollectionChanged -= toggleBar.ButtonCollectionChanged;
                    oldValue.ForEach(toggleBar.UnsubscribeEvents);
                }

                // The property already returns the new collection here, so the panel is rebuilt
                // from it.
                toggleBar.UpdateButtons();

                var newValue = (ObservableCollection<TelvimexToggleBarButton>)args.NewValue;
                
                if (newValue != null)
                {
                    newValue.CollectionChanged += toggleBar.ButtonCollectionChanged;
                    // Buttons already in the new collection are wired now; later additions are
                    // wired by ButtonCollectionChanged.
                    newValue.ForEach(toggleBar.SubscribeEvents);
                }
            }
        }

        /// <summary/>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Runs before every measure pass. In Single mode, a bar whose buttons are all
            // unchecked has its first button checked before it is laid out.
            EnsureSingleChecked();
            return base.MeasureOverride(availableSize);
        }

        private void ButtonCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A Reset carries no OldItems, so the removed buttons could not be unsubscribed; it is
            // rejected except in the designer.
            if (args.Action == NotifyCollectionChangedAction.Reset && !Designer.IsDesignMode)
            {
                throw new NotSupportedException("Collection operation reset is not supported.");
            }

            if (args.OldItems != null)
            {
                args.OldItems.Cast<TelvimexToggleBarButton>().ForEach(UnsubscribeEvents);
            }

            if (args.NewItems != null)
            {
                args.NewItems.Cast<TelvimexToggleBarButton>().ForEach(SubscribeEvents);
            }

            // Every add, remove, replace or move rebuilds the whole panel and then recomputes the
            // shadows.
            UpdateButtons();
        }

        private void SubscribeEvents(TelvimexToggleBarButton button)
        {
            button.Checked += ButtonChecked;
            button.CheckedChanging += ButtonCheckedChanging; 
            button.IsEnabledChanged += OnButtonIsEnabledChanged;
        }

        private void UnsubscribeEvents(TelvimexToggleBarButton button)
        {
            button.Checked -= ButtonChecked;
            button.CheckedChanging -= ButtonCheckedChanging;
            button.IsEnabledChanged -= OnButtonIsEnabledChanged;
        }

        private void OnButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // One button's enabled state decides the shadow sides of both its neighbours, so every
            // button is recomputed.
            UpdateButtonShadows();
        }

        private void ButtonChecked(object sender, RoutedEventArgs e)
        {
            // In Multiple mode nothing else is unchecked and CheckChangedCommand is never
            // executed.
            if (SelectionMode == ToggleBarSelectionMode.Single)
            {
                // Uncheck all other buttons
                foreach (var button in TelvimexToggleBarButtons)
                {
                    if (sender != button)
                    {
                        UnsubscribeEvents(button);
                        // The finally block re-subscribes even if setting IsChecked throws, so the
                        // button stays wired to the bar.
                        try
                        {
                            button.IsChecked = false;
                        }
                        finally
                        {
                            SubscribeEvents(button);
                        }
                    }
                }
                
                // Runs after the other buttons are unchecked, with the newly checked button as its
                // parameter.
                var command = CheckChangedCommand;
                if (command != null)
                {
                    command.Execute(sender);
                }
            }
        }

        /// <summary>
        /// CheckedChanging is raised only from the button's OnClick, so this guards clicks and
        /// Toggle(), not code that sets IsChecked directly.
        /// </summary>
        private void ButtonCheckedChanging(object sender, CheckedChangingEventArgs e)
        {
            if (SelectionMode == ToggleBarSelectionMode.Single)
            {
                // don't allow the checked button to become unchecked
                if (e.NewState == false && e.NewState != null)
                {
                    // Example: clicking the checked two-state button gives OldState true and
                    // NewState false, so it is cancelled and the button stays checked. A
                    // three-state button goes from true to null instead, which is not cancelled.
                    if (e.OldState == true && e.OldState != null)
                    {
                        e.Cancel = true;
                    }
                }
            }

            //else, let all buttons be unchecked
        }

        private void UpdateButtons()
        {
            if (TelvimexToggleBarButtons == null || stackPanel == null)
            {
                return;
            }

            // Children are cleared and re-added in collection order, so the panel order always
            // matches the collection.
            stackPanel.Children.Clear();

            for (int i = 0; i < TelvimexToggleBarButtons.Count; i++)
            {
                TelvimexToggleBarButton toggleButton = TelvimexToggleBarButtons[i];
                stackPanel.Children.Add(toggleButton);

                // A single button is added but keeps its own CornerRadius and Margin, and the
                // shadows are not recomputed.
                if (TelvimexToggleBarButtons.Count == 1)
                {
                    return;
                }

                double rounding = VsgParameterMapping.Instance.R;
                double padding = VsgParameterMapping.Instance.L;

                // Example with three buttons: index 0 gets top-left and bottom-left rounding;
                // index 1 gets none; index 2 gets top-right and bottom-right rounding. Indexes 0
                // and 1 also get a right margin of minus L, which pulls the next button over them.
                if (i == TelvimexToggleBarButtons.Count - 1)
                {
                    toggleButton.CornerRadius = new CornerRadius(0, rounding, rounding, 0);
                }
                else
                {
                    // The last button's margin is not assigned here.
                    toggleButton.CornerRadius = i == 0 ? new CornerRadius(rounding, 0, 0, rounding) : new CornerRadius();
                    toggleButton.Margin = new Thickness(0, 0, -padding, 0);
                }
            }

            UpdateButtonShadows();
        }

        private void UpdateButtonShadows()
        {
            if (TelvimexToggleBarButtons == null || stackPanel == null)
            {
                return;
            }

            // A neighbour that does not exist counts as disabled, so the end buttons always show
            // their outer side.
            int buttonCount = TelvimexToggleBarButtons.Count;
           
            for (int i = 0; i < buttonCount; i++)
            {
                TelvimexToggleBarButton toggleButton = TelvimexToggleBarButtons[i];

                bool isPreviousButtonEnabled = false;
                bool isNextButtonEnabled = false;

                if (i + 1 < buttonCount)
                {
                    isNextButtonEnabled = TelvimexToggleBarButtons[i + 1].IsEnabled;
                }
                if (i - 1 >= 0)
                {
                    isPreviousButtonEnabled = TelvimexToggleBarButtons[i - 1].IsEnabled;
                }

                // The getter applies the button's templates, searches the visual tree for the
                // shadow and caches it; it may still return null.
                TelvimexDropShadow shadow = toggleButton.TelvimexDropShadow;

                if (shadow != null)
                {
                    // When the next button is enabled, the shadow is inset on the right by the
                    // same L value used for the overlap in UpdateButtons.
                    shadow.Margin = !isNextButtonEnabled ? new Thickness() : new Thickness(0, 0, VsgParameterMapping.Instance.L, 0);
                }

                // Example with three enabled buttons: the first gets Left and Bottom, the middle
                // gets Bottom only, and the last gets Right and Bottom. Disabling the middle one
                // gives all three buttons every side.
                if (!isPreviousButtonEnabled && !isNextButtonEnabled)
                {
                    toggleButton.SetDropShadowVisibility(DropShadowVisibility.All);
                }
                else if (!isNextButtonEnabled)
                {
                    toggleButton.SetDropShadowVisibility(DropShadowVisibility.Right | DropShadowVisibility.Bottom);
                }
                else if (!isPreviousButtonEnabled)
                {
                    toggleButton.SetDropShadowVisibility(DropShadowVisibility.Left | DropShadowVisibility.Bottom);
                }
                else
                {
                    toggleButton.SetDropShadowVisibility(DropShadowVisibility.Bottom);

                    // Bottom Drop Shadow Only
                }
            }
        }

        private void EnsureSingleChecked()
        {
            if (TelvimexToggleBarButtons != null && SelectionMode  == ToggleBarSelectionMode.Single)
            {
                // Any is needed because All is true on an empty collection. A null check state
                // counts as unchecked. Setting IsChecked to true raises Checked, so ButtonChecked
                // then runs CheckChangedCommand with the first button, whether or not that button
                // is enabled or visible.
                if (TelvimexToggleBarButtons.Any() && TelvimexToggleBarButtons.All(c => c.IsChecked == false || c.IsChecked == null))
                {
                    // If there is no check set, check the first element as default.
                    TelvimexToggleBarButtons.First().IsChecked = true;
                }
            }
        }
    }
}
