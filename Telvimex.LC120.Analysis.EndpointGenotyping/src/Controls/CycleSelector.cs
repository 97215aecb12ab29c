/*
 * User control for picking a cycle number on a slider. It raises SelectedCycleChanged only once
 * the slider has rested for the timer interval, which the designer sets to 500 ms. Each slider
 * change updates the number label at once and restarts the timer, and the tick raises the event
 * with the slider's value at that moment. A shared notify flag lets SelectCycleNumber move the
 * slider from code without starting the timer.
 */
using System;
using System.Globalization;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls {
    /// <summary>
    /// The cycle selector allows selection of a cycle number (e.g. to be displayed in a plot)
    /// </summary>
    public partial class CycleSelector : XtraUserControl {
        public CycleSelector()
        {
            InitializeComponent();
            lblCycleNr.Text = String.Empty; //remove ghost text when auto resizing control in vertical direction
        }

        #region Public members

        /// <summary>
        /// Sets the slider range to 1..count; for example, 40 gives positions 1 to 40, the designer
        /// defaults.
        /// </summary>
        public void SetCycleCount(int count) {
            // Cycles are numbered from 1, so the lowest slider position is the first cycle.
            this.trackBarControl.Properties.Minimum = 1;
            this.trackBarControl.Properties.Maximum = count;
        }

        /// <summary>
        /// Clears the flag around the assignment so that the resulting value change only updates
        /// the label.
        /// </summary>
        public void SelectCycleNumber(int count) {
            this.notifyCycleChanged = false;
            this.trackBarControl.Value = count;
            this.notifyCycleChanged = true;
        }

        #endregion Public members

        #region Events

        public event EventHandler<EventArgs<int>> SelectedCycleChanged;

        #endregion Events

        #region Event invocators

        private void OnSelectedCycleChanged(int cycleNr) {
            var handler = SelectedCycleChanged;
            if (handler != null) {
                handler(this, new EventArgs<int>(cycleNr));
            }
        }

        #endregion Event invocators

        #region Private members

        private bool notifyCycleChanged = true;

        private void HandleTimerElapsed() {
            if (notifyCycleChanged) {
                this.OnSelectedCycleChanged(this.trackBarControl.Value);
            }
        }

        #endregion Private members

        #region GUI event handlers

        private void TrackBarControlEditValueChanged(object sender, EventArgs e) {
            this.lblCycleNr.Text = this.trackBarControl.Value.ToString(CultureInfo.InvariantCulture);

            if (notifyCycleChanged) {
                // Restarting on each change means that dragging through 5, 6 and 7 within 500 ms
                // raises one event, for 7.
                if (timer.Enabled) {
                    timer.Stop();
                    timer.Start();
                } else {
                    timer.Start();
                }
            }
        }

        private void TimerTick(object sender, EventArgs e) {
            this.timer.Stop();
            this.HandleTimerElapsed();
        }

        #endregion GUI event handlers
    }
}
