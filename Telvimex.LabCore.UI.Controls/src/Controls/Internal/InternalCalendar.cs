/*
 * Calendar that moves its display date with the arrow keys and keeps keyboard focus on the day
 * button for that date. Arrow keys shift DisplayDate in HandleFocusOnKeyDown, and the resulting
 * display-date change calls FocusDay. A new selection sets DisplayDate to the first selected date,
 * which goes through the same focus path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    public class InternalCalendar : Calendar
    {
        #region .ctor

        static InternalCalendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InternalCalendar),
                                                     new FrameworkPropertyMetadata(typeof(InternalCalendar)));
        }

        #endregion .ctor


        #region overrides

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Runs before the base handler, which therefore receives arrow keys already marked
            // handled.
            HandleFocusOnKeyDown(e);

            base.OnKeyDown(e);
        }

        protected override void OnDisplayDateChanged(CalendarDateChangedEventArgs e)
        {
            base.OnDisplayDateChanged(e);

            if (e != null && e.AddedDate != null)
            {
                FocusDay(e.AddedDate.Value);
            }
        }

        protected override void OnSelectedDatesChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDatesChanged(e);

            // if something is selected jump to that date
            if (e != null && e.AddedItems.Count > 0)
            {
                // Assigning DisplayDate raises the display-date change that moves focus to this
                // day.
                DisplayDate = (DateTime)e.AddedItems[0];
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Exposes a plain FrameworkElementAutomationPeer in place of the Calendar's own peer.
            return new FrameworkElementAutomationPeer(this);
        }

        #endregion overrides

        #region helpers

        private void HandleFocusOnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Right:
                    // Left and right step one day. Up and down step seven days, one week.
                    DisplayDate = DisplayDate.AddDays(1);
                    break;
                case Key.Left:
                    DisplayDate = DisplayDate.AddDays(-1);
                    break;
                case Key.Down:
                    DisplayDate = DisplayDate.AddDays(7);
                    break;
                case Key.Up:
                    DisplayDate = DisplayDate.AddDays(-7);
                    break;
            }

            // Only the four arrow keys are marked handled; all other keys stay unhandled.
            e.Handled = e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Left || e.Key == Key.Right;
        }

        private void FocusDay(DateTime newFocusDate)
        {
            // Each day button's DataContext is cast to DateTime, so every day button must hold a
            // DateTime. Matching compares date parts only.
            var focusedDay = UITools.GetVisualDescendants<CalendarDayButton>(this)
                .FirstOrDefault(x => newFocusDate.Date.Equals(((DateTime) x.DataContext).Date));
            if (focusedDay != null)
            {
                UITools.Focus(focusedDay);
            }
        }

        #endregion
    }
}
