using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Analysis.EndpointGenotyping.Constants;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Common.Controls.Reports;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Controls
{
    /// <summary>
    /// Report page of an Endpoint Genotyping analysis: the result table (genotype of each well and
    /// dye), the scatter plot of each gene, the amplification curves and the heat maps, one under
    /// the other in the order they are set.
    /// </summary>
    public class EpgReport : ReportBase
    {
        private const float ContentWidth = 2300F;
        private const float Gap = 24F;
        private const float HeadlineHeight = 30F;

        private readonly DetailBand detail;
        private readonly List<IDisposable> ownedControls = new List<IDisposable>();
        private float top;

        /// <summary>
        /// Initializes a new instance of the <see cref="EpgReport"/> class.
        /// </summary>
        public EpgReport()
        {
            this.detail = this.Bands.OfType<DetailBand>().Single();
            this.DisplayName = "Endpoint Genotyping";
            this.AddHeadline("Endpoint Genotyping", "headLine1");
        }

        /// <summary>
        /// Adds the result table: the endpoint fluorescence and genotype of each well and dye.
        /// </summary>
        /// <param name="dataModel">The analysis data model.</param>
        public void SetDataSource(EndpointGenotypingDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            this.AddHeadline(EndpointGenotypingViews.ResultTableView, "headLine2");
            var resultGridView = new ResultGridView();
            var resultGrid = new ResultGridControl { MainView = resultGridView };
            resultGridView.GridControl = resultGrid;
            var epf = new GridColumn { FieldName = "EPF", Caption = "EPF", Visible = true };
            epf.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            epf.DisplayFormat.FormatString = "n4";
            resultGridView.Columns.AddRange(new[] { epf, new GridColumn { FieldName = "Genotype", Caption = "Genotype", Visible = true } });
            resultGrid.DataSource = dataModel.DataSource;
            this.ownedControls.Add(resultGrid);
            var container = new WinControlContainer
                {
                    WinControl = resultGrid,
                    LocationFloat = new DevExpress.Utils.PointFloat(0F, this.top),
                    SizeF = new SizeF(ContentWidth, 50F)
                };
            this.detail.Controls.Add(container);
            this.top += container.HeightF + Gap;
        }

        /// <summary>
        /// Adds the scatter plot of each gene (gene name, picture).
        /// </summary>
        /// <param name="scatterPlots">The scatter plots.</param>
        public void SetScatterPlotDetail(IEnumerable<KeyValuePair<string, Image>> scatterPlots)
        {
            if (scatterPlots == null)
            {
                throw new ArgumentNullException("scatterPlots");
            }

            this.AddHeadline(EndpointGenotypingViews.EndpointFluorescenceView, "headLine2");
            foreach (KeyValuePair<string, Image> scatterPlot in scatterPlots)
            {
                this.AddPicture(scatterPlot.Key, scatterPlot.Value, "headLine3");
            }
        }

        /// <summary>
        /// Adds the picture of the amplification curves.
        /// </summary>
        public void SetAmplificationImage(Image image)
        {
            this.AddPicture(EndpointGenotypingViews.AmplificationFluorescenceTemperatureView, image, "headLine2");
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

            this.AddHeadline(EndpointGenotypingViews.HeatMapView, "headLine2");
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

        private void AddPicture(string title, Image image, string styleName)
        {
            this.AddHeadline(title, styleName);
            if (image == null)
            {
                return;
            }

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
