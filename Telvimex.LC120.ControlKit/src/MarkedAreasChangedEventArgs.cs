/*
 * Event data carrying the set of marked areas after they change.
 */
using System.Collections.Generic;
using System;

namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// MarkedAreasChangedEventArgs
	/// </summary>
	public class MarkedAreasChangedEventArgs : EventArgs
	{
		#region private fields
		private IEnumerable<MarkArea> markedAreas;
		#endregion

		/// <summary>
		/// MarkedAreasChangedEventArgs
		/// </summary>
		public MarkedAreasChangedEventArgs( IEnumerable<MarkArea> areas )
		{
			// Keeps the argument as passed, with no copy or null check, so a null comes back as
			// null and a lazy sequence runs only when a handler enumerates it.
			markedAreas = areas;
		}

		/// <summary>
		/// MarkedAreas
		/// </summary>
		public IEnumerable<MarkArea> MarkedAreas
		{
			get{ return markedAreas; }
		}
	}
}
