using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.UserAssistance
{
	/// <summary>
	///		Provides the log of the last active context visuals.
	/// </summary>
	public interface IContextVisual
	{
		/// <summary>
		/// Log of the context visuals that were last active.
		/// </summary>
		IEnumerable<object> LastActiveContextVisualLog { get; }
	}
}
