namespace Telvimex.LabCore.Util {
    using System;

    /// <summary>
    /// Contract for timer implementation.
    /// </summary>
    public interface ITimer : IDisposable {
        /// <summary>
        /// Gets or sets the interval between ticks.
        /// </summary>
        TimeSpan Interval { get; set; }

        /// <summary>
        /// Start the timer.
        /// </summary>
        void Start();

        /// <summary>
        /// Stop the timer.
        /// </summary>
        void Stop();

        /// <summary>
        /// This event is raised at every timer tick.
        /// </summary>
        event EventHandler OnTick;
    }
}
