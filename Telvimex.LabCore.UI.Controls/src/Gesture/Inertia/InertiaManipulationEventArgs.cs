/*
 * Carries the displacement since the previous inertia frame to InertiaManipulation handlers.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Gesture.Inertia
{
	public sealed class InertiaManipulationEventArgs : EventArgs
	{
		public InertiaManipulationEventArgs(TouchVector delta)
		{
			this.Delta = delta;
		}

		public TouchVector Delta
		{
			get;
			private set;
		}
	}
}
