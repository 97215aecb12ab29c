namespace Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves 
{
    using System;
    using System.Drawing;
    using ChartFX.WinForms;
    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Core;

    /// <summary>
    /// StandardCurveSerieData class.
    /// </summary>
    [IgnoreSerieInSelection]
    public class StandardCurveSerieData : ISerieData
    {
        /// <summary>
        /// field for dataPoints.
        /// </summary>
        private DoublePoint[] dataPoints;

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the data points.
        /// </summary>
        public DoublePoint[] DataPoints
        {
            // The array is shared by reference with the caller. The chart reads this same instance
            // through both point getters.
            get
            {
                return dataPoints;
            }

            set
            {
                dataPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name of the dye.
        /// </summary>
        public string DyeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StandardCurveSerieData" /> is excluded.
        /// </summary>
        public bool Excluded { get; set; }

        /// <summary>
        /// Gets or sets the gallery type.
        /// </summary>
        public Gallery GalleryType { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the marker shape.
        /// </summary>
        public MarkerShape MarkerShape { get; set; }

        /// <summary>
        /// Gets or sets the size of the marker.
        /// </summary>
        public short MarkerSize { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets the data points.
        /// </summary>
        /// <returns>The data points.</returns>
        public DoublePoint[] GetDataPoints()
        {
            // This returns the stored array unchanged, the same one as GetRawDataPoints.
            return dataPoints;
        }

        /// <summary>
        /// Gets the raw data points.
        /// </summary>
        /// <returns>The raw data points.</returns>
        public DoublePoint[] GetRawDataPoints()
        {
            // The curve has no separate raw data. The raw and processed points are the same array.
            return dataPoints;
        }
    }
}
