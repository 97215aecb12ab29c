using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.ControlKit.Charts;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// Cq bar chart control.
    /// </summary>
    /// <typeparam name="TStatisticalRow">Statistical table rows.</typeparam>
    /// <typeparam name="TDataSource">Analysis data source type.</typeparam>
    /// <typeparam name="TGeneSettings">Analysis gene settings type.</typeparam>
    /// <typeparam name="TSampleSettings">Analysis sample settings type.</typeparam>
    public partial class CqBarChartControl<TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings> : DevExpress.XtraEditors.XtraUserControl
        where TStatisticalRow : QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings>
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        #region Nested Class

        /// <summary>
        /// Group bar data corresponding to the graph data on chart representation.
        /// </summary>
        public class GroupBarData : GroupBarChart.IGroupBarData
        {
            #region Constant

            /// <summary>
            /// The tooltip text has four lines in a fixed order: gene, sample, mean and error. The
            /// argument order in ToString must match this format.
            /// </summary>
            private const string StringFormat = "Gene: {0}\nSample: {1}\nCq Mean: {2}\nCq Error: {3}";

            private const string NumberFormat = "n2";

            private const string NoValueText = "-";

            #endregion

            #region Property

            /// <summary>
            /// Gets or sets the identifier for value(s) grouping.
            /// </summary>
            public string Group { get; set; }

            /// <summary>
            /// Gets or sets the name of the bar.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets value of bar.
            /// </summary>
            public double? Value { get; set; }

            /// <summary>
            /// Gets or sets the error.
            /// </summary>
            public double? Error { get; set; }

            /// <summary>
            /// Gets or sets the identifier of the data source of the bar.
            /// </summary>
            public IEnumerable<Guid> DataSourceIds { get; set; }

            #endregion

            #region Method

            /// <summary>
            /// Converts the value of this instance to its equivalent string representation.
            /// </summary>
            /// <returns>The string representation of the value of this instance</returns>
            public override string ToString()
            {
                // Formatting uses the current culture, so the decimal separator follows the user's
                // locale. A missing mean or error shows as "-", and 12.345 shows as "12.35" with
                // the n2 format.
                return string.Format(CultureInfo.CurrentCulture,
                                     StringFormat,
                                     Group,
                                     Name,
                                     Value.HasValue ? Value.Value.ToString(NumberFormat) : NoValueText,
                                     Error.HasValue ? Error.Value.ToString(NumberFormat) : NoValueText);
            }
            #endregion
        }

        #endregion

        #region Constant
        /// <summary>
        /// Longer names are cut to this many characters and then get the suffix, so a displayed
        /// name is at most 33 characters long.
        /// </summary>
        private const int MaxSampleNameLength = 30;

        private const string AxisXTitle = "Sample";

        private const string AxisYTitle = "Cq";

        private const string SampleNameAbbreviationSuffix = "...";

        #endregion

        #region Fields

        private BindingList<TStatisticalRow> data;

        private GroupBarChart groupBarChart;

        private AnalyticalViewsControllerBase analyticalViewsControllerBase;

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="AnalyticalViewsControllerBase"/> is null.</exception>
        [DefaultValue(null)]
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return analyticalViewsControllerBase; }
            set
            {
                // Null is rejected here, so once the property has been set the control always has
                // a controller for selection syncing.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The old subscription is removed before the field is replaced; otherwise the old
                // work item would keep calling this control.
                UnsubscribeControllerHandlers();

                analyticalViewsControllerBase = value;

                SubscribeControllerHandlers();

                // Selection is applied at once from the controller's current graphs, so bars
                // created before the controller was set still show the right state.
                var selectedBars = GetSelectedBars(groupBarChart.BarData.OfType<GroupBarData>(),
                                                             analyticalViewsControllerBase.SelectedGraphs);

                groupBarChart.UpdateSelection(selectedBars);
            }
        }

        /// <summary>
        /// Gets the chart.
        /// </summary>
        public GroupBarChart Chart
        {
            get { return groupBarChart; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CqBarChartControl{TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings}"/> type.
        /// </summary>
        public CqBarChartControl()
        {
            InitializeComponent();

            groupBarChart = new GroupBarChart();
            groupBarChart.Dock = DockStyle.Fill;

            groupBarChart.AxisXTitle = AxisXTitle;
            groupBarChart.AxisYTitle = AxisYTitle;
            groupBarChart.SelectionChanged += GroupBarChartSelectionChanged;

            Controls.Add(groupBarChart);

            // The toolbar is shown only when the settings flag is set; otherwise it keeps its
            // default visibility.
            if (Properties.Settings.Default.ShowChartPropertiesToolbar)
            {
                groupBarChart.ToolBar.Visible = true;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Sets the data for chart.
        /// </summary>
        /// <param name="data">Data to be shown in the chart.</param>
        public void SetData(BindingList<TStatisticalRow> data)
        {
            // The handler is moved from the old list to the new one, so only the current list
            // triggers a redraw.
            if (this.data != null)
            {
                this.data.ListChanged -= DataListChanged;
            }

            this.data = data;

            if (this.data != null)
            {
                this.data.ListChanged += DataListChanged;
            }

            // A redraw also happens for a null list, which clears the chart.
            UpdateChartData();
        }

        /// <summary>
        /// Subsribes Controller handlers.
        /// </summary>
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

        /// <summary>
        /// Unsubsribes from Controller handlers.
        /// </summary>
        private void UnsubscribeControllerHandlers()
        {
            if (analyticalViewsControllerBase != null)
            {
                analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "HandleSeriesSelection");
            }
        }

        /// <summary>
        /// Handles the list changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="listChangedEventArgs">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        private void DataListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            switch (listChangedEventArgs.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    UpdateChartData();
                    break;
                case ListChangedType.ItemDeleted:
                    UpdateChartData();
                    break;
                case ListChangedType.Reset:
                    UpdateChartData();
                    break;
                case ListChangedType.ItemChanged:
                    // Both whole-item changes and single-property changes trigger a rebuild.
                    UpdateChartData();
                    break;
            }
        }

        /// <summary>
        /// Updates the chart data.
        /// </summary>
        private void UpdateChartData()
        {
            GroupBarData[] bars = null;

            if (data != null)
            {
                // Rows that are excluded or removed get no bar. A null Excluded value counts as
                // included. Empty sample and gene names become empty strings.
                bars = data.Where(d => (d.Excluded == null || !d.Excluded.Value) && !d.Removed)
                           .Select(d => new GroupBarData
                           {
                               Name = string.IsNullOrEmpty(d.SampleName) ? string.Empty : GetValidSampleName(d.SampleName),
                               Group = string.IsNullOrEmpty(d.GeneName) ? string.Empty : d.GeneName,
                               Value = d.CqMean,
                               Error = d.CqError,
                               DataSourceIds = d.GraphIds
                           })
                            .ToArray();
            }

            // The bars can be null when there is no data; selection matching then finds nothing.
            groupBarChart.SetData(bars);

            if (analyticalViewsControllerBase != null)
            {
                // Bars are new objects after each rebuild, so the selection must be mapped again
                // from the graph ids.
                var selectedBars = GetSelectedBars(bars, analyticalViewsControllerBase.SelectedGraphs);
                groupBarChart.UpdateSelection(selectedBars);
            }
        }

        /// <summary>
        /// Returns valid sample name.
        /// </summary>
        /// <param name="sampleName">Name of Sample.</param>
        /// <returns>Valid sample name.</returns>
        private string GetValidSampleName(string sampleName)
        {
            if (sampleName.Length > MaxSampleNameLength)
            {
                sampleName = sampleName.Substring(0, MaxSampleNameLength) + SampleNameAbbreviationSuffix;
            }

            return sampleName;
        }

        /// <summary>
        /// Handles the series selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telvimex.LC120.ControlKit.EventArgs{Guid[]}"/> instance containing the event data.</param>
        public void HandleSeriesSelection(object sender, EventArgs<Guid[]> e)
        {
            // Events that this control raised itself are ignored, so a selection change does not
            // come back to it in a loop.
            if (e == null || sender.Equals(this))
            {
                return;
            }

            var selectedBars = GetSelectedBars(groupBarChart.BarData.OfType<GroupBarData>(),
                                                         e.Data);

            groupBarChart.UpdateSelection(selectedBars);
        }

        /// <summary>
        /// Gets the selected bars.
        /// </summary>
        /// <param name="bars">Bar serie to select.</param>
        /// <param name="selectedIds">The selected ids.</param>
        /// <returns>Selected bars.</returns>
        private IEnumerable<GroupBarData> GetSelectedBars(IEnumerable<GroupBarData> bars, IEnumerable<Guid> selectedIds)
        {
            var selectedBars = new List<GroupBarData>();

            if (bars != null
                && selectedIds != null)
            {
                foreach(var bar in bars)
                {
                    // A bar counts as selected if any one of its graph ids is selected, so one
                    // selected replicate selects the whole bar. DataSourceIds must not be null.
                    if (bar.DataSourceIds.Any(id => selectedIds.Contains(id)))
                    {
                        selectedBars.Add(bar);
                    }
                }
            }

            return selectedBars;
        }

        /// <summary>
        /// <para>Groups the bar chart selection changed.</para>
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs&lt;IEnumerable&lt;GroupBarChart.IGroupBarData&gt;&gt;"/> instance containing the event data.</param>
        private void GroupBarChartSelectionChanged(object sender, EventArgs<IEnumerable<GroupBarChart.IGroupBarData>> eventArgs)
        {
            if (analyticalViewsControllerBase != null)
            {
                // The ids of all selected bars are flattened into one array. For example, two bars
                // with 3 and 2 replicates give 5 ids.
                var selectedIds = eventArgs.Data
                                           .OfType<GroupBarData>()
                                           .SelectMany(b => b.DataSourceIds)
                                           .ToArray();

                // The control passes itself as the sender, so its own HandleSeriesSelection skips
                // the event that comes back.
                analyticalViewsControllerBase.ChangeSelection(this, selectedIds);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="CqBarChartControl{TStatisticalRow, TDataSource, TGeneSettings, TSampleSettings}" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The list handler is removed so the bound list does not keep the disposed control
                // alive.
                if (data != null)
                {
                    data.ListChanged -= DataListChanged;
                }

                UnsubscribeControllerHandlers();

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
