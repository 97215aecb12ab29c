namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
	/// <summary>
	///		Provides the visibility and size of the virtual keyboard.
	/// </summary>
	public interface IVirtualKeyboardProvider
	{
		/// <summary>
		/// True while the keyboard is visible.
		/// </summary>
		bool IsKeyboardVisible { get; }

		/// <summary>
		/// Height the keyboard wants, for layout.
		/// </summary>
		double KeyboardDesiredHeight { get; }
	}
}
