using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using System.Linq;
using Telvimex.LC120.ControlKit.Charts;


namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// A chart visualisation control for various kinds of analysis design.
    /// </summary>
    /// <typeparam name="T">Type of the DataModel to visualise on the control.</typeparam>
    /// <typeparam name="TU">Chart type, which have to be inherited from LcChart.</typeparam>
    public partial class BasicAnalysisChartControl<T, TU> : DevExpress.XtraEditors.XtraUserControl where T : DataSourceBase where TU : LcChart
    {
        #region Fields

        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        private ISeriesDataCreator<T> seriesDataProvider;
        private TU chart;

        /// <summary>
        /// A metadata for SeriesRecreated event.
        /// </summary>
        public event EventHandler SeriesRecreated;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicAnalysisChartControl{T, TU}"/> object.
        /// </summary>
        /// <param name="chart">Chart control which has to be displayed.</param>
        public BasicAnalysisChartControl(TU chart)
        {
            if (chart == null)
            {
                throw new ArgumentNullException("chart");
            }

            this.chart = chart;
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.chart);

            // Area marking is turned off and axis scaling is turned on for every chart hosted by
            // this control.
            this.chart.EnableAreaMarking = false;
            this.chart.EnableAxisScaling = true;

           

            // Handlers are released when the inner chart is disposed, not when this control is
            // disposed.
            this.chart.Disposed += HandleDispose;
            this.chart.SelectionChanged += HandleChartSelectionChanged;
             if (Properties.Settings.Default.ShowChartPropertiesToolbar)
            {
                this.chart.ToolBar.Visible = true;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="AnalyticalViewsControllerBase"/> is null.</exception>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return analyticalViewsControllerBase;
            }

            set
            {
                // A null value is silently ignored, and the previous controller and its
                // subscription stay in place.
                if (value != null)
                {
                    UnsubscribeControllerHandlers();
                    analyticalViewsControllerBase = value;
                    SubscribeControllerHandlers();
                    // Selection is applied at once from the new controller, so existing series
                    // match the shared selection.
                    RefreshSelection();
                }
            }
        }

        /// <summary>
        /// Gets or sets data for chart control.
        /// </summary>
        protected BindingList<T> Data { get; set; }

        /// <summary>
        /// Chart object.
        /// </summary>
        public TU Chart
        {
            get { return chart; }
        }

        #endregion Properties

        #region --------------------------- VirtualSeriesManagement  ---------------------------

        /// <summary>
        /// Set the data and initializes the series for the chart.
        /// </summary>
        /// <param name="data">Data to be used.</param>
        /// <param name="dataProvider">A data provider to get specific chart data.</param>
        public void SetData(BindingList<T> data, ISeriesDataCreator<T> dataProvider)
        {
            // The series are cleared first, so passing null data leaves an empty chart.
            this.chart.ClearSeries();

            // re-add new data only if there is the data. too
            if (this.Data != null)
            {
                this.Data.ListChanged -= HandleDataListChanged;
            }

            this.Data = data;
            this.seriesDataProvider = dataProvider;
            if (this.Data != null)
            {
                this.Data.ListChanged += HandleDataListChanged;

                // One series is created per item, in list order. dataProvider must not be null
                // when data is given.
                AddSeriesRange(this.Data);
                RefreshSelection();
            }
        }

        private void AddSerie(T item)
        {
            chart.AddSerie(seriesDataProvider.CreateSeriesData(item));
        }

        private void AddSeriesRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                AddSerie(item);
            }
        }

        #endregion -------------------------- VirtualSeriesManagement  ---------------------------

        #region Private Methods

        private bool handleChartSelectionChange = true;

        #endregion

        #region Selection

        /// <summary>
        /// Refreshes selection of displayed series based on the selection in SelectionManager.
        /// </summary>
        private void RefreshSelection()
        {
            if (analyticalViewsControllerBase != null)
            {
                // The flag stops SelectSeries from raising a chart selection change that would be
                // sent back to the controller as a new selection.
                handleChartSelectionChange = false;
                this.chart.SelectSeries(this.analyticalViewsControllerBase.SelectedGraphs);
                handleChartSelectionChange = true;
            }
        }

        private void SubscribeControllerHandlers()
        {
            if (analyticalViewsControllerBase != null)
            {
                analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].AddSubscription(this,
                                                                                                               "HandleSeriesSelection",
                                                                                                               analyticalViewsControllerBase.WorkItem,
                                                                                                               Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);
            }
        }

        private void UnsubscribeControllerHandlers()
        {
            if (analyticalViewsControllerBase != null)
            {
                analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "HandleSeriesSelection");
            }
        }

        #endregion Selection

        #region Event methods

        /// <summary>
        /// Handles series selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Contains event data.</param>
        public void HandleSeriesSelection(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]> e)
        {
            // Events that came from this control are skipped, so a selection change does not echo
            // back to it.
            if ((e == null) || (sender.Equals(this)))
            {
                return;
            }

            RefreshSelection();
        }

        /// <summary>
        /// Handles the chart selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void HandleChartSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (handleChartSelectionChange && (this.analyticalViewsControllerBase != null))
            {
                // A null selection is sent as an empty array, so listeners always receive an array
                // and never null.
                if (e.SelectedSeries != null)
                {
                    analyticalViewsControllerBase.ChangeSelection(this, e.SelectedSeries.Select(s => s.Id).ToArray());
                }
                else
                {
                    analyticalViewsControllerBase.ChangeSelection(this, new Guid[] { });
                }
            }
        }

        /// <summary>
        /// Keeps the series in step with the data: an added item gets its series, a changed item
        /// gets its series built again, and any other change builds all series again.
        /// </summary>
        private void HandleDataListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    AddSerie(this.Data[e.NewIndex]);
                    break;

                case ListChangedType.ItemChanged:
                    T item = this.Data[e.NewIndex];
                    this.chart.RemoveSerie(item.GraphId);
                    AddSerie(item);
                    break;

                default:
                    this.chart.ClearSeries();
                    AddSeriesRange(this.Data);
                    OnSeriesRecreated(EventArgs.Empty);
                    break;
            }

            RefreshSelection();
        }

        private void HandleDispose(object sender, EventArgs e)
        {
            this.UnsubscribeControllerHandlers();
            if (this.Data != null)
            {
                this.Data.ListChanged -= HandleDataListChanged;
            }
        }

        #endregion Event methods

        /// <summary>
        /// Raises the SeriesRecreated event.
        /// </summary>
        /// <param name="eventArgs">The event data.</param>
        public void OnSeriesRecreated(EventArgs eventArgs)
        {
            // The handler is called directly; a subscriber that detaches on another thread between
            // the check and the call is not guarded against.
            if (SeriesRecreated != null)
            {
                SeriesRecreated(this, eventArgs);
            }
        }
    }
}
