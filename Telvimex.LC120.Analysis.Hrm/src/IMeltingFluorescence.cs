/*
 * Contract for a melting chart whose region boundaries, positive threshold and NormalizationMode
 * are read and written as properties alongside the model data; UpdatePositiveNegativeSlider takes
 * a manual flag, and CreateChartBitmap renders the chart for export.
 */
using System.Drawing;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Interop;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    public interface IMeltingFluorescence
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        double PreMeltingRegionStart { get; set; }

        double ActiveMeltingRegionStart { get; set; }

        double ActiveMeltingRegionEnd { get; set; }

        double PostMeltingRegionEnd { get; set; }

        double PositiveThreshold { get; set; }

        NormalizationMode NormalizationMode { get; set; }

        void SetChartData(HrmDataModel dataModel);

        void UpdatePositiveNegativeSlider(bool isManual);

        Bitmap CreateChartBitmap();
    }
}
