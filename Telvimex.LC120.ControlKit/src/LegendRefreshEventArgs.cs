/*
 * Event data for a legend refresh, letting handlers mark it handled and supply custom legend
 * items.
 */
using System;
using ChartFX.WinForms;
using System.Collections.Generic;

namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// LegendRefreshEventArgs
	/// </summary>
	public class LegendRefreshEventArgs : EventArgs
	{
		/// <summary>
		/// Handled
		/// </summary>
		public bool Handled { get; set;}

		/// <summary>
		/// Created once and exposed without a setter, so every handler fills this same non-null
		/// list.
		/// </summary>
		private List<CustomLegendItem> customLegendItems = new List<CustomLegendItem>();

		/// <summary>
		/// CustomLegendItems
		/// </summary>
		public List<CustomLegendItem> CustomLegendItems 
		{
			get { return customLegendItems; }
		}
	}
}
