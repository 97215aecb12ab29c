using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.QualDetection.Constants;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.QualDetection.Controls
{
    /// <summary>
    /// Report page of a Qual Detection analysis: the result table with the calls, the combined
    /// results and the failures, then the pictures of the views, one under the other in the order
    /// they are set.
    /// </summary>
    public class QualDetectionReport : ReportBase
    {
        private const float ContentWidth = 2300F;
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        private readonly List<IDisposable> ownedControls = new List<IDisposable>();
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="QualDetectionReport"/> class.
        /// </summary>
        public QualDetectionReport()
        {
            this.detail = this.Bands.OfType<DetailBand>().Single();
            this.DisplayName = Properties.Resources.AnalysisName;
            this.AddHeadline(Properties.Resources.AnalysisName, "headLine1");
        }

        /// <summary>
        /// Adds the internal control dye (when the analysis has one) and the result table.
        /// </summary>
        /// <param name="dataModel">The analysis data model.</param>
        public void SetDataSource(QualDetectionDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!string.IsNullOrEmpty(dataModel.InternalControlDye))
            {
                this.AddHeadline(string.Format(CultureInfo.CurrentCulture, "Internal control dye: {0}", dataModel.InternalControlDye), "headLine3");
            }

            this.AddHeadline(QualDetectionViews.ResultTable, "headLine2");
            var resultGridView = new ResultGridView();
            var resultGrid = new ResultGridControl { MainView = resultGridView };
            resultGridView.GridControl = resultGrid;
            resultGridView.Columns.AddRange(new[]
                {
                    Column("GeneTypeDescription", "Gene Type", null), Column("Cq", "Cq", "n2"), Column("Call", "Call", null),
                    Column("CombinedResult", "Combined Result", null), Column("Failure", "Failure", null), Column("Replicate", "Replicate Group", null)
                });
            resultGrid.DataSource = dataModel.DataSource;
            this.AddGrid(resultGrid);
        }

        /// <summary>
        /// Adds the picture of the amplification curves.
        /// </summary>
        public void SetAmplificationImage(Image image)
        {
            this.AddPicture(QualDetectionViews.Amplification, image);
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

            this.AddHeadline(QualDetectionViews.PlateView, "headLine2");
            foreach (HeatMapReportInfo heatMap in heatMaps)
            {
                this.AddPicture(string.Format(CultureInfo.CurrentCulture, "{0} - {1}", heatMap.Dye, heatMap.Parameter), heatMap.HeatMapImage, "headLine3");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IDisposable control in this.ownedControls)
                {
                    control.Dispose();
                }

                this.ownedControls.Clear();
            }

            base.Dispose(disposing);
        }

        private static GridColumn Column(string fieldName, string caption, string format)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true };
            if (format != null)
            {
                column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                column.DisplayFormat.FormatString = format;
            }

            return column;
        }

        private void AddGrid(System.Windows.Forms.Control grid)
        {
            this.ownedControls.Add(grid);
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
            if (image == null)
            {
                return;
            }

            var picture = new XRPictureBox
                {
                    Image = image,
                    Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage,
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top),
                    SizeF = new SizeF(image.Width, image.Height)
                };
            this.detail.Controls.Add(picture);
            this.top += picture.HeightF + Gap;
        }
    }
}
