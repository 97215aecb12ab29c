/*
 * Draws grouped bar charts. SetData lays every bar out as one point of a single series, sorted by
 * group and then by name, and leaves blank points between groups. Each bar is coloured by its
 * name, and a second X axis is labelled with the group names. The map from point index to data
 * item and the selected-items list are the shared state read by click handling, UpdateSelection
 * and highlighting. PlotErrorBars rebuilds error-bar annotations for the bars in the visible
 * scroll range, and the scroll, resize and zoom handlers call it again so the annotations follow
 * the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ChartFX.WinForms;
using ChartFX.WinForms.Annotation;
using Telvimex.LC120.ControlKit.Properties;

namespace Telvimex.LC120.ControlKit.Charts
{
    public class GroupBarChart : ChartBase
    {
        #region Public Members

        /// <summary>
        /// Items supplied to SetData. Group picks the cluster and the group-axis label, and Name
        /// picks the colour slot and the X label. A null Value is plotted as 0, and a null Error
        /// counts as 0 in the range and error-bar calculations.
        /// </summary>
        public interface IGroupBarData
        {
            String Group { get; }
            String Name { get; }
            double? Value { get; }
            double? Error { get; }
        }

        /// <summary>
        /// Yields the items currently plotted, from the point-index map filled by SetData; it is
        /// empty after ClearData.
        /// </summary>
        public IEnumerable<IGroupBarData> BarData
        {
            get { return this.bars.Values; }
        }

        [DefaultValue("Sample")]
        public string AxisXTitle
        {
            get { return this.chart.AxisX.Title.Text; }
            set { this.chart.AxisX.Title.Text = value; }
        }

        [DefaultValue("Value")]
        public string AxisYTitle
        {
            get { return this.chart.AxisY.Title.Text; }
            set { this.chart.AxisY.Title.Text = value; }
        }

        public ChartFX.WinForms.AxisY AxisY
        {
            get { return this.chart.AxisY; }
        }

        public ChartFX.WinForms.ToolBar ToolBar
        {
            get { return this.chart.ToolBar; }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization; it returns the chart's
        /// own margins object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartFX.WinForms.Margins PlotAreaMargin
        {
            get { return this.chart.PlotAreaMargin; }
        }

        /// <summary>
        /// Raised only by mouse clicks on bars, never by UpdateSelection.
        /// </summary>
        public event EventHandler<EventArgs<IEnumerable<IGroupBarData>>> SelectionChanged;

        /// <summary>
        /// Replaces all plotted data. Series is first set to the count of distinct names so each
        /// name has a series colour to copy; bars are then written as points of series 0 and Series
        /// is cut back to 1. Null or empty input leaves an empty chart whose group axis still
        /// matches the main X axis range.
        /// </summary>
        public void SetData(IEnumerable<IGroupBarData> barData)
        {
            ClearData();
            this.chart.AxisY.ResetScale();

            if (barData != null)
            {
                var groupBarData = barData.ToArray();

                if (groupBarData.Any())
                {
                    var names = groupBarData.Select(d => d.Name).Distinct().OrderBy(n => n).ToArray();
                    var groupedData = groupBarData.GroupBy(d => d.Group).OrderBy(g => g.Key).ToArray();
                    // Temporary series count: InitializeBar reads the colour of the series at the
                    // name's index, which must exist at that moment.
                    this.chart.Data.Series = names.Count();
                    this.chart.Data.Points = CalculatePointCount(groupBarData.Length, groupedData.Length);

                    List<double> customSteps = new List<double>();

                    CreateBarGroups(groupedData, names, customSteps);

                    // All bars live in series 0; the extra series were needed only for their
                    // colours.
                    this.chart.Data.Series = 1;

                    this.chart.AxisX.Max = this.chart.Data.Points;
                    // The first element is where the first group label goes, and the rest are the
                    // distances to each later label. The list ends with int.MaxValue so no label
                    // follows the last group.
                    this.groupAxis.FirstLabel = (int) customSteps.First();
                    this.groupAxis.CustomSteps = customSteps.Skip(1).ToArray();
                }
            }

            // Kept equal to the main X axis range so group labels line up with their bars, also
            // when no data was set.
            this.groupAxis.Min = this.chart.AxisX.Min;
            this.groupAxis.Max = this.chart.AxisX.Max;

            chart.AxisY.AdjustScale();
            // Error bars depend on the final Y scale and point layout, so they are built after
            // both are set.
            PlotErrorBars();
            UpdateCommandsState();
        }

        /// <summary>
        /// Gives the bars of each group consecutive point indices and skips InterGroupSpaceWidth
        /// indices after the group. It then appends the distance from the previous group's label:
        /// half the previous width, plus the gap, plus half this group's width. width starts at -4
        /// so the first term cancels the gap. Example: groups of 3 and 2 bars take points 0-2 and
        /// 5-6, and the steps are -2+2+1.5 = 1.5 and 1.5+2+1 = 4.5. The labels therefore sit at 1
        /// (after int truncation) and 5.5.
        /// </summary>
        private void CreateBarGroups(IGrouping<string, IGroupBarData>[] groupedData, string[] names, List<double> customSteps)
        {
            int index = 0;
            double width = -4;
            foreach (var group in groupedData)
            {
                foreach (var bar in group.OrderBy(d => d.Name))
                {
                    InitializeBar(bar, index++, Array.IndexOf(names, bar.Name));
                }

                // The gap after the last group also advances index, but CalculatePointCount
                // reserves gaps only between groups and index is not used after the loop.
                for (int i = 0; i < InterGroupSpaceWidth; i++)
                {
                    index++;
                }

                customSteps.Add(width / 2 + (InterGroupSpaceWidth + (group.Count() / 2.0)));

                width = group.Count();
            }

            customSteps.Add(int.MaxValue);
        }

        /// <summary>
        /// Also empties the selection, so bars selected before a SetData call are not carried over;
        /// commands are then re-evaluated for the empty chart.
        /// </summary>
        private void ClearData()
        {
            this.chart.Data.Clear();
            this.chart.AxisX.Labels.Clear();
            this.groupAxis.Labels.Clear();
            this.bars.Clear();
            this.selectedBars.Clear();

            UpdateCommandsState();
        }

        /// <summary>
        /// One gap of InterGroupSpaceWidth points sits between neighbouring groups and none after
        /// the last. For example, 5 bars in 2 groups give 5 + 2*1 = 7 points, and a single group
        /// gives just its bar count.
        /// </summary>
        int CalculatePointCount(int barCount, int groupCount)
        {
            return barCount + (InterGroupSpaceWidth * (groupCount - 1));
        }

        /// <summary>
        /// pointIndex is the bar's place on the X axis, and serieIndex is its name's position among
        /// all distinct names, used only to pick a colour. The item is stored as the point's Tag so
        /// clicks can map back to it, and in the bars map under the same index.
        /// </summary>
        void InitializeBar(IGroupBarData bar, int pointIndex, int serieIndex)
        {
            if (bar.Value != null)
            {
                this.chart.Data[0, pointIndex] = bar.Value.Value;
            }
            else
            {
                this.chart.Data[0, pointIndex] = 0.0;
            }

            this.chart.Points[0, pointIndex].Color = this.chart.Series[serieIndex].Color;
            this.chart.Points[0, pointIndex].Text = bar.ToString();
            this.chart.Points[0, pointIndex].Tag = bar;

            // Null or empty names are labelled with UndefinedIdentifier.
            this.chart.AxisX.Labels[pointIndex] = String.IsNullOrEmpty(bar.Name) ? UndefinedIdentifier : bar.Name;

            // Each new bar starts with the normal border; the selection is reapplied separately.
            UnselectBar(pointIndex);

            // Dictionary.Add throws on a duplicate key; indices are unique here because ClearData
            // empties the map first and index only grows.
            this.bars.Add(pointIndex, bar);
            this.groupAxis.Labels[pointIndex] = bar.Group;
        }

        /// <summary>
        /// Replaces the selection from outside without raising SelectionChanged, and null clears
        /// it. Items are matched to plotted bars with List.Contains, so they must be Equal to the
        /// objects passed to SetData.
        /// </summary>
        public void UpdateSelection(IEnumerable<IGroupBarData> selectedBars)
        {
            this.selectedBars.Clear();

            if (selectedBars != null)
            {
                this.selectedBars.AddRange(selectedBars);
            }

            UpdateSelectionHighlightning();
        }

        /// <summary>
        /// Walks every plotted bar and sets its border to the selected or normal style; selected
        /// items that are not plotted are ignored.
        /// </summary>
        void UpdateSelectionHighlightning()
        {
            foreach (var bar in this.bars)
            {
                if (this.selectedBars.Contains(bar.Value))
                {
                    SelectBar(bar.Key);
                }
                else
                {
                    UnselectBar(bar.Key);
                }
            }
        }

        private void SelectBar(int barIndex)
        {
            this.chart.Points[0, barIndex].Border.Color = SelectedBarBorderColor;
            this.chart.Points[0, barIndex].Border.Width = SelectedBarBorderWidth;
            this.chart.Points[0, barIndex].Border.Effect = SelectedBarBorderEffect;
        }

        private void UnselectBar(int barIndex)
        {
            this.chart.Points[0, barIndex].Border.Color = NormalBarBorderColor;
            this.chart.Points[0, barIndex].Border.Width = NormalBarBorderWidth;
            this.chart.Points[0, barIndex].Border.Effect = NormalBarBorderEffect;
        }

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// Selected bars get a thicker, flat border; normal bars get a 1-pixel border with a
        /// gradient effect.
        /// </summary>
        private static readonly Color SelectedBarBorderColor = Color.FromArgb(255, 128, 200, 255);
        /// <summary>
        /// Number of empty points placed between neighbouring groups.
        /// </summary>
        private const int InterGroupSpaceWidth = 2;
        private const int SelectedBarBorderWidth = 3;
        private const BorderEffect SelectedBarBorderEffect = BorderEffect.None;
        private static readonly Color NormalBarBorderColor = Color.FromArgb(255, 0, 0, 0);
        private const int NormalBarBorderWidth = 1;
        private const BorderEffect NormalBarBorderEffect = BorderEffect.GradientIn;

        private const string UndefinedIdentifier = "Undefined";

        /// <summary>
        /// Alpha 50 of 255 gives a mostly transparent fill for new annotations such as the zoom
        /// rectangle.
        /// </summary>
        private readonly static Color DefaultSelectionBackColor = Color.FromArgb(50, Color.LightBlue);

        private const string AxisXDefaultTitle = "Sample";
        private const string AxisYDefaultTitle = "Value";

        private const string AxisXLabelsFormat = "0.00";
        private const int AxisXDecimalsCount = 3;

        /// <summary>
        /// PointSelection lets left clicks select bars; Zoom makes the next drawn rectangle a zoom
        /// window.
        /// </summary>
        private ChartActionState state = ChartActionState.PointSelection;

        private readonly ErrorBarBuilder errorBarBuilder;
        /// <summary>
        /// Null until the scaling dialog is first opened. While it is null or in Automatic mode,
        /// PlotErrorBars sets the Y range from the data.
        /// </summary>
        private AxisScalingOptionsDataSource chartScalingOptions;
        /// <summary>
        /// Maps point index to item; gap points have no entry.
        /// </summary>
        private Dictionary<int, IGroupBarData> bars = new Dictionary<int, IGroupBarData>();
        private List<IGroupBarData> selectedBars = new List<IGroupBarData>();
        private AxisX groupAxis;
        /// <summary>
        /// Recorded on mouse down so mouse up counts as a click only if the pointer has not moved.
        /// </summary>
        private Point mouseDownPoint;
        private bool enableAxisScaling = true;
        private IContainer components;

        /// <summary>
        /// Commands are created before UpdateToolbar because it and UpdateCommandsState look the
        /// commands up by id.
        /// </summary>
        public GroupBarChart()
        {
            InitializeComponent();

            this.chart.Background = new ChartFX.WinForms.Adornments.SolidBackground(Color.White);
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.None);
            this.chart.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.LegendBox.Visible = false;
            this.chart.Highlight.Enabled = false;
            this.chart.Zoom = false;
            this.chart.ToolTipFormat = "%L";
            this.chart.ContextMenus = true;

            this.chart.MouseDown += Chart_MouseDown;
            this.chart.MouseUp += Chart_MouseUp;
            this.chart.UserScroll += ChartUserScroll;
            this.chart.SizeChanged += ChartOnSizeChanged;

            this.Annotations.DefaultFillColor = DefaultSelectionBackColor;
            this.Annotations.ToolBar.Visible = true;
            this.Annotations.UserCommand += AnnotationCommandExecuted;
            this.Annotations.InternalCommand += AnnotationCommandExecuted;

            this.errorBarBuilder = new ErrorBarBuilder(this.Annotations);

            this.chart.AxisX.LabelAngle = 90;
            this.chart.AxisX.Min = 0;
            this.chart.AxisX.Step = 1;
            this.chart.AxisX.Staggered = false;
            this.chart.AxisX.Title.Text = AxisXDefaultTitle;

            this.chart.AxisY.AutoScale = false;
            // ForceZero keeps zero within the Y range even when all values are positive.
            this.chart.AxisY.ForceZero = true;
            this.chart.AxisY.LabelsFormat.CustomFormat = AxisXLabelsFormat;
            this.chart.AxisY.LabelsFormat.Decimals = AxisXDecimalsCount;
            this.chart.AxisY.Title.Text = AxisYDefaultTitle;
            
            // Second X axis holding the group names at the near side without grid lines; SetData
            // and scrolling keep its range and position matched to AxisX.
            this.groupAxis = new AxisX();
            this.groupAxis.LabelAngle = 0;
            this.groupAxis.Position = AxisPosition.Near;
            this.groupAxis.Grids.Major.Visible = false;
            this.chart.AxesX.Add(this.groupAxis);

            InitializeCommands();
            UpdateToolbar();
        }

        #endregion Private Members

        #region Private/Protected Methods

        /// <summary>
        /// Zoom, Cancel Zoom and Y Axis Scaling go into the annotation command list with their
        /// icons. Export, As Image and Copy are chart commands placed under the Edit and Data
        /// menus, with As Image as a sub-item of Export.
        /// </summary>
        protected override void InitializeCommands()
        {
            Command zoomCommand = new Command((CommandId)CommandIdExtender.Zoom);
            zoomCommand.Text = "Zoom";
            zoomCommand.Style = CommandStyles.Checkable | CommandStyles.KeepChecked;
            zoomCommand.ImageIndex = this.Annotations.Commands.AppendImage(new Bitmap(Resources.Icon_Zoom, 16, 16));
            Command unzoomCommand = new Command((CommandId)CommandIdExtender.Unzoom);
            unzoomCommand.Text = "Cancel Zoom";
            unzoomCommand.Style = CommandStyles.KeepChecked;
            unzoomCommand.ImageIndex = this.Annotations.Commands.AppendImage(new Bitmap(Resources.Icon_Zoom_cancel, 16, 16));

            Command axisScalingCommand = new Command((CommandId)CommandIdExtender.YAxisScaling);
            axisScalingCommand.Text = "Y Axis Scaling";
            axisScalingCommand.Style = CommandStyles.Button;
            axisScalingCommand.ImageIndex = this.Annotations.Commands.AppendImage(new Bitmap(Resources.AxisSettings, 16, 16));

            Command exportCommand = new Command(CommandId.Export);
            exportCommand.Text = "Export";
            exportCommand.Style = CommandStyles.Button;
            exportCommand.ImageIndex = 1;
            Command asImageCommand = new Command(CommandId.AsImage);
            asImageCommand.Text = "As Image";
            asImageCommand.Style = CommandStyles.Button;
            asImageCommand.ImageIndex = 1;
            Command copyComand = new Command(CommandId.Copy);
            copyComand.Text = "Copy";
            copyComand.Style = CommandStyles.Button;
            copyComand.ImageIndex = 1;

            this.Annotations.Commands.Add(zoomCommand);
            this.Annotations.Commands.Add(unzoomCommand);
            this.Annotations.Commands.Add(axisScalingCommand);
            this.chart.Commands.Add(exportCommand);
            this.chart.Commands.Add(asImageCommand);
            exportCommand.SubCommands.Add(asImageCommand.ID);
            this.chart.Commands.Add(copyComand);
            this.chart.Commands[CommandId.Edit].SubCommands.Add(copyComand.ID);
            this.chart.Commands[CommandId.Edit].SubCommands.Add(exportCommand.ID);
            this.chart.Commands[CommandId.Data].SubCommands.Add(copyComand.ID);
            this.chart.Commands[CommandId.Data].SubCommands.Add(exportCommand.ID);
        }

        /// <summary>
        /// Rebuilds the annotation toolbar from scratch, with the scaling button and its separator
        /// only while enableAxisScaling is true. The Contains checks stop repeated calls from
        /// adding Export and Copy to the Edit menu twice.
        /// </summary>
        private void UpdateToolbar()
        {
            this.Annotations.ToolBar.Clear();
            int index = 0;
            this.Annotations.ToolBar.Insert(index, new ToolBarItem((CommandId)CommandIdExtender.Zoom));
            index++;
            this.Annotations.ToolBar.Insert(index, new ToolBarItem((CommandId)CommandIdExtender.Unzoom));
            index++;
            this.Annotations.ToolBar.Insert(index, new ToolBarItem(ToggleSeparatorID));
            index++;
            if (enableAxisScaling)
            {
                this.Annotations.ToolBar.Insert(index, new ToolBarItem((CommandId)CommandIdExtender.YAxisScaling));
                index++;
                this.Annotations.ToolBar.Insert(index, new ToolBarItem(ToggleSeparatorID));
                index++;
            }

            if ( !chart.Commands[CommandId.Edit].SubCommands.Contains(CommandId.Export))
            {
                chart.Commands[CommandId.Edit].SubCommands.Add(CommandId.Export);
            }
            if (!chart.Commands[CommandId.Edit].SubCommands.Contains(CommandId.Copy))
            {
                chart.Commands[CommandId.Edit].SubCommands.Add(CommandId.Copy);
            }
            
            UpdateCommandsState();
        }

        /// <summary>
        /// Zoom, scaling, export and copy are enabled only while at least one chart series is
        /// visible.
        /// </summary>
        private void UpdateCommandsState()
        {
            bool visible = this.chart.Series.Cast<SeriesAttributes>().Any(s => s.Visible);

            if (enableAxisScaling)
            {
                this.Annotations.Commands[(int) CommandIdExtender.YAxisScaling].Enabled = visible;
            }

            this.Annotations.Commands[(int) CommandIdExtender.Zoom].Enabled = visible;
            this.Annotations.Commands[(int) CommandIdExtender.Unzoom].Enabled = visible;
            this.chart.Commands[CommandId.Export].Enabled = visible;
            this.chart.Commands[CommandId.Copy].Enabled = visible;
        }

        /// <summary>
        /// The options are captured from the current Y axis on first use only, so later openings
        /// show the last accepted settings. A clone is stored on OK; Cancel keeps the previous
        /// settings.
        /// </summary>
        private void ShowAxisScalingSettingsForm()
        {
            if (chartScalingOptions == null)
            {
                chartScalingOptions = CollectCurrentScalingOptions();
            }
            using (AxisScalingSettingsForm settingsForm = new AxisScalingSettingsForm(this.chart.AxisY, chartScalingOptions))
            {
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    chartScalingOptions = settingsForm.ScalingSettings.Clone() as AxisScalingOptionsDataSource;
                }
            }
        }

        /// <summary>
        /// With no series, default-constructed options are returned. Otherwise the current Y min
        /// and max are recorded as both the editable and the original range, in Automatic mode.
        /// </summary>
        private AxisScalingOptionsDataSource CollectCurrentScalingOptions()
        {
            AxisScalingOptionsDataSource scalingOptions = new AxisScalingOptionsDataSource();

            if (this.chart.Series.Count > 0)
            {
                scalingOptions = new AxisScalingOptionsDataSource
                {
                   Maximum = (decimal)this.chart.AxisY.Max,
                   Minimum = (decimal) this.chart.AxisY.Min,
                   ScalingMode = ScalingMode.Automatic,
                   OriginalMaximum = this.chart.AxisY.Max,
                   OriginalMinimum = this.chart.AxisY.Min
                };
            }

            return scalingOptions;
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnSelectionChanged(EventArgs<IEnumerable<IGroupBarData>> eventArgs)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, eventArgs);
            }
        }

        #endregion Private/Protected Methods

        /// <summary>
        /// True when the point index lies within the X axis scroll view, both ends inclusive.
        /// </summary>
        private bool IsBarVisible(int pointIndex)
        {
            double minimum;
            double maximum;
            this.chart.AxisX.GetScrollView(out minimum, out maximum);
            return (pointIndex >= minimum && pointIndex <= maximum);
        }

        /// <summary>
        /// Rebuilds every error-bar annotation, clearing all other annotations too. In automatic
        /// scaling the Y range spans each bar's value plus and minus its error, with nulls as 0.
        /// For example, 5±1 and -2 with no error give -2 to 6 before AdjustScale rounds it. Only
        /// bars in the scroll view get an error bar.
        /// </summary>
        private void PlotErrorBars()
        {
            // Refresh and UpdateSizeNow bring the chart's layout up to date before annotations are
            // placed on it.
            this.chart.Refresh();
            this.chart.UpdateSizeNow();

            this.Annotations.List.Clear();
            this.Annotations.SelectionList.Clear();
            

            // With no bars the automatic Y range is 0 to 0.
            double maximum = 0;
            double minimum = 0;

            if (this.bars.Any())
            {
                var maximums = bars.Select(b => (double?)((b.Value.Value ?? 0) + (b.Value.Error ?? 0))).ToArray();
                var minimums = bars.Select(b => (double?)((b.Value.Value ?? 0) - (b.Value.Error ?? 0))).ToArray();

                var maxValue = maximums.Max();
                var minValue = minimums.Min();

                if (maxValue != null)
                {
                    maximum = (double)maxValue;
                }
                if (minValue != null)
                {
                    minimum = (double)minValue;
                }
            }

            if (chartScalingOptions == null || chartScalingOptions.ScalingMode == ScalingMode.Automatic)
            {
                this.chart.AxisY.Min = minimum;
                this.chart.AxisY.Max = maximum;
                chart.AxisY.AdjustScale();
            }

            foreach (var bar in this.bars)
            {
                if (IsBarVisible(bar.Key))
                {
                    errorBarBuilder.CreateErrorBar(0, bar.Key, this.chart, bar.Value.Value.HasValue ? bar.Value.Value.Value : 0, bar.Value.Error.HasValue ? bar.Value.Error.Value : 0);
                }
            }
        }

        /// <summary>
        /// The stream is left open because a Bitmap built from a stream needs that stream for its
        /// whole lifetime.
        /// </summary>
        public Bitmap ChartToBitmap()
        {
            MemoryStream memStream = new MemoryStream();
            this.chart.Export(FileFormat.Png, memStream);
            return new Bitmap(memStream);
        }

        #region Events

        private void Chart_MouseDown(object sender, HitTestEventArgs e)
        {
            this.mouseDownPoint = e.Location;
        }

        /// <summary>
        /// A click selects only in point-selection mode, with the left button, without movement
        /// since mouse down, and on a bar. A plain click replaces the selection with that bar. With
        /// Control alone held, the bar is added, and clicking an already selected bar leaves it
        /// selected.
        /// </summary>
        private void Chart_MouseUp(object sender, HitTestEventArgs e)
        {
            if ((state == ChartActionState.PointSelection) && (e.Button == MouseButtons.Left) &&
                (e.Location == mouseDownPoint) && (e.Series > -1) && (e.Point > -1))
            {
                var data = this.chart.Points[e.Series, e.Point].Tag as IGroupBarData;

                if (data != null)
                {
                    if (((ModifierKeys == Keys.Control) || (ModifierKeys == Keys.ControlKey)))
                    {
                        if (!selectedBars.Contains(data))
                        {
                            this.selectedBars.Add(data);
                        }
                    }
                    else
                    {
                        this.selectedBars.Clear();
                        this.selectedBars.Add(data);
                    }
                    UpdateSelectionHighlightning();

                    OnSelectionChanged(new EventArgs<IEnumerable<IGroupBarData>>(this.selectedBars));
                }
            }
        }
               
        /// <summary>
        /// Handles both user and internal annotation commands. Checking Zoom makes the next drawn
        /// object a rectangle, which AnnotationObjectCreated turns into a zoom, and unchecking it
        /// returns to point selection. Cancel Zoom resets all three axes and replots error bars for
        /// the now visible points.
        /// </summary>
        private void AnnotationCommandExecuted(object sender, AnnotationCommandEventArgs e)
        {
            switch (e.ID)
            {
                case (int)CommandIdExtender.Zoom:
                    if (this.Annotations.Commands[(int)CommandIdExtender.Zoom].Checked)
                    {
                        state = ChartActionState.Zoom;
                        this.Annotations.NewObjectType = typeof(AnnotationRectangle);
                    }
                    else
                    {
                        state = ChartActionState.PointSelection;
                        this.Annotations.NewObjectType = null;
                    }
                    break;
                case (int)CommandIdExtender.Unzoom:
                    this.chart.AxisX.ZoomOff();
                    this.chart.AxisY.ZoomOff();
                    this.groupAxis.ZoomOff();
                    this.PlotErrorBars();
                    break;
                case (int)CommandIdExtender.YAxisScaling:
                    this.ShowAxisScalingSettingsForm();
                    break;
            }
        }

        /// <summary>
        /// Export has no case here; only its As Image sub-item and Copy trigger an action.
        /// </summary>
        protected override void ChartCommandExecuted(object sender, CommandUIEventArgs e)
        {
            switch (e.CommandId)
            {
                case (int)CommandId.AsImage:
                    this.ExportAsImage();
                    break;
                case (int)CommandId.Copy:
                    this.ExportToClipBoard();
                    break;
            }
        }

        /// <summary>
        /// Keeps the two X axes scrolled together by carrying over the relative position. For
        /// example, AxisX at 30 of a scroll size of 100 gives 0.3, which moves a group axis of size
        /// 50 to 15. Error bars are rebuilt because the set of visible bars changed.
        /// </summary>
        private void ChartUserScroll(object sender, AxisEventArgs e)
        {
            if (e.Axis == this.chart.AxisX)
            {
                double position = (double)this.chart.AxisX.ScrollPosition / this.chart.AxisX.ScrollSize;
                this.groupAxis.ScrollPosition = (int) (position * this.groupAxis.ScrollSize);
                PlotErrorBars();
            }
            else if (e.Axis == this.groupAxis)
            {
                double position = (double)this.groupAxis.ScrollPosition / this.groupAxis.ScrollSize;
                this.chart.AxisX.ScrollPosition = (int) (position * this.chart.AxisX.ScrollSize);
                PlotErrorBars();
            }
        }

        /// <summary>
        /// Error bars are rebuilt whenever the chart is resized.
        /// </summary>
        private void ChartOnSizeChanged(object sender, EventArgs eventArgs)
        {
            this.PlotErrorBars();
        }

        #endregion

        /// <summary>
        /// In zoom mode the drawn rectangle is removed, its bounds go to ZoomToWindow, and error
        /// bars are redrawn for the new view. Afterwards the mode always returns to point selection
        /// and Zoom is unchecked, so each zoom needs the button pressed again.
        /// </summary>
        protected override void AnnotationObjectCreated(object sender, AnnotationEventArgs e)
        {
            switch (state)
            {
                case ChartActionState.Zoom:
                    this.Annotations.List.Remove(e.Object);
                    this.Annotations.SelectionList.Remove(e.Object);
                    this.chart.ZoomToWindow(e.Object.ObjectBounds.Left, e.Object.ObjectBounds.Top, e.Object.ObjectBounds.Right, e.Object.ObjectBounds.Bottom);
                    this.PlotErrorBars();
                    Refresh();
                    break;
            }

            state = ChartActionState.PointSelection;
            this.Annotations.Commands[(int)CommandIdExtender.Zoom].Checked = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
