/*
 * Builds a Qual Detection report page by stacking controls down one detail band: each add places
 * its control at a running vertical offset and then moves that offset down, so the page shows
 * content in the order the public methods are called. The constructor puts the title first,
 * SetDataSource adds an optional internal control dye line and the result table, and
 * SetAmplificationImage and SetHeatMaps add pictures under headlines. Calling a method again adds
 * its content again further down rather than replacing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.QualDetection.Constants;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.QualDetection.Controls
{
    /// <summary>
    /// Report page of a Qual Detection analysis: the result table with the calls, the combined
    /// results and the failures (the wells not removed by the settings), then the pictures of the
    /// views, one under the other in the order they are set.
    /// </summary>
    public class QualDetectionReport : ReportBase
    {
        /// <summary>
        /// Width given to every headline and to the table; pictures take their own image size
        /// instead.
        /// </summary>
        private const float ContentWidth = 2300F;
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        /// <summary>
        /// Vertical position in the detail band where the next control goes; it starts at zero and
        /// only grows.
        /// </summary>
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="QualDetectionReport"/> class.
        /// </summary>
        public QualDetectionReport()
        {
            // Single throws unless the report has exactly one detail band, and all content of the
            // page is added to that band.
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

            // The dye line is added only for a non-empty dye name, so with none the table headline
            // follows the title directly.
            if (!string.IsNullOrEmpty(dataModel.InternalControlDye))
            {
                this.AddHeadline(string.Format(CultureInfo.CurrentCulture, "Internal control dye: {0}", dataModel.InternalControlDye), "headLine3");
            }

            this.AddHeadline(QualDetectionViews.ResultTable, "headLine2");
            var table = new XRTable { LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top), WidthF = ContentWidth };
            table.Rows.Add(Row("tableRowHeader", "Position", "Sample Name", "Gene Name", "Dye", "Gene Type", "Cq", "Call", "Combined Result", "Failure"));
            // Wells marked RemovedBySettings get no row.
            foreach (QualDetectionDataSource dataSource in dataModel.DataSource.Where(d => !d.RemovedBySettings))
            {
                // The header is row 0, so the first data row sees a count of 1 and gets
                // "tableRowEven", the second sees 2 and gets "tableRowOdd", alternating from
                // there.
                table.Rows.Add(Row(
                    table.Rows.Count % 2 == 0 ? "tableRowOdd" : "tableRowEven",
                    dataSource.Position,
                    dataSource.SampleName,
                    dataSource.GeneName,
                    dataSource.Dye,
                    dataSource.GeneTypeDescription,
                    dataSource.Cq.HasValue ? dataSource.Cq.Value.ToString("n2", CultureInfo.CurrentCulture) : string.Empty,
                    dataSource.Call.HasValue ? dataSource.Call.GetDescription() : string.Empty,
                    dataSource.CombinedResult.HasValue ? dataSource.CombinedResult.GetDescription() : string.Empty,
                    dataSource.Failure));
            }

            // The table is sized before HeightF is read, so the offset moves past the table as it
            // is laid out.
            table.AdjustSize();
            this.detail.Controls.Add(table);
            this.top += table.HeightF + Gap;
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

        /// <summary>
        /// Each text becomes one cell styled like its row, with 4 units of left and right padding;
        /// the header and each data row pass nine texts, so all rows have nine cells.
        /// </summary>
        private static XRTableRow Row(string styleName, params string[] texts)
        {
            var row = new XRTableRow { StyleName = styleName, HeightF = 25F };
            foreach (string text in texts)
            {
                row.Cells.Add(new XRTableCell { Text = text, StyleName = styleName, Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 4, 0, 0, 100F) });
            }

            return row;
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
            // Each headline moves the offset by 30 plus half the gap, 12, so 42 in all.
            this.top += HeadlineHeight + Gap / 2;
        }

        private void AddPicture(string title, Image image, string styleName = "headLine2")
        {
            this.AddHeadline(title, styleName);
            // With no image only the headline is added, and the offset still moves by its 42.
            if (image == null)
            {
                return;
            }

            // The box takes the image's pixel width and height, and the offset then moves by that
            // height plus the 24 gap, so a 600-pixel-high image moves it by 624.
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
