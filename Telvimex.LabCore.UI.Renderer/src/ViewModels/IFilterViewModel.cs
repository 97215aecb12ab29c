namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
	/// <summary>
	///		Provides the identifier of a filter view.
	/// </summary>
	public interface IFilterViewModel
	{
		/// <summary>
		/// Identifier of the filter view.
		/// </summary>
		string FilterViewId { get; set; }
	}
}
