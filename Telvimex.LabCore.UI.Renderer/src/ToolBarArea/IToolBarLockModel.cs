using System;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
	/// <summary>
	///		Provides the locked state of the toolbar.
	/// </summary>
	public interface IToolBarLockModel
	{
		/// <summary>
		/// Settable locked state that raises IsLockedChanged.
		/// </summary>
		bool IsLocked { get; set; }

		/// <summary>
		/// Raised when the locked state changes.
		/// </summary>
		event EventHandler<IsLockedChangedEventArgs> IsLockedChanged;
	}
}
