using System.Drawing;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// Interface for heat map view.
    /// </summary>
    public interface ICombinedCallHeatMapView : IMaximizable
    {
        /// <summary>
        /// Gets and sets the color resolver service.
        /// </summary>
        IColorResolvers ColorResolvers { get; set; }

        /// <summary>
        /// Gets the control.
        /// </summary>
        HeatMap<QualDetectionDataSource> HeatMap { get; }

        /// <summary>
        /// Sets the plate dimensions of the heat map. The Size gives the number of columns and rows
        /// of wells.
        /// </summary>
        void SetPlateSize(Size size);
    }
}
