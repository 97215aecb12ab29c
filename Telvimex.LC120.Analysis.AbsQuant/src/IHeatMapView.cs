namespace Telvimex.LC120.Analysis.AbsQuant
{
    using System.Drawing;

    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
    using Telvimex.LC120.Infrastructure.Interface.Services;

    /// <summary>
    /// The heat map view interface.
    /// </summary>
    public interface IHeatMapView : IMaximizable
    {
        /// <summary>
        /// Gets or sets ColorResolvers.
        /// </summary>
        IColorResolvers ColorResolvers { get; set; }

        /// <summary>
        /// Gets HeatMap.
        /// </summary>
        HeatMap<AbsQuantDataSource> HeatMap { get; }

        /// <summary>
        /// The set plate size.
        /// </summary>
        /// <param name="size">
        /// The size.
        /// </param>
        void SetPlateSize(Size size);
    }
}
