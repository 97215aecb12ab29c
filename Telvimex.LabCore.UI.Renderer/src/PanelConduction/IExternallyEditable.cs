namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	///		Provides a means to ask a <see cref="PanelConduction.IEditable"/> data record to edit itself
	///	from an external source.
	/// </summary>
	public interface IExternallyEditable
	{
		#region Methods

		/// <summary>
		///		Initiates editing of this instance if it is not already in an edit state.
		/// </summary>
		void Edit();

		#endregion Methods
	}
}
