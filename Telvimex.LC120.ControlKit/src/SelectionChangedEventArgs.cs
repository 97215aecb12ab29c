/*
 * Event data carrying the series that are selected after a selection change.
 */
using System.Collections.Generic;
using System;

namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// SelectionChangedEventArgs
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		#region private fields
		private IEnumerable<ISerieData> selectedSeries;
		#endregion

		/// <summary>
		/// SelectionChangedEventArgs
		/// </summary>
		public SelectionChangedEventArgs( IEnumerable<ISerieData> series )
		{
			// Stores the reference as passed, with no copy, so later changes to a backing
			// collection show through SelectedSeries, and null is returned as null.
			selectedSeries = series;
		}

		/// <summary>
		/// SelectedSeries
		/// </summary>
		public IEnumerable<ISerieData> SelectedSeries
		{
			get{ return selectedSeries; }
		}
	}
}
