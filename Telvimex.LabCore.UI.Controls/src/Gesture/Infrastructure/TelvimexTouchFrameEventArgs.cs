/*
 * Wraps the touch points of one touch frame; the constructor rejects a null sequence.
 */
using System;
using System.Collections.Generic;
using Telvimex.LabCore;

namespace Telvimex.LabCore.UI.Controls.Gesture.Infrastructure
{
	public class TelvimexTouchFrameEventArgs : EventArgs
	{
		#region Constructors

		public TelvimexTouchFrameEventArgs(IEnumerable<ITouchPoint> touchPoints)
		{
		    Guard.ArgumentIsNotNull(touchPoints, () => touchPoints);

            this.TouchPoints = touchPoints;
		}

		#endregion

		#region Props

		/// <summary>
		/// Stored as given, without copying; a lazy sequence runs again on each enumeration.
		/// </summary>
		public IEnumerable<ITouchPoint> TouchPoints { get; private set; }

		#endregion
	}
}
