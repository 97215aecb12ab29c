namespace Telvimex.LC120.ControlKit.Charts
{
	/// <summary>
	/// Automatic is first and so is the default value.
	/// </summary>
	public enum ScalingMode
	{
		Automatic,
		Manual
	}
}
