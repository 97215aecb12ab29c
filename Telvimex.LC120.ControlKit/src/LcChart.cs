namespace Telvimex.LC120.ControlKit
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using ChartFX.WinForms;
    using ChartFX.WinForms.Annotation;

    using DevExpress.Utils;

    using Core;

    using Density = System.Double;

    [ToolboxBitmap(typeof(LcChart))]
    public class LcChart : Charts.ChartBase
    {
        #region Constants

        private const int DyeCheckBoxSpacing = 10;

        private const int XAxisDefaultDecimals = 2;

        private const int YAxisDefaultDecimals = 3;

        #endregion Constants

        #region Static Fields

        /// <summary>
        /// Default state of the chart if the control is initialized.
        /// </summary>
        private readonly ChartActionState defaultState = ChartActionState.PointSelection;

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// Gets or sets the value for the alpha part of the <b>Color</b> of the selected series.
        /// </summary>
        private byte alphaPartSelectedSerieColor = 155;

        /// <summary>
        /// Gets or sets the value for the alpha part of the <b>Color</b> of the unselected series.
        /// </summary>
        private byte alphaPartUnselectedSerieColor = 75;

        /// <summary>
        /// Gets or sets the tooltip format of the area mark annotation.
        /// </summary>
        private string areaMarksTooltipFormat = "{0}";

        /// <summary>
        /// Indicates whether the custom tooltips are active.
        /// </summary>
        private bool customTooltipsActive = true;

        /// <summary>
        /// The last cursor position over the annotation layer.
        /// </summary>
        private Point currentAnnotationCursorPosition;

        /// <summary>
        /// All possible dash styles stored in an array.
        /// </summary>
        private Array dashStyles = Enum.GetValues(typeof(DashStyle));

        /// <summary>
        /// The default color used for range selection color.
        /// </summary>
        private Color defaultSelectionBackColor = Color.FromArgb(50, Color.LightBlue);

        /// <summary>
        /// A collection of dyes with a assigned <see cref="DashStyle"/>.
        /// </summary>
        private Dictionary<string, int> dyeDashStylePairs = new Dictionary<string, int>();

        /// <summary>
        /// Comparer for dye order definition.
        /// </summary>
        private PredefinedStringComparer dyeComparer;

        /// <summary>
        /// List of dye names that defines there position in the filter toolbar.
        /// </summary>
        private List<string> dyeOrderDefinition = new List<string>();

        /// <summary>
        /// Enables marking of areas in the chart.
        /// </summary>
        private bool enableAreaMarking = true;

        /// <summary>
        /// Enables the axis scaling commands.
        /// </summary>
        private bool enableAxisScaling;

        /// <summary>
        /// Enables the copy to clipboard functionality.
        /// </summary>
        private bool enableCopyToClipBoard = true;

        /// <summary>
        /// Enables exposing.
        /// </summary>
        private bool enableExport = true;

        /// <summary>
        /// Enables the group assignment.
        /// </summary>
        private bool enableGroupAssignment;

        /// <summary>
        /// Gets or sets a value indicating whether the unselected series are hold in the internal collection(invisible) and not exposed to the user.
        /// </summary>
        private bool enableHidingNonSelected = true;

        /// <summary>
        /// Enables hiding of the selected series.
        /// </summary>
        private bool enableHidingSelected;

        /// <summary>
        /// Enable range selection.
        /// </summary>
        private bool enableRangeSelection = true;

        /// <summary>
        /// Specifies the visibility of the legend context menu entry.
        /// </summary>
        private bool enableShowLegend = true;

        /// <summary>
        /// Enables the zooming functionality.
        /// </summary>
        private bool enableZooming = true;

        /// <summary>
        /// Indicates whether the selected series are hidden.
        /// </summary>
        private bool hideSelectedSeries;

        /// <summary>
        /// Indicates whether the unselected series are hidden.
        /// </summary>
        private bool hideUnselectedSeries;

        /// <summary>
        /// Gets or sets the value used for the initial value of the time format on the X-axis.
        /// </summary>
        private DateTime initialTimeAxisValue = DateTime.FromOADate(0);

        /// <summary>
        /// Indicates whether the X-axis displays time values.
        /// </summary>
        private bool isTimeChart;

        /// <summary>
        /// The collection of mark areas.
        /// </summary>
        private List<MarkArea> markAreas = new List<MarkArea>();

        /// <summary>
        /// The maximum number of possible mark areas.
        /// </summary>
        private int markingAreaCountLimit = 3;

        /// <summary>
        /// The position of the last mouse down on the chart.
        /// </summary>
        private Point mouseDownPoint;

        /// <summary>
        /// Indicates whether the original axes scale has been stored.
        /// </summary>
        private bool originalScaleSet;

        /// <summary>
        /// The original minimum of the X-axis.
        /// </summary>
        private double originalXAxisMin;

        /// <summary>
        /// The original maximum of the X-axis.
        /// </summary>
        private double originalXAxisMax;

        /// <summary>
        /// The original minimum of the Y-axis.
        /// </summary>
        private double originalYAxisMin;

        /// <summary>
        /// The original maximum of the Y-axis.
        /// </summary>
        private double originalYAxisMax;

        /// <summary>
        /// The current scaling settings of the Y-axis.
        /// </summary>
        private Charts.AxisScalingOptionsDataSource chartScalingOptions;

        /// <summary>
        /// The dyes that are currently displayed.
        /// </summary>
        private IEnumerable<string> selectedDyes;

        /// <summary>
        /// The width of mouse selected series.
        /// </summary>
        private short selectedSerieWidth = 3;

        /// <summary>
        /// Controls the user action on the internal chart specific mouse events.
        /// </summary>
        private ChartActionState state = ChartActionState.PointSelection;

        /// <summary>
        /// The width of the unselected(when the user has made a selection) series.
        /// </summary>
        private short unselectedSerieWidth = 2;

        /// <summary>
        /// Indicates whether the custom tooltip provider mechanism is used.
        /// </summary>
        private bool useCustomTooltips;

        /// <summary>
        /// Gets or sets the AxisLabelevent handler time format.
        /// </summary>
        private string axisLabelTimeFormat = @"hh\:mm\:ss";

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.XtraScrollableControl filterPanel;

        private ToolTipController toolTipController;

        private System.Windows.Forms.Timer toolTipTimer;

        #endregion Fields

        /// <summary>
        /// Creates a new instance of the <see cref="LcChart"/> class.
        /// </summary>
        public LcChart()
            : base()
        {
            InitializeComponent();

            // The comparer holds the same list instance that DyeOrderDefinition clears and
            // refills, so later order changes take effect without creating a new comparer.
            this.dyeComparer = new PredefinedStringComparer(this.dyeOrderDefinition);
            this.chart.Background = new ChartFX.WinForms.Adornments.SolidBackground(Color.White);
            this.BackColorFilterPanel = Color.White;
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.None);

            // we set the default form of the serie graph
            this.chart.AllSeries.Gallery = Gallery.Lines;
            this.chart.AllSeries.Line.Style = DashStyle.Solid;
            this.chart.AllSeries.Line.Width = 2;
            this.chart.AllSeries.MarkerShape = MarkerShape.None;

            // hide the legend box for default
            this.chart.LegendBox.Visible = false;

            // for the moment the highlight behaviour is not needed
            this.chart.Highlight.Enabled = false;

            // disabling the default zoom
            // for the moment we have to handle the zoom ourselves
            this.chart.Zoom = false;

            // enable context menus
            this.chart.ContextMenus = true;

            // dissalow axes to zoom to zero
            this.chart.AxisX.ForceZero = false;
            this.chart.AxisY.ForceZero = false;

            // remove not needed context menu commands
            this.chart.Commands[29475].SubCommands.Clear();
            this.chart.Commands[29480].SubCommands.Clear();
            this.chart.Commands[29474].SubCommands.Clear();
            this.chart.Commands[29477].SubCommands.Clear();
            this.chart.Commands[29479].SubCommands.Clear();
            this.chart.Commands[29473].SubCommands.Clear();
            this.chart.Commands[29476].SubCommands.Clear();
            this.chart.Commands[29539].SubCommands.Clear();

            // Dispose existing data.
            this.chart.Data.Clear();

            // setting the default selection color for annotations.
            Annotations.DefaultFillColor = this.defaultSelectionBackColor;

            // initialize commands
            this.InitializeCommands();

            this.UpdateToolbar();

            // registering events for serie selection
            this.chart.MouseDown += this.Chart_MouseDown;
            this.chart.MouseUp += this.Chart_MouseUp;
            this.chart.GetAxisLabel += this.ChartOnGetAxisLabel;
            Annotations.UserCommand += this.AnnotationCommandExecuted;
            Annotations.InternalCommand += this.AnnotationCommandExecuted;
            Annotations.SelectionDeleted += this.AnnotationObjectDeleted;
            Annotations.SelectionChanged += this.AnnotationSelectionChanged;
            Annotations.MouseUp += this.Annotations_MouseUp;
            Annotations.MouseMove += this.AnnotationsMouseMove;
            Annotations.MouseDown += this.Annotations_MouseDown;
            this.filterPanel.Visible = true;

            // "%L" uses each point's text, which AddSerie sets to the series tooltip.
            this.chart.ToolTipFormat = "%L";

            this.chart.AxisY.AutoScale = true;
            this.chart.AxisY.LabelsFormat.Format = AxisFormat.Number;
            this.chart.AxisY.LabelsFormat.Decimals = YAxisDefaultDecimals;

            this.chart.AxisX.AutoScale = true;
            this.chart.AxisX.LabelsFormat.Format = AxisFormat.Number;
            this.chart.AxisX.LabelsFormat.Decimals = XAxisDefaultDecimals;

            LegendItemAttributes legendItemAttributes = new LegendItemAttributes();
            legendItemAttributes.Visible = false;
            this.chart.LegendBox.ItemAttributes[this.chart.Series] = legendItemAttributes;
        }

        #region Events

        /// <summary>
        /// Raised when the <see cref="GetTip"/> event of <see cref="Chart"/> occured.
        /// </summary>
        [Browsable(true)]
        public event GetTipEventHandler GetChartTip
        {
            add { this.chart.GetTip += value; }
            remove { this.chart.GetTip -= value; }
        }

        /// <summary>
        /// Raised when the <see cref="MarkedAreas"/> property changed.
        /// </summary>
        public event EventHandler<MarkedAreasChangedEventArgs> MarkedAreasChanged;

        /// <summary>
        /// Raised when the <see cref="SelectedSeries"/> property changed.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Raised when the legend should be updated.
        /// </summary>
        public event EventHandler<LegendRefreshEventArgs> LegendRefresh;

        /// <summary>
        /// Raised when the <see cref="HandleAssignGroup"/> method was invoked.
        /// </summary>
        public event EventHandler AssignGroup;

        /// <summary>
        /// Raised when a user command occured.
        /// </summary>
        public event CommandUIEventHandler UserCommandExecuted
        {
            add { this.chart.UserCommand += value; }

            remove { this.chart.UserCommand -= value; }
        }

        /// <summary>
        /// Raised if the filter has changed.
        /// </summary>
        public event EventHandler<EventArgs> FilterChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets a collection of dyes that are displayed in the chart.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> ActiveFilterValues
        {
            get
            {
                return this.selectedDyes;
            }

            set
            {
                if (value == null)
                {
                    value = Enumerable.Empty<string>();
                }

                // Checking a box raises CheckedChanged, so FilterCheckboxClicked runs for each box
                // that changes. selectedDyes is then set to the caller's sequence, which is stored
                // without copying.
                foreach (var v in this.filterPanel.Controls.OfType<CheckBox>())
                {
                    if (value.Contains(v.Text))
                    {
                        if (!v.Checked)
                        {
                            v.Checked = true;
                        }
                    }
                    else
                    {
                        if (v.Checked)
                        {
                            v.Checked = false;
                        }
                    }
                }

                this.selectedDyes = value;
            }
        }

        /// <summary>
        /// Gets or sets the alpha value of the selection color of a serie.
        /// </summary>
        /// <remarks>
        /// Determines the alpha value used for selection color.
        /// </remarks>
        public byte AlphaPartSelectedSerieColor
        {
            get
            {
                return this.alphaPartSelectedSerieColor;
            }

            set
            {
                // The selected series are collected first, because IsSerieSelected compares the
                // current alpha.
                List<int> selectedIndices = new List<int>();

                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null && serieInfo.IsSerieSelected)
                    {
                        selectedIndices.Add(i);
                    }
                }

                this.alphaPartSelectedSerieColor = value;

                // refreshing series color,
                // updating selection state
                foreach (int i in selectedIndices)
                {
                    // The new alpha is applied first, so reassigning the colour through
                    // ISerieData keeps the series selected.
                    this.HighLightSerie(this.chart.Series[i]);
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;
                    ((ISerieData)serieInfo).Color = ((ISerieData)serieInfo).Color;
                }
            }
        }

        /// <summary>
        /// Gets or sets the alpha value for unselected series.
        /// </summary>
        public byte AlphaPartUnselectedSerieColor
        {
            get
            {
                return this.alphaPartUnselectedSerieColor;
            }

            set
            {
                this.alphaPartUnselectedSerieColor = value;

                // refreshing series color,
                // updating selection state
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null && !serieInfo.IsSerieSelected)
                    {
                        ((ISerieData)serieInfo).Color = ((ISerieData)serieInfo).Color;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a custom format for the general format of the area marks tooltip.
        /// </summary>
        /// <remarks>Dette tooltip can't be edited with the <see cref="Chart"/> API because it is using custom code, the tooltip visibility can be enable using <see cref="UseCustomTooltips"/>.</remarks>
        public string AreaMarksCustomTooltipFormat
        {
            get
            {
                return this.areaMarksTooltipFormat;
            }

            set
            {
                this.areaMarksTooltipFormat = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="ChartFX.WinForms.AxisX"/> instance.
        /// </summary>
        public AxisX AxisX
        {
            get { return this.chart.AxisX; }
        }

        /// <summary>
        /// Gets the <see cref="ChartFX.WinForms.AxisY"/> instance.
        /// </summary>
        public AxisY AxisY
        {
            get { return this.chart.AxisY; }
        }

        /// <summary>
        /// Gets or sets the <see cref="BackColor"/> property of <see cref="Chart"/>.
        /// </summary>
        public override Color BackColor
        {
            get { return this.chart.BackColor; }

            set { this.chart.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the filter panel.
        /// </summary>
        public Color BackColorFilterPanel
        {
            get { return this.filterPanel.BackColor; }
            set { this.filterPanel.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the background color of rectangular selection.
        /// </summary>
        public Color DefaultSelectionBackColor
        {
            get
            {
                return this.defaultSelectionBackColor;
            }

            set
            {
                this.defaultSelectionBackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets a collection of dye names that arrange the dyes in the filter panel in the context of the order in this collection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> DyeOrderDefinition
        {
            get { return this.dyeOrderDefinition.ToArray(); }

            set
            {
                this.dyeOrderDefinition.Clear();

                if (value != null)
                {
                    this.dyeOrderDefinition.AddRange(value);
                }

                this.RefreshDyeFilter();
                this.RefreshLegend();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the area marking is enable.
        /// </summary>
        public bool EnableAreaMarking
        {
            get
            {
                return this.enableAreaMarking;
            }
            set
            {
                this.enableAreaMarking = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Group Assignment is enable.
        /// </summary>
        [DefaultValue(false)]
        public bool EnableGroupAssignment
        {
            get
            {
                return this.enableGroupAssignment;
            }
            set
            {
                this.enableGroupAssignment = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value whether copy to clipboard option is enabled.
        /// </summary>
        public bool EnableCopyToClipboard
        {
            get { return this.enableCopyToClipBoard; }
            set
            {
                this.enableCopyToClipBoard = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value whether exporting is enabled.
        /// </summary>
        public bool EnableExport
        {
            get { return this.enableExport; }
            set
            {
                this.enableExport = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the unselected series are hold in the internal collection and not exposed to the user.
        /// </summary>
        public bool EnableHidingNonSelected
        {
            get { return this.enableHidingNonSelected; }
            set
            {
                this.enableHidingNonSelected = value;

                // Disabling the feature also clears an active hide, so series are not left hidden
                // with no toolbar button to show them.
                if (!this.enableHidingNonSelected)
                {
                    this.hideUnselectedSeries = false;
                    this.SetAllSeriesVisibility();
                }

                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected series are hold in the internal collection and not exposed to the user.
        /// </summary>
        [DefaultValue(false)]
        public bool EnableHidingSelected
        {
            get
            {
                return this.enableHidingSelected;
            }
            set
            {
                this.enableHidingSelected = value;

                if (!this.enableHidingSelected)
                {
                    this.hideSelectedSeries = false;
                    this.SetAllSeriesVisibility();
                }

                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the range selection is enable.
        /// </summary>
        public bool EnableRangeSelection
        {
            get
            {
                return this.enableRangeSelection;
            }
            set
            {
                this.enableRangeSelection = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the visibility of the "Show/Hide Legend" context menu command.
        /// </summary>
        public bool EnableShowLegend
        {
            get { return this.enableShowLegend; }
            set
            {
                this.enableShowLegend = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value to enable the zooming functionality.
        /// </summary>
        public bool EnableZooming
        {
            get
            {
                return this.enableZooming;
            }
            set
            {
                this.enableZooming = value;
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the axes scaling commands and context menu entry are enabled.
        /// </summary>
        public bool EnableAxisScaling
        {
            get { return this.enableAxisScaling; }
            set { this.enableAxisScaling = value; this.UpdateToolbar(); }
        }

        /// <summary>
        /// Gets or sets a value that specifies whether the selected series should be hided.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HideSelected
        {
            get
            {
                return this.hideSelectedSeries;
            }

            set
            {
                if (this.hideSelectedSeries != value)
                {
                    this.hideSelectedSeries = value;

                    if (this.hideSelectedSeries)
                    {
                        // Hiding the selected series and hiding the unselected series exclude each
                        // other. Turning one on turns the other off, and both toolbar check states
                        // are re-synced.
                        this.hideUnselectedSeries = false;
                    }

                    // update the annotation commands state
                    Annotations.Commands[(int)CustomCommandCodes.HideSelected].Checked = this.hideSelectedSeries;
                    Annotations.Commands[(int)CustomCommandCodes.HideUnselected].Checked = this.hideUnselectedSeries;
                    this.SetAllSeriesVisibility();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that specifies whether the unselected series should be hided.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HideUnselected
        {
            get
            {
                return this.hideUnselectedSeries;
            }

            set
            {
                if (this.hideUnselectedSeries != value)
                {
                    this.hideUnselectedSeries = value;

                    if (this.hideUnselectedSeries)
                    {
                        this.hideSelectedSeries = false;
                    }

                    // update the annotation commands state
                    Annotations.Commands[(int)CustomCommandCodes.HideUnselected].Checked = this.hideUnselectedSeries;
                    Annotations.Commands[(int)CustomCommandCodes.HideSelected].Checked = this.hideSelectedSeries;
                    this.SetAllSeriesVisibility();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Font"/> property of <see cref="Chart"/>.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                this.chart.Font = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter panel is visible.
        /// </summary>
        public bool IsFilterPanelVisible
        {
            get { return this.filterPanel.Visible; }
            set { this.filterPanel.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value whether the chart uses the time as display for values on X-axis.
        /// </summary>
        public virtual bool IsTimeChart
        {
            get { return this.isTimeChart; }
            set
            {
                this.isTimeChart = value;

                if (this.isTimeChart)
                {
                    this.chart.AxisX.DataFormat.Format = AxisFormat.DateTime;
                    this.chart.AxisX.LabelsFormat.Format = AxisFormat.DateTime;
                    this.chart.AxisX.LabelsFormat.CustomFormat = null;

                    if (!this.chart.AxisX.Style.HasFlag(AxisStyles.ZeroBased))
                    {
                        this.chart.AxisX.Style = this.chart.AxisX.Style | AxisStyles.ZeroBased;
                    }
                }
                else
                {
                    this.chart.AxisX.DataFormat.Format = AxisFormat.Number;
                    this.chart.AxisX.LabelsFormat.Format = AxisFormat.Number;
                    this.chart.AxisX.LabelsFormat.CustomFormat = null;

                    if (this.chart.AxisX.Style.HasFlag(AxisStyles.ZeroBased))
                    {
                        this.chart.AxisX.Style = this.chart.AxisX.Style & ~AxisStyles.ZeroBased;
                    }
                }

                this.RefreshChart();
            }
        }

        /// <summary>
        /// Gets or sets the format for the time values displayed on the X-axis.
        /// </summary>
        public string AxisLabelTimeFormat
        {
            get
            {
                return this.axisLabelTimeFormat;
            }

            set
            {
                this.axisLabelTimeFormat = value;
            }
        }

        /// <summary>
        /// Gets the collection of mark areas.
        /// </summary>
        public IEnumerable<MarkArea> MarkedAreas
        {
            get { return this.markAreas; }
        }

        /// <summary>
        /// Gets or sets the maximum number of possible mark areas.
        /// </summary>
        public int MarkingAreaCountLimit
        {
            get { return this.markingAreaCountLimit; }
            set { this.markingAreaCountLimit = value; }
        }

        /// <summary>
        /// Gets the actual plot area margins.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Margins PlotAreaMargin
        {
            get
            {
                return this.chart.PlotAreaMargin;
            }
        }

        /// <summary>
        /// Gets or sets the width of mouse selected series.
        /// </summary>
        public short SelectedSerieWidth
        {
            get
            {
                return this.selectedSerieWidth;
            }

            set
            {
                // Only series whose width still equals the old selected width are updated. That
                // keeps IsSerieSelected true for them after the change. If the old width equals
                // the unselected width, unselected series are changed too.
                short oldValue = this.selectedSerieWidth;

                this.selectedSerieWidth = value;

                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    if (this.chart.Series[i].Line.Width == oldValue)
                    {
                        this.chart.Series[i].Line.Width = this.selectedSerieWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ChartFX.WinForms.ToolBar"/> of <see cref="Chart"/>.
        /// </summary>
        public ChartFX.WinForms.ToolBar ToolBar
        {
            get { return this.chart.ToolBar; }
        }

        /// <summary>
        /// Gets or sets the width of the unselected(when the user has made a selection) series.
        /// </summary>
        public short UnselectedSerieWidth
        {
            get
            {
                return this.unselectedSerieWidth;
            }

            set
            {
                // Same rule as SelectedSerieWidth: only series still drawn at the old unselected
                // width are moved to the new one.
                short oldValue = this.unselectedSerieWidth;

                this.unselectedSerieWidth = value;

                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    if (this.chart.Series[i].Line.Width == oldValue)
                    {
                        this.chart.Series[i].Line.Width = this.unselectedSerieWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the height of the upper toolbar
        /// </summary>
        public int UpperToolBarHeight
        {
            get
            {
                int height = 0;

                if (Annotations.ToolBar.Visible)
                {
                    height = Annotations.ToolBar.Height;
                }

                return height;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the visibility of the upper toolbar
        /// </summary>
        public bool UpperToolBarVisible
        {
            get { return Annotations.ToolBar.Visible; }
            set { Annotations.ToolBar.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the custom tooltip provider mechanism should be used.
        /// </summary>
        [DefaultValue(false)]
        public bool UseCustomTooltips
        {
            get
            {
                return this.useCustomTooltips;
            }

            set
            {
                this.useCustomTooltips = value;
                // The built-in tooltips and the timer-driven custom tooltips are exclusive.
                this.chart.ToolTips = !this.useCustomTooltips;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets or sets a value indicating whether the chart legend is visible.
        /// </summary>
        /// <returns>True if the chart legend is visible, otherwise false.</returns>
        public bool IsLegendVisible
        {
            get { return this.chart.LegendBox.Visible; }
            set { this.chart.LegendBox.Visible = value; }
        }

        /// <summary>
        /// Exports all visible series within <see cref="Chart"/> to a csv file.
        /// </summary>
        /// <param name="fileName">Specifies an export file name.</param>
        /// <param name="dataOrientation">
        /// Specifies the orientation of the data.
        /// </param>
        /// <exception cref="ArgumentNullException">The fileName is Null.</exception>
        /// <exception cref="ArgumentException"><paramref name="fileName"/> contains an embedded null character.</exception>
        protected virtual void ExportToCsv(string fileName, LcChart.CsvDataOrganization dataOrientation)
        {
            int numberOfXValues = 0;
            IEnumerable<TimeSpan> xTimeValuesDistinct = new List<TimeSpan>();
            IEnumerable<double> xValuesDistinct = new List<double>();

            List<int> visibleSeries = new List<int>();

            if (this.isTimeChart)
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null && serieInfo.Visible)
                    {
                        // All X values of the visible series are pooled and then de-duplicated in
                        // ascending order. These form the shared header axis of the export table.
                        xTimeValuesDistinct = xTimeValuesDistinct.Concat(((ISerieData)serieInfo).GetRawDataPoints().Select(point => point.XTime));
                        visibleSeries.Add(i);
                    }
                }

                xTimeValuesDistinct = new List<TimeSpan>(xTimeValuesDistinct.Distinct().OrderBy(value => value));
                numberOfXValues = xTimeValuesDistinct.Count();
            }
            else
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null && serieInfo.Visible)
                    {
                        xValuesDistinct = xValuesDistinct.Concat(((ISerieData)serieInfo).GetRawDataPoints().Select(point => point.X));
                        visibleSeries.Add(i);
                    }
                }

                xValuesDistinct = new List<double>(xValuesDistinct.Distinct().OrderBy(value => value));
                numberOfXValues = xValuesDistinct.Count();
            }

            string[,] exportArray = null;

            if (visibleSeries.Count > 0 && numberOfXValues > 0)
            {
                // Row 0 holds the X headers and column 0 the series descriptions, so the data
                // starts at index 1 in both dimensions. Example: 2 series with 3 distinct X values
                // give a 3 by 4 array.
                exportArray = new string[visibleSeries.Count + 1, numberOfXValues + 1];

                if (this.isTimeChart)
                {
                    for (int x = 0; x < numberOfXValues; x++)
                    {
                        exportArray[0, x + 1] = this.FormatTimeSpan(xTimeValuesDistinct.ElementAt(x));
                    }
                }
                else
                {
                    for (int x = 0; x < numberOfXValues; x++)
                    {
                        exportArray[0, x + 1] = xValuesDistinct.ElementAt(x).ToString(CultureInfo.InvariantCulture);
                    }
                }

                for (int i = 0; i < visibleSeries.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[visibleSeries[i]].Tag as SerieInfo;

                    if (serieInfo != null && serieInfo.Visible)
                    {
                        ISerieData dataInfo = serieInfo;
                        exportArray[i + 1, 0] = dataInfo.Description;

                        List<Telvimex.LC120.Core.DoublePoint> points = null;

                        if (dataInfo.GetRawDataPoints() != null)
                        {
                            points = new List<Telvimex.LC120.Core.DoublePoint>(dataInfo.GetRawDataPoints());
                        }
                        else
                        {
                            points = new List<Telvimex.LC120.Core.DoublePoint>();
                        }

                        if (this.isTimeChart)
                        {
                            for (int j = 0; j < xTimeValuesDistinct.Count(); j++)
                            {
                                // Each matched point is removed after it is written. A series with
                                // duplicate X values therefore fills the next occurrence instead
                                // of repeating the first, and the header still lists that X value
                                // only once.
                                var matchingPoints = points.Where(pPoints => (pPoints.XTime == xTimeValuesDistinct.ElementAt(j))).ToArray();

                                if (matchingPoints.Any())
                                {
                                    exportArray[i + 1, j + 1] = matchingPoints.First().Y.ToString(CultureInfo.InvariantCulture);
                                    points.Remove(matchingPoints.First());
                                }
                                else
                                {
                                    exportArray[i + 1, j + 1] = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < xValuesDistinct.Count(); j++)
                            {
                                var matchingPoints = points.Where(pPoints => (pPoints.X == xValuesDistinct.ElementAt(j)));

                                if (matchingPoints.Count() > 0)
                                {
                                    exportArray[i + 1, j + 1] = matchingPoints.First().Y.ToString(CultureInfo.InvariantCulture);
                                    points.Remove(matchingPoints.First());
                                }
                                else
                                {
                                    exportArray[i + 1, j + 1] = string.Empty;
                                }
                            }
                        }
                    }
                }
            }

            // The file is created even when nothing is visible. It is left empty because
            // exportArray stays null.
            using (var output = new StreamWriter(fileName, false, System.Text.Encoding.Unicode))
            {
                if (exportArray != null)
                {
                    switch (dataOrientation)
                    {
                        case CsvDataOrganization.Horizontal:
                            // Horizontal writes one line per series. Vertical walks columns first,
                            // writing one line per X value. The corner cell names both axis titles
                            // in the matching order.
                            exportArray[0, 0] = this.AxisY.Title.Text + @"\" + this.AxisX.Title.Text;

                            for (int i = 0; i < exportArray.GetLength(0); i++)
                            {
                                var outputBuilder = new StringBuilder();

                                for (int j = 0; j < exportArray.GetLength(1); j++)
                                {
                                    outputBuilder.Append(exportArray[i, j]);
                                    outputBuilder.Append('\t');
                                }

                                // Drops the trailing tab after the last cell.
                                outputBuilder.Remove(outputBuilder.Length - 1, 1);
                                output.WriteLine(outputBuilder.ToString());
                            }

                            break;

                        case CsvDataOrganization.Vertical:
                            exportArray[0, 0] = this.AxisX.Title.Text + @"\" + this.AxisY.Title.Text;

                            for (int j = 0; j < exportArray.GetLength(1); j++)
                            {
                                var outputBuilder = new StringBuilder();

                                for (int i = 0; i < exportArray.GetLength(0); i++)
                                {
                                    outputBuilder.Append(exportArray[i, j]);
                                    outputBuilder.Append('\t');
                                }

                                outputBuilder.Remove(outputBuilder.Length - 1, 1);
                                output.WriteLine(outputBuilder.ToString());
                            }

                            break;
                    }
                }
            }
        }

        #endregion Methods

        #region Private Methods

        /// <summary>
        /// Adds series to selection if the series isn't already selected.
        /// </summary>
        /// <param name="series">Series that should be selected.</param>
        private void AddToSelection(ISerieData series)
        {
            if (series != null)
            {
                List<ISerieData> selectedSeries = new List<ISerieData>();

                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null)
                    {
                        // Keeps the other selected series and adds the clicked one, then
                        // highlights only the clicked one. The others keep their current look.
                        if (serieInfo.IsSerieSelected && ((ISerieData)serieInfo).Id != series.Id)
                        {
                            selectedSeries.Add(serieInfo);
                        }

                        if (((ISerieData)serieInfo).Id == series.Id)
                        {
                            selectedSeries.Add(serieInfo);
                            this.HighLightSerie(this.chart.Series[i]);
                        }
                    }
                }

                this.RaiseSelectionChangedEvent(selectedSeries);
            }
        }

        /// <summary>
        /// Handles interactions with the annotation toolbar.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void AnnotationCommandExecuted(object sender, AnnotationCommandEventArgs e)
        {
            switch (e.ID)
            {
                case (int)CustomCommandCodes.PointSelection:
                    this.state = ChartActionState.PointSelection;
                    e.Handled = false;
                    break;

                case (int)CustomCommandCodes.RangeSelection:
                    // The AutoCheck commands toggle themselves before this handler runs, so
                    // Checked already holds the new state. Turning one mode on clears the other
                    // drawing modes so only one is active at a time.
                    if (Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Checked)
                    {
                        // means that range selection is activated
                        this.customTooltipsActive = false;

                        // deactivate other annotations modes (except for Hide unselected)
                        Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.Zoom].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Checked = false;

                        this.state = ChartActionState.RangeSelection;

                        // sets the shape of annotation
                        Annotations.NewObjectType = typeof(AnnotationRectangle);
                    }
                    else
                    {
                        this.customTooltipsActive = true;
                        this.state = this.defaultState;
                        Annotations.NewObjectType = null;
                    }

                    break;

                case (int)CustomCommandCodes.AreaMarking:
                    if (Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Checked)
                    {
                        this.customTooltipsActive = false;

                        // deactivate other annotation modes (except for hide unselected)
                        Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.Zoom].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Checked = false;

                        this.state = ChartActionState.AreaSelection;

                        // sets the shape of annotations
                        Annotations.NewObjectType = typeof(AnnotationRectangle);
                    }
                    else
                    {
                        this.customTooltipsActive = true;
                        this.state = this.defaultState;
                        Annotations.NewObjectType = null;
                    }

                    break;

                case (int)CustomCommandCodes.Zoom:
                    if (Annotations.Commands[(int)CustomCommandCodes.Zoom].Checked)
                    {
                        this.customTooltipsActive = false;

                        // deactivate other annotation modes (except for hide unselected)
                        Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Checked = false;

                        this.state = ChartActionState.Zoom;

                        // sets the shape of annotation
                        Annotations.NewObjectType = typeof(ChartFX.WinForms.Annotation.AnnotationRectangle);
                    }
                    else
                    {
                        this.customTooltipsActive = true;
                        this.state = this.defaultState;
                        Annotations.NewObjectType = null;
                    }

                    break;

                case (int)CustomCommandCodes.CancelZoom:
                    this.ResetZoom();
                    break;

                case (int)CustomCommandCodes.HideUnselected:
                    this.HideUnselected = !this.HideUnselected;
                    break;

                case (int)CustomCommandCodes.HideSelected:
                    this.HideSelected = !this.HideSelected;
                    break;

                case (int)CustomCommandCodes.AssignGroupByLineSegment:
                    if (Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Checked)
                    {
                        this.customTooltipsActive = false;

                        // deactivate other annotation modes
                        Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Checked = false;
                        Annotations.Commands[(int)CustomCommandCodes.Zoom].Checked = false;

                        this.state = ChartActionState.LineGroupAssignment;

                        // sets the shape of annotation
                        Annotations.NewObjectType = typeof(AnnotationArrow);
                    }
                    else
                    {
                        this.customTooltipsActive = true;
                        this.state = this.defaultState;
                        Annotations.NewObjectType = null;
                    }

                    break;

                case (int)CustomCommandCodes.ShowAxisScalingSettings:
                    this.ShowAxisScalingSettingsForm();
                    break;
            }
        }

        /// <summary>
        /// Implements any actions that need to be executed after a annotation object was created.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        protected override void AnnotationObjectCreated(object sender, AnnotationEventArgs e)
        {
            double xMin, yMin, xMax, yMax;
            // The value rectangle is computed up front for every state. Only area marking uses the
            // validity flag.
            bool validRectangleDrawn = this.PixelRectangleToValueRectangle(e.Object.ObjectBounds, out xMin, out yMin, out xMax, out yMax);

            switch (this.state)
            {
                case ChartActionState.RangeSelection:

                    // A plain click creates a zero-size rectangle. The refresh clears the drawn
                    // artefact before the temporary annotation is removed.
                    if (e.Object.ObjectBounds.Left == e.Object.ObjectBounds.Right && e.Object.ObjectBounds.Top == e.Object.ObjectBounds.Bottom)
                    {
                        this.chart.Refresh();
                    }

                    // Range, zoom and line annotations are only gestures. They are removed from
                    // both annotation lists before being acted on, so they never persist.
                    Annotations.List.Remove(e.Object);
                    Annotations.SelectionList.Remove(e.Object);

                    this.RectangularSelect(xMin, xMax, yMin, yMax);

                    // updating state
                    this.customTooltipsActive = true;

                    break;

                case ChartActionState.AreaSelection:
                    if (validRectangleDrawn)
                    {
                        this.InitializeAnnotationObject(e.Object);

                        // set active annotation command state
                        e.Object.Tag = new AnnotationObjectInfo(CustomCommandCodes.AreaMarking, this.GetIndexForMarkingArea());

                        // The mark is pinned by value corners so it follows zooming.
                        // HandleMarkingAreaCountChanged then rebuilds markAreas from all area
                        // annotations.
                        e.Object.Attach(xMin, yMax, xMax, yMin);
                        this.HandleMarkingAreaCountChanged(true);
                    }
                    else
                    {
                        e.Object.Detach();

                        Annotations.List.Remove(e.Object);
                        Annotations.SelectionList.Remove(e.Object);
                    }

                    // updating state
                    this.customTooltipsActive = true;

                    break;

                case ChartActionState.Zoom:
                    Annotations.List.Remove(e.Object);
                    Annotations.SelectionList.Remove(e.Object);

                    var rectangle = e.Object.ObjectBounds;

                    this.ZoomToWindow(rectangle);

                    // updating state
                    this.customTooltipsActive = true;

                    break;

                case ChartActionState.LineGroupAssignment:
                    if (e.Object.ObjectBounds.Left == e.Object.ObjectBounds.Right && e.Object.ObjectBounds.Top == e.Object.ObjectBounds.Bottom)
                    {
                        this.chart.Refresh();
                    }

                    Annotations.List.Remove(e.Object);
                    Annotations.SelectionList.Remove(e.Object);
                    // The arrow's bounding box stands in for the drawn line. Its corners are
                    // converted as the start at the top-left and the end at the bottom-right.
                    // Whether the direction of the drawn line matters depends on how ChartFX
                    // normalizes ObjectBounds.
                    bool lineGroupSelection = this.LineSegmentSelect(this.AxisX.PixelToValue(e.Object.ObjectBounds.Left), this.AxisX.PixelToValue(e.Object.ObjectBounds.Left + e.Object.ObjectBounds.Width), this.AxisY.PixelToValue(e.Object.ObjectBounds.Top), this.AxisY.PixelToValue(e.Object.ObjectBounds.Top + e.Object.ObjectBounds.Height));

                    // updating state
                    this.customTooltipsActive = true;

                    if (lineGroupSelection)
                    {
                        // Once a group line has hit series, hiding the selection is switched off
                        // so the newly selected series are visible before AssignGroup is raised.
                        this.HideSelected = false;
                        this.OnAssignGroup(EventArgs.Empty);
                    }

                    break;

                default:
                    Annotations.List.Remove(e.Object);
                    Annotations.SelectionList.Remove(e.Object);
                    break;
            }

            // updating state
            this.state = this.defaultState;

            // active annotation command state
            Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Checked = false;
            Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Checked = false;
            Annotations.Commands[(int)CustomCommandCodes.Zoom].Checked = false;
            Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Checked = false;
        }

        /// <summary>
        /// Handles actions that should be executed the annotation created by this control instance is deleted.
        /// </summary>
        /// <param name="sender">Object instance that raised this event.</param>
        /// <param name="e">Contains the event data.</param>
        private void AnnotationObjectDeleted(object sender, EventArgs e)
        {
            this.HandleMarkingAreaCountChanged(true);
            this.AdaptChartScale();
        }

        /// <summary>
        /// Updates the list of mark areas if a user selected a annotation.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void AnnotationSelectionChanged(object sender, EventArgs e)
        {
            // here it is possible that the user has resized or moved a mark area
            bool annotationChanged = false;

            // check if a user is resized or moved an area
            for (int i = 0; i < Annotations.SelectionList.Count; i++)
            {
                var annotationPair = Annotations.SelectionList[i].Tag as AnnotationObjectInfo;

                if (annotationPair != null && annotationPair.CreatedBy == CustomCommandCodes.AreaMarking)
                {
                    // The loop only checks whether any selected area mark moved or was resized. If
                    // one did, all area marks are re-read from pixel bounds below.
                    var area = this.markAreas.Where(a => a.Index == annotationPair.Index).FirstOrDefault();

                    if (area != null)
                    {
                        Density xMinValue, yMinValue, xMaxValue, yMaxValue;
                        this.PixelRectangleToValueRectangle(Annotations.SelectionList[i].ObjectBounds, out xMinValue, out yMinValue, out xMaxValue, out yMaxValue);

                        if (!area.IsEqual(xMinValue, xMaxValue, yMinValue, yMaxValue))
                        {
                            annotationChanged = true;
                            break;
                        }
                    }
                }
            }

            // updating markAreas list
            if (annotationChanged)
            {
                this.markAreas.Clear();
                bool areaRemoved = false;

                // update areas
                for (int i = 0; i < Annotations.List.Count; i++)
                {
                    var annotationPair = Annotations.List[i].Tag as AnnotationObjectInfo;

                    if (annotationPair != null && annotationPair.CreatedBy == CustomCommandCodes.AreaMarking)
                    {
                        Density xMinValue, yMinValue, xMaxValue, yMaxValue;

                        // An area dragged fully outside the axes or collapsed to zero size is
                        // detached and removed instead of being kept.
                        if (this.PixelRectangleToValueRectangle(Annotations.List[i].ObjectBounds, out xMinValue, out yMinValue, out xMaxValue, out yMaxValue))
                        {
                            Annotations.List[i].Attach(xMinValue, yMaxValue, xMaxValue, yMinValue);

                            // update the mark area dataSource
                            MarkArea markArea = new MarkArea(xMinValue, xMaxValue, yMinValue, yMaxValue, annotationPair.Index);
                            this.markAreas.Add(markArea);
                        }
                        else
                        {
                            Annotations.List[i].Detach();
                            var reference = Annotations.List[i];
                            Annotations.List.Remove(reference);

                            if (Annotations.SelectionList.Contains(reference))
                            {
                                Annotations.SelectionList.Remove(reference);
                            }

                            // The next annotation now sits at this index.
                            areaRemoved = true;
                            i--;
                        }
                    }
                }

                if (areaRemoved)
                {
                    this.HandleMarkingAreaCountChanged(false);
                }

                this.RaiseMarkAreaChangedEvent();

                // adapt current chart scale
                this.AdaptChartScale();
            }
        }
        private void Annotations_MouseDown(object sender, MouseEventArgs e)
        {
            this.customTooltipsActive = false;
        }

        private void Annotations_MouseUp(object sender, MouseEventArgs e)
        {
            this.customTooltipsActive = true;
        }

        /// <summary>
        /// Updates some variables if a the mouse is moved on the ChartControl.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void AnnotationsMouseMove(object sender, MouseEventArgs e)
        {
            if (this.chart.Series.Count > 0)
            {
                // Each move restarts the timer, so the tooltip hit test runs only after the cursor
                // has rested for one timer interval. It is suppressed while a drawing gesture is
                // in progress.
                if (this.useCustomTooltips && this.customTooltipsActive && e.Location != this.currentAnnotationCursorPosition)
                {
                    this.toolTipTimer.Stop();
                    this.toolTipTimer.Start();
                }

                this.currentAnnotationCursorPosition = e.Location;
            }
        }

        /// <summary>
        /// Reacts on user commands.
        /// </summary>
        /// <param name="sender">Object instance that raised this event.</param>
        /// <param name="e">Contains the event data.</param>
        protected override void ChartCommandExecuted(object sender, CommandUIEventArgs e)
        {
            switch (e.CommandId)
            {
                case (int)CustomCommandCodes.ExportAsImage:
                    this.ExportAsImage();
                    break;

                case (int)CustomCommandCodes.CopyToClipboard:
                    this.ExportToClipBoard();
                    break;

                case (int)CustomCommandCodes.ExportToTxtAsRows:
                    using (var saveDialog = new SaveFileDialog())
                    {
                        saveDialog.Filter = "Text files (*.txt)|*.txt";
                        saveDialog.RestoreDirectory = true;

                        if (saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.ExportToCsv(saveDialog.FileName, LcChart.CsvDataOrganization.Horizontal);
                        }
                    }

                    break;

                case (int)CustomCommandCodes.ExportToTxtAsColumns:
                    using (var saveDialog = new SaveFileDialog())
                    {
                        saveDialog.Filter = "Text files (*.txt)|*.txt";
                        saveDialog.RestoreDirectory = true;

                        if (saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.ExportToCsv(saveDialog.FileName, LcChart.CsvDataOrganization.Vertical);
                        }
                    }

                    break;

                case (int)CustomCommandCodes.ShowLegend:
                    if (!this.chart.LegendBox.Visible)
                    {
                        this.chart.Commands[e.CommandId].Text = Properties.Resources.HideLegendCommandCaption;
                        this.chart.LegendBox.Visible = true;
                        this.RefreshLegend();
                    }
                    else
                    {
                        this.chart.Commands[e.CommandId].Text = Properties.Resources.ShowLegendCommandCaption;
                        this.chart.LegendBox.Visible = false;
                    }

                    break;
            }
        }

        /// <summary>
        /// Updates the format of the axis label.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="axisLabelEventArgs">Event parameter.</param>
        private void ChartOnGetAxisLabel(object sender, AxisLabelEventArgs axisLabelEventArgs)
        {
            // Only DateTime axes are rewritten. The tick text is parsed back to a date and shown
            // as the time since initialTimeAxisValue. Text that cannot be parsed gives an empty
            // label.
            if (axisLabelEventArgs.Axis.DataFormat.Format != AxisFormat.DateTime ||
                axisLabelEventArgs.Axis.DataFormat.Format != AxisFormat.DateTime)
            {
                return;
            }

            string stringValue = axisLabelEventArgs.Text;

            DateTime parsedTime;

            if (DateTime.TryParse(stringValue, axisLabelEventArgs.Axis.LabelsFormat.Culture.DateTimeFormat, DateTimeStyles.None, out parsedTime))
            {
                var actualTimeVal = parsedTime - this.initialTimeAxisValue;
                axisLabelEventArgs.Text = this.FormatTimeSpan(actualTimeVal);
            }
            else
            {
                axisLabelEventArgs.Text = string.Empty;
            }
        }

        /// <summary>
        /// Stores the mouse position on the chart if a user presses the left mouse button while cursor is over chart.
        /// </summary>
        /// <param name="sender">Object instance that raised this event.</param>
        /// <param name="e">Contains event data.</param>
        private void Chart_MouseDown(object sender, HitTestEventArgs e)
        {
            this.mouseDownPoint = e.Location;
        }

        /// <summary>
        /// Handles actions that should be executed if the mouse button is up and the actual mouse cursor is over chart.
        /// Only if no annotation state is active:
        /// Checks if series are selected or not after a user click on a series point.
        /// The series becomes selected if already selected then the series become unselected.
        /// </summary>
        /// <param name="sender">Object instance that raised this event.</param>
        /// <param name="e">Contains event data.</param>
        private void Chart_MouseUp(object sender, HitTestEventArgs e)
        {
            // Click selection happens only in point-selection mode, and only when the mouse did
            // not move between down and up. That way drags and legend clicks do not change the
            // selection.
            if ((this.state == ChartActionState.PointSelection) && (e.Location == this.mouseDownPoint) && !(e.Object is LegendBox) && (e.Series > -1))
            {
                SerieInfo infoInSelection = this.chart.Series[e.Series].Tag as SerieInfo;

                if (infoInSelection != null)
                {
                    if (!infoInSelection.IgnoreInSelection)
                    {
                        // The test is an exact match with Control. Ctrl combined with Shift or Alt
                        // falls through to a single selection.
                        if (ModifierKeys == Keys.Control)
                        {
                            // handling control click
                            if (infoInSelection.IsSerieSelected)
                            {
                                this.RemoveFromSelection(infoInSelection);
                            }
                            else
                            {
                                this.AddToSelection(infoInSelection);
                            }
                        }
                        else
                        {
                            // handling normal click
                            this.SelecSingleSeries(infoInSelection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when a user clicks on a filter.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void FilterCheckboxClicked(object sender, EventArgs e)
        {
            var checkBox = sender as CheckBox;

            // evaluate new visibility value
            if (checkBox != null)
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    // The tag is cast without a null check. A series without a SerieInfo tag would
                    // throw here.
                    if (((ISerieData)serieInfo).DyeName == checkBox.Text)
                    {
                        this.SetSerieVisibility(serieInfo);
                    }
                }
            }

            this.RefreshLegend();

            this.RefreshSelectedDyesSettings();

            if (this.FilterChanged != null)
            {
                this.FilterChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Applies the default settings to an annotation object created by this control.
        /// </summary>
        /// <param name="annotationObject">The annotation object to initialize.</param>
        private void InitializeAnnotationObject(AnnotationObject annotationObject)
        {
            annotationObject.Color = this.defaultSelectionBackColor;
            annotationObject.AllowModify = true;
            annotationObject.AllowMove = true;
            annotationObject.PlotAreaOnly = true;
        }

        /// <summary>
        /// Initializes the annotation commands and the context menu of the chart.
        /// </summary>
        protected override void InitializeCommands()
        {
            var rangeCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.RangeSelection);
            rangeCommand.Text = "Selection";
            rangeCommand.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            rangeCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Selection, 16, 16));

            var areaMarkingCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.AreaMarking);
            areaMarkingCommand.Text = "Area Marker";
            areaMarkingCommand.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            areaMarkingCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Icon_AreaMarker, 16, 16));

            var zoomComman = new ChartFX.WinForms.Command((int)CustomCommandCodes.Zoom);
            zoomComman.Text = "Zoom";
            zoomComman.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            zoomComman.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Icon_Zoom, 16, 16));

            var cancelZoomCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.CancelZoom);
            cancelZoomCommand.Text = "Cancel Zoom";
            cancelZoomCommand.Style = ChartFX.WinForms.CommandStyles.Toolbar;
            cancelZoomCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Icon_Zoom_cancel, 16, 16));

            var hideSelectionCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.HideUnselected);
            hideSelectionCommand.Text = "Show Selection";
            hideSelectionCommand.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            hideSelectionCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Icon_Hide_unselected, 16, 16));

            var hideUnselectionCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.HideSelected);
            hideUnselectionCommand.Text = "Hide Selection";
            hideUnselectionCommand.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            hideUnselectionCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.Icon_Hide_selected, 16, 16));

            var scaleCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.ShowAxisScalingSettings);
            scaleCommand.Text = "Y Axis Scaling";
            scaleCommand.Style = ChartFX.WinForms.CommandStyles.OwnerDrawn;
            scaleCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.AxisSettings, 16, 16));
            scaleCommand.Enabled = false;

            var lineSegmentGroupAssignmentCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.AssignGroupByLineSegment);
            lineSegmentGroupAssignmentCommand.Text = "Assign Group by Line Segment";
            lineSegmentGroupAssignmentCommand.Style = ChartFX.WinForms.CommandStyles.AutoCheck | ChartFX.WinForms.CommandStyles.Toolbar;
            lineSegmentGroupAssignmentCommand.ImageIndex = Annotations.Commands.AppendImage(new Bitmap(Properties.Resources.AssignGroupByLine, 16, 16));

            var exportCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.Export);
            exportCommand.Text = "Export";
            exportCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            exportCommand.ImageIndex = 1;

            var exportImageCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.ExportAsImage);
            exportImageCommand.Text = "As Image";
            exportImageCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            exportImageCommand.ImageIndex = 1;

            var exportCsvCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.ExportToTxt);
            exportCsvCommand.Text = "As Text File";
            exportCsvCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            exportCsvCommand.ImageIndex = 1;

            var exportTransposedCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.ExportToTxtAsRows);
            exportTransposedCommand.Text = "Samples as Rows";
            exportTransposedCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            exportTransposedCommand.ImageIndex = 1;

            var exportNotTransposedCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.ExportToTxtAsColumns);
            exportNotTransposedCommand.Text = "Samples as Columns";
            exportNotTransposedCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            exportNotTransposedCommand.ImageIndex = 1;

            var copyToClipboardCommand = new ChartFX.WinForms.Command((int)CustomCommandCodes.CopyToClipboard);
            copyToClipboardCommand.Text = "Copy";
            copyToClipboardCommand.Style = ChartFX.WinForms.CommandStyles.Radio;
            copyToClipboardCommand.ImageIndex = 1;

            var showOrHideLegendCommand = new Command((int)CustomCommandCodes.ShowLegend);
            showOrHideLegendCommand.Text = Properties.Resources.ShowLegendCommandCaption;
            showOrHideLegendCommand.Style = CommandStyles.Radio;

            // injecting commands
            Annotations.Commands.Add(rangeCommand);
            Annotations.Commands.Add(areaMarkingCommand);
            Annotations.Commands.Add(zoomComman);
            Annotations.Commands.Add(cancelZoomCommand);
            Annotations.Commands.Add(hideSelectionCommand);
            Annotations.Commands.Add(hideUnselectionCommand);
            Annotations.Commands.Add(scaleCommand);
            Annotations.Commands.Add(lineSegmentGroupAssignmentCommand);
            this.chart.Commands.Add(exportCommand);
            this.chart.Commands.Add(exportImageCommand);
            this.chart.Commands.Add(exportCsvCommand);
            this.chart.Commands.Add(exportTransposedCommand);
            this.chart.Commands.Add(exportNotTransposedCommand);

            // assigning sub commands to menu entries
            exportCommand.SubCommands.Add(exportImageCommand.ID);
            exportCommand.SubCommands.Add(exportCsvCommand.ID);
            exportCsvCommand.SubCommands.Add(exportTransposedCommand.ID);
            exportCsvCommand.SubCommands.Add(exportNotTransposedCommand.ID);

            // injecting commands
            this.chart.Commands.Add(copyToClipboardCommand);
            this.chart.Commands.Add(showOrHideLegendCommand);

            // context menu association
            this.chart.Commands[29474].SubCommands.Add(copyToClipboardCommand.ID);
            this.chart.Commands[29474].SubCommands.Add(exportCommand.ID);
            this.chart.Commands[29474].SubCommands.Add(showOrHideLegendCommand.ID);
            this.chart.Commands[29473].SubCommands.Add(copyToClipboardCommand.ID);
            this.chart.Commands[29473].SubCommands.Add(exportCommand.ID);
            this.chart.Commands[29473].SubCommands.Add(showOrHideLegendCommand.ID);

            // replace the sub commands of the show all command
            Annotations.Commands[25884].SubCommands.Clear();
            Annotations.Commands[25884].SubCommands.Add(25883);
        }

        /// <summary>
        /// Evaluates if the filter toolbar contains a checkbox with a text property equal to the given parameter.
        /// </summary>
        /// <param name="p">Text of a possible checkbox on the filter toolbar.</param>
        /// <returns>True if the filter toolbar contains a unchecked checkbox with a text property equal to the given parameter.</returns>
        private bool IsDyeFiltered(string p)
        {
            bool isFiltered = false;

            if (!string.IsNullOrWhiteSpace(p))
            {
                // An unknown or blank dye name is never treated as filtered.
                foreach (var c in this.filterPanel.Controls)
                {
                    var checkBox = c as CheckBox;

                    if (checkBox != null)
                    {
                        if (checkBox.Text == p)
                        {
                            isFiltered = !checkBox.Checked;
                        }
                    }
                }
            }

            return isFiltered;
        }

        /// <summary>
        /// Reformat the actual time value of a TimeSpan.
        /// </summary>
        /// <param name="actualTimeVal">TimeSpan value that should be formated.</param>
        /// <returns>Formated string according to the <see cref="AxisLabelTimeFormat"/> property.</returns>
        private string FormatTimeSpan(TimeSpan actualTimeVal)
        {
            string labelText;

            // Spans of a day or more are shown as total hours so the hours do not wrap. Example:
            // 26 h 5 min 3 s gives "26:05:03".
            if (actualTimeVal.TotalDays < 1)
            {
                labelText = actualTimeVal.ToString(this.axisLabelTimeFormat, CultureInfo.InvariantCulture);
            }
            else
            {
                labelText = string.Format(CultureInfo.InvariantCulture, @"{0}:{1}", (int)actualTimeVal.TotalHours, actualTimeVal.ToString("mm\\:ss", CultureInfo.InvariantCulture));
            }

            return labelText;
        }

        /// <summary>
        /// Raises <see cref="MarkedAreasChanged"/> event.
        /// </summary>
        private void RaiseMarkAreaChangedEvent()
        {
            if (this.MarkedAreasChanged != null)
            {
                this.MarkedAreasChanged(this, new MarkedAreasChangedEventArgs(this.markAreas));
            }
        }

        /// <summary>
        /// Provides custom legend items.
        /// </summary>
        /// <param name="e">Contains the custom legend items.</param>
        private void OnLegendRefresh(LegendRefreshEventArgs e)
        {
            if (this.LegendRefresh != null)
            {
                this.LegendRefresh(this, e);
            }
        }

        /// <summary>
        /// Refreshes dye desplayed in the filter panel according to the order in the <see cref="DyeOrderDefinition"/> collection.
        /// </summary>
        private void RefreshDyeFilter()
        {
            int currentX = DyeCheckBoxSpacing;

            // Check boxes are laid out left to right in DyeOrderDefinition order, with
            // DyeCheckBoxSpacing pixels before the first and between each pair.
            var orderedFilterSelections = this.filterPanel.Controls.OfType<CheckBox>().OrderBy(c => c.Text, this.dyeComparer);

            foreach (var filterSelection in orderedFilterSelections)
            {
                CheckBox checkBox = filterSelection as CheckBox;

                if (checkBox != null)
                {
                    checkBox.Location = new Point(currentX, 0);
                    currentX += checkBox.Width + LcChart.DyeCheckBoxSpacing;
                }
            }
        }

        /// <summary>
        /// Checks the number of dyes. If more than one, the ones assigned to the currently highlited serie are shown.
        /// </summary>
        /// <param name="dyeName">Name of the dye</param>
        private void RegisterDye(string dyeName)
        {
            this.AddToFilter(dyeName);

            this.AddDashStyleToDye(dyeName);

            this.RefreshLegend();
        }

        /// <summary>
        /// Removes the filter from the panel control.
        /// </summary>
        /// <param name="key">Name of the dye.</param>
        private void RemoveFilter(string key)
        {
            for (int i = this.filterPanel.Controls.Count - 1; i >= 0; i--)
            {
                CheckBox checkBox = this.filterPanel.Controls[i] as CheckBox;

                // search for a element with a matching Text property
                if (checkBox != null && checkBox.Text == key)
                {
                    // detach from EventHandler
                    checkBox.CheckedChanged -= this.FilterCheckboxClicked;

                    // Remove CheckBox from the filter panel control
                    this.filterPanel.Controls.RemoveAt(i);
                }
            }

            this.RefreshDyeFilter();
        }

        /// <summary>
        /// Evaluates if lineA intersects lineB.
        /// </summary>
        /// <param name="lineAStartX">The x coordinate of the starting point of the first line.</param>
        /// <param name="lineAStartY">The y coordinate of the starting point of the first line.</param>
        /// <param name="lineAEndX">The x coordinate of the ending point of the first line.</param>
        /// <param name="lineAEndY">The y coordinate of the ending point of the first line.</param>
        /// <param name="lineBStartX">The x coordinate of the starting point of the second line.</param>
        /// <param name="lineBStartY">The y coordinate of the starting point of the second line.</param>
        /// <param name="lineBEndX">The x coordinate of the ending point of the second line.</param>
        /// <param name="lineBEndY">The y coordinate of the ending point of the second line.</param>
        /// <returns>Returns true if the first line intersects the second line otherwise returns false.</returns>
        private bool AreSegmentsIntersecting(double lineAStartX, double lineAStartY, double lineAEndX, double lineAEndY, double lineBStartX, double lineBStartY, double lineBEndX, double lineBEndY)
        {
            bool isIntersecting = false;

            double deltaX1 = lineAEndX - lineAStartX;
            double deltaY1 = lineAEndY - lineAStartY;
            double deltaX2 = lineBEndX - lineBStartX;
            double deltaY2 = lineBEndY - lineBStartY;

            // Solves the two segment equations with Cramer's rule. If the segments are parallel or
            // collinear, the shared denominator is zero, s and t become infinity or NaN, and every
            // comparison below fails, so parallel segments never count as intersecting. Example: A
            // from (0,0) to (2,2) and B from (0,2) to (2,0) give a denominator of 8, with s = 0.5
            // and t = 0.5, which is an intersection.
            double s = (-deltaY1 * (lineAStartX - lineBStartX) + deltaX1 * (lineAStartY - lineBStartY)) / (-deltaX2 * deltaY1 + deltaX1 * deltaY2);
            double t = (deltaX2 * (lineAStartY - lineBStartY) - deltaY2 * (lineAStartX - lineBStartX)) / (-deltaX2 * deltaY1 + deltaX1 * deltaY2);

            // if 0 ≤ s ≤ 1 and 0 ≤ t ≤ 1 we have an intersection of the to given lines
            if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
            {
                isIntersecting = true;
            }

            return isIntersecting;
        }

        /// <summary>
        /// Evaluates if a line segment intersects a rectangle.
        /// </summary>
        /// <param name="rectangleMinX">The min x value of the rectangle.</param>
        /// <param name="rectangleMinY">The min y value of the rectangle.</param>
        /// <param name="rectangleMaxX">The max x value of the rectangle.</param>
        /// <param name="rectangleMaxY">The max y value of the rectangle.</param>
        /// <param name="p1x">The x coordinate of the starting point.</param>
        /// <param name="p1y">The y coordinate of the starting point.</param>
        /// <param name="p2x">The x coordinate of the ending point.</param>
        /// <param name="p2y">The y coordinate of the ending point.</param>
        /// <returns>Returns <see langword="true"/> if the line segment intersects the rectangle.</returns>
        private bool SegmentIntersectRectangle(double rectangleMinX, double rectangleMinY, double rectangleMaxX, double rectangleMaxY, double p1x, double p1y, double p2x, double p2y)
        {
            // Clips the segment to the rectangle's X range first. If that range becomes empty, the
            // segment lies fully left or right of the rectangle.
            double clampXMin = p1x;
            double clampXMax = p2x;

            if (p1x > p2x)
            {
                clampXMin = p2x;
                clampXMax = p1x;
            }

            if (clampXMax > rectangleMaxX)
            {
                clampXMax = rectangleMaxX;
            }

            if (clampXMin < rectangleMinX)
            {
                clampXMin = rectangleMinX;
            }

            if (clampXMin > clampXMax)
            {
                return false;
            }

            double clampYMin = p1y;
            double clampYMax = p2y;

            // For a non-vertical segment, the Y values are recomputed on the line at the clipped X
            // bounds. A vertical segment or a single point keeps its own Y ends. Example: a
            // segment from (0,0) to (10,10) clipped to X 2..4 gives Y 2..4.
            double deltaX = p2x - p1x;

            // points are same in case of a point selection
            if (Math.Abs(deltaX) > Double.Epsilon)
            {
                double slope = (p2y - p1y) / deltaX;
                double constantB = p1y - slope * p1x;

                clampYMin = slope * clampXMin + constantB;
                clampYMax = slope * clampXMax + constantB;
            }

            // A falling slope yields Y values in reverse order, so they are swapped before being
            // compared with the rectangle's Y range.
            if (clampYMin > clampYMax)
            {
                double tempValue = clampYMax;
                clampYMax = clampYMin;
                clampYMin = tempValue;
            }

            if (clampYMax > rectangleMaxY)
            {
                clampYMax = rectangleMaxY;
            }

            if (clampYMin < rectangleMinY)
            {
                clampYMin = rectangleMinY;
            }

            if (clampYMin > clampYMax)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dyes without a dash style entry fall back to a solid line.
        /// </summary>
        private void SetSerieDashStyle(SerieInfo info)
        {
            if (this.dyeDashStylePairs.ContainsKey(((ISerieData)info).DyeName))
            {
                info.DashStyle = (DashStyle)this.dyeDashStylePairs[((ISerieData)info).DyeName];
            }
            else
            {
                info.DashStyle = DashStyle.Solid;
            }
        }

        /// <summary>
        /// Manages the visibility of series.
        /// </summary>
        /// <param name="seriesInfo">Series to manage visibility</param>
        private void SetSerieVisibility(SerieInfo seriesInfo)
        {
            if (seriesInfo != null)
            {
                bool visible = true;

                // Series that ignore selection are forced visible regardless of filter, exclusion
                // or hide mode.
                if (seriesInfo.IgnoreInSelection)
                {
                    // series should always be visible
                    seriesInfo.Visible = true;
                    return;
                }

                // Exclusion takes priority, then the dye filter, then the hide modes. HideSelected
                // and HideUnselected are mutually exclusive, so only one of the last two branches
                // can apply.
                if (((ISerieData)seriesInfo).Excluded)
                {
                    visible = false;
                }
                else if (this.IsDyeFiltered(((ISerieData)seriesInfo).DyeName))
                {
                    visible = false;
                }
                else if (this.hideUnselectedSeries)
                {
                    if (!seriesInfo.IsSerieSelected)
                    {
                        visible = false;
                    }
                }
                else if (this.hideSelectedSeries && seriesInfo.IsSerieSelected)
                {
                    visible = false;
                }

                seriesInfo.Visible = visible;
                this.UpdateCommandsState();
            }
        }

        /// <summary>
        /// Unselects some series.
        /// </summary>
        /// <param name="serie">Serie that should be unselected.</param>
        private void UnHighLightSerie(SeriesAttributes serie)
        {
            if (serie.Line.Width != this.unselectedSerieWidth)
            {
                serie.Line.Width = this.unselectedSerieWidth;
            }

            Color c = serie.Color;

            if (c.A != this.alphaPartUnselectedSerieColor)
            {
                serie.Color = Color.FromArgb(this.alphaPartUnselectedSerieColor, serie.Color);
            }
        }

        /// <summary>
        /// Handles the unregister of a dye that is no longer used.
        /// </summary>
        /// <param name="dyeName">Name of the dye that is no longer used.</param>
        private void UnregisterDye(string dyeName)
        {
            this.RemoveFilter(dyeName);
            this.dyeDashStylePairs.Remove(dyeName);
            this.RefreshLegend();
        }

        /// <summary>
        /// Updates all series dash styles.
        /// </summary>
        private void UpdateDashStyle()
        {
            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                if (serieInfo != null)
                {
                    this.SetSerieDashStyle(serieInfo);
                }
            }
        }

        /// <summary>
        /// Updates the toolbar according to the <c>enable*</c> boolean fields.
        /// </summary>
        private void UpdateToolbar()
        {
            // The toolbar is rebuilt from scratch each time. A separator (-1) is inserted only
            // after a non-empty group, and the toolbar is hidden when no item remains.
            Annotations.ToolBar.Clear();

            int currentToolBarItems = 0;

            if (this.EnableRangeSelection)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.RangeSelection));
                currentToolBarItems += 1;
            }

            if (this.enableHidingNonSelected)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.HideUnselected));
                currentToolBarItems += 1;
            }

            if (this.enableHidingSelected)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.HideSelected));
                currentToolBarItems += 1;
            }

            if (currentToolBarItems > 0)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem(ToggleSeparatorID));
                currentToolBarItems += 1;
            }

            if (this.enableAreaMarking)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.AreaMarking));
                currentToolBarItems += 1;
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem(ToggleSeparatorID));
                currentToolBarItems += 1;
            }

            if (this.EnableZooming)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.Zoom));
                currentToolBarItems += 1;
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.CancelZoom));
                currentToolBarItems += 1;
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem(ToggleSeparatorID));
                currentToolBarItems += 1;
            }

            if (this.EnableAxisScaling)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.ShowAxisScalingSettings));
                currentToolBarItems += 1;
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem(ToggleSeparatorID));
                currentToolBarItems += 1;
            }

            if (this.EnableGroupAssignment)
            {
                Annotations.ToolBar.Insert(currentToolBarItems, new ToolBarItem((int)CustomCommandCodes.AssignGroupByLineSegment));
                currentToolBarItems += 1;
            }

            if (currentToolBarItems > 0)
            {
                Annotations.ToolBar.Visible = true;
            }
            else
            {
                Annotations.ToolBar.Visible = false;
            }

            // Export command
            if (this.EnableExport)
            {
                // The context-menu entries are toggled idempotently, so repeated calls do not
                // duplicate or fail.
                if (!this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.Export))
                {
                    this.chart.Commands[29474].SubCommands.Add((int)CustomCommandCodes.Export);
                }
            }
            else
            {
                if (this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.Export))
                {
                    this.chart.Commands[29474].SubCommands.RemoveAt(this.chart.Commands[29474].SubCommands.IndexOf((int)CustomCommandCodes.Export));
                }
            }

            // Copy to Clipboard Command
            if (this.EnableCopyToClipboard)
            {
                if (!this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.CopyToClipboard))
                {
                    this.chart.Commands[29474].SubCommands.Add((int)CustomCommandCodes.CopyToClipboard);
                }
            }
            else
            {
                if (this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.CopyToClipboard))
                {
                    this.chart.Commands[29474].SubCommands.RemoveAt(this.chart.Commands[29474].SubCommands.IndexOf((int)CustomCommandCodes.CopyToClipboard));
                }
            }

            // Show/Hide Legend Command
            if (this.enableShowLegend)
            {
                if (!this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.ShowLegend))
                {
                    this.chart.Commands[29474].SubCommands.Add((int)CustomCommandCodes.ShowLegend);
                }
            }
            else
            {
                if (this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.ShowLegend))
                {
                    this.chart.Commands[29474].SubCommands.RemoveAt(this.chart.Commands[29474].SubCommands.IndexOf((int)CustomCommandCodes.ShowLegend));
                }
            }

            this.UpdateCommandsState();
        }

        /// <summary>
        /// Gets the legend items.
        /// </summary>
        /// <returns>An enumerable collection of items to add to the legend.</returns>
        private IEnumerable<CustomLegendItem> CreateLegendItems()
        {
            // retrieve the currently shown dyes
            IEnumerable<string> shownDyeValues = this.filterPanel.Controls.OfType<CheckBox>().Where(c => c.Checked).OrderBy(c => c.Location.X).Select(c => c.Text);

            // The legend lists only the checked dyes, in on-screen order. The dictionary lookup
            // throws if a shown dye has no dash style entry.
            List<CustomLegendItem> items = new List<CustomLegendItem>();

            foreach (string dyeName in shownDyeValues)
            {
                CustomLegendItem item = new CustomLegendItem();
                item.Text = dyeName;
                item.Color = Color.Black;
                DashStyle dyeDashStyle = (DashStyle)this.dyeDashStylePairs[dyeName];

                // Dash gets a bitmap instead of a drawn line sample.
                if (dyeDashStyle == DashStyle.Dash)
                {
                    item.Picture = Telvimex.LC120.ControlKit.Properties.Resources.DashStyleDash;
                }
                else
                {
                    item.ShowLine = true;
                    item.Attributes.Line.Style = dyeDashStyle;
                }

                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Shows the dialog for the scaling settings of the y-axis.
        /// </summary>
        private void ShowAxisScalingSettingsForm()
        {
            // The scaling options are captured from the current Y-axis once and reused for later
            // dialogs. A manual result is kept and skips AdaptChartScale.
            if (this.chartScalingOptions == null)
            {
                this.chartScalingOptions = this.CollectCurrentScalingOptions();
            }

            using (var axisScalingForm = new Charts.AxisScalingSettingsForm(this.AxisY, this.chartScalingOptions))
            {
                if (axisScalingForm.ShowDialog() == DialogResult.OK)
                {
                    // A clone is stored so later edits in a dialog do not change the active
                    // settings until the user confirms.
                    this.chartScalingOptions = axisScalingForm.ScalingSettings.Clone() as Charts.AxisScalingOptionsDataSource;

                    if (this.chartScalingOptions.ScalingMode == Charts.ScalingMode.Automatic)
                    {
                        // just update the scale settings, if the user decides that the user results datas should be regarded
                        this.AdaptChartScale();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a collection of the current scaling settings.
        /// </summary>
        /// <returns>A instance of <see cref="Charts.AxisScalingOptionsDataSource"/> that contains the current scaling settings collected over the <see cref="Chart"/>.</returns>
        private Charts.AxisScalingOptionsDataSource CollectCurrentScalingOptions()
        {
            Charts.AxisScalingOptionsDataSource result = new Charts.AxisScalingOptionsDataSource();

            // With no series, the default options are returned instead of the axis range.
            if (this.chart.Series.Count > 0)
            {
                result = new Charts.AxisScalingOptionsDataSource
                {
                    Maximum = (Decimal)this.chart.AxisY.Max,
                    Minimum = (Decimal)this.chart.AxisY.Min,
                    ScalingMode = Charts.ScalingMode.Automatic,
                    OriginalMaximum = this.chart.AxisY.Max,
                    OriginalMinimum = this.chart.AxisY.Min
                };
            }

            return result;
        }

        /// <summary>
        /// Updates commands state.
        /// </summary>
        private void UpdateCommandsState()
        {
            // Every drawing, export, legend and copy command is disabled while no series is
            // visible.
            bool anySeriesVisible = this.chart.Series.Cast<SeriesAttributes>().Any(s => s.Visible);

            if (this.enableAxisScaling)
            {
                this.Annotations.Commands[(int)CustomCommandCodes.ShowAxisScalingSettings].Enabled = anySeriesVisible;
            }

            if (this.EnableZooming)
            {
                this.Annotations.Commands[(int)CustomCommandCodes.Zoom].Enabled = anySeriesVisible;
                this.Annotations.Commands[(int)CustomCommandCodes.CancelZoom].Enabled = anySeriesVisible;
            }

            if (this.EnableRangeSelection)
            {
                this.Annotations.Commands[(int)CustomCommandCodes.RangeSelection].Enabled = anySeriesVisible;
            }

            if (this.EnableGroupAssignment)
            {
                this.Annotations.Commands[(int)CustomCommandCodes.AssignGroupByLineSegment].Enabled = anySeriesVisible;
            }

            if (this.EnableExport)
            {
                this.chart.Commands[(int)CustomCommandCodes.Export].Enabled = anySeriesVisible;
            }

            if (this.chart.Commands[29474].SubCommands.Contains((int)CustomCommandCodes.ShowLegend))
            {
                this.chart.Commands[(int)CustomCommandCodes.ShowLegend].Enabled = anySeriesVisible;
            }

            if (this.EnableCopyToClipboard)
            {
                this.chart.Commands[(int)CustomCommandCodes.CopyToClipboard].Enabled = anySeriesVisible;
            }
        }

        /// <summary>
        /// Raises the <see cref="AssignGroup"/> event.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnAssignGroup(EventArgs eventArgs)
        {
            if (AssignGroup != null)
            {
                this.AssignGroup(this, eventArgs);
            }
        }

        /// <summary>
        /// Creates a new context menu command and adds it to the chart's context menu bar.
        /// </summary>
        /// <param name="title">The label of the context menu command.</param>
        /// <param name="id">The identifier number of the command. It should be set to custom command code in order to get specific properties.</param>
        /// <returns>Returns a new context menu command.</returns>
        public ChartFX.WinForms.Command AddBackgroundContextMenuCommand(string title, int id)
        {
            ChartFX.WinForms.Command command = new ChartFX.WinForms.Command(id);
            command.Text = title;
            command.Style = ChartFX.WinForms.CommandStyles.Radio;
            command.ImageIndex = 1;

            // adding the command, so we can read the Checked property
            this.chart.Commands.Add(command);

            if (!this.chart.Commands[29474].SubCommands.Contains(id))
            {
                this.chart.Commands[29474].SubCommands.Add(id);
            }

            if (!this.chart.Commands[29473].SubCommands.Contains(id))
            {
                this.chart.Commands[29473].SubCommands.Add(id);
            }

            return command;
        }

        /// <summary>
        /// Adds a series to the chart.
        /// </summary>
        /// <param name="serieData">
        /// Series to add to the chart.
        /// </param>
        public void AddSerie(ISerieData serieData)
        {
            if (serieData != null)
            {
                int newSeriesIndex = this.chart.Series.Count;

                Telvimex.LC120.Core.DoublePoint[] dataPoints = serieData.GetDataPoints();

                if (dataPoints != null)
                {
                    // In a time chart, a series whose X times are all zero is skipped entirely and
                    // no SerieInfo is attached. Non-time charts accept every series.
                    if ((this.isTimeChart && dataPoints.Any(p => p.XTime != TimeSpan.Zero)) || !this.isTimeChart)
                    {
                        for (int i = 0; i < dataPoints.Length; i++)
                        {
                            if (this.isTimeChart)
                            {
                                // Time values are stored as OLE dates offset from
                                // initialTimeAxisValue, so ChartOnGetAxisLabel can subtract that
                                // value again to get a TimeSpan.
                                this.chart.Data.X[newSeriesIndex, i] = this.GetTimeSpanInOaDateFormat(dataPoints[i].XTime);
                            }
                            else
                            {
                                this.chart.Data.X[newSeriesIndex, i] = dataPoints[i].X;
                            }

                            this.chart.Data.Y[newSeriesIndex, i] = dataPoints[i].Y;

                            if (!string.IsNullOrEmpty(serieData.Tooltip))
                            {
                                this.chart.Points[newSeriesIndex, i].Text = serieData.Tooltip;
                            }
                        }

                        // if the created serie has values, check the current filter
                        if (dataPoints.Length > 0)
                        {
                            // register the DyeName if the series contain a new dye
                            if (!this.ContainsSerieWithDye(serieData.DyeName))
                            {
                                this.RegisterDye(serieData.DyeName);
                            }

                            // some commands should ignore the selection state
                            bool ignoreInSelection = false;

                            // A series type marked with IgnoreSerieInSelectionAttribute stays
                            // visible and is skipped by every selection routine.
                            if (serieData.GetType().GetCustomAttributes(false).OfType<IgnoreSerieInSelectionAttribute>().Count() == 1)
                            {
                                ignoreInSelection = true;
                            }

                            SerieInfo serieInfo = new SerieInfo(this.chart.Series[newSeriesIndex], serieData, this, ignoreInSelection);
                            this.chart.Series[newSeriesIndex].Tag = serieInfo;
                            this.SetSerieDashStyle(serieInfo);
                            this.SetSerieVisibility(serieInfo);
                            this.UpdateCommandsState();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a sequence of series to the chart instance.
        /// </summary>
        /// <param name="seriesData">
        /// The sequence of series to show in the chart.
        /// </param>
        public void AddSeriesRange(IEnumerable<ISerieData> seriesData)
        {
            if (seriesData != null)
            {
                foreach (ISerieData serieData in seriesData)
                {
                    this.AddSerie(serieData);
                }
            }
        }

        /// <summary>
        /// Clears all filters from the dyes filter panel (Dye filter and DashStyle definition).
        /// </summary>
        public void ClearDyes()
        {
            // clear filter panel
            for (int i = this.filterPanel.Controls.Count - 1; i >= 0; i--)
            {
                CheckBox checkBox = this.filterPanel.Controls[i] as CheckBox;

                if (checkBox != null)
                {
                    // detach from EventHandler
                    checkBox.CheckedChanged -= this.FilterCheckboxClicked;

                    // Remove CheckBox from the filter panel control
                    this.filterPanel.Controls.RemoveAt(i);
                }
            }

            // clear the dye - dash style relation
            this.dyeDashStylePairs.Clear();

            // clear legend
            this.chart.LegendBox.CustomItems.Clear();

            this.chart.Refresh();
        }

        /// <summary>
        /// Removes any marked areas from the chart.
        /// </summary>
        public void ClearMarkedAreas()
        {
            // remove area annotations
            for (int i = Annotations.List.Count - 1; i >= 0; i--)
            {
                var info = Annotations.List[i].Tag as AnnotationObjectInfo;

                if (info != null && info.CreatedBy == CustomCommandCodes.AreaMarking)
                {
                    Annotations.List.RemoveAt(i);
                }
            }

            // Area marks are also removed from the selection list. markAreas is rebuilt afterwards;
            // MarkedAreasChanged is not raised, so callers that restore areas do not write back.
            for (int i = Annotations.SelectionList.Count - 1; i >= 0; i--)
            {
                var info = Annotations.SelectionList[i].Tag as AnnotationObjectInfo;

                if (info != null && info.CreatedBy == CustomCommandCodes.AreaMarking)
                {
                    Annotations.SelectionList.RemoveAt(i);
                }
            }

            this.HandleMarkingAreaCountChanged(false);
        }

        /// <summary>
        /// Removes all data from the chart instance.
        /// </summary>
        public void ClearSeries()
        {
            // remove all series
            this.chart.Data.Clear();

            // Series are removed from the end so the indices of those still to remove stay valid.
            for (int i = this.chart.Series.Count - 1; i >= 0; i--)
            {
                this.chart.Series.RemoveAt(i);
            }

            this.UpdateCommandsState();
        }

        /// <summary>
        /// Gets the <see cref="ISerieData"/> of a series.
        /// </summary>
        /// <param name="id">Identification number of the series in the <see cref="Chart"/>.</param>
        /// <returns>A <see cref="ISerieData"/> interface that represents a series in the chart or null if the serie hasn't been found.</returns>
        public ISerieData GetSerieData(Guid id)
        {
            ISerieData seriesData = null;

            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                ISerieData serieInfo = this.chart.Series[i].Tag as ISerieData;

                if (serieInfo != null && serieInfo.Id.Equals(id))
                {
                    seriesData = serieInfo;
                    break;
                }
            }

            return seriesData;
        }

        /// <summary>
        /// Calculates a selected area.
        /// </summary>
        /// <param name="area">Area that should be marked.</param>
        /// <param name="raiseMarkedAreaChangedEvent"><see cref="MarkedAreasChanged"/> event is raised.</param>
        public void MarkArea(MarkArea area, bool raiseMarkedAreaChangedEvent)
        {
            if (area == null)
            {
                throw new ArgumentNullException("area", "Argumnet can not be null.");
            }

            // The index must lie below MarkingAreaCountLimit, and negative values are not checked.
            // If an annotation with the same index exists, that one is moved instead of a new one
            // being added.
            if (area.Index >= this.MarkingAreaCountLimit)
            {
                throw new IndexOutOfRangeException("Index of the mark area is out of range.");
            }

            bool existingAnnotationObjectUpdated = false;

            // Marking invokation for existing indices
            for (int i = 0; i < Annotations.List.Count; i++)
            {
                var info = Annotations.List[i].Tag as AnnotationObjectInfo;

                if (info != null && info.Index == area.Index)
                {
                    // change bounds in pixel
                    Annotations.List[i].Attach(area.XMin, area.YMax, area.XMax, area.YMin);

                    // Single() requires that markAreas holds exactly one entry with this index.
                    // Otherwise it throws, for example when the annotation exists but markAreas
                    // has been cleared.
                    MarkArea updatingArea = this.markAreas.Where(m => m.Index == area.Index).Single();
                    updatingArea.XMin = area.XMin;
                    updatingArea.XMax = area.XMax;
                    updatingArea.YMin = area.YMin;
                    updatingArea.YMax = area.YMax;
                    existingAnnotationObjectUpdated = true;
                    break;
                }
            }

            if (!existingAnnotationObjectUpdated)
            {
                AnnotationRectangle s = new AnnotationRectangle();
                // The new annotation takes the index passed by the caller, the same index the
                // stored MarkArea keeps.
                s.Tag = new AnnotationObjectInfo(CustomCommandCodes.AreaMarking, area.Index);
                this.InitializeAnnotationObject(s);
                Annotations.List.Add(s);
                // The annotation is attached by value corners in the order left, top, right,
                // bottom, which is why YMax comes before YMin.
                s.Attach(area.XMin, area.YMax, area.XMax, area.YMin);
                this.markAreas.Add(area);
            }

            // The area-mark command stays enabled only while fewer than the limit of areas exist.
            if (this.markAreas.Count < this.markingAreaCountLimit)
            {
                Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Enabled = true;
            }
            else
            {
                Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Enabled = false;
            }

            if (raiseMarkedAreaChangedEvent)
            {
                this.RaiseMarkAreaChangedEvent();
            }
        }

        /// <summary>
        /// Adapts the chart axes to the highest and lowest values of the series and the current marked areas.
        /// </summary>
        public void AdaptChartScale()
        {
            // The axis range is captured only on the first call and never refreshed afterwards.
            // Later scaling always widens from this first range.
            if (!this.originalScaleSet)
            {
                this.originalScaleSet = true;
                this.originalXAxisMin = this.chart.AxisX.Min;
                this.originalXAxisMax = this.chart.AxisX.Max;
                this.originalYAxisMin = this.chart.AxisY.Min;
                this.originalYAxisMax = this.chart.AxisY.Max;
            }

            if (this.chartScalingOptions == null || this.chartScalingOptions.ScalingMode == Charts.ScalingMode.Automatic)
            {
                // In automatic mode the axes cover the captured range plus every marked area. With
                // no areas, each sequence holds only the original value, so Min and Max never see
                // an empty sequence.
                double minXLevel = new double[] { this.originalXAxisMin }.Concat(this.markAreas.Select(m => m.XMin)).Min();
                double maxXLevel = new double[] { this.originalXAxisMax }.Concat(this.markAreas.Select(m => m.XMax)).Max();
                double minYLevel = new double[] { this.originalYAxisMin }.Concat(this.markAreas.Select(m => m.YMin)).Min();
                double maxYLevel = new double[] { this.originalYAxisMax }.Concat(this.markAreas.Select(m => m.YMax)).Max();

                // update chart
                this.chart.AxisX.Min = minXLevel;
                this.chart.AxisX.Max = maxXLevel;
                this.chart.AxisY.Min = minYLevel;
                this.chart.AxisY.Max = maxYLevel;
            }
        }

        /// <summary>
        /// Refreshes the chart by removing all series and add them again.
        /// </summary>
        public void RefreshChart()
        {
            // All tagged series are removed from the end first, keeping their wrapped data in
            // order, and are then added again with AddSerie.
            List<ISerieData> series = new List<ISerieData>();

            for (int i = this.chart.Series.Count - 1; i >= 0; i--)
            {
                ISerieData serie = this.chart.Series[i].Tag as ISerieData;

                if (serie != null)
                {
                    SerieInfo serieInfo = serie as SerieInfo;
                    series.Insert(0, serieInfo != null ? serieInfo.SerieData : serie);
                    this.chart.Data.RemoveSeries(i);
                }
            }

            foreach (ISerieData serie in series)
            {
                this.AddSerie(serie);
            }
        }

        /// <summary>
        /// Exports the current <see cref="Chart"/> control to a <see cref="Bitmap"/>.
        /// </summary>
        /// <returns>A <see cref="Bitmap"/> object.</returns>
        public Bitmap ChartToBitmap()
        {
            // The PNG stream is not disposed. A GDI+ Bitmap created from a stream keeps reading
            // from it for the Bitmap's lifetime.
            var exportStream = new MemoryStream();
            this.chart.Export(FileFormat.Png, exportStream);
            return new Bitmap(exportStream);
        }

        /// <summary>
        /// Removes a series from the chart instance.
        /// </summary>
        /// <param name="id">Identification number of the series in the <see cref="Chart"/>.</param>
        public void RemoveSerie(Guid id)
        {
            ISerieData serieInfo = null;

            // The loop runs backwards so removing one series does not shift the indices still to
            // be visited. Every series with this id is removed.
            for (int i = this.chart.Series.Count - 1; i >= 0; i--)
            {
                ISerieData infoToRemove = this.chart.Series[i].Tag as ISerieData;

                if (infoToRemove != null && infoToRemove.Id.Equals(id))
                {
                    serieInfo = infoToRemove;
                    this.chart.Data.RemoveSeries(i);
                }
            }

            // The filter and dash style are dropped only when no remaining series uses this dye.
            if (serieInfo != null)
            {
                if (!this.ContainsSerieWithDye(serieInfo.DyeName))
                {
                    this.UnregisterDye(serieInfo.DyeName);
                }
            }

            this.UpdateCommandsState();
        }

        /// <summary>
        /// Finds all series in a rectangle range.
        /// </summary>
        /// <param name="axisXMin">Minimum value on X-axis.</param>
        /// <param name="axisXMax">Maximum value on X-axis.</param>
        /// <param name="axisYMin">Minimum value on Y-axis.</param>
        /// <param name="axisYMax">Maximum value on Y-axis.</param>
        /// <returns>True if the instance found at least one series.</returns>
        public bool RectangularSelect(double axisXMin, double axisXMax, double axisYMin, double axisYMax)
        {
            bool serieFound = false;

            List<ChartFX.WinForms.SeriesAttributes> selectedSeries = new List<ChartFX.WinForms.SeriesAttributes>();
            List<ChartFX.WinForms.SeriesAttributes> nonSelectedSeries = new List<ChartFX.WinForms.SeriesAttributes>();

            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                // skip series that should ignore the selection
                var serieInfoIgnoreSelection = this.chart.Series[i].Tag as SerieInfo;

                if (serieInfoIgnoreSelection != null && serieInfoIgnoreSelection.IgnoreInSelection)
                {
                    continue;
                }

                bool serieInRange = false;

                // series data
                ISerieData serieData = this.chart.Series[i].Tag as ISerieData;

                if (serieData != null && this.chart.Series[i].Visible)
                {
                    Telvimex.LC120.Core.DoublePoint[] points = serieData.GetDataPoints();

                    if (points != null)
                    {
                        // handling serie with only one data point
                        if (points.Length == 1)
                        {
                            if (!this.isTimeChart)
                            {
                                serieInRange = this.SegmentIntersectRectangle(axisXMin, axisYMin, axisXMax, axisYMax, points[0].X, points[0].Y, points[0].X, points[0].Y);
                            }
                            else
                            {
                                serieInRange = this.SegmentIntersectRectangle(
                                    axisXMin,
                                    axisYMin,
                                    axisXMax,
                                    axisYMax,
                                    this.GetTimeSpanInOaDateFormat(points[0].XTime),
                                    points[0].Y,
                                    this.GetTimeSpanInOaDateFormat(points[0].XTime),
                                    points[0].Y);
                            }
                        }
                        else
                        {
                            if (!this.isTimeChart)
                            {
                                for (int point = 0; point < points.Length - 1; point++)
                                {
                                    serieInRange = this.SegmentIntersectRectangle(axisXMin, axisYMin, axisXMax, axisYMax, points[point].X, points[point].Y, points[point + 1].X, points[point + 1].Y);

                                    if (serieInRange)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int point = 0; point < points.Length - 1; point++)
                                {
                                    serieInRange = this.SegmentIntersectRectangle(
                                         axisXMin,
                                         axisYMin,
                                         axisXMax,
                                         axisYMax,
                                         this.GetTimeSpanInOaDateFormat(points[point].XTime),
                                         points[point].Y,
                                         this.GetTimeSpanInOaDateFormat(points[point + 1].XTime),
                                         points[point + 1].Y);

                                    if (serieInRange)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (serieInRange)
                {
                    selectedSeries.Add(this.chart.Series[i]);
                }
                else
                {
                    nonSelectedSeries.Add(this.chart.Series[i]);
                }
            }

            if (selectedSeries.Count > 0)
            {
                serieFound = true;

                foreach (ChartFX.WinForms.SeriesAttributes selectedSerie in selectedSeries)
                {
                    this.HighLightSerie(selectedSerie);
                }

                foreach (ChartFX.WinForms.SeriesAttributes nonSelectedSerie in nonSelectedSeries)
                {
                    this.UnHighLightSerie(nonSelectedSerie);
                }

                IEnumerable<ISerieData> selectedObjects = selectedSeries.Select(s => s.Tag as ISerieData);
                this.RaiseSelectionChangedEvent(selectedObjects);
            }

            return serieFound;
        }

        /// <summary>
        /// Finds all series in a rectangle range.
        /// </summary>
        /// <param name="axisXStart">Start value of the X-axis.</param>
        /// <param name="axisXEnd">End value of the X-axis.</param>
        /// <param name="axisYStart">Start value of the Y-axis.</param>
        /// <param name="axisYEnd">End value of the Y-axis.</param>
        /// <returns>True if the instance found at least one series.</returns>
        public bool LineSegmentSelect(double axisXStart, double axisXEnd, double axisYStart, double axisYEnd)
        {
            bool serieFound = false;

            List<ChartFX.WinForms.SeriesAttributes> selectedSeries = new List<ChartFX.WinForms.SeriesAttributes>();
            List<ChartFX.WinForms.SeriesAttributes> nonSelectedSeries = new List<ChartFX.WinForms.SeriesAttributes>();

            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                // skip series that should ignore the selection
                var serieInfoIgnoreSelection = this.chart.Series[i].Tag as SerieInfo;

                if (serieInfoIgnoreSelection != null && serieInfoIgnoreSelection.IgnoreInSelection)
                {
                    continue;
                }

                bool serieContainsLineSegment = false;

                // series data
                ISerieData serieData = this.chart.Series[i].Tag as ISerieData;

                if ((serieData != null) && (this.chart.Series[i].Visible == true))
                {
                    Telvimex.LC120.Core.DoublePoint[] points = serieData.GetDataPoints();

                    if (points != null)
                    {
                        // handling serie with only one data point
                        if (points.Length == 1)
                        {
                            // do nothing
                            serieContainsLineSegment = false;
                        }
                        else
                        {
                            if (!this.isTimeChart)
                            {
                                for (int point = 0; point < points.Length - 1; point++)
                                {
                                    serieContainsLineSegment = this.AreSegmentsIntersecting(axisXStart, axisYStart, axisXEnd, axisYEnd, points[point].X, points[point].Y, points[point + 1].X, points[point + 1].Y);

                                    if (serieContainsLineSegment)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int point = 0; point < points.Length - 1; point++)
                                {
                                    serieContainsLineSegment = this.AreSegmentsIntersecting(axisXStart, axisYStart, axisXEnd, axisYEnd, this.GetTimeSpanInOaDateFormat(points[point].XTime), points[point].Y, this.GetTimeSpanInOaDateFormat(points[point + 1].XTime), points[point + 1].Y);

                                    if (serieContainsLineSegment)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (serieContainsLineSegment)
                {
                    selectedSeries.Add(this.chart.Series[i]);
                }
                else
                {
                    nonSelectedSeries.Add(this.chart.Series[i]);
                }
            }

            if (selectedSeries.Count > 0)
            {
                serieFound = true;

                foreach (ChartFX.WinForms.SeriesAttributes selectedSerie in selectedSeries)
                {
                    this.HighLightSerie(selectedSerie);
                }

                foreach (ChartFX.WinForms.SeriesAttributes nonSelectedSerie in nonSelectedSeries)
                {
                    this.UnHighLightSerie(nonSelectedSerie);
                }

                IEnumerable<ISerieData> selectedObjects = selectedSeries.Select(s => s.Tag as ISerieData);
                this.RaiseSelectionChangedEvent(selectedObjects);
            }

            return serieFound;
        }

        /// <summary>
        /// Selects series with a specified identification.
        /// </summary>
        /// <param name="seriesIds">Identification numbers of series that should became selected.</param>
        public void SelectSeries(IEnumerable<Guid> seriesIds)
        {
            List<ISerieData> selectedObjects = new List<ISerieData>();

            // With null or empty ids, every selectable series is un-highlighted and an empty
            // selection is raised.
            if ((seriesIds != null) && (seriesIds.Count() > 0))
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null)
                    {
                        if (!serieInfo.IgnoreInSelection)
                        {
                            if (seriesIds.Contains(((ISerieData)serieInfo).Id))
                            {
                                this.HighLightSerie(this.chart.Series[i]);
                                selectedObjects.Add(serieInfo);
                            }
                            else
                            {
                                this.UnHighLightSerie(this.chart.Series[i]);
                            }
                        }
                    }
                    else
                    {
                        this.UnHighLightSerie(this.chart.Series[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null)
                    {
                        if (!serieInfo.IgnoreInSelection)
                        {
                            this.UnHighLightSerie(this.chart.Series[i]);
                        }
                    }
                    else
                    {
                        this.UnHighLightSerie(this.chart.Series[i]);
                    }
                }
            }

            this.RaiseSelectionChangedEvent(selectedObjects);
        }

        /// <summary>
        /// It is only possible do display data of one dye. This function activates the dye with specified index.
        /// </summary>
        /// <param name="index">Specifies the index of the dye that should be activated.</param>
        public void ActivateDye(int index)
        {
            var allCheckBoxes = this.filterPanel.Controls.OfType<CheckBox>().ToList();

            // The index follows the order of the panel's controls, not the left-to-right on-screen
            // order made by RefreshDyeFilter.
            var activatedCheckBox = this.filterPanel.Controls.OfType<CheckBox>().ElementAtOrDefault(index);

            if (activatedCheckBox != null)
            {
                foreach (var checkBox in allCheckBoxes)
                {
                    // Each box change fires FilterCheckboxClicked, so visibility, legend and
                    // FilterChanged update once per changed box.
                    checkBox.Checked = checkBox.Text == activatedCheckBox.Text;
                }

                this.RefreshSelectedDyesSettings();
            }
        }

        /// <summary>
        /// Refreshes the legend.
        /// </summary>
        public void RefreshLegend()
        {
            // Nothing happens while the legend is hidden. Showing it again through the ShowLegend
            // command triggers a refresh.
            if (this.chart.LegendBox.Visible)
            {
                this.chart.LegendBox.CustomItems.Clear();

                LegendRefreshEventArgs legendRefreshEventArgs = new LegendRefreshEventArgs();

                this.OnLegendRefresh(legendRefreshEventArgs);

                foreach (CustomLegendItem item in legendRefreshEventArgs.CustomLegendItems)
                {
                    this.chart.LegendBox.CustomItems.Add(item);
                }

                // Items supplied by LegendRefresh handlers are added first. The built-in dye items
                // are added only when no handler marked the event handled.
                if (!legendRefreshEventArgs.Handled)
                {
                    IEnumerable<CustomLegendItem> items = this.CreateLegendItems();

                    // Populate the current legend with the custom items
                    foreach (CustomLegendItem item in items)
                    {
                        this.chart.LegendBox.CustomItems.Add(item);
                    }
                }

                this.chart.Refresh();
            }
        }

        public DashStyle? GetDashStyle(string dyeName)
        {
            // Throws KeyNotFoundException for an unregistered dye and never returns null.
            return (DashStyle)this.dyeDashStylePairs[dyeName];
        }

        /// <summary>
        /// Sets the text of a chart message.
        /// </summary>
        /// <param name="key">The key of the message.</param>
        /// <param name="message">The message text.</param>
        public void SetMessageText(string key, string message)
        {
            this.chart.SetMessageText(key, message);
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">True to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Gets the index for the next mark area.
        /// </summary>
        /// <returns>Index for the next mark area.</returns>
        private int GetIndexForMarkingArea()
        {
            // Returns the smallest index not yet used by an area-mark annotation. The scan
            // restarts after every hit, so gaps left by deleted areas are reused. Example: with
            // indices 0 and 2 in use, the result is 1.
            int index = 0;
            bool copyOfIndexInList;

            do
            {
                copyOfIndexInList = false;

                for (int i = 0; i < Annotations.List.Count; i++)
                {
                    var annotationObjectInfo = Annotations.List[i].Tag as AnnotationObjectInfo;

                    if (annotationObjectInfo != null && annotationObjectInfo.CreatedBy == CustomCommandCodes.AreaMarking && annotationObjectInfo.Index == index)
                    {
                        copyOfIndexInList = true;
                        index += 1;
                        break;
                    }
                }
            } while (copyOfIndexInList == true);

            return index;
        }

        /// <summary>
        /// Converts the <see cref="TimeSpan"/> provided as parameter to its chart internal representation.
        /// </summary>
        /// <param name="timeSpan">Time period from the beginning of the execution of this application.</param>
        /// <returns>An instance of <see cref="Density"/> that represents the parameter.</returns>
        private double GetTimeSpanInOaDateFormat(TimeSpan timeSpan)
        {
            // Returns initialTimeAxisValue plus the span as an OLE date, the inverse of the
            // subtraction in ChartOnGetAxisLabel.
            return this.initialTimeAxisValue.AddMilliseconds(timeSpan.TotalMilliseconds).ToOADate();
        }

        /// <summary>
        /// Implements the actions that should be executed if a new areas has been created or one selected area has been deleted.
        /// </summary>
        /// <param name="raiseMarkedAreaChangedEvent">Indicates whether the mark changed event should be raised.</param>
        private void HandleMarkingAreaCountChanged(bool raiseMarkedAreaChangedEvent)
        {
            // markAreas is rebuilt from all area-mark annotations. The command is re-enabled only
            // while fewer than the limit exist.
            this.markAreas.Clear();

            // update areas
            int numberofAreaMarksInList = 0;

            for (int i = 0; i < Annotations.List.Count; i++)
            {
                var info = Annotations.List[i].Tag as AnnotationObjectInfo;

                if (info != null && info.CreatedBy == CustomCommandCodes.AreaMarking)
                {
                    Density xMinValue, yMinValue, xMaxValue, yMaxValue;
                    this.PixelRectangleToValueRectangle(Annotations.List[i].ObjectBounds, out xMinValue, out yMinValue, out xMaxValue, out yMaxValue);

                    // update the mark area dataSource
                    MarkArea markArea = new MarkArea(xMinValue, xMaxValue, yMinValue, yMaxValue, info.Index);
                    this.markAreas.Add(markArea);
                    numberofAreaMarksInList += 1;
                }
            }

            if (numberofAreaMarksInList < this.markingAreaCountLimit)
            {
                Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Enabled = true;
            }
            else
            {
                Annotations.Commands[(int)CustomCommandCodes.AreaMarking].Enabled = false;
            }

            if (raiseMarkedAreaChangedEvent)
            {
                this.RaiseMarkAreaChangedEvent();
            }
        }

        /// <summary>
        /// Highlights some series according to styles specified in <see cref="SelectedSerieWidth"/> and <see cref="AlphaPartSelectedSerieColor"/>.
        /// </summary>
        /// <param name="serie">Serie that should be highlighted.</param>
        private void HighLightSerie(SeriesAttributes serie)
        {
            if (serie.Line.Width != this.selectedSerieWidth)
            {
                serie.Line.Width = this.selectedSerieWidth;
            }

            Color c = serie.Color;

            if (c.A != this.alphaPartSelectedSerieColor)
            {
                serie.Color = Color.FromArgb(this.alphaPartSelectedSerieColor, serie.Color);
            }
        }

        /// <summary>
        /// Adds a new dye to the filter panel.
        /// </summary>
        /// <param name="key">Name of the dye</param>
        /// <returns>The newly created filter item or the existing item with the specified key.</returns>
        private CheckBox AddToFilter(string key)
        {
            // The new checkbox that will be added to the filter panel
            CheckBox newFilter = null;

            if (!string.IsNullOrWhiteSpace(key))
            {
                bool isExistingFilter = false;

                CheckBox checkBox;

                foreach (object filter in this.filterPanel.Controls)
                {
                    checkBox = filter as CheckBox;

                    if (checkBox != null)
                    {
                        if (checkBox.Text == key)
                        {
                            isExistingFilter = true;
                            newFilter = checkBox;
                        }
                    }
                }

                // New dyes start checked, so they are shown until the user filters them out. The
                // box is re-sorted into DyeOrderDefinition order.
                if (!isExistingFilter)
                {
                    // all checkboxes for dye filtering are marked as checked by default
                    CheckBox filterCheckBox = new CheckBox() { Text = key, Checked = true, Font = new Font("Tahoma", 8), AutoEllipsis = true, AutoSize = true };

                    filterCheckBox.CheckedChanged += this.FilterCheckboxClicked;
                    this.filterPanel.Controls.Add(filterCheckBox);

                    newFilter = filterCheckBox;

                    // reorder the filter checkboxes within the control
                    this.RefreshDyeFilter();
                }
            }

            return newFilter;
        }

        /// <summary>
        /// Evaluates whether the internal collection contains a series with the new dye.
        /// </summary>
        /// <param name="dyeName">Name of the dye.</param>
        /// <returns>Returns <see langword="true"/> if there exists a series with a <see cref="ISerieData.DyeName"/> equal to the given parameter.</returns>
        private bool ContainsSerieWithDye(string dyeName)
        {
            bool dyeContained = false;

            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                var serieInfo = this.chart.Series[i].Tag as ISerieData;

                if (serieInfo != null && serieInfo.DyeName == dyeName)
                {
                    dyeContained = true;
                    break;
                }
            }

            return dyeContained;
        }

        /// <summary>
        /// Converts pixel representation to value representation of a rectangle.
        /// </summary>
        /// <param name="r">Rectangle in pixels.</param>
        /// <param name="axisXMin">Minimum value on X-axis.</param>
        /// <param name="axisYMin">Minimum value on Y-axis</param>
        /// <param name="axisXMax">Maximum value on X-axis</param>
        /// <param name="axisYMax">Maximum value on Y-axis</param>
        /// <returns>True if the resulting area is not empty and lies within the axes range.</returns>
        private bool PixelRectangleToValueRectangle(Rectangle r, out double axisXMin, out double axisYMin, out double axisXMax, out double axisYMax)
        {
            bool areaNotEmpty = true;

            // Pixel Y grows downward, so the pixel bottom maps to the value minimum and the top to
            // the maximum. The swaps below still handle reversed axes.
            axisXMin = this.chart.AxisX.PixelToValue(r.Left);
            axisYMin = this.chart.AxisY.PixelToValue(r.Bottom);
            axisXMax = this.chart.AxisX.PixelToValue(r.Right);
            axisYMax = this.chart.AxisY.PixelToValue(r.Top);

            // Revert if needed
            if (axisXMin > axisXMax)
            {
                double temp = axisXMin;
                axisXMin = axisXMax;
                axisXMax = temp;
            }

            if (axisYMin > axisYMax)
            {
                double temp = axisYMin;
                axisYMin = axisYMax;
                axisYMax = temp;
            }

            // A rectangle with zero width or height counts as empty. It is still clamped below if
            // it touches the axes.
            if (axisXMin == axisXMax || axisYMin == axisYMax)
            {
                areaNotEmpty = false;
            }

            // Lies fully outside the current axis range on one side, so it is rejected without
            // clamping. Otherwise the bounds are clamped to the axis range, so a stored mark area
            // never extends past the visible axes.
            if ((axisXMin <= this.chart.AxisX.Min && axisXMax <= this.chart.AxisX.Min) ||
                (axisYMin <= this.chart.AxisY.Min && axisYMax <= this.chart.AxisY.Min) ||
                (axisXMin >= this.chart.AxisX.Max && axisXMax >= this.chart.AxisX.Max) ||
                (axisYMin >= this.chart.AxisY.Max && axisYMax >= this.chart.AxisY.Max))
            {
                areaNotEmpty = false;
            }
            else
            {
                // Clamp
                if (axisXMin < this.chart.AxisX.Min) { axisXMin = this.chart.AxisX.Min; }
                if (axisXMax > this.chart.AxisX.Max) { axisXMax = this.chart.AxisX.Max; }
                if (axisYMin < this.chart.AxisY.Min) { axisYMin = this.chart.AxisY.Min; }
                if (axisYMax > this.chart.AxisY.Max) { axisYMax = this.chart.AxisY.Max; }
            }

            return areaNotEmpty;
        }

        /// <summary>
        /// Removes series to selection if the series isn't already selected.
        /// </summary>
        /// <param name="series">Series that should be unselected.</param>
        private void RemoveFromSelection(ISerieData series)
        {
            if (series != null)
            {
                List<ISerieData> selectedSeries = new List<ISerieData>();

                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null)
                    {
                        // Only the clicked series is un-highlighted. The event lists the remaining
                        // selected series.
                        if (serieInfo.IsSerieSelected && ((ISerieData)serieInfo).Id != series.Id)
                        {
                            selectedSeries.Add(serieInfo);
                        }

                        if (((ISerieData)serieInfo).Id == series.Id)
                        {
                            this.UnHighLightSerie(this.chart.Series[i]);
                        }
                    }
                }

                this.RaiseSelectionChangedEvent(selectedSeries);
            }
        }

        /// <summary>
        /// Only a series will be selected.
        /// </summary>
        /// <param name="series">Series that should be selected.</param>
        private void SelecSingleSeries(ISerieData series)
        {
            if (series != null)
            {
                for (int i = 0; i < this.chart.Series.Count; i++)
                {
                    SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                    if (serieInfo != null)
                    {
                        if (!serieInfo.IgnoreInSelection)
                        {
                            if (((ISerieData)serieInfo).Id == series.Id)
                            {
                                this.HighLightSerie(this.chart.Series[i]);
                            }
                            else
                            {
                                this.UnHighLightSerie(this.chart.Series[i]);
                            }
                        }
                    }
                }

                this.RaiseSelectionChangedEvent(series);
            }
        }

        /// <summary>
        /// Manages the visibility of all series.
        /// </summary>
        private void SetAllSeriesVisibility()
        {
            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                SerieInfo serieInfo = this.chart.Series[i].Tag as SerieInfo;

                // check if the custom variables are set
                if (serieInfo != null && !serieInfo.IgnoreInSelection)
                {
                    this.SetSerieVisibility(serieInfo);
                }
            }
        }

        /// <summary>
        /// Shows or hides custom tooltips.
        /// </summary>
        /// <param name="sender">Object instance that raised the event.</param>
        /// <param name="e">Contains the event data.</param>
        private void ToolTipTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires once per rest, and any earlier hint is hidden before a new hit test.
            this.toolTipTimer.Stop();

            this.toolTipController.HideHint();

            if (this.chart.Series.Count > 0)
            {
                // ToolTip-Information region
                HitTestEventArgs hitTestArgs = this.chart.HitTest(this.currentAnnotationCursorPosition.X, this.currentAnnotationCursorPosition.Y);

                // Serie information
                if (hitTestArgs.Series > -1)
                {
                    // The hint shows the text of point 0. AddSerie gives every point the same
                    // tooltip text.
                    this.toolTipController.ShowHint(this.chart.Points[hitTestArgs.Series, 0].Text);

                    // Done
                    return;
                }

                // Axis hit
                if (hitTestArgs.HitType == HitType.Symbol)
                {
                    // not possible to evaluate if a axis was hitted without using the Object
                    // so first test wether it was a axis and than display it's label
                    var axisHit = hitTestArgs.Object as Axis;

                    if (axisHit != null)
                    {
                        this.toolTipController.ShowHint(axisHit.Title.Text);

                        // Done
                        return;
                    }
                }
                else if (hitTestArgs.HitType == HitType.CustomText)
                {
                    // custom tooltips
                    var customTooltipProvider = hitTestArgs.Object as ICustomTooltipProvider;

                    if (customTooltipProvider != null)
                    {
                        this.toolTipController.ShowHint(customTooltipProvider.GetCustomTooltip());

                        // Done
                        return;
                    }
                }
                else
                {
                    // handle mark area tooltips
                    foreach (var t in Annotations.List)
                    {
                        AnnotationRectangle annotationRectangle = t as AnnotationRectangle;

                        if (annotationRectangle != null)
                        {
                            if (annotationRectangle.ObjectBounds.Contains(this.currentAnnotationCursorPosition))
                            {
                                AnnotationObjectInfo info = annotationRectangle.Tag as AnnotationObjectInfo;

                                if (info != null)
                                {
                                    // Area indices are zero-based, and the hint shows them
                                    // one-based. Example: index 0 is shown as 1.
                                    this.toolTipController.ShowHint(string.Format(CultureInfo.CurrentCulture, this.areaMarksTooltipFormat, info.Index + 1));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Internal Methods

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        /// <param name="selectedSeries">The selected series.</param>
        private void RaiseSelectionChangedEvent(IEnumerable<ISerieData> selectedSeries)
        {
            // Visibility is recomputed before every SelectionChanged so the hide modes follow the
            // new selection.
            this.SetAllSeriesVisibility();

            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new SelectionChangedEventArgs(selectedSeries));
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        /// <param name="selectedSerie">The selected serie.</param>
        private void RaiseSelectionChangedEvent(ISerieData selectedSerie)
        {
            var selectedSeries = new List<ISerieData>();
            selectedSeries.Add(selectedSerie);
            this.RaiseSelectionChangedEvent(selectedSeries);
        }

        /// <summary>
        /// Handles chart specific operations on the dye filtering.
        /// </summary>
        private void RefreshSelectedDyesSettings()
        {
            // update the selected dyes collection
            this.selectedDyes = this.filterPanel.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(checkBox => checkBox.Text).ToArray();
        }

        /// <summary>
        /// Adds a dye to the dye - dash style relation collection.
        /// </summary>
        /// <param name="dyeName">Name of the dye.</param>
        private void AddDashStyleToDye(string dyeName)
        {
            // check if the new dye naeme is not the collection yet
            if (!this.dyeDashStylePairs.ContainsKey(dyeName))
            {
                // Dash styles are handed out in DashStyle enum order, one per newly registered
                // dye, wrapping around with the remainder once every style is used. Example: with
                // 6 styles, the 7th dye (count 6) gets index 0.
                int currentCount = this.dyeDashStylePairs.Count;
                int dyeDashStylesCount = this.dashStyles.Length;

                // if count is less than the dash styles count just add the next element from the design dash style collection
                if (currentCount < dyeDashStylesCount)
                {
                    this.dyeDashStylePairs.Add(dyeName, (int)this.dashStyles.GetValue(currentCount));
                }
                else
                {
                    // choose the next dash style according to the list of colors out of the collection of all dash styles
                    int assignedKey = 0;
                    Math.DivRem(currentCount, dyeDashStylesCount, out assignedKey);

                    this.dyeDashStylePairs.Add(dyeName, (int)this.dashStyles.GetValue(assignedKey));
                }

                // ensure that the dye with the top order definition has a Dash style of zero(Solid)
                string[] dyes = this.dyeDashStylePairs.Keys.ToArray();

                var dyesInOrder = dyes.OrderBy(e => e, this.dyeComparer);

                string dyeWithHighestOrderDefinition = dyesInOrder.FirstOrDefault();

                if (dyeWithHighestOrderDefinition != null)
                {
                    if (this.dyeDashStylePairs[dyeWithHighestOrderDefinition] != 0)
                    {
                        this.dyeDashStylePairs.Clear();

                        int assignedKey = 1;

                        // update all DyeDashStyle assignments
                        foreach (var key in dyes)
                        {
                            if (key == dyeWithHighestOrderDefinition)
                            {
                                this.dyeDashStylePairs.Add(key, 0);
                            }
                            else
                            {
                                int nextValueIndex = 0;
                                // assignedKey starts at 1, so once the style count is exceeded a
                                // non-first dye can also wrap back to 0.
                                Math.DivRem(assignedKey, dyeDashStylesCount, out nextValueIndex);

                                this.dyeDashStylePairs.Add(key, (int)this.dashStyles.GetValue(nextValueIndex));
                                assignedKey += 1;
                            }
                        }

                        // update all used dash styles of used series
                        this.UpdateDashStyle();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the child controls of the chart.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LcChart));
            this.filterPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.toolTipTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();

            // chart
            this.chart.AxisX.ForceZero = false;
            this.chart.AxisY.ForceZero = false;
            this.chart.Highlight.Enabled = false;
            this.chart.LegendBox.Visible = false;
            resources.ApplyResources(this.chart, "chart");

            // filterPanel
            resources.ApplyResources(this.filterPanel, "filterPanel");
            this.filterPanel.LookAndFeel.SkinName = "CUI 30";
            this.filterPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.filterPanel.Name = "filterPanel";

            // toolTipController
            this.toolTipController.InitialDelay = 1000;
            this.toolTipController.ReshowDelay = 1;

            // toolTipTimer
            this.toolTipTimer.Interval = 50;
            this.toolTipTimer.Tick += new System.EventHandler(this.ToolTipTimer_Tick);

            // LcChart
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterPanel);
            this.Name = "LcChart";
            this.Controls.SetChildIndex(this.filterPanel, 0);
            this.Controls.SetChildIndex(this.chart, 0);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Nested Types

        /// <summary>
        /// Command codes that define the orientation of the values in the exported data file.
        /// </summary>
        protected enum CsvDataOrganization
        {
            /// <summary>
            /// The first column will contain the serie description(i.e. dye name) and the first row will be filled with the X-values.
            /// </summary>
            Horizontal,
            
            /// <summary>
            /// The first row is filled with serie description and the first column will display the X-values.
            /// </summary>
            Vertical
        }

        /// <summary>
        /// The default implementaiton of a serie that can be shown in the chart.
        /// </summary>
        private class SerieInfo : ISerieData
        {
            #region Fields

            private string description;
            private bool ignoreInSelection;
            private LcChart parent;
            private ISerieData serieData;
            private SeriesAttributes seriesAttributes;

            #endregion Fields

            #region Constructors

            public SerieInfo(SeriesAttributes attributes, ISerieData data, LcChart parent, bool ignoreInSelection)
            {
                this.serieData = data;
                this.seriesAttributes = attributes;
                this.parent = parent;
                this.ignoreInSelection = ignoreInSelection;

                // initialize the SeriesAttributes properties
                this.seriesAttributes.Color = Color.FromArgb(parent.alphaPartSelectedSerieColor, data.Color);
                // Visibility is first set from Excluded here, but AddSerie calls
                // SetSerieVisibility right after construction, and that call decides the final
                // value.
                this.seriesAttributes.Visible = data.Excluded;
                this.seriesAttributes.MarkerShape = data.MarkerShape;
                this.seriesAttributes.MarkerSize = data.MarkerSize;
                this.description = data.Description;

                if (data.GalleryType != Gallery.None)
                {
                    this.seriesAttributes.Gallery = data.GalleryType;
                }
                else
                {
                    this.seriesAttributes.Gallery = Gallery.Lines;
                }
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets or sets the dash style of a series.
            /// </summary>
            public DashStyle DashStyle
            {
                get
                {
                    return this.seriesAttributes.Line.Style;
                }

                set
                {
                    this.seriesAttributes.Line.Style = value;
                }
            }

            /// <summary>
            /// Gets a value whether the selection functionality of the chart should ignore the instance.
            /// </summary>
            public bool IgnoreInSelection
            {
                get { return this.ignoreInSelection; }
            }

            /// <summary>
            /// Gets the wrapped series data.
            /// </summary>
            public ISerieData SerieData
            {
                get { return this.serieData; }
            }

            /// <summary>
            /// Gets a value whether the current serie is selected.
            /// </summary>
            public bool IsSerieSelected
            {
                get
                {
                    bool isSelected = false;

                    if (this.seriesAttributes != null)
                    {
                        Color serieColor = this.seriesAttributes.Color;

                        // Selection is not stored anywhere. It is inferred from the rendered alpha
                        // and line width. If the selected and unselected alpha or width are set to
                        // equal values, every series reads as selected, so those pairs must stay
                        // distinct.
                        if (serieColor.A == this.parent.AlphaPartSelectedSerieColor && this.seriesAttributes.Line.Width == this.parent.SelectedSerieWidth)
                        {
                            isSelected = true;
                        }
                    }

                    return isSelected;
                }
            }

            /// <summary>
            /// Gets a value indicating whether the serie is visible in the chart.
            /// </summary>
            public bool Visible
            {
                get { return this.seriesAttributes.Visible; }
                set { this.seriesAttributes.Visible = value; }
            }
            #endregion Properties

            Color ISerieData.Color
            {
                get
                {
                    return this.seriesAttributes.Color;
                }

                set
                {
                    // The new alpha is taken from the current selection state, which is itself
                    // derived from the current alpha. Assigning a series its own colour therefore
                    // re-applies the selected or unselected alpha, and the alpha property setters
                    // rely on this.
                    if (this.IsSerieSelected)
                    {
                        this.serieData.Color = Color.FromArgb(this.parent.alphaPartSelectedSerieColor, value.R, value.G, value.B);
                        this.seriesAttributes.Color = Color.FromArgb(this.parent.alphaPartSelectedSerieColor, value.R, value.G, value.B);
                    }
                    else
                    {
                        this.serieData.Color = Color.FromArgb(this.parent.alphaPartUnselectedSerieColor, value.R, value.G, value.B);
                        this.seriesAttributes.Color = Color.FromArgb(this.parent.alphaPartUnselectedSerieColor, value.R, value.G, value.B);
                    }
                }
            }

            string ISerieData.Description
            {
                get
                {
                    return this.description;
                }

                set
                {
                    this.description = value;
                }
            }

            string ISerieData.DyeName
            {
                get { return this.serieData.DyeName; }
            }

            bool ISerieData.Excluded
            {
                get
                {
                    return this.serieData.Excluded;
                }

                set
                {
                    this.serieData.Excluded = value;
                    // Changing Excluded immediately re-evaluates this series' visibility.
                    this.parent.SetSerieVisibility(this);
                }
            }

            Gallery ISerieData.GalleryType
            {
                get
                {
                    return this.seriesAttributes.Gallery;
                }

                set
                {
                    this.serieData.GalleryType = value;
                    this.seriesAttributes.Gallery = this.serieData.GalleryType;
                }
            }

            Guid ISerieData.Id
            {
                get { return this.serieData.Id; }
            }

            MarkerShape ISerieData.MarkerShape
            {
                get
                {
                    return this.seriesAttributes.MarkerShape;
                }

                set
                {
                    this.serieData.MarkerShape = value;
                    this.seriesAttributes.MarkerShape = this.serieData.MarkerShape;
                }
            }

            short ISerieData.MarkerSize
            {
                get
                {
                    return this.seriesAttributes.MarkerSize;
                }

                set
                {
                    this.serieData.MarkerSize = value;
                    this.seriesAttributes.MarkerSize = this.serieData.MarkerSize;
                }
            }

            string ISerieData.Name
            {
                get
                {
                    return this.serieData.Name;
                }

                set
                {
                    this.serieData.Name = value;
                }
            }

            object ISerieData.Tag
            {
                get
                {
                    return this.serieData.Tag;
                }

                set
                {
                    this.serieData.Tag = value;
                }
            }

            string ISerieData.Tooltip
            {
                get
                {
                    return this.serieData.Tooltip;
                }

                set
                {
                    this.serieData.Tooltip = value;

                    Telvimex.LC120.Core.DoublePoint[] points = this.serieData.GetDataPoints();

                    if (points != null)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            // The series position is looked up on each assignment because
                            // RemoveSeries can shift indices.
                            this.parent.chart.Points[this.parent.chart.Series.IndexOf(this.seriesAttributes), i].Text = value;
                        }
                    }
                }
            }

            Telvimex.LC120.Core.DoublePoint[] ISerieData.GetDataPoints()
            {
                return this.serieData.GetDataPoints();
            }

            Telvimex.LC120.Core.DoublePoint[] ISerieData.GetRawDataPoints()
            {
                return this.serieData.GetRawDataPoints();
            }
        }

        private class AnnotationObjectInfo
        {
            #region Fields

            private CustomCommandCodes createdBy;
            private int index;

            #endregion Fields

            #region Constructors

            /// <summary>
            /// Creates a new instance of <b>AnnotationObjectInfo</b>.
            /// </summary>
            /// <param name="createdBy">Identifies the type of the annotation state that created the <see cref="AnnotationObject"/>.</param>
            /// <param name="index">Identification number of the instance that needs to be unique.</param>
            public AnnotationObjectInfo(CustomCommandCodes createdBy, int index)
            {
                this.createdBy = createdBy;
                this.index = index;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets the type of the annotation that created the instance.
            /// </summary>
            public CustomCommandCodes CreatedBy
            {
                get { return this.createdBy; }
            }

            /// <summary>
            /// Gets the index of the annotation.
            /// </summary>
            public int Index
            {
                get { return this.index; }
            }
            #endregion Properties
        }
        #endregion Nested Types
    }
}
