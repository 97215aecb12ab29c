/*
 * Shows the live state of an experiment running on a monitored instrument: start and end times, a
 * progress bar with the remaining time, the current program and cycle, communication errors, and a
 * time chart of fluorescence per dye. SetInstrument and SetCommunicator supply the two inputs.
 * Only when both are set and the control is Active does a one-shot thread-pool timer poll the
 * communicator, first after 1 s and then every 15 s, rearming itself after each poll. RefreshView
 * rebuilds the view whenever the instrument raises PropertyChanged for "OnlineData" or the Data
 * property is assigned. Dye filter choices are kept per experiment id, so they survive switching
 * between experiments.
 */
namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows.Threading;
    using Dispatcher = Telvimex.LC120.InstrumentManager.Utilities.UiDispatcher;

    using DevExpress.XtraEditors;

    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.ControlKit.Charts;
    using Telvimex.LC120.InstrumentManager.Model;
    using Telvimex.LC120.InstrumentManager.Model.Interfaces;
    using Telvimex.LC120.InstrumentManager.Resources;

    using ChartFX.WinForms;
    using Telvimex.LC120.Core;

    /// <summary>
    /// Control to display running experiment data online with list of actual programs phases
    /// and graph of fluorescence in time.
    /// </summary>
    public partial class OnlineMonitor : XtraUserControl
    {
        /// <summary>
        /// Regular update interval
        /// </summary>
        private const int RegularUpdateInterval = 15000;

        /// <summary>
        /// First update interval after monitor activation or instrument acquisition start.
        /// </summary>
        private const int AfterActivationUpdateInterval = 1000;

        /// <summary>
        /// Actual communicator.
        /// </summary>
        private IInstrumentCommunicator communicator;

        /// <summary>
        /// Running experiment data, do not dispose
        /// </summary>
        private IRunningExperimentData data;

        /// <summary>
        /// UI thread dispatcher
        /// </summary>
        private Dispatcher dispatcher;

        /// <summary>
        /// Monitored instrument.
        /// </summary>
        private IInstrument instrument;

        /// <summary>
        /// Flag indicating whether the control is active and should be updated.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Timer for asynchronous online updates.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Filter values for chart.
        /// </summary>
        private Dictionary<Guid, IEnumerable<string>> experimentFilters = new Dictionary<Guid, IEnumerable<string>>();

        /// <summary>
        /// Actually displayed experiment.
        /// </summary>
        private Guid? actualDisplayedExperimentId;

        /// <summary>
        /// Actually displayed experiment state.
        /// </summary>
        private RunningExperimentState? actualDisplayedExperimentState;

        /// <summary>
        /// Flag if filter was just initialized and chart is displaying new data (skipping filtered events).
        /// </summary>
        private bool initializingChartFilters;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineMonitor" /> class.
        /// </summary>
        public OnlineMonitor()
        {
            // The designer controls must exist before the chart and progress bar are configured
            // below.
            this.InitializeComponent();
            // Captures the dispatcher of the creating thread, so construction is expected on the
            // UI thread; the Data setter later routes its work through it.
            this.dispatcher = Dispatcher.CurrentDispatcher;

            // With period Timeout.Infinite this timer fires once, and UpdateTimeElapsed rearms or
            // stops it each time. The control itself is passed as the state. The initial 15 s due
            // time runs even though no instrument or communicator is set yet; the callback then
            // finds them missing and stops the timer.
            this.timer = new Timer(this.UpdateTimeElapsed, this, RegularUpdateInterval, Timeout.Infinite);
            // Here the setter only records the flag, because TryStartUpdateTimer does nothing
            // until both an instrument and a communicator are set.
            this.Active = true;
            this.TryStartUpdateTimer(RegularUpdateInterval);

            this.chart.IsFilterPanelVisible = true;
            // Time chart mode formats X values with AxisLabelTimeFormat; DisplayChartData converts
            // second counts into OLE automation dates for the axis limits.
            this.chart.IsTimeChart = true;
            this.chart.AxisLabelTimeFormat = @"hh\:mm";
            this.chart.AxisX.Title.Text = InstrumentManagerResource.XTimeAxisTitle;
            this.chart.AxisY.Title.Text = InstrumentManagerResource.YAxisTitle;
            // ChartFilterChanged stores the user's dye selection per experiment and ignores
            // changes made while initializingChartFilters is set.
            this.chart.FilterChanged += this.ChartFilterChanged;
            this.experimentProgressBar.CustomDisplayText += this.ProgressBarCustomDisplayText;

            // The timer is disposed and the instrument handler removed in OnlineMonitorDisposed,
            // not in Dispose.
            this.Disposed += this.OnlineMonitorDisposed;
            // Adds the title at index 0 of chart.Titles, which RefreshView later fills with the
            // experiment name.
            DisposeHelper.SafePerformAction<TitleDockable>(this.CreateChartTitle);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is active, then it updates.
        /// </summary>
        /// <value>
        /// Controls refreh on change.
        /// </value>
        /// <value>
        /// 	<c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool Active
        {
            get
            {
                return isActive;
            }

            set
            {
                // Activating asks for an update after 1 s, provided an instrument and a
                // communicator are set. Deactivating halts the timer, which also cancels any
                // pending callback.
                isActive = value;

                // The newly activated is updated soon
                if (isActive)
                {
                    this.TryStartUpdateTimer(AfterActivationUpdateInterval);
                }
                else
                {
                    // Passing Timeout.Infinite for both arguments stops the timer without
                    // disposing it, so a later activation can restart it.
                    this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public IRunningExperimentData Data
        {
            get
            {
                // Do not dispose
                return this.data;
            }

            set
            {
                // Hands the assignment and the refresh to the dispatcher captured in the
                // constructor, so callers on other threads do not touch the controls directly.
                this.dispatcher.Invoke(
                    DispatcherPriority.Normal,
                    (Action)(() =>
                        {
                            this.data = value;
                            // RefreshView builds the view from instrument.OnlineData; the stored
                            // value is only returned by the getter.
                            this.RefreshView();
                        }));
            }
        }

        /// <summary>
        /// Gets the monitor update timer.
        /// </summary>
        /// <value>
        /// The timer.
        /// </value>
        public Timer Timer
        {
            get
            {
                // A schedule set through this timer lasts only until the next tick, which rearms
                // it to 15 s or stops it.
                return this.timer;
            }
        }

        /// <summary>
        /// Passes the dye ordering straight through to the chart. It is hidden from the property
        /// grid and never serialized into designer code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> DyeOrderDefinition
        {
            get
            {
                return this.chart.DyeOrderDefinition;
            }

            set
            {
                this.chart.DyeOrderDefinition = value;
            }
        }

        /// <summary>
        /// Component disposal.
        /// </summary>
        /// <param name="disposing">Disposing context flag.</param>
        [SuppressMessage(
            "Microsoft.Usage",
            "CA2213:DisposableFieldsShouldBeDisposed",
            MessageId = "timer",
            Justification = "Generated code. Field disposed in Dispose event handler.")]
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here. The timer and the instrument
            // subscription are released by the Disposed event handler, which base.Dispose raises.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Refreshes the view - copies instrument data to controls.
        /// </summary>
        private void RefreshView()
        {
            // With no instrument or no online data, the else branch resets every label and the
            // chart, including the displayed experiment id and state, so the next data forces a
            // full chart reload.
            if (this.instrument != null && this.instrument.OnlineData != null)
            {
                if (this.instrument.OnlineData.Start != null)
                {
                    // Start is nullable; when set, it is formatted with the configured pattern
                    // under the invariant culture.
                    this.lblStartValue.Text = string.Format(
                        CultureInfo.InvariantCulture, 
                        Properties.Settings.Default.OnlineMonitorDateFormat, 
                        this.instrument.OnlineData.Start);
                }
                else
                {
                    this.lblStartValue.Text = string.Empty;
                }

                // While running, the end label shows the expected end computed from the start
                // time; otherwise it shows EndPredicted as the finish time.
                if (this.instrument.OnlineData.ExperimentState == RunningExperimentState.Running)
                {
                    this.lblEnd.Text = OnlineMonitorResources.RunningExperimentEndTimeLabel;
                    if (this.instrument.OnlineData.Start != null)
                    {
                        // ExpectedDuration is in seconds: a start of 10:00:00 with
                        // ExpectedDuration 5400 gives an end of 11:30:00.
                        var end = this.instrument.OnlineData.Start.Value.AddSeconds(this.instrument.OnlineData.ExpectedDuration);
                        this.lblEndValue.Text = string.Format(CultureInfo.InvariantCulture, Properties.Settings.Default.OnlineMonitorDateFormat, end);
                    }
                    else
                    {
                        this.lblEndValue.Text = string.Empty;
                    }

                    // Produces text such as the program name followed by (12/40) for cycle 12 of
                    // 40.
                    this.lblProgramName.Text = string.Format(
                        CultureInfo.InvariantCulture, 
                        "{0} ({1}/{2})", 
                        this.instrument.OnlineData.ActualProgram, 
                        this.instrument.OnlineData.ActualCycle, 
                        this.instrument.OnlineData.TotalCycles);
                }
                else
                {
                    this.lblEnd.Text = OnlineMonitorResources.FinishedExperimentEndTimeLabel;
                    if (this.instrument.OnlineData.EndPredicted != null)
                    {
                        this.lblEndValue.Text = string.Format(
                            CultureInfo.InvariantCulture, 
                            Properties.Settings.Default.OnlineMonitorDateFormat, 
                            this.instrument.OnlineData.EndPredicted);
                    }
                    else
                    {
                        this.lblEndValue.Text = string.Empty;
                    }

                    this.lblProgramName.Text = string.Empty;
                }

                // The progress bar counts only for a running experiment without a predicted end.
                // Otherwise Maximum and Position are zeroed, and ProgressBarCustomDisplayText then
                // shows a remaining time of 00:00:00.
                if (this.instrument.OnlineData.ExperimentState == RunningExperimentState.Running
                    && this.instrument.OnlineData.EndPredicted == null)
                {
                    // Maximum and Position are seconds truncated to int;
                    // ProgressBarCustomDisplayText turns their difference into the remaining time.
                    this.experimentProgressBar.Properties.Maximum = (int)this.instrument.OnlineData.ExpectedDuration;
                    this.experimentProgressBar.Position = (int)this.instrument.OnlineData.ActualProgress;
                }
                else
                {
                    this.experimentProgressBar.Properties.Maximum = 0;
                    this.experimentProgressBar.Position = 0;
                }

                // Titles[0] is the title added by CreateChartTitle in the constructor.
                this.chart.Titles[0].Text = this.instrument.OnlineData.ExperimentName;
                this.DisplayChartData();

                // SetError runs last because a non-empty error overwrites the chart message that
                // DisplayChartData just set.
                this.SetError(this.instrument.OnlineData.Error);
            }
            else
            {
                // Clearing these makes DisplayChartData treat whatever experiment comes next as
                // new and reload the chart.
                this.actualDisplayedExperimentId = null;
                this.actualDisplayedExperimentState = null;
                this.lblStartValue.Text = string.Empty;
                this.lblEndValue.Text = string.Empty;
                this.experimentProgressBar.Properties.Maximum = 0;
                this.experimentProgressBar.Position = 0;
                this.lblProgramName.Text = string.Empty;
                this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.NoDataAvailable);
                this.chart.ClearSeries();
                this.chart.ClearDyes();

                this.SetError(string.Empty);
            }
        }

        /// <summary>
        /// Displays fluorescence chart data.
        /// </summary>
        private void DisplayChartData()
        {
            // Relies on RefreshView having already checked that instrument and OnlineData are
            // non-null.
            if (this.instrument.OnlineData.ExperimentId != null)
            {
                // Reloads when nothing is displayed, when the experiment id or state has changed,
                // or when the displayed experiment is still running. A running experiment is
                // therefore redrawn on every refresh, while a finished one with the same id and
                // state is drawn only once.
                if (!this.actualDisplayedExperimentId.HasValue || this.actualDisplayedExperimentId != this.instrument.OnlineData.ExperimentId
                    || this.actualDisplayedExperimentState == RunningExperimentState.Running || this.actualDisplayedExperimentState != this.instrument.OnlineData.ExperimentState
                    || !this.actualDisplayedExperimentState.HasValue || !this.actualDisplayedExperimentId.HasValue)
                {
                    this.actualDisplayedExperimentId = this.instrument.OnlineData.ExperimentId;
                    this.actualDisplayedExperimentState = this.instrument.OnlineData.ExperimentState;
                    // The chart is emptied of series and dyes before the new series are added. The
                    // loading message is replaced at once by the one chosen below.
                    this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.LoadingDataCaption);
                    this.chart.ClearSeries();
                    this.chart.ClearDyes();
                    if (this.instrument.OnlineData.ExperimentState != null
                        && this.instrument.OnlineData.ExperimentState == RunningExperimentState.Running)
                    {
                        // The message shown when no series are drawn depends on the state: waiting
                        // for the first acquisition while running, no data otherwise.
                        this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.WaitingFirstAcquisition);
                    }
                    else
                    {
                        this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.NoDataAvailable);
                    }

                    this.chart.AddSeriesRange(this.instrument.OnlineData.ChartData);

                    // Show data from first point, even if not present in online data
                    int lastPoint = (int)this.instrument.OnlineData.ExpectedLastMesurementPoint;
                    // Keeps the X axis maximum above zero: an ExpectedLastMesurementPoint of 0 or
                    // less becomes 1 s.
                    if (lastPoint <= 0)
                    {
                        lastPoint = 1;
                    }

                    // Seconds become ticks of a DateTime counted from DateTime.MinValue and then
                    // an OLE automation date; for example, FirstMeasurementPointTime 120 places
                    // the minimum at 00:02.
                    this.chart.AxisX.Min = new DateTime(
                        this.instrument.OnlineData.FirstMeasurementPointTime * TimeSpan.TicksPerSecond)
                        .ToOADate();
                    this.chart.AxisX.Max = new DateTime(
                        lastPoint * TimeSpan.TicksPerSecond).ToOADate();

                    // The Y axis starts at 0. Its top is rounded up from the dyes active at this
                    // moment, which is before a saved selection is restored below.
                    this.chart.AxisY.Min = 0;
                    this.chart.AxisY.Max = this.GetMaxFlourescence(this.instrument.OnlineData.ChartData);

                    // A saved entry from an earlier display of the same experiment restores that
                    // dye selection. The flag keeps ChartFilterChanged from storing it again while
                    // it is applied.
                    if (this.experimentFilters.ContainsKey(this.instrument.OnlineData.ExperimentId.Value))
                    {
                        if (this.experimentFilters[this.instrument.OnlineData.ExperimentId.Value] != null)
                        {
                            this.initializingChartFilters = true;
                            this.chart.ActiveFilterValues = this.experimentFilters[this.instrument.OnlineData.ExperimentId.Value];
                            this.chart.RefresZoom();
                            this.initializingChartFilters = false;
                        }
                    }
                    else
                    {
                        // On the first display of an experiment with series, the first dye is
                        // activated and the first active filter value is stored as that
                        // experiment's selection, so later reloads during the run keep it.
                        if (this.instrument.OnlineData.ChartData != null && this.instrument.OnlineData.ChartData.Any())
                        {
                            this.initializingChartFilters = true;
                            this.chart.ActivateDye(0);
                            this.experimentFilters[this.instrument.OnlineData.ExperimentId.Value] = new[] { this.chart.ActiveFilterValues.FirstOrDefault() };
                            this.initializingChartFilters = false;
                        }
                    }
                }
            }
            else
            {
                // Online data without an experiment id is shown as no data, and the tracked id and
                // state are reset.
                this.actualDisplayedExperimentId = null;
                this.actualDisplayedExperimentState = null;
                this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.NoDataAvailable);
                this.chart.ClearSeries();
                this.chart.ClearDyes();
            }
        }

        /// <summary>
        /// Sets the error message to UI.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private void SetError(string errorMessage)
        {
            // Null, empty and whitespace-only messages all count as no error and clear both lines.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                this.lblErrorLine1.Text = InstrumentManagerResource.GenericCommunicationErrorText;
                this.lblErrorLine2.Text = errorMessage;

                // Both lines share a two-line tooltip, and the error provider attaches the same
                // text to the first line.
                string tooltip = string.Concat(this.lblErrorLine1.Text, Environment.NewLine, this.lblErrorLine2.Text);
                this.lblErrorLine1.ToolTip = tooltip;
                this.lblErrorLine2.ToolTip = tooltip;
                this.dxErrorProvider1.SetError(this.lblErrorLine1, tooltip);
                // Replaces the message that DisplayChartData set, because RefreshView calls this
                // method after it.
                this.chart.SetMessageText(OnlineMonitorResources.ChartNoDataKey, OnlineMonitorResources.NoDataAvailable);
            }
            else
            {
                this.lblErrorLine1.Text = string.Empty;
                this.lblErrorLine1.ToolTip = string.Empty;
                this.lblErrorLine2.Text = string.Empty;
                this.lblErrorLine2.ToolTip = string.Empty;

                // Passing null removes the error provider's icon from the first line.
                this.dxErrorProvider1.SetError(this.lblErrorLine1, null);
            }
        }

        /// <summary>
        /// Gets the maximal fluorescence height.
        /// </summary>
        /// <param name="fluorescenceData">The fluorescence data.</param>
        /// <returns>
        /// Chart height.
        /// </returns>
        private double GetMaxFlourescence(IEnumerable<ISerieData> fluorescenceData)
        {
            // Both bounds start at 0. With null data, no active filters or no matching series, the
            // result falls to the 0.5 default below, which becomes 0.6.
            double maxHeight = 0;
            double min = 0;
            if (fluorescenceData != null)
            {
                // Only series whose DyeName is among the chart's active filter values count; when
                // ActiveFilterValues is null, nothing matches.
                var filteredFluorescenceData = fluorescenceData.Where(f => this.chart.ActiveFilterValues != null && this.chart.ActiveFilterValues.Contains(f.DyeName));
                if (filteredFluorescenceData.Any())
                {
                    // Highest Y over all matching series; a series without points contributes 0.
                    maxHeight = filteredFluorescenceData.Max(e =>
                        {
                            double max = 0;
                            if (e.GetDataPoints().Any())
                            {
                                max = e.GetDataPoints().Max(f => f.Y);
                            }

                            return max;
                        });
                    // Lowest of the per-series minimum Y values, with an empty series contributing
                    // 0, so a single empty series makes min 0. A max below ten times this min is
                    // raised to it.
                    min = filteredFluorescenceData.Min(e =>
                    {
                        double max = 0;
                        if (e.GetDataPoints().Any())
                        {
                            max = e.GetDataPoints().Min(f => f.Y);
                        }

                        return max;
                    });
                }
            }

            // Don't show full range. Might be big drops in fluorescence to see details
            maxHeight = Math.Max(maxHeight, 10 * min);

            // Chart min/max must be set - it's checked
            if (maxHeight == 0)
            {
                // A zero height is replaced by 0.5, which the rounding below turns into 0.6.
                maxHeight = 0.5;
            }

            // Calc height to C display, also add 1 so the peaks are visible
            maxHeight = maxHeight * 1000000;
            // Scales by one million, then rounds up to the next step of the leading digit.
            // Example: max 0.00347 and min 0.0002 give max(0.00347, 0.002) = 0.00347, scaled to
            // 3470; magnitude 3, step 1000, leading digit 3, so the result is (3+1)*1000/1000000 =
            // 0.004. A value already on a step, such as 3000, still rises to 4000.
            int primaryMagnitude = (int)Math.Log10(maxHeight);
            int finalHeight = (int)Math.Pow(10, primaryMagnitude);
            int secondaryMagnitude = (int)(maxHeight / finalHeight);
            maxHeight = (double)(secondaryMagnitude + 1) * finalHeight / 1000000;
            return maxHeight;
        }

        /// <summary>
        /// Tries to start update timer.
        /// </summary>
        /// <param name="interval">The interval.</param>
        private void TryStartUpdateTimer(int interval)
        {
            // Arms the one-shot timer only when Active is true and both instrument and
            // communicator are set; otherwise the timer is left unchanged.
            if (this.Active && this.instrument != null && this.communicator != null)
            {
                this.timer.Change(interval, Timeout.Infinite);
            }
        }

        #region Event handlers

        /// <summary>
        /// Sets the actual communicator on its selection change.
        /// </summary>
        /// <param name="com">
        /// The com.
        /// </param>
        public void SetCommunicator(IInstrumentCommunicator com)
        {
            // Once both communicator and instrument are present, the next poll comes after 1 s
            // rather than after the regular 15 s.
            this.communicator = com;
            this.TryStartUpdateTimer(AfterActivationUpdateInterval);
        }

        /// <summary>
        /// Sets the instrument to monitor.
        /// </summary>
        /// <param name="instrumentToMonitor">
        /// The instrument to monitor.
        /// </param>
        public void SetInstrument(IInstrument instrumentToMonitor)
        {
            // Unsubscribes from the previous instrument before switching, so its changes no longer
            // refresh this view. A null instrument is accepted and produces the empty state.
            if (this.instrument != null)
            {
                this.instrument.PropertyChanged -= InstrumentChanged;
            }

            this.instrument = instrumentToMonitor;
            if (this.instrument != null)
            {
                this.instrument.PropertyChanged += InstrumentChanged;
            }

            // Shows whatever OnlineData the new instrument already holds, then requests a poll in
            // 1 s.
            this.RefreshView();
            this.TryStartUpdateTimer(AfterActivationUpdateInterval);
        }

        /// <summary>
        /// Refreshes the view on the instrument it works on changes.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="PropertyChangedEventArgs"/> instance containing the event data.
        /// </param>
        private void InstrumentChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to OnlineData redraw; all other property names are ignored. The handler
            // runs on whatever thread raised the event.
            switch (e.PropertyName)
            {
                case "OnlineData":
                    this.RefreshView();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Disposes the timer.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void OnlineMonitorDisposed(object sender, EventArgs e)
        {
            // Removes the handler so the instrument's event no longer references this disposed
            // control.
            if (this.instrument != null)
            {
                this.instrument.PropertyChanged -= InstrumentChanged;
            }

            this.timer.Dispose();
        }

        /// <summary>
        /// Refreshes the progress bar displaying the remaining time.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs"/> instance containing the event data.
        /// </param>
        private void ProgressBarCustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            var progressbar = sender as ProgressBarControl;
            if (progressbar != null)
            {
                if (e.Value != null)
                {
                    // Remaining time is Maximum minus Value in seconds, rounded to the nearest 15
                    // s step. Example: Maximum 3600 and Value 1000 give 2600 s; (2600 s + 7.5 s +
                    // 1 tick) / 15 s truncates to 173 steps, so 2595 s is shown as 00:43:15.
                    TimeSpan remaining = new TimeSpan(progressbar.Properties.Maximum * TimeSpan.TicksPerSecond) - new TimeSpan(((int)e.Value) * TimeSpan.TicksPerSecond);
                    TimeSpan aprox = new TimeSpan(0, 0, 15);
                    long roundedTicks = (remaining.Ticks + (aprox.Ticks / 2) + 1) / aprox.Ticks;
                    remaining = new TimeSpan(roundedTicks * aprox.Ticks);
                    // The hh specifier shows only the hours component of the TimeSpan.
                    e.DisplayText = string.Format(CultureInfo.InvariantCulture, "{0} {1:hh\\:mm\\:ss}", OnlineMonitorResources.RemainingTimeLabel, remaining);
                }
                else
                {
                    e.DisplayText = string.Empty;
                }
            }
        }

        #region Curve visibility filter

        /// <summary>
        /// Chart filter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ChartFilterChanged(object sender, EventArgs e)
        {
            // Filter changes made by DisplayChartData while loading a chart are skipped, so only
            // user choices are stored.
            if (!this.initializingChartFilters)
            {
                IEnumerable<string> activeFilterValues = this.chart.ActiveFilterValues;
                // Without a displayed experiment id there is no key to store the selection under.
                if (activeFilterValues != null && this.actualDisplayedExperimentId != null)
                {
                    if (this.experimentFilters.ContainsKey(this.actualDisplayedExperimentId.Value))
                    {
                        this.experimentFilters[this.actualDisplayedExperimentId.Value] = activeFilterValues;
                    }
                    else
                    {
                        this.experimentFilters.Add(this.actualDisplayedExperimentId.Value, activeFilterValues);
                    }

                    // Rescales the Y axis to fit the dyes that are now visible.
                    this.chart.AxisY.Max = this.GetMaxFlourescence(this.instrument.OnlineData.ChartData);
                }
            }
        }
        #endregion Curve visibility filter
        #endregion Event handlers

        /// <summary>
        /// Timeout event handler for response update.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        private void UpdateTimeElapsed(object state)
        {
            // The timer was created with this control as its state, so monitor is this same
            // instance; the callback runs on a thread-pool thread.
            var monitor = state as OnlineMonitor;

            // If control is active, the values are read from device
            if (monitor != null)
            {
                // Rechecks the conditions because Active, the instrument or the communicator may
                // have changed since the timer was armed.
                if (monitor.Active && monitor.instrument != null && monitor.communicator != null)
                {
                    // The poll runs on the timer thread, and the next 15 s wait is counted from
                    // the moment the poll returns.
                    monitor.communicator.UpdateRunningExperimentData(monitor.instrument);
                    monitor.timer.Change(RegularUpdateInterval, Timeout.Infinite);
                }
                else
                {
                    // Polling stays stopped until Active, SetInstrument or SetCommunicator arms
                    // the timer again.
                    monitor.timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Creates the chart title.
        /// </summary>
        /// <param name="title">The created title.</param>
        private void CreateChartTitle(out TitleDockable title)
        {
            // The title is created without text and docked at the top; the out parameter hands the
            // new title back to the caller.
            title = new TitleDockable(null);
            title.Dock = DockArea.Top;
            chart.Titles.Add(title);
        }
    }
}
