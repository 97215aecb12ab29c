namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// You can asign a new custom tooltip text to the calling warping
	/// cfx series.
	/// </summary>
	public interface ICustomTooltipProvider
	{
		/// <summary>
		/// Is called from CfxSeries and returns the custom tooltip.
		/// </summary>
		/// <returns></returns>
		string GetCustomTooltip();
	}
}
