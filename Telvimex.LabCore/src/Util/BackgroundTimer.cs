/*
 * Wraps a System.Threading.Timer that raises OnTick on a thread-pool thread every interval once
 * started. It is created stopped, Start fires the first tick at once, and Stop halts ticks;
 * changing Interval reapplies the saved due time so the started or stopped state is kept.
 */
using System;
using System.Threading;

namespace Telvimex.LabCore.Util
{
    public class BackgroundTimer : ITimer
    {
        private readonly Timer timer;

        private TimeSpan interval;

        private TimeSpan running;

        /// <summary>
        /// A due time of -1 ms tells Timer.Change never to fire, which keeps the timer idle until
        /// Start.
        /// </summary>
        private static readonly TimeSpan DoNotStart = TimeSpan.FromMilliseconds(-1);

        private static readonly TimeSpan StartNow = TimeSpan.Zero;

        public BackgroundTimer(TimeSpan interval)
        {
            this.interval = interval;
            running = DoNotStart;

            timer = new Timer(OnTimerCallback, null, running, interval);
        }

        public event EventHandler OnTick;

        private void OnTimerCallback(object state)
        {
            // Copying the delegate first keeps the call from hitting null if the last handler
            // unsubscribes after the check.
            EventHandler handler = OnTick;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public TimeSpan Interval
        {
            get
            {
                return interval;
            }
            set
            {
                if (interval != value)
                {
                    interval = value;
                    // While started, running is still zero, so a new interval also fires an
                    // immediate tick and restarts the period from now.
                    timer.Change(running, value);
                }
            }
        }

        public void Start()
        {
            running = StartNow;
            timer.Change(running, Interval);
        }

        public void Stop()
        {
            running = DoNotStart;
            timer.Change(running, Interval);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && timer != null)
            {
                timer.Dispose();
            }
        }
    }
}
