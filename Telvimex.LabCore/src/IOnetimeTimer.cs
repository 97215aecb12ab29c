using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides means to execute a certain action after a specified period of time.
    /// </summary>
    public interface IOnetimeTimer
    {
        /// <summary>
        /// Gets or sets the interval after which the timer will go into elapsed state.
        /// </summary>
        /// <value>The interval of the timer.</value>
        TimeSpan Interval { get; set; }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        void StartTimer();

        /// <summary>
        /// Stops the timer.
        /// </summary>
        void StopTimer();

        /// <summary>
        /// Occurs when the timer has elapsed.
        /// </summary>
        event EventHandler Elapsed;
    }
}
