using System;
using System.Windows.Threading;

namespace Telvimex.LabCore
{
    /// <summary>
    /// A timer that raises <see cref="Elapsed"/> once, an interval after it was started, on the
    /// thread that started it.
    /// </summary>
    public class OnetimeTimer : IOnetimeTimer
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public OnetimeTimer()
        {
            timer.Tick += OnTick;
        }

        public event EventHandler Elapsed;

        public TimeSpan Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public void StartTimer()
        {
            timer.Stop();
            timer.Start();
        }

        public void StopTimer()
        {
            timer.Stop();
        }

        private void OnTick(object sender, EventArgs e)
        {
            timer.Stop();
            var handler = Elapsed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
