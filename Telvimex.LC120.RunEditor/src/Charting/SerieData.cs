using Telvimex.LC120.Core;
using ChartFX.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace Telvimex.LC120.RunEditor.Charting
{
    /// <summary>
    /// Describes a serie of data for Cyrotec charts.
    /// </summary>
    public class SerieData : Telvimex.LC120.ControlKit.ISerieData
    {
        #region Fields

        /// <summary>
        /// Backing array for both the actual and the raw points; stays null until SetDataPoints is
        /// called, so both getters return null before that.
        /// </summary>
        private DoublePoint[] points;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color of the serie.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the description of the serie. Setting the value to null or <see cref="string.Empty"/> will cause the serie to be removed from the tooltip.
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Gets the name of the serie containing the dye name.
        /// </summary>
        public String DyeName
        {
            // Always empty here; this serie type carries no dye.
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this serie is be displayed on the chart or not.
        /// </summary>
        public bool Excluded { get; set; }

        /// <summary>
        /// Gets or sets the type of the gallery for the serie.
        /// </summary>
        public Gallery GalleryType { get; set; }

        /// <summary>
        /// Gets or sets the Id of the serie. The Id can be used to access this serie data in the <see cref="LcChart"/>.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the shape of the marker for the serie.
        /// </summary>
        public MarkerShape MarkerShape { get; set; }

        /// <summary>
        /// Gets or sets the size of the marker for the serie.
        /// </summary>
        public Int16 MarkerSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the serie. If not specified (or set to null or <see cref="String.Empty"/> the serie will not be displayed in the legend.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the tag of the serie. Setting the value to null or <see cref="string.Empty"/> will cause the serie to be removed from the tooltip.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets the tooltip of the serie. Setting the value to null or <see cref="string.Empty"/> will cause the serie to be removed from the tooltip.
        /// </summary>
        public String Tooltip { get; set; }

        #endregion

        #region Methods

        #region Data point methods

        /// <summary>
        /// Gets the actual data points of the serie.
        /// </summary>
        /// <returns>
        /// The actual data points of the serie.
        /// </returns>
        public DoublePoint[] GetDataPoints()
        {
            // Returns the stored array itself, so callers that modify it change the serie's data.
            return this.points;
        }

        /// <summary>
        /// Gets the raw data points of the serie.
        /// </summary>
        /// <returns>
        /// The raw data points of the serie.
        /// </returns>
        public DoublePoint[] GetRawDataPoints()
        {
            // Same array as GetDataPoints; this serie keeps no separate raw data.
            return this.points;
        }

        /// <summary>
        ///  Sets the data points of the serie.
        /// </summary>
        /// <param name="dataPoints">The data points to be set.</param>
        public void SetDataPoints(IEnumerable<DoublePoint> dataPoints)
        {
            // Takes a snapshot of the sequence, so later changes to a source list do not reach the
            // serie; a null argument throws.
            this.points = dataPoints.ToArray();
        }

        #endregion

        #endregion
    }
}
