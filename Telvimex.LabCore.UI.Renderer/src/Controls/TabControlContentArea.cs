/*
 * A tab control whose base selection moves only when its own SelectedIndex property or the first
 * load drives it. A selection made any other way, such as a click, is reverted and reported as the
 * requested index through UserSelectedIndexChangeCommand, which leaves the owner to set
 * SelectedIndex. The tabChangeable and tabChanging flags tell OnSelectionChanged whether a change
 * is property-driven or a re-entrant revert. While an editing service reports active editing, a
 * one-for-one tab switch is held back until that service's activity completes and confirms it.
 * Home and End never reach the base key handling.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Controls.ActionRequesters;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Renderer.PanelConduction;


namespace Telvimex.LabCore.UI.Renderer.Controls
{
    public class TabControlContentArea : TelvimexTabControl, ICalloutContainer
    {
        /// <summary>
        /// True only while OnSelectionChanged reverts a user selection, so the change that the
        /// revert raises is ignored.
        /// </summary>
        private bool tabChanging;
        /// <summary>
        /// True only while the base selection is set from SelectedIndex, which marks the resulting
        /// selection change as property-driven.
        /// </summary>
        private bool tabChangeable;
        /// <summary>
        /// Target tab of a switch that is waiting on the editing service; while it is non-null,
        /// every further selection change is swallowed.
        /// </summary>
        private object tabSwitchPrevention;
        /// <summary>
        /// Resolved from the service locator and cached; if no service is registered it stays null
        /// and is looked up again on the next switch.
        /// </summary>
        private IEditingService editingService;
        /// <summary>
        /// Set after the first Loaded sync; before that, selection changes stop right after the
        /// base handler.
        /// </summary>
        private bool loaded;

        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register(
                "SelectionChangedCommand", typeof (ICommand), typeof (TabControlContentArea), new PropertyMetadata(null, null));

        /// <summary>
        /// Default -1 means no tab, and the change callback pushes each new value into the base
        /// selection.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register(
                "SelectedIndex", typeof (int), typeof (TabControlContentArea), new PropertyMetadata(-1, (d, e) => ((TabControlContentArea) d).SelectedIndexChanged(e)));

        public static readonly DependencyProperty UserSelectedIndexChangeCommandProperty =
            DependencyProperty.Register(
                "UserSelectedIndexChangeCommand", typeof (ICommand), typeof (TabControlContentArea), new PropertyMetadata(null));

        static TabControlContentArea()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (TabControlContentArea), new FrameworkPropertyMetadata(typeof (TabControlContentArea)));
        }

        public ICommand SelectionChangedCommand
        {
            get { return (ICommand) GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }

        public ICommand UserSelectedIndexChangeCommand
        {
            get { return (ICommand) GetValue(UserSelectedIndexChangeCommandProperty); }
            set { SetValue(UserSelectedIndexChangeCommandProperty, value); }
        }

        /// <summary>
        /// Hides the base SelectedIndex so that bindings go through this property, which the base
        /// selection follows rather than leads.
        /// </summary>
        public new int SelectedIndex
        {
            get { return (int) GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public TabControlContentArea()
        {
            Loaded += TabControlContentAreaLoaded;
        }

        private void SelectedIndexChanged(DependencyPropertyChangedEventArgs e)
        {
            // Setting the flag first makes OnSelectionChanged treat the resulting change as
            // property-driven, and finally restores it even if the set throws.
            tabChangeable = true;
            try
            {
                base.SelectedIndex = (int) e.NewValue;
            }
            finally
            {
                tabChangeable = false;
            }
        }

        private void TabControlContentAreaLoaded(object sender, RoutedEventArgs e)
        {
            tabChangeable = true;
            try
            {
                // Applies a SelectedIndex set before loading; loaded becomes true only afterwards,
                // so this initial sync executes neither command.
                base.SelectedIndex = SelectedIndex;
                loaded = true;
            }
            finally
            {
                tabChangeable = false;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(e, () => e);

            if (ProcessKeyDown(e.Key))
            {
                base.OnKeyDown(e);
            }
        }
        
        /// <summary>
        /// Returns false for Home and End, so OnKeyDown skips the base handling for them; every
        /// other key passes through.
        /// </summary>
        internal static bool ProcessKeyDown(Key key)
        {
            return key != Key.Home && key != Key.End;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(e, () => e);

            // Outside panel mode, a control with zero ActualHeight ignores selection changes
            // completely and does not even raise the base event.
            if (ActualHeight == 0 && InteractionModeMapping.Instance.InteractionMode != InteractionModeKind.Panel) return;

            // Only property-driven changes reach the base handler, so user changes raise no
            // SelectionChanged event.
            if (tabChangeable) base.OnSelectionChanged(e);
            if (!loaded || tabChanging) return;

            if (HandleTabSwitchPrevention(e)) return;

            if (!tabChangeable)
            {
                // An item that is not a TabItem gives index -1, and that value is still offered to
                // the command.
                var newlySelectedTabItem = e.AddedItems.OfType<TabItem>().FirstOrDefault();
                var indexOfNewlySelection = newlySelectedTabItem != null ? Items.IndexOf(newlySelectedTabItem) : -1;

                // Guards the revert, so the re-entrant OnSelectionChanged that it triggers returns
                // early instead of being handled as another user change.
                tabChanging = true;
                try
                {
                    //Avoid resetting the selection on the A and B side for the old tabs.
                    SelectedItem = e.RemovedItems.Count == 1 ? e.RemovedItems[0] : null;
                }
                finally
                {
                    tabChanging = false;
                }

                var command = UserSelectedIndexChangeCommand;
                // For example, clicking the third tab reverts the selection and executes the
                // command with 2; the visible tab changes only if the command then sets
                // SelectedIndex.
                if (command != null && command.CanExecute(indexOfNewlySelection))
                {
                    command.Execute(indexOfNewlySelection);
                }
            }
            else
            {
                // Syncs the property with the base after a property-driven change; when the values
                // already match, the property callback does not fire again.
                SelectedIndex = base.SelectedIndex;
                // Runs without a CanExecute check and passes the newly selected item.
                if (SelectionChangedCommand != null) SelectionChangedCommand.Execute(SelectedItem);
            }
        }

        private bool HandleTabSwitchPrevention(SelectionChangedEventArgs args)
        {
            //Tab switch prevention is already requesting state, just ignore additional events
            if (tabSwitchPrevention != null) return true;

            // Only a switch with exactly one tab removed and one added is checked against the
            // editing service.
            if (args.RemovedItems.Count == 1 && args.AddedItems.Count == 1 && tabSwitchPrevention == null)
            {
                editingService = editingService ?? ServiceLocator.Current.TryResolve<IEditingService>();
                if ((editingService != null) && editingService.IsAnyEditing)
                {
                    var targetTab = args.AddedItems[0];

                    // Recorded before the revert so that the selection change the revert raises is
                    // swallowed by the check above.
                    tabSwitchPrevention = targetTab;
                    SelectedItem = args.RemovedItems[0];
                    
                    // The cast requires the target item to be a FrameworkElement; any other item
                    // type throws.
                    var actionRequester = new ControlActionRequester((FrameworkElement)targetTab);
                    
                    editingService.EnsureNotEditingActivity(actionRequester)
                          .Execute(result =>
                              {
                                  // The pending target is cleared first, so reselecting it runs
                                  // OnSelectionChanged as an ordinary user change, which reverts
                                  // it again and reports its index through
                                  // UserSelectedIndexChangeCommand once no editing remains.
                                  var target = tabSwitchPrevention;
                                  tabSwitchPrevention = null;
                                  if (result.Error == null && !result.IsExecutionCanceled)
                                  {
                                      // An error, a cancellation or a false result leaves the
                                      // original tab selected.
                                      if (result.Result)
                                      {
                                          SelectedItem = target;
                                      }
                                  }
                              });
                    // True tells OnSelectionChanged that the event was consumed, whether or not
                    // the switch later goes ahead.
                    return true;
                }
            }
            return false;
        }

        public Rect BoundingRect
        {
            get
            {
                // Callout bounds and optionality come from CalloutContainerProvider; with no
                // provider set, Rect.Empty and false are returned.
                return CalloutContainerProvider != null ? CalloutContainerProvider.BoundingRect : Rect.Empty;
            }
        }

        public bool IsOptional
        {
            get { return CalloutContainerProvider != null && CalloutContainerProvider.IsOptional; }
        }

        public ICalloutContainer CalloutContainerProvider { get; set; }
    }
}
