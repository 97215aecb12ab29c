using System;
using System.Drawing;
using ChartFX.WinForms;
using ChartFX.WinForms.Annotation;

namespace Telvimex.LC120.ControlKit.Charts
{
	/// <summary>
	/// Draws an error bar as three filled annotation rectangles: a 1-pixel-wide vertical line and
	/// two 12-pixel-wide, 1-pixel-high caps. None of them can be moved or resized by the user.
	/// </summary>
	public class ErrorBarBuilder
	{
		private readonly Annotations annotations;

		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorBarBuilder"/> class.
		/// </summary>
		/// <param name="annotations">chart annotations.<see cref="Annotations"/>></param>
		public ErrorBarBuilder(Annotations annotations)
		{
			// The annotations must already belong to the chart the bars are drawn on, since
			// positions are attached in that chart's axis values.
			if (annotations == null)
				throw new ArgumentNullException("annotations cannot be null.");
			this.annotations = annotations;
		}

		/// <summary>Создает error-bar, начинающийся в особой точке.</summary>
		/// <param name="serieIndex">Номер серии, в которой находится особая точка.</param>
		/// <param name="pointIndex">Номер особой точки.</param>
		/// <param name="chart">График, на котором располагается error-bar.</param>
		/// <param name="value">Значение, к которой привязывается error-bar.</param>
		/// <param name="error">Отклонение от среднего значения. Определяет длину error-bar.</param>
		public void CreateErrorBar(int serieIndex, int pointIndex, Chart chart, double value, double error)
		{
			// The X position comes from the marker of the point. Y is replaced by the pixel of the
			// given value, so the bar is centred on the value, not on the plotted point.
			var markerPoint = chart.MarkerToPixel(serieIndex, pointIndex);
			markerPoint.Y = chart.AxisY.ValueToPixel(value);

			var errorBarLine = new AnnotationRectangle
			{
				AllowModify = false,
				AllowMove = false
			};
			annotations.List.Add(errorBarLine);
			errorBarLine.Color = Color.Black;
			// Half-length of the bar in pixels. Pixel Y grows downward, so a positive error gives
			// a positive size. For example, a value at 200 px and value + error at 170 px give 30,
			// and the line spans 170 to 230 px.
			int sizeYInPixel = markerPoint.Y - chart.AxisY.ValueToPixel(value + error);
			// Pixel positions are converted back to axis values, so the bar is tied to the current
			// scale. After a zoom or rescale the 1-pixel and 12-pixel widths no longer hold.
			errorBarLine.Attach(chart.AxisX.PixelToValue(markerPoint.X), chart.AxisY.PixelToValue(markerPoint.Y - sizeYInPixel), 
				chart.AxisX.PixelToValue(markerPoint.X + 1), chart.AxisY.PixelToValue(markerPoint.Y + sizeYInPixel));
			errorBarLine.Width = 1;
			errorBarLine.Border.Width = 0;  // No borders, filling fully.

			var errorBarUpperLimit = new AnnotationRectangle
			{
				AllowModify = false,
				AllowMove = false
			};
			annotations.List.Add(errorBarUpperLimit);
			errorBarUpperLimit.Color = Color.Black;
			// Top cap, 6 pixels either side of the line, at the upper end of the bar.
			errorBarUpperLimit.Attach(chart.AxisX.PixelToValue(markerPoint.X - 6), chart.AxisY.PixelToValue(markerPoint.Y - sizeYInPixel), 
				chart.AxisX.PixelToValue(markerPoint.X + 6), chart.AxisY.PixelToValue(markerPoint.Y - sizeYInPixel - 1));
			errorBarUpperLimit.Border.Width = 0;  // No borders, filling fully.
			errorBarUpperLimit.Height = 1;

			var errorBarLowerLimit = new AnnotationRectangle
			{
				AllowModify = false,
				AllowMove = false
			};
			annotations.List.Add(errorBarLowerLimit);
			errorBarLowerLimit.Color = Color.Black;
			// Bottom cap, placed at the lower end of the bar, mirroring the top cap.
			errorBarLowerLimit.Attach(chart.AxisX.PixelToValue(markerPoint.X - 6), chart.AxisY.PixelToValue(markerPoint.Y + sizeYInPixel), 
				chart.AxisX.PixelToValue(markerPoint.X + 6), chart.AxisY.PixelToValue(markerPoint.Y + sizeYInPixel - 1));
			errorBarLowerLimit.Border.Width = 0;  // No borders, filling fully.
			errorBarLowerLimit.Height = 1;
		}
	}
}
