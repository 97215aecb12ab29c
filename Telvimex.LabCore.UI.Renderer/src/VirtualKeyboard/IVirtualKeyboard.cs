using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
	/// <summary>
	///		Provides the control hosting the virtual keyboard.
	/// </summary>
	public interface IVirtualKeyboard
	{
		/// <summary>
		/// Content control that hosts the keyboard.
		/// </summary>
		ContentControl Control { get; set; }
	}
}
