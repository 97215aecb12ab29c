using System;

namespace Telvimex.LabCore.UI.Renderer.WorkArea
{
	/// <summary>
	///		Provides the selected application tab.
	/// </summary>
	public interface IApplicationTabModel
	{
		/// <summary>
		/// Read-only; IApplicationTabModelManagement changes the selected tab.
		/// </summary>
		int SelectedIndex { get; }

		/// <summary>
		/// Raised when the selected tab index changes.
		/// </summary>
		event EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChanged;
	}
}
