using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    /// <summary>
    ///     Helps executing an action after the left mouse button is released.
    /// </summary>
    internal class MouseUpDelayHelper
    {
        /// <summary>
        ///     Gets a value indicating whether the left mouse button is pressed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the left mouse button is pressed; otherwise, <c>false</c>.
        /// </value>
        public static bool IsLeftMouseDown
        {
            get { return Mouse.LeftButton == MouseButtonState.Pressed; }
        }

        /// <summary>
        ///     The action.
        /// </summary>
        private readonly Action action;

        /// <summary>
        ///     The timer.
        /// </summary>
        private readonly DispatcherTimer timer;

        /// <summary>
        ///     Schedules the action to be executed on next mouse up event.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>A helper.</returns>
        public static MouseUpDelayHelper ScheduleOnNextMouseUp(Action action)
        {
            // Rejects a null action at scheduling time, before the timer starts.
            Guard.ArgumentIsNotNull(action, () => action);
            return new MouseUpDelayHelper(action);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MouseUpDelayHelper"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        private MouseUpDelayHelper(Action action)
        {
            this.action = action;
            this.timer = new DispatcherTimer();
            // Polls every 50 ms on the dispatcher thread, so the action runs up to about 50 ms
            // after the button is released, on the UI thread.
            this.timer.Interval = TimeSpan.FromMilliseconds(50);
            this.timer.Tick += this.TimerTick;
            this.timer.Start();
        }

        /// <summary>
        /// Stops and destroys the timer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void TimerTick(object sender, EventArgs e)
        {
            // If the button is already up, the action runs on the first tick rather than right
            // away.
            if (!IsLeftMouseDown)
            {
                // Stopping before invoking keeps the action to a single run, even if it throws or
                // pumps the dispatcher.
                this.timer.Stop();
                this.action();
            }
        }

        /// <summary>
        /// Tear down the object and release resources.
        /// </summary>
        public void Close()
        {
            // Cancels a pending action; once the action has run this has no further effect.
            this.timer.Stop();
        }
    }
}
