/*
 * Subscribes to WPF's global Touch.FrameReported on construction and re-raises each frame as
 * FrameReported, with points relative to UIApplication.Current.RootVisual.
 */
using System;
using System.Linq;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Gesture.Infrastructure
{
	public sealed class TouchFrameReporter : ITouchFrameReporter
	{
		public TouchFrameReporter()
		{
			Touch.FrameReported += this.OnFrameReported;
		}

		private void OnFrameReported(object sender, TouchFrameEventArgs e)
		{
			// Select is lazy, so wrappers are built only when a handler enumerates the points.
			this.OnOnFrameReported(
				new TelvimexTouchFrameEventArgs(
                    e.GetTouchPoints(UIApplication.Current.RootVisual)
						.Select(p => new TouchPointWrapper(p))));
		}

        public event EventHandler<TelvimexTouchFrameEventArgs> FrameReported;

		private void OnOnFrameReported(TelvimexTouchFrameEventArgs e)
		{
			var handler = this.FrameReported;

			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
