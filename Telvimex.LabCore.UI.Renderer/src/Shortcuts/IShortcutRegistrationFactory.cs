namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
	/// <summary>
	///		Creates and registers shortcut invokers.
	/// </summary>
	public interface IShortcutRegistrationFactory
	{
		/// <summary>
		/// Creates the shortcut invokers and registers them.
		/// </summary>
		void CreateAndRegister();
	}
}
