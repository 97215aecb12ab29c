/*
 * Holds one chart series: ChartFX display settings such as gallery, marker shape, marker size and
 * color, plus names, tooltip, tag and the list of points. Each new instance gets a fresh Guid and
 * the MiddleBlue color. Points hands out the live list for callers to fill. GetDataPoints and
 * GetRawDataPoints both return an array copy of that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ChartFX.WinForms;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.InstrumentManager.Model {
	
	/// <summary>
	/// Holds all data associated with a graph serie.
	/// </summary>
	public class SeriesData :ISerieData {
		#region Constructor

		public SeriesData() {
			//create a time data structure
			points = new List<DoublePoint>();
			Id = Guid.NewGuid();
			Color = CUIColor.MiddleBlue;
		}

		#endregion Constructor

		#region Public Properties

		public Color Color { get; set; }

		public string Description { get; set; }

		public string DyeName { get; set; }

		public bool Excluded { get; set; }

		public Gallery GalleryType { get; set; }

		public Guid Id { get; set; }

		public MarkerShape MarkerShape { get; set; }

		public short MarkerSize { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Read-only property: the list can be changed in place but never replaced.
		/// </summary>
		public List<DoublePoint> Points { get { return points; } }

		private List<DoublePoint> points;

		public object Tag { get; set; }

		public string Tooltip { get; set; }

		#endregion

		#region Methods

		public DoublePoint[] GetDataPoints() {
			return points.ToArray();
		}

		/// <summary>
		/// No separate raw data is kept, so this returns the same copy as GetDataPoints.
		/// </summary>
		public DoublePoint[] GetRawDataPoints() {
			return GetDataPoints();
		}

		#endregion
	}
}
