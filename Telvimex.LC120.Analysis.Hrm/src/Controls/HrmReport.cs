/*
 * Builds the HRM report page by stacking items in its single detail band from top to bottom. Each
 * item is placed at the current offset held in top, which then grows by the item's height plus a
 * gap, so the order of the public Set calls is the order of the sections on the page.
 * SetDataSource adds the gene headline and two tables, and each Set…Image call adds a titled
 * picture. The constructor places the analysis name as the first headline before any of them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.Hrm.Constants;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;

namespace Telvimex.LC120.Analysis.Hrm.Controls
{
    /// <summary>
    /// Report page of an HRM analysis: the samples with their groups, the groups found, and the
    /// pictures of the views, one under the other in the order they are set.
    /// </summary>
    public class HrmReport : ReportBase
    {
        private const float ContentWidth = 2300F;
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        /// <summary>
        /// Vertical position, in report units, where the next item goes; only AddTable, AddHeadline
        /// and AddPicture move it forward.
        /// </summary>
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="HrmReport"/> class.
        /// </summary>
        public HrmReport()
        {
            // Single throws unless the bands hold exactly one detail band.
            this.detail = this.Bands.OfType<DetailBand>().Single();
            this.DisplayName = Properties.Resources.AnalysisName;
            this.AddHeadline(Properties.Resources.AnalysisName, "headLine1");
        }

        /// <summary>
        /// Adds the gene, the result table (the samples that are not removed) and the groups used.
        /// </summary>
        /// <param name="dataModel">The analysis data model.</param>
        public void SetDataSource(HrmDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // Placed right after the analysis name headline, since the constructor has already
            // moved the offset past it.
            this.AddHeadline(dataModel.GeneName, "headLine3");

            this.AddHeadline(HrmViews.ResultTable, "headLine2");
            var table = this.NewTable();
            table.Rows.Add(Row("tableRowHeader", "Position", "Sample Name", "Gene Name", "Group", "Failure", "Notes"));
            // Removed samples are left out of this table and also of the group counts below.
            foreach (HrmDataSource dataSource in dataModel.DataSource.Where(d => !d.Removed))
            {
                // The header is row 0, so the first sample is added when Count is 1 and gets
                // tableRowEven, the second gets tableRowOdd, and so on.
                table.Rows.Add(Row(
                    table.Rows.Count % 2 == 0 ? "tableRowOdd" : "tableRowEven",
                    dataSource.Position,
                    dataSource.SampleName,
                    dataSource.GeneName,
                    dataSource.GroupName,
                    dataSource.Failure,
                    dataSource.Notes));
            }
            this.AddTable(table);

            this.AddHeadline("Groups", "headLine2");
            table = this.NewTable();
            table.Rows.Add(Row("tableRowHeader", "Group", "Samples"));
            foreach (HrmGroup group in dataModel.GroupsUsed)
            {
                table.Rows.Add(Row(
                    table.Rows.Count % 2 == 0 ? "tableRowOdd" : "tableRowEven",
                    group.GroupName,
                    dataModel.DataSource.Count(d => !d.Removed && d.GroupName == group.GroupName).ToString(CultureInfo.CurrentCulture)));
            }
            this.AddTable(table);
        }

        /// <summary>
        /// A null image still adds the section's headline; only the picture is left out.
        /// </summary>
        public void SetMeltingCurvesImage(Image image)
        {
            this.AddPicture(HrmViews.MeltingCurves, image);
        }

        public void SetNormalizedMeltingCurvesImage(Image image)
        {
            this.AddPicture(HrmViews.NormalizedMeltingCurves, image);
        }

        public void SetNormalizedMeltingPeaksImage(Image image)
        {
            this.AddPicture(HrmViews.ShiftedDerivatives, image);
        }

        public void SetDifferencePlotImage(Image image)
        {
            this.AddPicture(HrmViews.DifferencePlot, image);
        }

        /// <summary>
        /// Adds the picture of the melting peaks; without one (null) the section is left out.
        /// </summary>
        public void SetMeltingPeaksImage(Image image)
        {
            // Unlike SetMeltingCurvesImage, a null image here drops the headline as well.
            if (image != null)
            {
                this.AddPicture(HrmViews.MeltingPeaks, image);
            }
        }

        /// <summary>
        /// Adds the picture of the amplification curves; without amplification data (null) the
        /// section is left out.
        /// </summary>
        public void SetAmplificationCurvesImage(Image image)
        {
            if (image != null)
            {
                this.AddPicture(HrmViews.AmplificationFluorescence, image);
            }
        }

        public void SetHeatMapImage(Image image)
        {
            this.AddPicture(HrmViews.HeatMapView, image);
        }

        private static XRTableRow Row(string styleName, params string[] texts)
        {
            var row = new XRTableRow { StyleName = styleName, HeightF = 25F };
            foreach (string text in texts)
            {
                // A null text becomes an empty cell, so each row keeps one cell per column.
                row.Cells.Add(new XRTableCell { Text = text ?? string.Empty, StyleName = styleName, Padding = new PaddingInfo(4, 4, 0, 0, 100F) });
            }

            return row;
        }

        private XRTable NewTable()
        {
            // Tables take half the content width, 1150 units, and start at the current offset.
            return new XRTable { LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top), WidthF = ContentWidth / 2 };
        }

        private void AddTable(XRTable table)
        {
            // Sizing the table first makes HeightF its final height, so the offset moves below all
            // of its rows.
            table.AdjustSize();
            this.detail.Controls.Add(table);
            this.top += table.HeightF + Gap;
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
            // Each headline moves the offset by 30 plus half the gap, 42 units in all.
            this.top += HeadlineHeight + Gap / 2;
        }

        private void AddPicture(string title, Image image)
        {
            this.AddHeadline(title, "headLine2");
            if (image == null)
            {
                return;
            }

            // The picture box is as large as the image in pixels and zooms the image into it.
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
