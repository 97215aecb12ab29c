/*
 * Describes the reference curve as chart series data: a red line series with no markers, named by
 * its Guid and labelled with the reference-curve resource text. The points are copied into an
 * array once, in the constructor, and that same array is returned as both display and raw points.
 * A null point sequence throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ChartFX.WinForms;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Analysis.Hrm
{
    public class ReferenceSerieInfo : ISerieData
    {
        private static readonly Color SerieColor = Color.Red;

        private DoublePoint[] points;
        private DoublePoint[] rawPoints;

        public ReferenceSerieInfo(IEnumerable<DoublePoint> referencePoints, Guid id, string dyeName)
        {
            if (referencePoints == null)
            {
                throw new ArgumentNullException("referencePoints");
            }
            Id = id;
            DyeName = dyeName;
            Color = SerieColor;
            // The name is the id's string form, so series built with the same id share a name.
            Name = id.ToString();
            Tooltip = Properties.Resources.ReferenceCurveName;
            Excluded = false;
            MarkerShape = MarkerShape.None;
            GalleryType = Gallery.Lines;
            points = referencePoints.ToArray();
            // Raw and display points share one array, so a change made through either getter shows
            // in both.
            rawPoints = points;
            Description = Properties.Resources.ReferenceCurveName;
        }

        #region ISerieData Members

        public Color Color { get; set; }

        public string Description { get; set; }

        public string DyeName { get; set; }

        public bool Excluded { get; set; }

        public Gallery GalleryType { get; set; }

        public Guid Id { get; set; }

        public MarkerShape MarkerShape { get; set; }

        public short MarkerSize { get; set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Tooltip { get; set; }

        public DoublePoint[] GetDataPoints()
        {
            return points;
        }

        public DoublePoint[] GetRawDataPoints()
        {
            return rawPoints;
        }

        #endregion
    }
}
