/*
 * Plots standard curves and links their selection and colors to a shared analysis controller.
 * SetDataSource builds, for each gene, one trend-line series when trend points exist, plus one
 * single-point series per standard point, and records in graphIdMap which graph ids each point
 * series stands for. That map converts selections both ways: chart selections are published to the
 * controller as graph ids, and the controller's SelectionChanged topic is turned back into chart
 * series ids. Setting DataProvider subscribes to its two lists: any gene settings change rebuilds
 * every series, while data source changes only copy colors. Two flags stop the control from
 * reacting to events that its own updates raise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using ChartFX.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves
{
    public partial class StandardCurvesChart<TDataSource, TGeneSettings, TSampleSettings>
        : DevExpress.XtraEditors.XtraUserControl
        where TDataSource : AnalysisModel.Quant.QuantDataSource<TGeneSettings, TSampleSettings>
        where TGeneSettings : QuantGeneSettings
        where TSampleSettings : SampleSettings
    {
        /// <summary>
        /// The setter ignores null, so once a controller is assigned this field never becomes null
        /// again.
        /// </summary>
        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
        private IStandardCurvesDataProvider<TDataSource, TGeneSettings, TSampleSettings> dataProvider;
        /// <summary>
        /// Key is a chart series id, which is a fresh Guid per standard point series, and value is
        /// that point's GraphIds. Trend-line series are never added, so they translate to no graph
        /// ids. For example, a point with GraphIds {a, b} drawn as series s publishes a and b when
        /// s is selected.
        /// </summary>
        private Dictionary<Guid, IEnumerable<Guid>> graphIdMap = new Dictionary<Guid, IEnumerable<Guid>>();
        /// <summary>
        /// Used only to sort legend items by dye name. When null, the legend keeps the gene
        /// settings order.
        /// </summary>
        private PredefinedStringComparer dyeComparer;
        /// <summary>
        /// RefreshSelection clears this while it pushes the controller's selection into the chart,
        /// so the chart's own SelectionChanged is not echoed back to the controller.
        /// </summary>
        private bool handleChartSelectionChange = true;
        /// <summary>
        /// While the serie data is added we do not need to handle this event.
        /// </summary>
        private bool handleLegendRefresh = true;

        public StandardCurvesChart()
        {
            // The settings below override designer values: area marking is turned off, axis titles
            // come from application settings and the filter panel becomes white.
            InitializeComponent();
            chartControl.EnableAreaMarking = false;
            chartControl.AxisX.Title.Text = Common.Properties.Settings.Default.StdCurvesXAxisTitle;
            chartControl.AxisX.Title.Alignment = StringAlignment.Far;
            chartControl.AxisY.Title.Text = Common.Properties.Settings.Default.StdCurvesYAxisTitle;
            chartControl.AxisY.Title.Alignment = StringAlignment.Far;
            chartControl.PlotAreaMargin.Top = 12;
            chartControl.PlotAreaMargin.Bottom = 12;
            chartControl.BackColorFilterPanel = Color.White;

            // When the chart is disposed, the controller topic subscription and the provider list
            // handlers are removed.
            chartControl.Disposed += HandleDispose;
            chartControl.SelectionChanged += HandleChartSelectionChanged;
        }

        public Bitmap ChartToBitmap()
        {
            return chartControl.ChartToBitmap();
        }
        
        public IEnumerable<string> ActiveFilterValues
        {
            set { chartControl.ActiveFilterValues = value; }
            get { return chartControl.ActiveFilterValues; }
        }

        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return analyticalViewsControllerBase; }
            set
            {
                if (value == null)
                {
                    return;
                }
                // The old controller is unsubscribed before the swap, so this control stays
                // registered on only one controller's topic.
                UnsubscribeControllerHandlers();
                analyticalViewsControllerBase = value;
                SubscribeControllerHandlers();
                // The chart at once takes on whatever the new controller already has selected.
                RefreshSelection();
            }
        }
        /// <summary>
        /// Kifele utana ChartControl.IsLegendVisible property that is no accessible because of 
        /// modifiers of ChartControl class.
        /// </summary>
        public bool IsLegendVisible 
        { 
            get { return chartControl.IsLegendVisible; }
            set { chartControl.IsLegendVisible = value; }
        }
        public IStandardCurvesDataProvider<TDataSource, TGeneSettings, TSampleSettings> DataProvider
        {
            get { return dataProvider; }
            set
            {
                // Handlers must be removed while the field still holds the old provider. Assigning
                // null removes the handlers but leaves the plotted series in place.
                UnsubscribeDataProviderEventHandlers();
                dataProvider = value;
                SubscribeDataProviderEventHandlers();
                if (dataProvider != null && dataProvider.GeneSettings != null)
                {
                    // Without gene settings nothing is plotted until a later assignment.
                    SetDataSource(dataProvider.GeneSettings);
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEnumerable<string> DyeOrderDefinition
        {
            get { return chartControl.DyeOrderDefinition; }
            set 
            { 
                chartControl.DyeOrderDefinition = value;
                if (value != null)
                {
                    // The comparer gets its own list copy, so later changes to the passed sequence
                    // do not reorder the legend.
                    dyeComparer = new PredefinedStringComparer(value.ToList());
                }
                else
                {
                    dyeComparer = null;
                }
            }
        }
        public ChartFX.WinForms.Margins PlotAreaMargin
        {
            get { return chartControl.PlotAreaMargin; }
            set
            {
                if (value == null)
                {
                    return;
                }
                // The four values are copied into the chart's existing margin object instead of
                // replacing it; null is ignored.
                chartControl.PlotAreaMargin.Top = value.Top;
                chartControl.PlotAreaMargin.Bottom = value.Bottom;
                chartControl.PlotAreaMargin.Left = value.Left;
                chartControl.PlotAreaMargin.Right = value.Right;
            }
        }

        /// <summary>
        /// Subscribed by method name through the event topic, so it must stay public with this
        /// name. Events this control raised itself, with this as sender, are skipped, and the
        /// selection is read from the controller rather than from e.
        /// </summary>
        public void HandleSeriesSelection(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]> e)
        {
            if (e == null || sender.Equals(this))
            {
                return;
            }
            RefreshSelection();
        }

        private void HandleChartSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!handleChartSelectionChange)
            {
                return;
            }

            if (analyticalViewsControllerBase == null)
            {
                return;
            }

            // A null selection is published as an empty array, which clears the shared selection.
            if (e.SelectedSeries == null)
            {
                analyticalViewsControllerBase.ChangeSelection(this, new Guid[] { });
                return;
            }
            var ids = new List<Guid>();
            // Each selected series id is expanded to its graph ids; ids missing from the map, such
            // as trend lines, add nothing.
            foreach (Guid graphId in e.SelectedSeries.Select(s => s.Id))
            {
                if (graphIdMap.ContainsKey(graphId))
                {
                    ids.AddRange(graphIdMap[graphId]);
                }
            }

            analyticalViewsControllerBase.ChangeSelection(this, ids.ToArray());
        }

        private void HandleDispose(object sender, System.EventArgs e)
        {
            UnsubscribeControllerHandlers();
            UnsubscribeDataProviderEventHandlers();
        }

        private void HandleDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (dataProvider == null)
            {
                return;
            }
            // Only two change types matter: a Color property change on one item resyncs that item,
            // and Reset resyncs every item mapped to a plotted point. All other list changes are
            // ignored.
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor.Name == "Color")
            {
                SynchronizeColor(dataProvider.DataSource[e.NewIndex]);
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                foreach (var item in graphIdMap)
                {
                    foreach (var graphId in item.Value)
                    {
                        // Each graph id costs a linear search of the data source; ids with no
                        // matching item are skipped.
                        TDataSource data = dataProvider.DataSource.FirstOrDefault(d => d.GraphId == graphId);
                        
                        if (data != null)
                        {
                            SynchronizeColor(data);
                        }
                    }
                }

            }
        }

        private void QuantGenes_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to the gene settings list rebuilds all series and graphIdMap from
            // scratch.
            SetDataSource(dataProvider.GeneSettings);
        }

        private void ChartControlLegendRefresh(object sender, LegendRefreshEventArgs e)
        {
            if (!handleLegendRefresh)
            {
                return;
            }
            // Marking the event handled replaces the default legend with one black entry per gene
            // that has a trend line.
            e.Handled = true;
            // A gene's dye is the DyeName of its first standard point, so each gene with trend
            // points needs at least one standard point.
            var legendItems = dataProvider.GeneSettings.Where(g => {return g.TrendLinePoints != null && g.TrendLinePoints.Length > 0;})
                .Select( g => {return new { GeneSettings = g, Dye = g.StandardPoints.First().DyeName };});

            if (dyeComparer != null)
            {
                // OrderBy is stable, so genes with equal dyes keep their gene settings order.
                legendItems = legendItems.OrderBy(g => {return g.Dye;}, dyeComparer);
            }
            foreach (var item in legendItems)
            {
                var leg = new CustomLegendItem();
                leg.Text = item.GeneSettings.GeneName;
                leg.Color = Color.Black;
                // The line style comes from the dye the chart draws with; when the chart has none
                // for that dye, the entry shows no line.
                DashStyle? ds = chartControl.GetDashStyle(item.Dye);
                if (ds != null)
                {
                    leg.ShowLine = true;
                    leg.Attributes.Line.Style = ds.Value;
                }
                else
                {
                    leg.ShowLine = false;
                }
                e.CustomLegendItems.Add(leg);
            }
        }

        private void SynchronizeColor(TDataSource dataSource)
        {
            // A default pair with an all-default key means no series contains this graph id.
            var item = graphIdMap.FirstOrDefault(i => i.Value.Contains(dataSource.GraphId));
            if (item.Equals(default(KeyValuePair<Guid, IEnumerable<Guid>>)))
            {
                return;
            }
            ISerieData line = chartControl.GetSerieData(item.Key);
            if (line != null)
            {
                line.Color = dataSource.Color;
            }
            // The color is also stored on the first standard point carrying the graph id, so the
            // next rebuild in SetDataSource draws it with the same color.
            var p = dataProvider.GeneSettings.SelectMany(g => g.StandardPoints).FirstOrDefault(s => s.GraphIds.Contains(dataSource.GraphId));
            if (p != null)
            {
                p.Color = dataSource.Color;
            }
        }

        /// <summary>
        /// Serie is usually a gene with the standar points.
        /// 
        /// Each point is stored as a serie because they have to have individual colors. ChartFx does not
        /// support storing color in the DataPoint itself.
        /// </summary>
        private StandardPointData CreateStandardPointSerieData(StandardPoint point, IGeneInfo gene)
        {
            var s = new StandardPointData();
            // Ids are new on every rebuild; selection survives because RefreshSelection maps it
            // back through graph ids.
            s.Id = Guid.NewGuid();
            s.Description = string.Format(CultureInfo.CurrentCulture, Common.Properties.Settings.Default.
                StandardDescriptionFormat, gene.GeneName,point.Position,point.MasterReplicate);
            s.Color = point.Color;
            s.DyeName = point.DyeName;
            s.MarkerShape = MarkerShape.Circle;
            s.MarkerSize = 2;
            // A single value per series, since each standard point is its own series.
            s.DataPoints = new[] { point.Value };
            // The tooltip shows the position, or the master replicate when the position is null.
            s.Tooltip = point.Position == null ? point.MasterReplicate : point.Position;
            // Add throws on a duplicate key, but each key here is a fresh Guid.
            graphIdMap.Add(s.Id, point.GraphIds);
            return s;
        }

        private void RefreshSelection()
        {
            if (analyticalViewsControllerBase == null)
                return;

            handleChartSelectionChange = false;
            var ids = new List<Guid>();
            if (analyticalViewsControllerBase.SelectedGraphs != null)
            {
                // Each selected graph id resolves to the first series whose list contains it;
                // graph ids that are not plotted are dropped.
                foreach (Guid id in analyticalViewsControllerBase.SelectedGraphs)
                {
                    KeyValuePair<Guid, IEnumerable<Guid>> kvp = graphIdMap.FirstOrDefault(i => i.Value.Contains(id));
                    if (!kvp.Equals(default(KeyValuePair<Guid, IEnumerable<Guid>>)))
                    {
                        ids.Add(kvp.Key);
                    }
                }
            }
            chartControl.SelectSeries(ids);
            // The flag is set back only after SelectSeries returns.
            handleChartSelectionChange = true;
        }

        /// <summary>
        /// Limits come only from the series passed in, which SetDataSource limits to standard
        /// points, so trend-line points do not widen the axes. Each axis is padded by 1 on both
        /// sides: X values from 2 to 6 give an axis from 1 to 7.
        /// </summary>
        private void SetChartAxisLimits(List<ISerieData> series)
        {
            // An empty list returns early and keeps the previous limits; Max and Min on an empty
            // sequence would throw.
            if (series.Count() <= 0)
            {
                return;
            }
            double maxX = series.SelectMany(x => x.GetDataPoints()).Max(point => point.X);
            double minX = series.SelectMany(x => x.GetDataPoints()).Min(point => point.X);

            int spaceFromTopX = 1;

            chartControl.AxisX.Min = minX - spaceFromTopX;
            chartControl.AxisX.Max = maxX + spaceFromTopX;

            double maxY = series.SelectMany(x => x.GetDataPoints()).Max(point => point.Y);
            double minY = series.SelectMany(x => x.GetDataPoints()).Min(point => point.Y);

            chartControl.AxisY.Min = minY - 1;
            chartControl.AxisY.Max = maxY + 1;            
        }

        private void SetDataSource(IEnumerable<IGeneInfo> geneInfo)
        {
            // Chart and map are cleared first, so a null gene list leaves an empty chart.
            chartControl.ClearSeries();
            graphIdMap.Clear();
            if (geneInfo == null)
            {
                return;
            }
            var series = new List<ISerieData>();
            var sPointsList = new List<ISerieData>();
            foreach (var gene in geneInfo)
            {
                // A gene gets a trend line only when trend points exist, but its standard points
                // are plotted either way.
                if (gene.TrendLinePoints != null && gene.TrendLinePoints.Length > 0)
                {
                    var serie = new StandardCurveSerieData();
                    serie.DataPoints = gene.TrendLinePoints;
                    serie.DyeName = gene.StandardPoints.First().DyeName;
                    serie.Description = string.Format(CultureInfo.CurrentCulture, Common.Properties.Settings.Default.
                        TrendLineDescriptionFormat, gene.GeneName);
                    serie.Tooltip = gene.GeneName;
                    series.Add(serie);
                }

                StandardPointData[] sPoints = gene.StandardPoints.Select(p => CreateStandardPointSerieData(p, gene)).ToArray();
                series.AddRange(sPoints);
                sPointsList.AddRange(sPoints);
            }
            // Legend refreshes raised while series are added are skipped and restored in finally,
            // so a failing add does not leave the legend handler switched off.
            handleLegendRefresh = false;
            try
            {
                chartControl.AddSeriesRange(series);
            }
            finally
            {
                handleLegendRefresh = true;  
            }

            // Order matters: axes are fitted, the controller's selection is mapped onto the new
            // series ids, then the legend is built once.
            SetChartAxisLimits(sPointsList);
            RefreshSelection();
            chartControl.RefreshLegend();
        }

        private void SubscribeControllerHandlers()
        {
            if (analyticalViewsControllerBase == null)
            {
                return;
            }
            // The subscription names the handler method as a string and delivers on the user
            // interface thread.
            analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"]
                .AddSubscription(this, "HandleSeriesSelection",
                analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
        }

        private void SubscribeDataProviderEventHandlers()
        {
            // When the data source is null, gene settings changes are not subscribed either.
            if (dataProvider == null || dataProvider.DataSource == null)
                return;

            dataProvider.DataSource.ListChanged += HandleDataSourceListChanged;
            if (dataProvider.GeneSettings != null)
            {
                dataProvider.GeneSettings.ListChanged += QuantGenes_ListChanged;
            }
        }

        private void UnsubscribeControllerHandlers()
        {
            if (analyticalViewsControllerBase == null)
            {
                return;
            }
            analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"]
                .RemoveSubscription(this, "HandleSeriesSelection");
        }

        private void UnsubscribeDataProviderEventHandlers()
        {
            // The checks read the current provider, so this must run before the dataProvider field
            // is reassigned.
            if (dataProvider == null || dataProvider.DataSource == null)
                return;

            dataProvider.DataSource.ListChanged -= HandleDataSourceListChanged;
            if (dataProvider.GeneSettings != null)
            {
                dataProvider.GeneSettings.ListChanged -= QuantGenes_ListChanged;
            }
        }
    }
}
