/*
 * Explicit numeric codes that identify the control's custom chart actions, such as selection,
 * zoom, export, legend and threshold slider commands.
 */
namespace Telvimex.LC120.ControlKit
{
	/// <summary>
	/// Custom command codes for the actions in the control
	/// </summary>
    public enum CustomCommandCodes
    {
		RangeSelection = 1,
		AreaMarking = 2,
		Zoom = 3,
		CancelZoom = 4,
		HideUnselected = 5,
		ThresholdSlider = 6,
		ThresholdSliderAnnotationObject = 7,
		Export = 8,
		ExportAsImage = 9,
		CopyToClipboard = 11,
		ExportToTxt = 12,
		ExportToTxtAsRows = 13,
		ExportToTxtAsColumns = 14,
		SetSliderHere = 15,
		ShowLegend = 16,
		AssignGroupByLineSegment = 17,
		ShowAxisScalingSettings = 18,
		HideSelected = 19,
		/// <summary>
		/// Every member has an explicit value, so reordering members keeps existing codes
		/// unchanged.
		/// </summary>
		PointSelection = 25856
	}
}
