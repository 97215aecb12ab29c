/*
 * Holds one touch contact's position and movement delta, keyed by a device id fixed at
 * construction.
 */
namespace Telvimex.LabCore.UI.Controls.Gesture
{
	public class GestureTouchPoint
	{
		public GestureTouchPoint(int deviceId)
		{
			this.DeviceId = deviceId;
		}

		public System.Windows.Point Position
		{
			get;
			set;
		}

		public TouchVector Delta
		{
			get;
			set;
		}

		public int DeviceId
		{
			get;
			private set;
		}
	}
}
