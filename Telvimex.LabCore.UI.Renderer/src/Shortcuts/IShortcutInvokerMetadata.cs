namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
	/// <summary>
	///		Metadata describing a shortcut invoker.
	/// </summary>
	public interface IShortcutInvokerMetadata
	{
		/// <summary>
		/// Name of the shortcut this invoker handles.
		/// </summary>
		string ShortcutName { get; }
	}
}
