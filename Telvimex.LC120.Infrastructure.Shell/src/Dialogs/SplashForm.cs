namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Telvimex.DMCore.CUI;
    using Telvimex.LC120.Infrastructure.Shell.Properties;

    /// <summary>
    /// The splash screen shown on its own thread while the program starts: the logo, the
    /// program's name and version and the status texts the start queues (each shown for at least
    /// its minimum time). It closes once the start allows it and the queue is shown, then sets
    /// SplashClosedWaitHandle. (The status is a plain label: the TransparentLabel's see-through
    /// window style has no effect under Mono's X11 driver, which leaves its area black.)
    /// </summary>
    public class SplashForm : CUIBaseSplashForm
    {
        private readonly Queue<SplashStatusTextItem> statusTexts = new Queue<SplashStatusTextItem>();
        private readonly ManualResetEvent splashClosed = new ManualResetEvent(false);
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly LabelControl statusLabel = new LabelControl();
        private DateTime currentShownUntil = DateTime.MinValue;
        private volatile bool closeAllowed;

        public SplashForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ClientSize = new Size(440, 220);
            this.BackColor = Color.White;

            PictureEdit logo = new PictureEdit();
            logo.Image = Resources.telvimex_logo;
            logo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            logo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            logo.SetBounds(20, 20, 120, 120);

            LabelControl productLabel = new LabelControl();
            productLabel.Text = Application.ProductName;
            productLabel.Appearance.Font = new Font("Tahoma", 16F);
            productLabel.SetBounds(160, 40, 260, 30);

            LabelControl versionLabel = new LabelControl();
            versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            versionLabel.SetBounds(160, 80, 260, 20);

            this.statusLabel.SetBounds(20, 180, 400, 20);

            this.Controls.AddRange(new Control[] { logo, productLabel, versionLabel, this.statusLabel });

            this.timer.Interval = 100;
            this.timer.Tick += this.TimerTick;
        }

        /// <summary>Set when the splash has closed.</summary>
        public WaitHandle SplashClosedWaitHandle
        {
            get { return this.splashClosed; }
        }

        /// <summary>Queues a status text (may be called from any thread).</summary>
        public void EnqueueStatusText(string text)
        {
            lock (this.statusTexts)
            {
                this.statusTexts.Enqueue(new SplashStatusTextItem(text, TimeSpan.FromMilliseconds(300)));
            }
        }

        /// <summary>Lets the splash close once its queued texts have been shown (any thread).</summary>
        public void AllowToClose()
        {
            this.closeAllowed = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.timer.Stop();
            base.OnFormClosed(e);
            this.splashClosed.Set();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TimerTick(object sender, EventArgs e)
        {
            if (DateTime.Now < this.currentShownUntil)
            {
                return;
            }
            SplashStatusTextItem next = null;
            lock (this.statusTexts)
            {
                if (this.statusTexts.Count > 0)
                {
                    next = this.statusTexts.Dequeue();
                }
            }
            if (next != null)
            {
                this.statusLabel.Text = next.Text;
                this.currentShownUntil = DateTime.Now + next.MinimumTimeSpanDisplayed;
            }
            else if (this.closeAllowed)
            {
                this.Close();
            }
        }
    }
}
