/*
 * Numeric identifiers for the chart's zoom and axis scaling commands.
 */
namespace Telvimex.LC120.ControlKit.Charts
{
	public enum BaseChartCommands
	{
		Zoom				= 1,
		CancelZoom			= 2,
		ShowAxisScalingSettings = 3,
	}
}
