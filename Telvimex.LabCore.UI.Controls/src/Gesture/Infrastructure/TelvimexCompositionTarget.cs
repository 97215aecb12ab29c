using System;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Gesture.Infrastructure
{
	public class TelvimexCompositionTarget : ICompositionTarget
	{
		#region ICompositionTarget Members

		/// <summary>
		/// Occurs when WPF is about to render a frame.
		/// </summary>
		public event EventHandler Rendering
		{
			// Forwards to WPF's static render event; handlers stay registered until removed.
			add { CompositionTarget.Rendering += value; }
			remove { CompositionTarget.Rendering -= value; }
		}

		#endregion
	}
}
