namespace Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator
{
	/// <summary>
	///		Represents a positive feedback message shown to the user.
	/// </summary>
	public interface IPositiveFeedbackItem
	{
		/// <summary>
		/// Identifier of the message.
		/// </summary>
		string MessageId { get; }

		string Text { get; }

		/// <summary>
		/// Extra text shown with the main message.
		/// </summary>
		string AdditionalText { get; }

		/// <summary>
		/// Removes this item from display.
		/// </summary>
		void Close();
	}
}
