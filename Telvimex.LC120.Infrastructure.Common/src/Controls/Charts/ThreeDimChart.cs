using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ChartFX.WinForms;
using ChartFX.WinForms.Adornments;
using ChartFX.WinForms.Annotation;

using DevExpress.XtraEditors;

using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Charts;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Color = System.Drawing.Color;
using EventArgs = Telvimex.LC120.ControlKit.EventArgs<System.Guid[]>;
using Point = System.Drawing.Point;
using ChartFX.WinForms.Internal;
using System.Collections;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// User control which represents Bar chart that displays information about graphs.
    /// </summary>
    public class ThreeDimChart : XtraUserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ThreeDimChart" /> class.
        /// </summary>
        public ThreeDimChart()
        {
            // InitializeComponent creates the chart instance, so it must run before any of the
            // chart settings below.
            this.InitializeComponent();

            this.chart.Background = new SolidBackground( Color.White );
            this.chart.Border = new SimpleBorder( SimpleBorderType.None );
            this.chart.Gallery = Gallery.Bar;
            this.chart.LegendBox.Visible = true;
            this.chart.Highlight.Enabled = false;
            this.chart.Zoom = false;
            this.chart.ContextMenus = true;

            // Removes the chart's built-in items from each context menu, so the menus hold only
            // the commands added later by UpdateContextMenu and AddBackgroundContextMenuCommand.
            this.chart.Commands[CommandIds.LegendContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.SerieContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.AxisXContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.AxisXCaptionsContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.AxisXMarksContextMenu].SubCommands.Clear();
            this.chart.Commands[CommandIds.AxisXTicksContextMenu].SubCommands.Clear();
            
            // With auto-scaling off, the Y range comes from the explicit ResetScale, AdjustScale
            // and Min/Max calls in SetDataSource, PlotErrorBars and IsLogarithmicScale.
            this.chart.AxisY.AutoScale = false;
            // Labels are drawn vertically, and the step of 1 asks for a label under every bar
            // instead of every few bars.
            this.chart.AxisX.LabelAngle = 90;
            this.chart.AxisX.Step = 1;
            this.chart.AxisX.Staggered = false;
            
            // The custom format wins over Decimals for display; for example, 12345 is shown as
            // "1.235E+4".
            this.chart.AxisY.LabelsFormat.CustomFormat = CustomAxisFormat;
            this.chart.AxisY.LabelsFormat.Decimals = 4;
            
            // The annotations extension hosts both the zoom and scaling toolbar and the error bar
            // objects, so clearing its List removes both drawn rectangles and error bars.
            this.annotations = new Annotations();
            this.chart.Extensions.Add( this.annotations );
            this.annotations.EnableUI = true;
            this.annotations.ToolBar.Visible = true;
            this.annotations.DefaultFillColor = Color.Black;

            // The builder gets the same annotations instance, so the error bars it creates land in
            // the list that PlotErrorBars and ShowErrorBars clear.
            this.errorBarBuilder = new ErrorBarBuilder( this.annotations );

            // Commands must exist before the toolbar and context menu are built, because
            // UpdateToolbar and UpdateContextMenu insert them by id, and UpdateCommandsState
            // indexes the command collections by the same ids.
            this.InitializeCommands();
            this.UpdateToolbar();
            this.UpdateContextMenu();

            this.chart.UserCommand += this.ChartCommandExecuted;
            this.annotations.UserCommand += this.AnnotationCommandExecuted;
            // The same handler serves both user and internal annotation commands, so the built-in
            // select cursor and the added zoom commands all go through one switch.
            this.annotations.InternalCommand += this.AnnotationCommandExecuted;
            this.annotations.ObjectCreated += this.AnnotationObjectCreated;

            // MouseDown and MouseUp together detect a click without a drag; MouseUp compares its
            // location to the one stored here.
            chart.MouseDown += Chart_MouseDown;
            chart.MouseUp += Chart_MouseUp;
            
            // Controller unsubscription runs from this Disposed handler rather than from the
            // Dispose override.
            Disposed += HandleDispose;

            this.chart.UserScroll += this.ChartUserScroll;

            this.chart.SizeChanged += this.Chart_SizeChanged;

            // A bold title docked at the top shows HeaderText.
            this.header = new TitleDockable();

            this.header.Dock = DockArea.Top;
            this.header.Font = new Font( this.header.Font, FontStyle.Bold );

            this.chart.Titles.Add( this.header );
            
            // The ChartFX properties toolbar is shown only when the application setting asks for
            // it; otherwise its visibility is left as the chart default.
            if ( Properties.Settings.Default.ShowChartPropertiesToolbar )
            {
                this.chart.ToolBar.Visible = true;
            }

            // Text the chart shows under this resource key when it has no data.
            this.chart.SetMessageText( Properties.Resources.ChartNoDataKey, Properties.Resources.ThreeDimChartNoDataLabel );
        }

        #region Public Properties

        /// <summary>
        /// Specifics AnalyticalViewsProvider, chart responsible for and used by the chart for datasource update.
        /// </summary>        
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return this.analyticalViewsControllerBase;
            }

            set
            {
                // A null value is ignored, so the old controller stays bound. The old subscription
                // is dropped before the swap so the previous controller's topic no longer calls
                // this control. RefreshSelection then applies the new controller's current
                // selection without sending it back.
                if ( value != null )
                {
                    this.UnsubscribeControllerHandlers();
                    this.analyticalViewsControllerBase = value;
                    this.SubscribeControllerHandlers();
                    this.RefreshSelection();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Copy to clipboard chart command is available.
        /// </summary>
        public bool CopyToClipboard
        {
            get
            {
                return this.enableCopyToClipBoard;
            }
            set
            {
                // The context menu is rebuilt at once so the Copy item appears or disappears.
                this.enableCopyToClipBoard = value;
                this.UpdateContextMenu();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Export chart command is available.
        /// </summary>
        public bool EnableExport
        {
            get
            {
                return this.enableExport;
            }

            set
            {
                // The context menu is rebuilt at once so the Export item appears or disappears.
                this.enableExport = value;
                this.UpdateContextMenu();
            }
        }

        /// <summary>
        /// Gets or sets the chart header text.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return this.header.Text;
            }

            set
            {
                this.header.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether chart's yAxis has logarithmic scale.
        /// </summary>
        public bool IsLogarithmicScale
        {
            get
            {
                // A LogBase of 0 stands for the linear scale in both the getter and the setter.
                return this.chart.AxisY.LogBase != 0;
            }

            set
            {
                if ( value )
                {
                    // Any Y zoom is turned off before switching to base 10, so the log scale
                    // starts from the full range.
                    this.chart.AxisY.ZoomOff();
                    this.chart.AxisY.LogBase = 10;
                }
                else
                {
                    this.chart.AxisY.LogBase = 0;
                }

                // The scale is recalculated and then adjusted after every change, so the axis
                // range fits the new scale type.
                this.chart.RecalculateScale();
                this.chart.AxisY.AdjustScale();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether error bars should be shown in the chart.
        /// </summary>
        public bool ShowErrorBars
        {
            get
            {
                return this.showErrorBars;
            }

            set
            {
                // Turning error bars on draws them at once. Turning them off clears every
                // annotation object and the selection, not only the error bars.
                this.showErrorBars = value;

                if ( this.showErrorBars )
                {
                    this.PlotErrorBars();
                }
                else
                {
                    this.annotations.List.Clear();
                    this.annotations.SelectionList.Clear();
                }
            }
        }

        /// <summary>
        /// Gets the Axis X
        /// </summary>
        public AxisX AxisX
        {
            get
            {
                return this.chart.AxisX;
            }
        }

        /// <summary>
        /// Gets the Axis Y
        /// </summary>
        public AxisY AxisY
        {
            get
            {
                return this.chart.AxisY;
            }
        }

        /// <summary>
        /// Gets the chart drawing area margin settings.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Margins PlotAreaMargin
        {
            get
            {
                return this.chart.PlotAreaMargin;
            }
        }

        #endregion        
        
        #region Public methods

        /// <summary>
        /// Adds a command with the specified title and identifier to the context menu
        /// </summary>
        /// <param name="title">Command title</param>
        /// <param name="id">Command identifier</param>
        /// <returns>Created Command object</returns>
        public Command AddBackgroundContextMenuCommand( string title, int id )
        {
            // Each call adds a new Command object to chart.Commands, but its id goes into the
            // background menu only once. A repeated id keeps its first menu position.
            Command command = new Command( id );
            command.Text = title;
            command.Style = CommandStyles.HasTextChildren;
            command.ImageIndex = 1;

            this.chart.Commands.Add( command );

            // Insert command into the command tree as a first child
            if ( !this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( id ) )
            {
                // Inserting at index 0 puts the newest added command at the top of the background
                // context menu, above Export, Copy and the legend toggle.
                this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Insert( 0, command.ID );
            }

            return command;
        }

        /// <summary>
        /// Adds command to the toolbar and it's identifier to the internal container.
        /// </summary>
        /// <param name="id">Unique command identifier.</param>
        /// <param name="text">Command name.</param>
        /// <param name="image">Command icon.</param>
        /// <returns>Created ToolBarCommand instance.</returns>
        public Command AddToolBarCommand( int id, string text, Bitmap image )
        {
            // The command goes to the annotations command set because the toolbar shown in this
            // control belongs to the annotations extension.
            Command command = new Command( id );
            command.Text = text;
            command.Style = CommandStyles.Push;
            command.ImageIndex = this.annotations.Commands.AppendImage( image );

            // Add command to Command collection
            this.annotations.Commands.Add( command );

            // Store command in the internal container
            this.customToolBarCommandIdentifiers.Add( id );

            // Refresh the toolbar
            this.UpdateToolbar();

            return command;
        }

        /// <summary>
        /// Toggles bars selection for the chart.
        /// </summary>
        /// <param name="graphIds">Ids of graphs which highlighting should be changed.</param>
        /// <param name="propagateSelection">A value indicating whether selection shold be propagated.</param>
        public void AddBarsToSelection( IEnumerable<Guid> graphIds, bool propagateSelection )
        {
            // Matching bars get the selected border and already selected bars keep theirs; no bar
            // is unhighlighted here. A null or empty id list does nothing, and no selection is
            // propagated.
            if ( graphIds != null && graphIds.Count() > 0 )
            {
                List<Guid> indexesToPropagate = new List<Guid>();

                // Series whose Tag is not a bar series info, such as series left without data by
                // SetDataSource, are skipped.
                for ( int serieIndex = 0; serieIndex < this.chart.Series.Count; serieIndex++ )
                {
                    if ( this.chart.Series[serieIndex] != null )
                    {
                        IBarSeriesInfo seriesTag = this.chart.Series[serieIndex].Tag as IBarSeriesInfo;

                        if ( seriesTag != null )
                        {
                            // Bar positions in the tag's Bars sequence are used as chart point
                            // indexes, matching the way SetDataSource filled the points.
                            List<IBarInfo> seriesTagCopy = new List<IBarInfo>( seriesTag.Bars );

                            for ( int pointIndex = 0; pointIndex < seriesTagCopy.Count; pointIndex++ )
                            {
                                if ( seriesTagCopy[pointIndex] != null )
                                {
                                    bool containsId = false;
                                    // A bar matches when any one of its ids is in graphIds; a bar
                                    // can stand for several graphs.
                                    foreach ( var id in seriesTagCopy[pointIndex].IDs )
                                    {
                                        if ( graphIds.Contains( id ) )
                                        {
                                            containsId = true;
                                            break;
                                        }
                                    }

                                    if ( containsId )
                                    {
                                        this.HighlightBar( serieIndex, pointIndex );
                                    }

                                    // Bars count as selected when their border width equals
                                    // selectedBorderWidth, the width HighlightBar sets. This
                                    // gathers the ids of the whole selection, old and new bars
                                    // together. For example, with bar A selected earlier and bar B
                                    // added now, both A's and B's ids are propagated.
                                    if ( this.chart.Points[serieIndex, pointIndex].Border.Width == this.selectedBorderWidth
                                         && seriesTagCopy[pointIndex].IDs != null )
                                    {
                                        indexesToPropagate.AddRange( seriesTagCopy[pointIndex].IDs );
                                    }
                                }
                            }
                        }
                    }
                }

                if ( propagateSelection )
                {
                    if ( graphIds != null )
                    {
                        // The controller receives the full selection gathered above, not just
                        // graphIds. A controller must be set whenever propagateSelection is true.
                        this.analyticalViewsControllerBase.ChangeSelection( this, indexesToPropagate.ToArray() );
                    }
                    else
                    {
                        this.analyticalViewsControllerBase.ChangeSelection( this, new Guid[]
                                                                                  {
                                                                                  } );
                    }
                }
            }
        }

        /// <summary>
        /// Handles series selection via event.
        /// </summary>
        /// <param name="sender">Command source.</param>
        /// <param name="e">Event arguments.</param>
        public void HandleSeriesSelection( object sender, EventArgs e )
        {
            // Events raised by this control itself are ignored, so its own ChangeSelection call
            // does not come back and redo the selection. The event broker finds this method by its
            // name string, so the name and public access must stay as they are.
            if ( e == null || sender.Equals( this ) )
            {
                return;
            }

            this.RefreshSelection();
        }

        /// <summary>
        /// Removes the command with the specified identifier from the context menu
        /// </summary>
        /// <param name="id">Command identifier</param>
        public void RemoveBackgroundContextMenuCommand( int id )
        {
            // Only the menu entry is removed; the Command object stays in chart.Commands, so
            // AddBackgroundContextMenuCommand can show the same id again.
            if ( this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( id ) )
            {
                this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.RemoveAt(
                    this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.IndexOf( id ) );
            }
        }

        /// <summary>
        /// Changes bars selection for the chart.
        /// </summary>
        /// <param name="graphIds">Ids of graphs which should be selected.</param>
        /// <param name="propagateSelection">A value indicating whether selection shold be propagated.</param>
        public void SelectBars( IEnumerable<Guid> graphIds, bool propagateSelection )
        {
            // A non-empty list replaces the selection: matching bars are highlighted and every
            // other tagged bar is reset. For example, with ids {g1} and bars tagged {g1} and {g2},
            // only the first bar keeps the thick border.
            if ( graphIds != null && graphIds.Count() > 0 )
            {
                for ( int serieIndex = 0; serieIndex < this.chart.Series.Count; serieIndex++ )
                {
                    if ( this.chart.Series[serieIndex] != null )
                    {
                        IBarSeriesInfo seriesTag = this.chart.Series[serieIndex].Tag as IBarSeriesInfo;

                        if ( seriesTag != null )
                        {
                            List<IBarInfo> seriesTagCopy = new List<IBarInfo>( seriesTag.Bars );

                            for ( int pointIndex = 0; pointIndex < seriesTagCopy.Count; pointIndex++ )
                            {
                                if ( seriesTagCopy[pointIndex] != null )
                                {
                                    bool containsId = false;
                                    foreach ( var id in seriesTagCopy[pointIndex].IDs )
                                    {
                                        if ( graphIds.Contains( id ) )
                                        {
                                            containsId = true;
                                            break;
                                        }
                                    }

                                    if ( containsId )
                                    {
                                        this.HighlightBar( serieIndex, pointIndex );
                                    }
                                    else
                                    {
                                        this.UnHighlightBar( serieIndex, pointIndex );
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A null or empty list clears the selection: every non-null tagged bar gets the
                // default border.
                for ( int serieIndex = 0; serieIndex < this.chart.Series.Count; serieIndex++ )
                {
                    if ( this.chart.Series[serieIndex] != null )
                    {
                        IBarSeriesInfo seriesTag = this.chart.Series[serieIndex].Tag as IBarSeriesInfo;

                        if ( seriesTag != null )
                        {
                            List<IBarInfo> seriesTagCopy = new List<IBarInfo>( seriesTag.Bars );

                            for ( int pointIndex = 0; pointIndex < seriesTagCopy.Count; pointIndex++ )
                            {
                                if ( seriesTagCopy[pointIndex] != null )
                                {
                                    this.UnHighlightBar( serieIndex, pointIndex );
                                }
                            }
                        }
                    }
                }
            }

            if ( propagateSelection )
            {
                if ( graphIds != null )
                {
                    // Unlike AddBarsToSelection, the ids passed in are forwarded as they are, and
                    // null becomes an empty array. A controller must be set whenever
                    // propagateSelection is true.
                    this.analyticalViewsControllerBase.ChangeSelection( this, graphIds.ToArray() );
                }
                else
                {
                    this.analyticalViewsControllerBase.ChangeSelection( this, new Guid[]
                                                                              {
                                                                              } );
                }
            }
        }

        /// <summary>
        /// Sets the specified dataset as current bar chart data.
        /// </summary>
        /// <param name="data">Datasource object</param>
        public void SetDataSource( ThreeDimChartDataSource data )
        {
            // The previous data, series, per-point attributes and X labels are all dropped first,
            // so nothing from an earlier dataset, such as a highlighted border or a point tag,
            // carries over. The data argument itself must not be null.
            this.chart.DataSourceSettings.Fields.Clear();
            this.chart.Data.Clear();
            this.chart.Series.Clear();

            this.chart.Points.Clear();
            this.chart.AxisX.Labels.Clear();

            // Holds one X label per point index, taken from the first series that has a non-null
            // bar at that index. For example, if series 0 has null at index 2 and series 1 has "B"
            // there, label 2 becomes "B".
            Dictionary<int, string> dataPointLabels = new Dictionary<int, string>();

            if ( data.SeriesInfoCollection != null )
            {
                this.chart.AxisY.ResetScale();

                List<IBarSeriesInfo> seriesData = new List<IBarSeriesInfo>( data.SeriesInfoCollection );

                for ( int serieIndex = 0; serieIndex < seriesData.Count; serieIndex++ )
                {
                    // The point index is the bar's position in its series, null entries included,
                    // so the bars of different series line up by position.
                    int index = 0;
                    foreach ( IBarInfo value in seriesData[serieIndex].Bars )
                    {

                        if ( value != null )
                        {
                            if ( !dataPointLabels.ContainsKey( index ) )
                            {
                                dataPointLabels.Add( index, value.XAxisValue );
                            }

                            // The tag is set even when the value is skipped below, so selection
                            // and error bars still see the bar's ids.
                            this.chart.Points[serieIndex, index].Tag = value;

                            // Only finite values are written. Infinity and NaN leave that data
                            // cell unwritten, so the bar is not drawn even though it keeps its
                            // tag.
                            if ( value.BarValue <= double.MaxValue && value.BarValue >= double.MinValue
                                 && !double.IsInfinity( value.BarValue ) && !double.IsNaN( value.BarValue ) )
                            {
                                this.chart.Data[serieIndex, index] = value.BarValue;
                            }
                        }
                        else
                        {
                            this.chart.Points[serieIndex, index].Tag = null;
                        }

                        index++;
                    }

                    // A series whose bars are all null gets no name and no tag, so the selection
                    // loops and PlotErrorBars skip it.
                    if ( seriesData[serieIndex].Bars.Select( e => e ).Where( e => e != null ).Count() > 0 )
                    {
                        this.chart.Series[serieIndex].Text = seriesData[serieIndex].SeriesName;
                        this.chart.Series[serieIndex].Tag = seriesData[serieIndex];
                    }
                }

                if ( seriesData.Count > 0 )
                {
                    // This enables the scaling command whenever any series was passed in.
                    // UpdateCommandsState at the end can reset it to the visible-series state when
                    // axis scaling is enabled.
                    this.annotations.Commands[CommandIds.CustomAxisScaling].Enabled = true;
                }

                foreach ( KeyValuePair<int, string> keyValuePair in dataPointLabels )
                {
                    this.chart.AxisX.Labels[keyValuePair.Key] = keyValuePair.Value;
                }

                // Error bars are rebuilt after the data is in place, because PlotErrorBars reads
                // the point tags and data values set above.
                if ( this.showErrorBars )
                {
                    this.PlotErrorBars();
                }
            }

            this.chart.AxisY.AdjustScale();
            this.chart.Refresh();

            // Zoom, scaling, export and copy are re-enabled or disabled to match whether any
            // series is visible now.
            this.UpdateCommandsState();
        }   
     
        /// <summary>
        /// Clears bar chart data.
        /// </summary>
        public void ClearData()
        {
            // Unlike SetDataSource, this leaves annotations such as error bars, and the Y axis
            // settings, as they were.
            this.chart.DataSourceSettings.Fields.Clear();
            this.chart.Data.Clear();
            this.chart.Series.Clear();

            this.chart.Points.Clear();
            this.chart.AxisX.Labels.Clear();

            this.UpdateCommandsState();
        }      
     
        /// <summary>
        /// Calculates current settings of the Y axis and sets them as the "standard" ones
        /// - meaning these are used to reset the axis after different settings are modified.
        /// </summary>
        public void ResetYAxisScalingOptions()
        {
            // The snapshot becomes the options that ShowAxisScalingSettingsForm passes to the
            // scaling form. With no series loaded, a default-constructed options object is stored
            // instead.
            this.chartScalingOptions = this.CollectCurrentScalingOptions();
        }

        public Bitmap ChartToBitmap()
        {
            // The stream is not disposed here, because a GDI+ Bitmap built from a stream needs
            // that stream for as long as the bitmap lives. The caller owns the returned bitmap.
            MemoryStream memStream = new MemoryStream();
            this.chart.Export( FileFormat.Bmp, memStream );

            return new Bitmap( memStream );
        }       

        #endregion
        #region Protected methods

        /// <summary>
        /// Restores original setting in base.
        /// </summary>
        /// <param name="disposing">Method has been called by <see cref="Dispose"/>.</param>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are released here; the controller subscription is removed
            // by HandleDispose through the Disposed event.
            if ( disposing && this.components != null )
            {
                this.components.Dispose();
            }

            base.Dispose( disposing );
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Called when some annotation chart command is executed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void AnnotationCommandExecuted( object sender, AnnotationCommandEventArgs e )
        {
            switch ( e.ID )
            {
                case CommandIds.SelectCursor:
                    // Leaving Handled false lets the annotations extension carry out its own
                    // select-cursor behaviour after the zoom toggle is cleared.
                    this.state = ChartActionState.None;

                    // toggle off the button
                    this.annotations.Commands[CommandIds.Zoom].Checked = false;
                    e.Handled = false;

                    break;

                case CommandIds.Zoom:
                    // Zoom is a drawing mode: the next object the user draws is a rectangle, and
                    // AnnotationObjectCreated turns it into a zoom window.
                    this.state = ChartActionState.Zoom;               
                    
                    // add rectangle
                    this.annotations.NewObjectType = typeof( AnnotationRectangle );
                    break;

                case CommandIds.ZoomCancel:
                    // Both axes are reset, and the error bars are redrawn because the visible bar
                    // range has changed.
                    this.chart.AxisX.ZoomOff();
                    this.chart.AxisY.ZoomOff();

                    if ( this.showErrorBars )
                    {
                        this.PlotErrorBars();
                    }

                    break;

                case CommandIds.CustomAxisScaling:
                    this.ShowAxisScalingSettingsForm();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Called when new annotation object was created in the chart.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void AnnotationObjectCreated( object sender, AnnotationEventArgs e )
        {
            // In zoom mode the drawn rectangle is removed from the list and the selection before
            // zooming, so it never stays on the chart. Its bounds are passed to ZoomToWindow as a
            // left, top, right and bottom rectangle.
            switch ( this.state )
            {
                case ChartActionState.Zoom:
                    this.annotations.List.Remove( e.Object );
                    this.annotations.SelectionList.Remove( e.Object );
                    this.chart.ZoomToWindow( e.Object.ObjectBounds.Left,
                                             e.Object.ObjectBounds.Top,
                                             e.Object.ObjectBounds.Right,
                                             e.Object.ObjectBounds.Bottom );

                    if ( this.showErrorBars )
                    {
                        this.PlotErrorBars();
                    }

                    this.Refresh();
                    break;

                default:
                    break;
            }

            // The mode and the zoom button reset after every created object, so each zoom covers
            // one rectangle and the user must press Zoom again for the next one.
            this.state = ChartActionState.None;
            this.annotations.Commands[CommandIds.Zoom].Checked = false;
        }

        /// <summary>
        /// Called on some chart command being executed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void ChartCommandExecuted( object sender, CommandUIEventArgs e )
        {
            switch ( e.CommandId )
            {
                case CommandIds.ExportImage:
                    using ( SaveFileDialog sd = new SaveFileDialog() )
                    {
                        // Filter index 1 is PNG and index 2 is GIF; DefaultExt adds ".png" when
                        // the user types no extension.
                        sd.Filter = "PNG image (*.png)|*.png|GIF image (*.gif)|*.gif";
                        sd.RestoreDirectory = true;
                        sd.DefaultExt = "png";

                        if ( sd.ShowDialog() == DialogResult.OK )
                        {
                            // The extension is lower-cased with the invariant culture, so ".PNG"
                            // matches too. Any other extension still gets PNG data under the name
                            // the user typed.
                            string fileExtension = Path.GetExtension( sd.FileName ).ToLower( System.Globalization.CultureInfo.InvariantCulture );

                            switch ( fileExtension )
                            {
                                case ".png":
                                    this.Export( sd.FileName, System.Drawing.Imaging.ImageFormat.Png );
                                    break;

                                case ".gif":
                                    this.Export( sd.FileName, System.Drawing.Imaging.ImageFormat.Gif );
                                    break;

                                default:
                                    this.Export( sd.FileName, System.Drawing.Imaging.ImageFormat.Png );
                                    break;
                            }
                        }
                    }

                    break;

                case CommandIds.CopyImage:
                    using ( MemoryStream stream = new MemoryStream() )
                    {
                        this.chart.Export( FileFormat.Bmp, stream );
                        // Passing true keeps the bitmap on the clipboard after the application
                        // exits.
                        Clipboard.SetDataObject( new Bitmap( stream ), true );
                    }

                    break;

                case CommandIds.ShowHideLegend:
                    // The command text always names the opposite action. When the legend becomes
                    // visible, the item reads as the hide label, and when it is hidden, as the
                    // show label.
                    if ( !this.chart.LegendBox.Visible )
                    {
                        this.chart.Commands[e.CommandId].Text = Telvimex.LC120.Infrastructure.Common.Properties.Resources.HideLegendLabel;
                        this.chart.LegendBox.Visible = true;
                    }
                    else
                    {
                        this.chart.Commands[e.CommandId].Text = Telvimex.LC120.Infrastructure.Common.Properties.Resources.ShowLegendLabel;
                        this.chart.LegendBox.Visible = false;
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The chart is rendered to an in-memory BMP first and then re-encoded into the requested
        /// format, so one path serves both PNG and GIF.
        /// </summary>
        private void Export( string fileName, System.Drawing.Imaging.ImageFormat format )
        {
            using ( var stream = new MemoryStream() )
            {
                this.chart.Export( FileFormat.Bmp, stream );
                using ( var bmp = new System.Drawing.Bitmap( stream ) )
                {
                    bmp.Save( fileName, format );
                }
            }
        }

        /// <summary>
        /// Called when user executes the command. Displays Y Axis Scaling settings form.
        /// </summary>
        private void ShowAxisScalingSettingsForm()
        {
            // if we dont have the saved options, lets collect current settings and use them as defaults.
            if ( this.chartScalingOptions == null )
            {
                // On first use, the current axis range becomes the baseline that the form offers
                // as its defaults.
                this.chartScalingOptions = this.CollectCurrentScalingOptions();
            }

            using ( AxisScalingSettingsForm scalingForm = new AxisScalingSettingsForm( this.chart.AxisY, this.chartScalingOptions ) )
            {
                if ( scalingForm.ShowDialog() == DialogResult.OK )
                {
                    // Only a confirmed dialog replaces the stored options. A cancelled dialog
                    // keeps the previous ones, and the clone is taken from the form's settings
                    // before the form is disposed.
                    this.chartScalingOptions = scalingForm.ScalingSettings.Clone() as AxisScalingOptionsDataSource;
                }
            }
        }

        /// <summary>
        /// Collects the current chart Y axis scaling settings.
        /// </summary>
        /// <returns>Structure containing the Y axis scaling settings.</returns>
        private AxisScalingOptionsDataSource CollectCurrentScalingOptions()
        {
            // With no series, a default-constructed object is returned. Otherwise the current Y
            // limits are stored both as decimals and as the original doubles, and the decimal
            // casts throw OverflowException for limits outside decimal range or for NaN.
            AxisScalingOptionsDataSource options = new AxisScalingOptionsDataSource();
            if ( this.chart.Series.Count > 0 )
            {
                options = new AxisScalingOptionsDataSource()
                          {
                              Maximum = (decimal)this.chart.AxisY.Max,
                              Minimum = (decimal)this.chart.AxisY.Min,
                              ScalingMode = ScalingMode.Automatic,
                              OriginalMaximum = this.chart.AxisY.Max,
                              OriginalMinimum = this.chart.AxisY.Min
                          };
            }

            return options;
        }

        /// <summary>
        /// Called when the control disposed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleDispose( object sender, System.EventArgs e )
        {
            this.UnsubscribeControllerHandlers();
        }

        /// <summary>
        /// Highlights point with the specified indexes.
        /// </summary>
        /// <param name="serieIndex">Index of the serie.</param>
        /// <param name="pointIndex">Index of the point.</param>
        private void HighlightBar( int serieIndex, int pointIndex )
        {
            // The width of 3 must equal selectedBorderWidth, because AddBarsToSelection finds
            // selected bars by their border width.
            chart.Points[serieIndex, pointIndex].Border.Color = DefaultSelectedBarBorderColor;
            chart.Points[serieIndex, pointIndex].Border.Width = 3;
            chart.Points[serieIndex, pointIndex].Border.Effect = BorderEffect.None;
        }

        /// <summary>
        /// Inits commands which will be executed by the chart.
        /// </summary>
        private void InitializeCommands()
        {
            //
            // creating Zoom chart command.
            //
            Command zoomCommand = new Command( CommandIds.Zoom );
            // Check style makes Zoom a toggle button; AnnotationCommandExecuted and
            // AnnotationObjectCreated clear its Checked state.
            zoomCommand.Text = "Zoom";
            zoomCommand.Style = CommandStyles.Check;
            Bitmap zoomIcon = new Bitmap( Telvimex.LC120.Infrastructure.Common.Properties.Resources.Icon_Zoom, 16, 16 );
            zoomCommand.ImageIndex = this.annotations.Commands.AppendImage( zoomIcon );

            //
            // creating Zoom Cancel chart command.
            //
            Command cancelZoomCommand = new Command( CommandIds.ZoomCancel );
            cancelZoomCommand.Text = "Cancel Zoom";
            cancelZoomCommand.Style = CommandStyles.Push;
            Bitmap zoomCancelIcon = new Bitmap( Telvimex.LC120.Infrastructure.Common.Properties.Resources.Icon_Zoom_cancel, 16, 16 );
            cancelZoomCommand.ImageIndex = this.annotations.Commands.AppendImage( zoomCancelIcon );

            //
            // creating Custom Axis Scaling chart command
            //
            Command customAxisScalingCommand = new Command( CommandIds.CustomAxisScaling );
            customAxisScalingCommand.Text = "Y Axis Scaling";
            customAxisScalingCommand.Style = CommandStyles.Push;
            Bitmap axisIcon = new Bitmap( Telvimex.LC120.Infrastructure.Common.Properties.Resources.AxisSettings, 16, 16 );
            customAxisScalingCommand.ImageIndex = this.annotations.Commands.AppendImage( axisIcon );
            // Scaling starts disabled because the chart is empty at this point; SetDataSource and
            // UpdateCommandsState enable it once series exist.
            customAxisScalingCommand.Enabled = false;

            //
            // creating Export chart command and sub commands for supporting .png and .gif formats.
            //
            Command exportCommand = new Command( CommandIds.Export );
            exportCommand.Text = "Export";
            exportCommand.Style = CommandStyles.HasTextChildren;
            exportCommand.ImageIndex = 1;

            Command exportToImage = new Command( CommandIds.ExportImage );
            exportToImage.Text = "As Image";
            exportToImage.Style = CommandStyles.HasTextChildren;
            exportToImage.ImageIndex = 1;            

            //
            // creating Copy chart command.
            //
            Command copyCommand = new Command( CommandIds.CopyImage );
            copyCommand.Text = "Copy";
            copyCommand.Style = CommandStyles.HasTextChildren;
            copyCommand.ImageIndex = 1;            

            Command showHideLegend = new Command( CommandIds.ShowHideLegend );
            // The label starts as the hide text because the constructor has already made the
            // legend visible.
            showHideLegend.Text = Telvimex.LC120.Infrastructure.Common.Properties.Resources.HideLegendLabel;
            showHideLegend.Style = CommandStyles.HasTextChildren;            

            // The zoom and scaling commands go to the annotations toolbar, while export, copy and
            // the legend toggle go to the chart's own command set used by the context menus.
            this.annotations.Commands.Add( zoomCommand );
            this.annotations.Commands.Add( cancelZoomCommand );
            this.annotations.Commands.Add( customAxisScalingCommand );

            this.chart.Commands.Add( exportCommand );
            this.chart.Commands.Add( exportToImage );
            // ExportImage is a child of Export, so it appears as a sub-item; ChartCommandExecuted
            // handles ExportImage, not Export itself.
            exportCommand.SubCommands.Add( exportToImage.ID );            
            this.chart.Commands.Add( copyCommand );
            this.chart.Commands.Add( showHideLegend );

        }

        /// <summary>
        /// Converts pixel rectangle to value rectangle.
        /// </summary>
        /// <param name="r">Rectangle to convert in pixels.</param>
        /// <param name="axisXMin">Returns X axis minimum value.</param>
        /// <param name="axisYMin">Returns Y axis minimum value.</param>
        /// <param name="axisXMax">Returns X axis maximum value.</param>
        /// <param name="axisYMax">Returns Y axis maximum value.</param>
        private void PixelRectangleToValueRectangle( Rectangle r,
                                                     out double axisXMin,
                                                     out double axisYMin,
                                                     out double axisXMax,
                                                     out double axisYMax )
        {
            // The pixel Bottom gives the Y minimum because screen Y grows downward. The swaps
            // below make sure each minimum is no larger than its maximum. For example, if
            // PixelToValue gives 3 for Left and 1 for Right, the outputs become XMin 1 and XMax 3.
            axisXMin = this.chart.AxisX.PixelToValue( r.Left );
            axisYMin = this.chart.AxisY.PixelToValue( r.Bottom );
            axisXMax = this.chart.AxisX.PixelToValue( r.Right );
            axisYMax = this.chart.AxisY.PixelToValue( r.Top );

            if ( axisXMin > axisXMax )
            {
                double temp = axisXMin;
                axisXMin = axisXMax;
                axisXMax = temp;
            }

            if ( axisYMin > axisYMax )
            {
                double temp = axisYMin;
                axisYMin = axisYMax;
                axisYMax = temp;
            }
        }

        /// <summary>
        /// Returns if point in the series is currently visible in the Chart.
        /// </summary>
        /// <param name="pointIndex">Index of the point to check visibility of.</param>
        /// <returns>True if point is visible, false if point is not visible or does not exist in the series.</returns>
        private bool IsBarVisible( int pointIndex )
        {
            double minValue;
            double maxValue;

            // The X scroll view bounds are compared with pointIndex + 1, so point 0 counts as
            // visible when the view minimum is at most 1 and the maximum is at least 1.
            this.chart.AxisX.GetScrollView( out minValue, out maxValue );

            return ( pointIndex + 1 >= minValue && pointIndex + 1 <= maxValue );
        }

        /// <summary>
        /// Plots error bars on the bar chart.
        /// </summary>
        private void PlotErrorBars()
        {
            // All existing annotations are cleared before the error bars are rebuilt, including
            // any other objects on the annotations list.
            this.chart.Refresh();
            this.annotations.List.Clear();
            this.annotations.SelectionList.Clear();

            // Both limits start at zero, so the Y range always includes 0. For example, bars 5±2
            // and −3±1 give Min −4 and Max 7.
            double maxValue = 0.0;
            double minValue = 0.0;

            // iterate trough all series and find max and min values.
            for ( int serieIndex = 0; serieIndex < this.chart.Series.Count; serieIndex++ )
            {
                IBarSeriesInfo criticalValue = this.chart.Series[serieIndex].Tag as IBarSeriesInfo;

                if ( criticalValue != null )
                {
                    for ( int pointIndex = 0; pointIndex < criticalValue.Bars.Count(); pointIndex++ )
                    {
                        IBarInfo barInfo = this.chart.Points[serieIndex, pointIndex].Tag as IBarInfo;

                        // Bars whose error value is NaN or double.MinValue have no error bar. Only
                        // their bar value widens the axis range and no annotation is drawn for them.
                        if ( barInfo != null )
                        {
                            // An error of NaN, or one not above double.MinValue, counts as 0 here,
                            // so only the bar value itself widens the range.
                            double errorValue = ( !double.IsNaN( barInfo.ErrorBarValue ) && barInfo.ErrorBarValue > double.MinValue )
                                                    ? barInfo.ErrorBarValue
                                                    : 0.0;

                            if ( maxValue < barInfo.BarValue + errorValue )
                            {
                                maxValue = barInfo.BarValue + errorValue;
                            }

                            if ( minValue > barInfo.BarValue - errorValue )
                            {
                                minValue = barInfo.BarValue - errorValue;
                            }
                        }
                    }
                }
            }

            // This sets the Y range from the bar values and their errors; AdjustScale then adjusts
            // it to the axis scale.
            this.chart.AxisY.Min = minValue;
            this.chart.AxisY.Max = maxValue;

            this.chart.AxisY.AdjustScale();

            // draw error bars on top of AxisY max/min.
            for ( int serieIndex = 0; serieIndex < this.chart.Series.Count; serieIndex++ )
            {
                IBarSeriesInfo criticalValue = this.chart.Series[serieIndex].Tag as IBarSeriesInfo;

                if ( criticalValue != null )
                {
                    for ( int pointIndex = 0; pointIndex < criticalValue.Bars.Count(); pointIndex++ )
                    {
                        IBarInfo barInfo = this.chart.Points[serieIndex, pointIndex].Tag as IBarInfo;

                        // Only bars with a usable error value that lie inside the current X scroll
                        // view get an error bar. This is why scrolling triggers a rebuild.
                        if ( barInfo != null &&
                             !double.IsNaN( barInfo.ErrorBarValue ) && barInfo.ErrorBarValue > double.MinValue &&
                             this.IsBarVisible( pointIndex ) )
                        {
                            // The bar height passed in is the value stored in the chart data, not
                            // the tag's BarValue, so a bar whose value SetDataSource skipped uses
                            // whatever the data cell holds.
                            this.errorBarBuilder.CreateErrorBar( serieIndex,
                                                                 pointIndex,
                                                                 this.chart,
                                                                 this.chart.Data[serieIndex, pointIndex],
                                                                 barInfo.ErrorBarValue );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes selection of the chart.
        /// </summary>
        private void RefreshSelection()
        {
            if ( this.analyticalViewsControllerBase != null )
            {
                // propagateSelection is false because the selection comes from the controller;
                // sending it back would raise the same selection change again.
                this.SelectBars( this.analyticalViewsControllerBase.SelectedGraphs, false );
            }
        }

        /// <summary>
        /// Subscribes on analytical views controller events.
        /// </summary>
        private void SubscribeControllerHandlers()
        {
            if ( this.analyticalViewsControllerBase != null )
            {
                // The subscription names the handler by its string "HandleSeriesSelection", and
                // the UserInterface thread option has the event broker call it on the UI thread,
                // where the chart can be changed.
                this.analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].
                    AddSubscription( this, "HandleSeriesSelection",
                                     this.analyticalViewsControllerBase.WorkItem,
                                     Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface );
            }
        }

        /// <summary>
        /// Un highlights bar in the chart.
        /// </summary>
        /// <param name="serieIndex">Index of the serie.</param>
        /// <param name="pointIndex">Index of the point.</param>
        private void UnHighlightBar( int serieIndex, int pointIndex )
        {
            // Resets a bar to the unselected look; a width of 1 is what keeps it out of
            // AddBarsToSelection's selected set.
            chart.Points[serieIndex, pointIndex].Border.Color = DefaultBarBorderColor;
            chart.Points[serieIndex, pointIndex].Border.Width = 1;
            chart.Points[serieIndex, pointIndex].Border.Effect = BorderEffect.Emboss;
        }

        /// <summary>
        /// Unsubscribes controller handlers
        /// </summary>
        private void UnsubscribeControllerHandlers()
        {
            if ( this.analyticalViewsControllerBase != null )
            {
                // The topic name and method name must match those used in
                // SubscribeControllerHandlers for the subscription to be found and removed.
                this.analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].
                    RemoveSubscription( this, "HandleSeriesSelection" );
            }
        }

        /// <summary>
        /// Updates tool bar.
        /// </summary>
        private void UpdateToolbar()
        {
            // The toolbar is rebuilt from scratch each time. Items are inserted in a fixed order
            // of selection tools, zoom, axis scaling and then custom commands, with a separator
            // after each group.
            this.annotations.ToolBar.Clear();

            int toolBarItemIndex = 0;

            if ( this.enablePointSelection )
            {
                // Select item
                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.SelectCursor ) );
                toolBarItemIndex++;

                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.Separator ) );
                toolBarItemIndex++;
            }

            if ( this.enableZooming )
            {
                // Zoom item
                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.Zoom ) );
                toolBarItemIndex++;

                // Zoom cancel item
                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.ZoomCancel ) );
                toolBarItemIndex++;

                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.Separator ) );
                toolBarItemIndex++;
            }

            if ( this.enableAxisScaling )
            {
                // Axis scaling item
                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.CustomAxisScaling ) );
                toolBarItemIndex++;

                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.Separator ) );
                toolBarItemIndex++;
            }

            // Custom commands from AddToolBarCommand come last, each followed by its own
            // separator; an id added twice shows twice.
            foreach ( int commandID in this.customToolBarCommandIdentifiers )
            {
                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( commandID ) );
                toolBarItemIndex++;

                this.annotations.ToolBar.Insert( toolBarItemIndex, new ToolBarItem( CommandIds.Separator ) );
                toolBarItemIndex++;
            }

            // Hide the toolbar when empty
            if ( toolBarItemIndex > 0 )
            {
                this.annotations.ToolBar.Visible = true;
            }
            else
            {
                this.annotations.ToolBar.Visible = false;
            }

            // Apply command enabled state
            this.UpdateCommandsState();
        }

        /// <summary>
        /// Updates commands state.
        /// </summary>
        private void UpdateCommandsState()
        {
            // Check if there are visible series
            bool hasVisibleSeries = this.chart.Series.Cast<SeriesAttributes>().Any( s => s.Visible );

            // Axis scaling command
            if ( this.enableAxisScaling )
            {
                // A command whose feature flag is off keeps whatever Enabled state it had.
                this.annotations.Commands[CommandIds.CustomAxisScaling].Enabled = hasVisibleSeries;
            }

            // Zooming commands
            if ( this.enableZooming )
            {
                this.annotations.Commands[CommandIds.Zoom].Enabled = hasVisibleSeries;
                this.annotations.Commands[CommandIds.ZoomCancel].Enabled = hasVisibleSeries;
            }

            // Export commands
            if ( this.enableExport )
            {
                chart.Commands[CommandIds.Export].Enabled = hasVisibleSeries;                
            }
            
            // Copy commands
            if ( this.enableCopyToClipBoard )
            {
                chart.Commands[CommandIds.CopyImage].Enabled = hasVisibleSeries;
            }
        }

        /// <summary>
        /// Updates context menu.
        /// </summary>
        private void UpdateContextMenu()
        {            
            // Every add is guarded by Contains, so this method can run any number of times without
            // duplicating items. Export and Copy are kept in both the background menu and the
            // Y-axis menu.
            if ( this.enableExport )
            {
                if ( !chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( CommandIds.Export ) )
                {
                    chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Add( CommandIds.Export );
                }

                if ( !chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Contains( CommandIds.Export ) )
                {
                    chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Add( CommandIds.Export );
                }
            }
            else
            {
                if ( chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( CommandIds.Export ) )
                {
                   chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.RemoveAt(
                       chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.IndexOf( CommandIds.Export ) );
                }

                if ( chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Contains( CommandIds.Export ) )
                {
                    chart.Commands[CommandIds.AxisYContextMenu].SubCommands.RemoveAt(
                        chart.Commands[CommandIds.AxisYContextMenu].SubCommands.IndexOf( CommandIds.Export ) );
                }
            }

            if ( this.enableCopyToClipBoard )
            {
                if ( !chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( CommandIds.CopyImage ) )
                {
                    chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Add( CommandIds.CopyImage );
                }

                if ( !chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Contains( CommandIds.CopyImage ) )
                {
                    chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Add( CommandIds.CopyImage );
                }
            }
            else
            {
                if ( chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( CommandIds.CopyImage ) )
                {
                    chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.RemoveAt(
                        chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.IndexOf( CommandIds.CopyImage ) );
                }

                if ( chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Contains( CommandIds.CopyImage ) )
                {
                    chart.Commands[CommandIds.AxisYContextMenu].SubCommands.RemoveAt(
                        chart.Commands[CommandIds.AxisYContextMenu].SubCommands.IndexOf( CommandIds.CopyImage ) );
                }
            }

            // visible toggle
            if ( !this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Contains( CommandIds.ShowHideLegend ) )
            {
                this.chart.Commands[CommandIds.BackgroundContextMenu].SubCommands.Add( CommandIds.ShowHideLegend );
            }

            if ( !this.chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Contains( CommandIds.ShowHideLegend ) )
            {
                this.chart.Commands[CommandIds.AxisYContextMenu].SubCommands.Add( CommandIds.ShowHideLegend );
            }
        }

        private void Chart_MouseDown( object sender, HitTestEventArgs e )
        {
            this.mouseDownPoint = e.Location;
        }

        private void Chart_MouseUp( object sender, HitTestEventArgs e )
        {
            // A click counts only in normal mode, with the left button, and when the mouse did not
            // move between down and up; drawing a zoom rectangle or dragging never changes the
            // selection.
            if ( state == ChartActionState.None && e.Button == MouseButtons.Left && e.Location == this.mouseDownPoint )
            {
                // The series and point indexes are -1 when the click is not on a bar.
                if ( e.Series > -1 && e.Point > -1 )
                {
                    IBarInfo bar = this.chart.Points[e.Series, e.Point].Tag as IBarInfo;
                    if ( bar != null )
                    {
                        // ModifierKeys must equal Control exactly, so Ctrl+Shift falls through to
                        // a plain replace of the selection.
                        if ( Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey )
                        {
                            this.AddBarsToSelection( bar.IDs, true );
                        }
                        else
                        {
                            // A plain click selects only the graphs of this bar and propagates
                            // that to the controller.
                            this.SelectBars( bar.IDs, true );
                        }
                    }
                }
            }
        }

        private void Chart_SizeChanged( object sender, System.EventArgs e )
        {
            // The error bars are rebuilt for the new layout whenever the chart is resized.
            if ( this.showErrorBars )
            {
                this.PlotErrorBars();
            }
        }

        private void ChartUserScroll( object sender, AxisEventArgs e )
        {
            // Only horizontal scrolling changes which bars IsBarVisible accepts, so only X-axis
            // scrolls rebuild the error bars.
            if ( e.Axis == this.chart.AxisX )
            {
                if ( this.showErrorBars )
                {
                    this.PlotErrorBars();
                }
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when user executes custom command.
        /// </summary>
        public event CommandUIEventHandler UserCommandExecuted
        {
            add
            {
                // Subscribers are attached directly to the chart event, next to this control's own
                // ChartCommandExecuted handler, so both run for each command.
                this.chart.UserCommand += value;
            }

            remove
            {
                this.chart.UserCommand -= value;
            }
        }

        /// <summary>
        /// Occurs after the user has executed a user command that is bound to a command button or appears in the context menu.
        /// </summary>
        public event AnnotationCommandEventHandler UserAnnotationCommandExecuted
        {
            add
            {
                // Subscribers are attached directly to the annotations event, next to
                // AnnotationCommandExecuted, so both run for each toolbar command.
                this.annotations.UserCommand += value;
            }

            remove
            {
                this.annotations.UserCommand -= value;
            }
        }

        #endregion

        #region Static Fields        

        /// <summary>
        /// Border color of default (not selected) bars.
        /// </summary>
        private static readonly Color DefaultBarBorderColor = Color.FromArgb( 255, 0, 0, 0 );

        /// <summary>
        /// Border color of selected bars.
        /// </summary>
        private static readonly Color DefaultSelectedBarBorderColor = Color.FromArgb( 255, 128, 200, 255 );

        /// <summary>
        /// Data format used for chart Y axis
        /// </summary>
        private static readonly string CustomAxisFormat = "0.000E+0";

        #endregion

        #region Private Fields

        /// <summary>
        /// Analytical views controller the chart is bound to.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;

        /// <summary>
        /// Builder of the error bar annotations.
        /// </summary>
        private ErrorBarBuilder errorBarBuilder;

        /// <summary>
        /// Specifies if point selection tool is available.
        /// </summary>
        private bool enablePointSelection;

        /// <summary>
        /// Chart widget.
        /// </summary>
        private Chart chart;

        /// <summary>
        /// Chart annotations
        /// </summary>
        private Annotations annotations = new Annotations();

        /// <summary>        
        /// Specifies if Copy to clipboard chart command is available.
        /// </summary>
        private bool enableCopyToClipBoard = true;

        /// <summary>        
        /// Specifies if Export to File chart command is available.
        /// </summary>
        private bool enableExport = true;

        /// <summary>        
        /// Specifies if zooming chart is available.
        /// </summary>
        private bool enableZooming = true;

        /// <summary>
        /// Width of bar border when bar is selected.
        /// </summary>
        private Int16 selectedBorderWidth = 3;

        /// <summary>
        /// Current action mode in the chart
        /// </summary>
        private ChartActionState state = ChartActionState.None;
        
        /// <summary>
        /// Controls whether the Y-axis scaling button is put on the toolbar and whether
        /// UpdateCommandsState manages its Enabled state.
        /// </summary>
        private bool enableAxisScaling = true;

        /// <summary>
        /// Container of toolbar commands
        /// </summary>
        private List<int> customToolBarCommandIdentifiers = new List<int>();

        /// <summary>
        /// Title docked at the top of the chart, holding HeaderText.
        /// </summary>
        private TitleDockable header;
        /// <summary>
        /// Location of the last mouse-down on the chart, compared in Chart_MouseUp to tell a click
        /// from a drag.
        /// </summary>
        private Point mouseDownPoint;
        /// <summary>
        /// Set through ShowErrorBars and checked by every handler that may need to rebuild the
        /// error bars after the view changes.
        /// </summary>
        private bool showErrorBars;

        /// <summary>
        /// Contains the saved settings of the Y axis scaling.
        /// </summary>
        private AxisScalingOptionsDataSource chartScalingOptions;

        /// <summary>
        /// Designer component container released in Dispose.
        /// </summary>
        private IContainer components;

        #endregion

        #region Nested Types

        /// <summary>
        /// Identifiers of chart commands and context menus.
        /// </summary>
        private static class CommandIds
        {
            /// <summary>
            /// Separator is passed to ToolBarItem to insert a divider between toolbar groups.
            /// </summary>
            public const int Separator = -1;
            public const int Zoom = 3;
            public const int ZoomCancel = 4;
            public const int Export = 8;
            public const int ExportImage = 9;
            public const int CopyImage = 11;
            public const int ShowHideLegend = 16;
            public const int CustomAxisScaling = 18;
            public const int SelectCursor = 25856;
            /// <summary>
            /// The context-menu ids index chart.Commands entries whose sub-command lists the
            /// constructor clears and UpdateContextMenu fills.
            /// </summary>
            public const int AxisYContextMenu = 29473;
            public const int BackgroundContextMenu = 29474;
            public const int LegendContextMenu = 29475;
            public const int AxisXMarksContextMenu = 29476;
            public const int AxisXContextMenu = 29477;
            public const int AxisXCaptionsContextMenu = 29479;
            public const int SerieContextMenu = 29480;
            public const int AxisXTicksContextMenu = 29539;
        }

        #endregion

        /// <summary>
        /// The chart fills the whole control. BeginInit and EndInit group the chart's property
        /// settings, and layout is suspended while the chart is added.
        /// </summary>
        private void InitializeComponent()
        {
            this.chart = new ChartFX.WinForms.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.RandomData.Series = 1;
            this.chart.Size = new System.Drawing.Size(493, 351);
            this.chart.TabIndex = 0;
            // 
            // ThreeDimChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Name = "ThreeDimChart";
            this.Size = new System.Drawing.Size(493, 351);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }        
    }
}
