/*
 * Shows the position and count of a navigation source, with previous and next buttons that move
 * it. Source is used directly when it is an ISecondaryNavigationSource and is wrapped when it is a
 * PagedCollectionView; any other value clears the view. The control is active only while it is
 * loaded and holds a view, and only then is it subscribed to the view's PropertyChanged. Loading,
 * unloading and Source changes all pass through the IsLoaded or View setters into the subscription
 * logic, which keeps isSubscribed equal to IsActive and calls Update to refresh the buttons and
 * text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore.UI.Controls.Collections;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexSecondaryNavigation : Control
    {
        public TelvimexSecondaryNavigation()
        {
            // Loaded and Unloaded drive IsLoaded, so the handler on the view is removed while the
            // control is unloaded and added again when it is loaded.
            Loaded += TelvimexSecondaryNavigationLoaded;
            Unloaded += TelvimexSecondaryNavigationUnloaded;
        }

        private void TelvimexSecondaryNavigationLoaded(object sender, RoutedEventArgs e)
        {
            IsLoaded = true;
        }

        private void TelvimexSecondaryNavigationUnloaded(object sender, RoutedEventArgs e)
        {
            IsLoaded = false;
        }

        static TelvimexSecondaryNavigation()
        {
            // The static callback forwards to the instance method so each control reacts to its
            // own Source change.
            SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(TelvimexSecondaryNavigation), new PropertyMetadata(null, (d,a) => ((TelvimexSecondaryNavigation)d).SourceChangedCallback(a)));
            LabelVisibilityProperty = DependencyProperty.Register("LabelVisibility", typeof(Visibility), typeof(TelvimexSecondaryNavigation), new PropertyMetadata(Visibility.Visible));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexSecondaryNavigation), new FrameworkPropertyMetadata(typeof(TelvimexSecondaryNavigation)));
        }

        public static readonly DependencyProperty SourceProperty;

        public object Source { get { return GetValue(SourceProperty); } set { SetValue(SourceProperty,value); } }

        public static readonly DependencyProperty LabelVisibilityProperty;

        public Visibility LabelVisibility
        {
            get { return (Visibility) GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty,value); }
        }

        public override void OnApplyTemplate()
        {
            // Handlers are detached from the previous template's buttons first, so applying a new
            // template does not leave old buttons still moving the view.
            if(nextButton != null) nextButton.Click -= NextButtonClick;
            if(previousButton != null) previousButton.Click -= PreviousButtonClick;

            base.OnApplyTemplate();
            
            // A part missing from the template stays null, and every later use checks for that.
            previousButton = UITools.FindName(this, "PART_PreviousButton") as TelvimexButton;
            nextButton = UITools.FindName(this, "PART_NextButton") as TelvimexButton;
            textBlock = UITools.FindName(this, "PART_Text") as TextBlock;

            if(previousButton != null) previousButton.Click += PreviousButtonClick;
            if(nextButton != null) nextButton.Click += NextButtonClick;

            // Brings the new parts in line with the current state right away instead of waiting
            // for the next change on the view.
            Update();
        }

        protected bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                isLoaded = value;
                // Any change of load state rechecks whether the subscription has to follow.
                UpdateSubscription();
            }
        }

        
        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            // Update is not called here; the buttons and text change only once the view raises
            // PropertyChanged for CurrentPosition.
            if(View != null)
                View.MoveCurrentToNext();
        }

        private void PreviousButtonClick(object sender, RoutedEventArgs e)
        {
            if(View != null)
                View.MoveCurrentToPrevious();
        }

        private void SourceChangedCallback(DependencyPropertyChangedEventArgs args)
        {
            // A source implementing ISecondaryNavigationSource is checked first and used as is;
            // null or an unsupported type sets View to null, which makes the control inactive.
            var newView = args.NewValue as ISecondaryNavigationSource;
            if(newView != null)
            {
                View = newView;
                return;
            }

            var newPagedView = args.NewValue as PagedCollectionView;
            if(newPagedView != null)
            {
                View = new SecondaryNavigationPagedCollectionViewSource(newPagedView);
                return;
            }

            View = null;
        }

        private void ViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty name is the INotifyPropertyChanged signal that every property
            // changed, so it also triggers a refresh; other names are ignored.
            if(string.IsNullOrEmpty(e.PropertyName) ||
               e.PropertyName == "CurrentPosition" ||
               e.PropertyName == "Count")
            {
                Update();
            }
        }

        private void Update()
        {
            if(IsActive)
            {
                // With Count 5: at position 0, previous is off and next is on (0 < 4); at position
                // 4, previous is on and next is off; at position -1 both are off and the text is
                // cleared.
                if(previousButton != null)
                    previousButton.IsEnabled = View.Count > 0 && View.CurrentPosition > 0 && View.CurrentPosition < View.Count;
                if(nextButton != null)
                    nextButton.IsEnabled = View.Count > 0 && View.CurrentPosition >= 0 && View.CurrentPosition < View.Count - 1;
                if(textBlock != null)
                {
                    // The position is passed 1-based, so position 2 of 5 formats the resource with
                    // 3 and 5.
                    if(View.CurrentPosition >= 0 && View.CurrentPosition < View.Count && View.Count > 0)
                        textBlock.Text = string.Format(CultureInfo.InvariantCulture, UIResources.SecondaryNavigationText, View.CurrentPosition + 1, View.Count);
                    else
                        textBlock.Text = string.Empty;
                }
            }
            else
            {
                if(previousButton != null)
                    previousButton.IsEnabled = false;
                if(nextButton != null)
                    nextButton.IsEnabled = false;
                if(textBlock != null)
                    textBlock.Text = string.Empty;
            }
        }

        private TelvimexButton previousButton;
        private TelvimexButton nextButton;
        private TextBlock textBlock;

        /// <summary>
        /// View.Count and CurrentPosition are read in Update only when this is true, so a null view
        /// is never dereferenced there.
        /// </summary>
        private bool IsActive { get { return View != null && IsLoaded; } }
        
        private ISecondaryNavigationSource View
        {
            get { return view; }
            set
            {
                // Unsubscribe acts on the current view, so it must run before the field is
                // replaced, or the old view would keep a handler pointing at this control.
                if (isSubscribed)
                    Unsubscribe();
                view = value;
                ForceUpdateSubscription();
            }
        }

        private void UpdateSubscription()
        {
            // Acts only when the state differs, so a repeated Loaded event does not attach the
            // handler a second time.
            if (isSubscribed != IsActive)
                ForceUpdateSubscription();
        }

        private void ForceUpdateSubscription()
        {
            var active = IsActive;
            // When inactive, Unsubscribe runs even if no handler was attached; removing an absent
            // handler from a .NET event does nothing.
            if (active)
                Subscribe();
            else
                Unsubscribe();

            isSubscribed = active;
            
            Update();
        }

        private void Subscribe()
        {
            if (View != null)
                View.PropertyChanged += ViewPropertyChanged;
        }

        private void Unsubscribe()
        {
            if (View != null)
                View.PropertyChanged -= ViewPropertyChanged;
        }

        private ISecondaryNavigationSource view;
        private bool isLoaded;
        private bool isSubscribed;
    }
}
