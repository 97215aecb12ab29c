namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Describes the lifecycle state of a panel's contents.
	/// </summary>
	public enum LifecycleState
	{
		/// <summary>
		/// Zero is the default value of this enum.
		/// </summary>
		Uninitialized = 0,
		Initializing = 1,
		Alive = 2,
		Tombstoned = 3,
		Reviving = 4,
		Dismissed = 5,
	}
}
