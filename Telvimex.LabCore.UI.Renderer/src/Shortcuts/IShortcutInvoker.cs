using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
	/// <summary>
	///		Invokes the action bound to a shortcut.
	/// </summary>
	public interface IShortcutInvoker
	{
		/// <summary>
		/// Handles a shortcut key event raised by the given sender.
		/// </summary>
		void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e);
	}
}
