/*
 * Builds the printed Rel Quant report by stacking headlines, grids, a table and pictures down a
 * single detail band. Every Add method places its control at the running vertical offset and then
 * moves the offset past it, so sections appear in the order the Set methods are called.
 * SetDataSource adds the tables; the other Set methods add chart pictures. Grids are Windows Forms
 * controls wrapped for printing; the report keeps them and disposes them with itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.RelQuant.Constants;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.StatisticalGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.RelQuant.Controls
{
    /// <summary>
    /// Report page of a Rel Quant analysis: the result table, the replicate groups with their
    /// ratios, the standard curve of each gene and the pictures of the views, one under the other in
    /// the order they are set.
    /// </summary>
    public class RelQuantReport : ReportBase
    {
        /// <summary>
        /// Width given to every headline, grid and picture row; the standard curve table gets half
        /// of it.
        /// </summary>
        private const float ContentWidth = 2300F;
        /// <summary>
        /// Space left below each grid, table and picture; a headline gets only half of it.
        /// </summary>
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        /// <summary>
        /// Grids wrapped in WinControlContainer; Dispose releases them when the report is disposed.
        /// </summary>
        private readonly List<IDisposable> ownedControls = new List<IDisposable>();
        /// <summary>
        /// Vertical cursor: each Add method places its control at this offset, then advances it by
        /// the control's height plus spacing.
        /// </summary>
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelQuantReport"/> class.
        /// </summary>
        public RelQuantReport()
        {
            // Single throws unless the report has exactly one detail band, which receives every
            // control.
            this.detail = this.Bands.OfType<DetailBand>().Single();
            this.DisplayName = "Relative Quantification";
            // Headlines advance the cursor by 30 + 24 / 2 = 42, so this one leaves the cursor at
            // 42.
            this.AddHeadline("Relative Quantification", "headLine1");
        }

        /// <summary>
        /// Adds the result table, the replicate groups and the standard curves of the genes.
        /// </summary>
        /// <param name="dataModel">The analysis data model.</param>
        public void SetDataSource(RelQuantDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // From a cursor of 42 this section runs: headline to 84, result grid to 158, next
            // headline to 200, statistical grid to 274, last headline to 316, where the table
            // starts.
            this.AddHeadline(RelQuantViews.ResultTableView, "headLine2");
            var resultGridView = new ResultGridView();
            var resultGrid = new ResultGridControl { MainView = resultGridView };
            resultGridView.GridControl = resultGrid;
            resultGridView.Columns.AddRange(new[]
                {
                    Column("ConditionName", "Condition", null), Column("GeneType", "Gene Type", null), Column("SampleRole", "Sample Role", null),
                    Column("Cq", "Cq", "n2"), Column("CqMean", "Cq Mean", "n2"), Column("CqError", "Cq Error", "n2"),
                    Column("DisplayRelativeRatio", "Relative Ratio", "n4"), Column("RelativeRatioError", "Rel. Ratio Error", "n4"),
                    Column("DisplayNormalizedRatio", "Normalized Ratio", "n4"), Column("NormalizedRatioError", "Norm. Ratio Error", "n4"),
                    Column("DisplayScaledRatio", "Scaled Ratio", "n4"), Column("ScaledRatioError", "Scaled Ratio Error", "n4")
                });
            // Columns bind by FieldName, so each name must match a property of the row objects.
            resultGrid.DataSource = dataModel.DataSource;
            this.AddGrid(resultGrid);

            this.AddHeadline("Replicate Groups", "headLine2");
            var statisticalGridView = new StatisticalGridView();
            var statisticalGrid = new StatisticalGridControl { MainView = statisticalGridView };
            statisticalGridView.GridControl = statisticalGrid;
            statisticalGridView.Columns.AddRange(new[]
                {
                    Column("Condition", "Condition", null), Column("GeneType", "Gene Type", null), Column("SampleRole", "Sample Role", null),
                    Column("CqMean", "Cq Mean", "n2"), Column("CqError", "Cq Error", "n2"),
                    Column("DisplayRelativeRatio", "Relative Ratio", "n4"), Column("RelativeRatioError", "Rel. Ratio Error", "n4"),
                    Column("NormalizedRatio", "Normalized Ratio", "n4"), Column("NormalizedRatioError", "Norm. Ratio Error", "n4"),
                    Column("ScaledRatio", "Scaled Ratio", "n4"), Column("ScaledRatioError", "Scaled Ratio Error", "n4")
                });
            statisticalGrid.DataSource = dataModel.StatisticalDataSource;
            this.AddGrid(statisticalGrid);

            this.AddHeadline(RelQuantViews.StandardCurvesView, "headLine2");
            // Genes marked Removed get no row; the others keep the order of GeneSettings.
            this.AddStandardCurveTable(dataModel.GeneSettings.Where(g => !g.Removed));
        }

        /// <summary>
        /// Adds the picture of the amplification curves.
        /// </summary>
        public void SetAmplificationCurvesImage(Image image)
        {
            this.AddPicture(RelQuantViews.AmplificationFluorescenceCycleView, image);
        }

        /// <summary>
        /// Adds the picture of the standard curves chart.
        /// </summary>
        public void SetStandardCurvesImage(Image image)
        {
            this.AddPicture(RelQuantViews.StandardCurvesView, image);
        }

        /// <summary>
        /// Adds the pictures of the ratio bars: relative, normalized and scaled ratios.
        /// </summary>
        public void SetRatioCharts(Image relativeRatioImage, Image normalizedRatioImage, Image scaledRatioImage)
        {
            this.AddHeadline(RelQuantViews.RatioBarsView, "headLine2");
            // The three ratio pictures use the smaller headLine3 style under the single
            // RatioBarsView headline.
            this.AddPicture("Relative Ratio", relativeRatioImage, "headLine3");
            this.AddPicture("Normalized Ratio", normalizedRatioImage, "headLine3");
            this.AddPicture("Scaled Ratio", scaledRatioImage, "headLine3");
        }

        /// <summary>
        /// Adds the picture of the Cq bars.
        /// </summary>
        public void SetCqBarChartImage(Image image)
        {
            this.AddPicture(RelQuantViews.CqBars, image);
        }

        /// <summary>
        /// Adds the picture of the melting peaks; without melting data (null) the section is left out.
        /// </summary>
        public void SetMeltingPeaksImage(Image image)
        {
            // Unlike AddPicture, a null image here leaves out the headline as well.
            if (image != null)
            {
                this.AddPicture(RelQuantViews.MeltingPeaksView, image);
            }
        }

        /// <summary>
        /// Adds the heat maps, each under a line naming its dye and parameter.
        /// </summary>
        public void SetHeatMaps(IEnumerable<HeatMapReportInfo> heatMaps)
        {
            if (heatMaps == null)
            {
                throw new ArgumentNullException("heatMaps");
            }

            this.AddHeadline(RelQuantViews.HeatMapView, "headLine2");
            // An empty sequence leaves only the section headline; each entry gets a title such as
            // "X - Cq" from its Dye and Parameter.
            foreach (HeatMapReportInfo heatMap in heatMaps)
            {
                this.AddPicture(string.Format(CultureInfo.CurrentCulture, "{0} - {1}", heatMap.Dye, heatMap.Parameter), heatMap.HeatMapImage, "headLine3");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grids were created by this report, so it disposes them itself.
                foreach (IDisposable control in this.ownedControls)
                {
                    control.Dispose();
                }

                // Clearing the list means a second Dispose call disposes nothing again.
                this.ownedControls.Clear();
            }

            base.Dispose(disposing);
        }

        private static GridColumn Column(string fieldName, string caption, string format)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true };
            // With a null format the column shows the value's default text; "n2" shows a number
            // with two decimals in the current culture.
            if (format != null)
            {
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                column.DisplayFormat.FormatString = format;
            }

            return column;
        }

        private static string Format(double value, string format)
        {
            // NaN gives an empty cell; otherwise, with en-US as the current culture, -3.32193 with
            // "n3" gives "-3.322".
            return double.IsNaN(value) ? string.Empty : value.ToString(format, CultureInfo.CurrentCulture);
        }

        private void AddStandardCurveTable(IEnumerable<RelQuantGeneSettings> genes)
        {
            // The table is 2300 / 2 = 1150 wide, placed at the current cursor.
            var table = new XRTable { LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top), WidthF = ContentWidth / 2 };
            table.Rows.Add(Row("tableRowHeader", "Gene", "Reference", "Slope", "Y-Intercept", "Efficiency", "Error", "R"));
            foreach (RelQuantGeneSettings gene in genes)
            {
                // The header is row 0, so the first gene is added when Count is 1 and gets
                // "tableRowEven", the second gets "tableRowOdd", and so on alternately.
                table.Rows.Add(Row(
                    table.Rows.Count % 2 == 0 ? "tableRowOdd" : "tableRowEven",
                    gene.GeneName,
                    gene.IsReference ? "Yes" : "No",
                    Format(gene.Slope, "n3"),
                    Format(gene.YIntercept, "n3"),
                    Format(gene.Efficiency, "n3"),
                    Format(gene.StandardErrorOfEstimate, "n3"),
                    Format(gene.CorrelationCoefficent, "n4")));
            }

            // AdjustSize runs before HeightF is read so the cursor moves past the whole table, 25
            // per row.
            table.AdjustSize();
            this.detail.Controls.Add(table);
            this.top += table.HeightF + Gap;
        }

        private static XRTableRow Row(string styleName, params string[] texts)
        {
            var row = new XRTableRow { StyleName = styleName, HeightF = 25F };
            foreach (string text in texts)
            {
                // Each cell gets the row's style and 4 units of left and right padding, with no
                // top or bottom padding.
                row.Cells.Add(new XRTableCell { Text = text, StyleName = styleName, Padding = new PaddingInfo(4, 4, 0, 0, 100F) });
            }

            return row;
        }

        private void AddGrid(System.Windows.Forms.Control grid)
        {
            this.ownedControls.Add(grid);
            // The container's height is fixed at 50 whatever the grid's row count, so the cursor
            // always advances 50 + 24 = 74.
            var container = new WinControlContainer
                {
                    WinControl = grid,
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top),
                    SizeF = new SizeF(ContentWidth, 50F)
                };
            this.detail.Controls.Add(container);
            this.top += container.HeightF + Gap;
        }

        private void AddHeadline(string text, string styleName)
        {
            this.detail.Controls.Add(new XRLabel
                {
                    Text = text,
                    StyleName = styleName,
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top),
                    SizeF = new SizeF(ContentWidth, HeadlineHeight)
                });
            this.top += HeadlineHeight + Gap / 2;
        }

        private void AddPicture(string title, Image image, string styleName = "headLine2")
        {
            this.AddHeadline(title, styleName);
            // A null image still gets its title; the cursor then moves only past the headline.
            if (image == null)
            {
                return;
            }

            // The box takes the image's pixel size and zooms the image into it; the cursor
            // advances by that height plus 24.
            var picture = new XRPictureBox
                {
                    Image = image,
                    Sizing = ImageSizeMode.ZoomImage,
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top),
                    SizeF = new SizeF(image.Width, image.Height)
                };
            this.detail.Controls.Add(picture);
            this.top += picture.HeightF + Gap;
        }
    }
}
