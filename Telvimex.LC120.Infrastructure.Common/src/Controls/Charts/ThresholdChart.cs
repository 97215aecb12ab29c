/*
 * Extends LcChart with draggable threshold lines, each a custom grid line placed on the Y axis
 * when horizontal or on the X axis when vertical, and also kept in a local list. Mouse-down marks
 * an enabled slider as clicked. Mouse-move then drags it through SetSliderPosition, or else
 * updates hover focus and the cursor. Mouse-up raises the slider's value-changed event and clears
 * every clicked flag. SetSliderPosition turns a pixel into an axis value, lets SliderMoving
 * handlers cancel or adjust it, enforces ordering and spacing against other sliders, and clamps to
 * the axis range. The nested slider keeps its label text and colours in step with its value,
 * caption and interaction state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms;
using Telvimex.LC120.ControlKit.Charts;
using Telvimex.LC120.ControlKit;
using Timer = System.Windows.Forms.Timer;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    public class ThresholdChart : LcChart
    {
        public ThresholdChart()
        {
            InitializeComponent();
            // Hooks the inner chart's mouse events; the handlers depend on thresholdSliders, which
            // is initialised before this constructor body runs.
            SubscribeToEvents();
        }

        public double MinThresholdDifference { get; set; }

        public IThresholdSlider AddNewThresholdSlider(double value, Orientation orientation)
        {
            // Every slider starts with a bold 8pt Arial label and a dashed line two pixels wide;
            // its constructor has already set the text to the formatted value and the colour to
            // the enabled colour.
            ThresholdSlider slider = new ThresholdSlider(value, orientation)
            {
                Font = new Font("Arial", 8, FontStyle.Bold),
                Style = DashStyle.Dash,
                Width = 2
            };

            // A horizontal line marks a Y value, so it belongs to the Y axis grid lines; a
            // vertical line marks an X value. SetSliderPosition and RemoveThresholdSlider choose
            // the axis by the same rule.
            if (orientation == Orientation.Horizontal)
            {
                chart.AxisY.CustomGridLines.Add(slider);
            }
            else
            {
                chart.AxisX.CustomGridLines.Add(slider);
            }

            // The list keeps insertion order, so First() in ChartCommandExecuted picks the
            // earliest slider added.
            thresholdSliders.Add(slider);
            return slider;
        }

        public IThresholdSlider AddNewThresholdSlider(double value, Orientation orientation, string text)
        {
            IThresholdSlider slider = AddNewThresholdSlider(value, orientation);
            // A non-empty caption replaces the numeric label. Setting it back to null or empty
            // restores the formatted value.
            slider.Caption = text;
            return slider;
        }

        /// <summary>
        /// Returns false and changes nothing for a slider this chart does not hold, including null.
        /// </summary>
        public bool RemoveThresholdSlider(IThresholdSlider slider)
        {
            bool didRemove = false;

            if (thresholdSliders.Contains(slider))
            {
                // The cast succeeds because the list only ever holds ThresholdSlider instances
                // created by AddNewThresholdSlider.
                ThresholdSlider thresholdSlider = (ThresholdSlider)slider;

                if (thresholdSlider.Orientation == Orientation.Horizontal)
                {
                    chart.AxisY.CustomGridLines.Remove(thresholdSlider);
                }
                else
                {
                    chart.AxisX.CustomGridLines.Remove(thresholdSlider);
                }

                thresholdSliders.Remove(thresholdSlider);
                didRemove = true;
            }

            return didRemove;
        }

        protected override void ChartCommandExecuted(object sender, CommandUIEventArgs e)
        {
            base.ChartCommandExecuted(sender, e);
            int commandID = e.CommandId;

            // On command ID 15, moves the first-added slider to the last mouse location recorded
            // by ChartMouseMove and then raises its value-changed event. The event is raised even
            // if the move was cancelled or rejected. First() throws InvalidOperationException when
            // no slider exists.
            if (commandID == 15)
            {
                ThresholdSlider thresholdSlider = thresholdSliders.First();
                SetSliderPosition(thresholdSlider, currentPosition);
                thresholdSlider.OnThresholdValueChanged();
            }
        }

        /// <summary>
        /// Last mouse location seen while the chart has series. It is used to detect repeated moves
        /// at the same point and as the target for command 15.
        /// </summary>
        private Point currentPosition;
        /// <summary>
        /// Cursor chosen on the previous move, re-applied when the pointer reports the same
        /// location again.
        /// </summary>
        private Cursor currentCursor;
        private IContainer components;

        readonly List<ThresholdSlider> thresholdSliders = new List<ThresholdSlider>();

        private void SubscribeToEvents()
        {
            chart.MouseMove += ChartMouseMove;
            chart.MouseUp += ChartMouseUp;
            chart.MouseDown += ChartMouseDown;
        }

        private void ChartMouseDown(object sender, HitTestEventArgs e)
        {
            // Only an enabled slider under a left-button press starts a drag. Setting
            // IsSliderClicked raises ClickedStateChanged and switches the slider to the focused
            // colour.
            if (e.Button == MouseButtons.Left)
            {
                object obj = e.Object;
                ThresholdSlider thresholdSlider = obj as ThresholdSlider;

                if (thresholdSlider != null && thresholdSlider.Enabled)
                {
                    thresholdSlider.IsSliderClicked = true;
                }
            }
        }

        private void ChartMouseUp(object sender, HitTestEventArgs e)
        {
            // At most one slider is normally clicked, but if several are, only the first in list
            // order receives the value-changed event.
            if (thresholdSliders.Any(x => x.IsSliderClicked))
            {
                ThresholdSlider thresholdSlider = thresholdSliders.First(x => x.IsSliderClicked);

                // The final value is published only on a left release; releasing any other button
                // just ends the drag without notifying.
                if (e.Button == MouseButtons.Left)
                {
                    thresholdSlider.OnThresholdValueChanged();
                }

                // Clearing all flags, rather than only the one found, ends any drag state, and
                // each flag that actually changes raises ClickedStateChanged.
                thresholdSliders.ForEach(x =>
                {
                    x.IsSliderClicked = false;
                });
            }

            // The right-click check uses the event's own hit object and ignores Enabled, so
            // disabled sliders still raise ThresholdSliderRightClicked with a click count of 1 and
            // zero wheel delta.
            if (e.Button == MouseButtons.Right)
            {
                object obj = e.Object;
                ThresholdSlider thresholdSlider = obj as ThresholdSlider;

                if (thresholdSlider != null)
                {
                    thresholdSlider.OnThresholdSliderRightClicked(new MouseEventArgs(e.Button, 1, e.X, e.Y, 0));
                }
            }

        }

        private void ChartMouseMove(object sender, HitTestEventArgs e)
        {
            // Mouse handling is skipped entirely while the chart has no series, so currentPosition
            // and currentCursor stay unchanged.
            if (chart.Series.Count > 0)
            {
                // A move event at an unchanged location only re-applies the remembered cursor, so
                // a hand cursor is not lost between moves.
                if (e.Location == currentPosition)
                {
                    if (currentCursor != null)
                    {
                        Cursor = currentCursor;
                    }
                }
                else
                {
                    // While dragging, the hand cursor is forced on every move and the slider
                    // follows the pointer even when it leaves the line.
                    if (thresholdSliders.Any(x => x.IsSliderClicked))
                    {
                        Cursor = Cursors.Hand;
                        SetSliderPosition(thresholdSliders.First(x => x.IsSliderClicked), e.Location);
                    }
                    else
                    {
                        // Without a drag, a fresh hit test finds what lies under the pointer.
                        // Hovering an enabled slider focuses it, which also recolours it.
                        object obj = chart.HitTest(e.X, e.Y).Object;
                        ThresholdSlider thresholdSlider = obj as ThresholdSlider;

                        if (thresholdSlider != null)
                        {
                            if (thresholdSlider.Enabled)
                            {
                                thresholdSlider.IsSLiderFocused = true;
                                Cursor = Cursors.Hand;
                            }
                        }
                        else
                        {
                            // Focus and clicked flags are cleared only when the pointer is over
                            // something other than a slider.
                            Cursor = Cursors.Default;

                            thresholdSliders.ForEach(x =>
                            {
                                if (x.IsSliderClicked)
                                {
                                    x.IsSliderClicked = false;
                                }

                                if (x.IsSLiderFocused)
                                {
                                    x.IsSLiderFocused = false;
                                }
                            });
                        }
                    }
                }

                currentCursor = Cursor;
                currentPosition = e.Location;
            }
        }

        private void SetSliderPosition(ThresholdSlider slider, Point point)
        {
            Axis gridAxis;
            int axisPoint;

            // The pixel coordinate used matches the axis the line lives on: Y pixels for
            // horizontal sliders, X pixels for vertical ones.
            if (slider.Orientation == Orientation.Horizontal)
            {
                gridAxis = chart.AxisY;
                axisPoint = point.Y;
            }
            else
            {
                gridAxis = chart.AxisX;
                axisPoint = point.X;
            }

            double value = gridAxis.PixelToValue(axisPoint);

            bool isMoveAccepted = true;
            // Handlers see both the current and the proposed value. They may set Cancel to drop
            // the move or rewrite NewValue, and every later check uses the rewritten value.
            SliderMovingEventArgs eventArgs = new SliderMovingEventArgs(slider.Value, value);
            OnSliderMoving(slider, eventArgs);

            if (!eventArgs.Cancel)
            {
                if (!slider.AllowOverlay)
                {
                    // Only sliders on the same axis take part; sliders of the other orientation
                    // live in the other axis collection.
                    IEnumerable<ThresholdSlider> sliders = gridAxis.CustomGridLines.OfType<ThresholdSlider>().Where(thresholdSlider => thresholdSlider != slider);

                    // A move may not jump over another slider. Example: with this slider at 10 and
                    // another at 20, a new value of 25 crosses 20 and is rejected, leaving the
                    // slider at 10 rather than stopping it at 20.
                    if (sliders.Any(thresholdSlider => (slider.Value < thresholdSlider.Value && eventArgs.NewValue > thresholdSlider.Value) ||
                                                       (slider.Value > thresholdSlider.Value && eventArgs.NewValue < thresholdSlider.Value)))
                    {
                        isMoveAccepted = false;
                    }
                    else
                    {
                        IEnumerable<ThresholdSlider> sliders2 = gridAxis.CustomGridLines.OfType<ThresholdSlider>().Where(thresholdSlider => thresholdSlider != slider);
                        // A move is also rejected when it lands within 0.05 axis units of another
                        // slider. Example: with another slider at 20, a target of 19.97 is
                        // refused, while 19.9 is accepted.
                        if (sliders2.Any(thresholdSlider => Math.Abs(eventArgs.NewValue - thresholdSlider.Value) < 0.05))
                        {
                            isMoveAccepted = false;
                        }
                    }
                }

                if (isMoveAccepted)
                {
                    // The value is clamped to the axis range, not to MinSliderValue or
                    // MaxSliderValue. Example: with an axis from 0 to 100, a target of 130 sets
                    // 100. Setting ThresholdValue refreshes the label but does not raise
                    // ThresholdValueChanged.
                    if (!slider.AllowOutsideChartArea)
                    {
                        if (eventArgs.NewValue > gridAxis.Max)
                        {
                            slider.ThresholdValue = gridAxis.Max;
                        }
                        else if (eventArgs.NewValue < gridAxis.Min)
                        {
                            slider.ThresholdValue = gridAxis.Min;
                        }
                        else
                        {
                            slider.ThresholdValue = eventArgs.NewValue;
                        }
                    }
                    else
                    {
                        slider.ThresholdValue = eventArgs.NewValue;
                    }
                }
            }
        }

        private void OnSliderMoving(ThresholdSlider slider, SliderMovingEventArgs sliderMovingEventArgs)
        {
            slider.OnSliderMoving(sliderMovingEventArgs);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        #region Nested type: ThresholdSlider

        /// <summary>
        /// A custom grid line that carries threshold state, formatting and colours. The chart
        /// hosting it raises its events from the mouse and command handlers.
        /// </summary>
        private class ThresholdSlider : CustomGridLine, IThresholdSlider, ICustomTooltipProvider
        {
            public ThresholdSlider(double value, Orientation orientation)
                : base(value, string.Empty)
            {
                Orientation = orientation;
                RefreshText();
                UpdateState();
            }

            /// <summary>
            /// Hides any inherited member of the same name; OnThresholdValueChanged raises this
            /// declaration with the current value as payload.
            /// </summary>
            public new event EventHandler<EventArgs<double>> ThresholdValueChanged;
            public event EventHandler<MouseEventArgs> ThresholdSliderRightClicked;
            public event EventHandler<SliderMovingEventArgs> SliderMoving;
            public event EventHandler ClickedStateChanged;

            private bool enabled = true;
            private bool isSliderClicked;
            private bool isSliderFocused;
            private double maxSliderValue;
            private double minSliderValue;
            private Orientation orientation;
            private string caption;
            private string valueFormat = "n3";
            private Color focusedColor = Color.FromArgb(128, 128, 255);
            private Color disabledColor = Color.FromArgb(128, 128, 255);
            private Color enabledColor = Color.FromArgb(0, 0, 192);

            /// <summary>
            /// Wraps the grid line's base value so that every assignment also rebuilds the label
            /// text.
            /// </summary>
            public double ThresholdValue
            {
                get
                {
                    return base.Value;
                }
                set
                {
                    base.Value = value;
                    RefreshText();
                }
            }

            public Orientation Orientation
            {
                get
                {
                    return orientation;
                }
                private set
                {
                    orientation = value;
                }
            }

            public bool IsSliderClicked
            {
                get
                {
                    return isSliderClicked;
                }
                set
                {
                    // Only a real change raises ClickedStateChanged and recolours, so repeated
                    // clears in the mouse handlers stay quiet.
                    if (isSliderClicked != value)
                    {
                        isSliderClicked = value;
                        OnClickedStateChanged(EventArgs.Empty);
                        UpdateState();
                    }
                }
            }

            public bool IsSLiderFocused
            {
                get
                {
                    return isSliderFocused;
                }
                set
                {
                    // Unlike IsSliderClicked, every assignment recolours, even when the value is
                    // unchanged.
                    isSliderFocused = value;
                    UpdateState();
                }
            }

            public double MaxSliderValue
            {
                get
                {
                    return maxSliderValue;
                }
                set
                {
                    // Lowering the maximum below the current value first moves the slider down to
                    // it. Example: a value of 7 with a new maximum of 5 becomes 5, and its label
                    // updates.
                    if (base.Value > value)
                    {
                        ThresholdValue = value;
                    }

                    maxSliderValue = value;
                }
            }

            public double MinSliderValue
            {
                get
                {
                    return minSliderValue;
                }
                set
                {
                    // Raising the minimum above the current value moves the slider up to it before
                    // the bound is stored.
                    if (base.Value < value)
                    {
                        ThresholdValue = value;
                    }

                    minSliderValue = value;
                }
            }

            public bool AllowOverlay { get; set; }

            public bool AllowOutsideChartArea { get; set; }

            public string Tooltip { get; set; }

            public string Caption
            {
                get
                {
                    return caption;
                }
                set
                {
                    caption = value;
                    RefreshText();
                }
            }

            public bool Enabled
            {
                get
                {
                    return enabled;
                }
                set
                {
                    enabled = value;
                    UpdateState();
                }
            }

            public Color FocusedColor
            {
                get
                {
                    return focusedColor;
                }
                set
                {
                    // Unlike the other colour setters, this does not recolour at once; a new
                    // focused colour appears on the next state change.
                    focusedColor = value;
                }
            }

            public Color DisabledColor
            {
                get
                {
                    return disabledColor;
                }
                set
                {
                    disabledColor = value;
                    UpdateState();
                }
            }

            public Color EnabledColor
            {
                get
                {
                    return enabledColor;
                }
                set
                {
                    enabledColor = value;
                    UpdateState();
                }
            }

            public string ValueDisplayFormat
            {
                get
                {
                    return valueFormat;
                }
                set
                {
                    valueFormat = value;
                    RefreshText();
                }
            }

            /// <summary>
            /// Each On… method raises its event only when a handler is attached, so calls with no
            /// subscribers do nothing.
            /// </summary>
            public void OnThresholdValueChanged()
            {
                if (ThresholdValueChanged != null)
                {
                    EventArgs<double> eventArgs = new EventArgs<double>(base.Value);
                    ThresholdValueChanged(this, eventArgs);
                }
            }

            public void OnThresholdSliderRightClicked(MouseEventArgs e)
            {
                if (ThresholdSliderRightClicked != null)
                {
                    ThresholdSliderRightClicked(this, e);
                }
            }

            public void OnSliderMoving(SliderMovingEventArgs sliderMovingEventArgs)
            {
                if (SliderMoving != null)
                {
                    SliderMoving(this, sliderMovingEventArgs);
                }
            }

            public void OnClickedStateChanged(EventArgs eventArgs)
            {
                if (ClickedStateChanged != null)
                {
                    ClickedStateChanged(this, eventArgs);
                }
            }

            private void RefreshText()
            {
                // A caption takes precedence. Otherwise the value is formatted with valueFormat in
                // the current culture; for example, "n3" renders 1234.5 as 1,234.500 under en-US.
                if (string.IsNullOrEmpty(Caption))
                {
                    Text = base.Value.ToString(valueFormat, System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    Text = Caption;
                }
            }

            private void UpdateState()
            {
                // Colour priority is disabled, then clicked or focused, then enabled; a disabled
                // slider ignores hover and click state.
                if (Enabled)
                {
                    if (isSliderClicked || isSliderFocused)
                    {
                        SetSliderColor(focusedColor);
                    }
                    else
                    {
                        SetSliderColor(enabledColor);
                    }
                }
                else
                {
                    SetSliderColor(disabledColor);
                }
            }

            private void SetSliderColor(Color color)
            {
                // The line and its label share one colour so that the state is visible on both.
                Color = color;
                TextColor = color;
            }

            public string GetCustomTooltip()
            {
                // Supplies the tooltip through ICustomTooltipProvider; it is null until Tooltip is
                // assigned.
                return Tooltip;
            }
        }

        #endregion Nested type: ThresholdSlider
    }

    /// <summary>
    /// Carries a proposed slider move to SliderMoving handlers. Cancel, inherited from
    /// CancelEventArgs, drops the move, and a writable NewValue lets a handler redirect it before
    /// the overlay and range checks run.
    /// </summary>
    public class SliderMovingEventArgs : CancelEventArgs
    {
        private double oldValue;
        private double newValue;

        public SliderMovingEventArgs(double oldValue, double newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        /// <summary>
        /// Fixed at construction as the slider's value before the move, so handlers can compare it
        /// with any rewritten NewValue.
        /// </summary>
        public double OldValue
        {
            get
            {
                return oldValue;
            }
        }

        public double NewValue
        {
            get
            {
                return newValue;
            }
            set
            {
                newValue = value;
            }
        }
    }
}
