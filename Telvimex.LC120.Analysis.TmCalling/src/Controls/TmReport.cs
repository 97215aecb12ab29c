using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.TmCalling.Constants;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Analysis.TmCalling.Properties;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.TmCalling.Controls
{
    /// <summary>
    /// Report page of a Tm Calling analysis: the result table with the melting temperatures and the
    /// pictures of the views, one under the other in the order they are set.
    /// </summary>
    public class TmReport : ReportBase
    {
        private const float ContentWidth = 2300F;
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        private readonly List<IDisposable> ownedControls = new List<IDisposable>();
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="TmReport"/> class.
        /// </summary>
        public TmReport()
        {
            this.detail = this.Bands.OfType<DetailBand>().Single();
            this.DisplayName = "Tm Calling";
            this.AddHeadline("Tm Calling", "headLine1");
        }

        /// <summary>
        /// Adds the result table: one row per well with its melting temperatures.
        /// </summary>
        /// <param name="dataModel">The analysis data model.</param>
        public void SetDataSource(TmCallingDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            this.AddHeadline(TmCallingViews.ResultTableView, "headLine2");
            var resultGridView = new ResultGridView();
            var resultGrid = new ResultGridControl { MainView = resultGridView };
            resultGridView.GridControl = resultGrid;
            resultGridView.Columns.AddRange(new[]
                {
                    Column("Tm1", "TM1 (°C)", 10), Column("Tm2", "TM2 (°C)", 11), Column("Tm3", "TM3 (°C)", 12),
                    Column("Tm4", "TM4 (°C)", 13), Column("Tm5", "TM5 (°C)", 14)
                });
            // The calibrator Tm is reported only where the result table shows it.
            if (Settings.Default.ShowMeltingPeakCalibratorView)
            {
                resultGridView.Columns.Add(Column("CTm", "CTM (°C)", 15));
            }

            resultGrid.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            resultGrid.DataSource = dataModel.DataSource;
            this.AddGrid(resultGrid);
        }

        /// <summary>
        /// Adds the picture of the amplification curves.
        /// </summary>
        public void SetAmplificationCurvesImage(Image image)
        {
            this.AddPicture(TmCallingViews.Amplification, image);
        }

        /// <summary>
        /// Adds the picture of the melting curves.
        /// </summary>
        public void SetMeltingCurvesImage(Image image)
        {
            this.AddPicture(TmCallingViews.MeltingCurvesView, image);
        }

        /// <summary>
        /// Adds the picture of the melting peaks with their peak areas.
        /// </summary>
        public void SetMeltingPeaksImage(Image image)
        {
            this.AddPicture(TmCallingViews.MeltingPeaksView, image);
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

            this.AddHeadline(TmCallingViews.PlateView, "headLine2");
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

        /// <summary>A column after the result grid's own ones, as the result table view lays them out.</summary>
        private static GridColumn Column(string fieldName, string caption, int visibleIndex)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = caption, VisibleIndex = visibleIndex };
            column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            column.DisplayFormat.FormatString = "#.00";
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
