namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Describes the kind of change between two panel slot lists.
	/// </summary>
	public enum PanelSlotListDeltaOperation
	{
		/// <summary>
		/// Zero is the default, so an unset operation reads as Undetermined.
		/// </summary>
		Undetermined = 0,
		None = 1,
		MoveUp = 2,
		Drilldown = 3,
		Replace = 4,
		/// <summary>Same as <see cref="MoveUp"/>: fewer panels below the same position.</summary>
		Pop = MoveUp,
		/// <summary>Same as <see cref="Drilldown"/>: more panels below the same position.</summary>
		Push = Drilldown,
	}
}
