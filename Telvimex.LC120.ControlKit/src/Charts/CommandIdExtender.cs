namespace Telvimex.LC120.ControlKit.Charts
{
	/// <summary>
	/// Ids of the annotation toolbar commands of <see cref="GroupBarChart"/>, used beside the
	/// chart's own command ids (same numbers as <see cref="CustomCommandCodes"/>).
	/// </summary>
	public enum CommandIdExtender
	{
		Zoom = 3,
		Unzoom = 4,
		YAxisScaling = 18
	}
}
