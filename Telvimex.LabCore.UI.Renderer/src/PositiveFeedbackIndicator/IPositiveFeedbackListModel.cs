using System.Collections.ObjectModel;

namespace Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator
{
	/// <summary>
	///		Provides the positive feedback items currently shown.
	/// </summary>
	public interface IPositiveFeedbackListModel
	{
		/// <summary>
		/// Observable so the view follows items as they are added or removed.
		/// </summary>
		ObservableCollection<PositiveFeedbackItem> Items { get; }
	}
}
