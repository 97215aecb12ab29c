/*
 * Wraps a ChartFX chart in a DevExpress user control and turns a toolbar Zoom command into
 * rubber-band zooming. Choosing Zoom makes the annotation extension draw rectangles. When the user
 * finishes one, AnnotationObjectCreated removes it and zooms both axes to its pixel bounds. The
 * zoomed range is kept in axis values in currentZoomArea: zooms and user scrolling update it,
 * ResetZoom clears it, and the public RefresZoom() can reapply it. The constructor calls neither
 * InitializeCommands, which registers the commands, nor ArrangeCommands, which places them on the
 * toolbar, so subclasses call them. The chart can also be exported as a bitmap to the clipboard or
 * to a PNG or GIF file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ChartFX.WinForms;
using ChartFX.WinForms.Adornments;
using ChartFX.WinForms.Annotation;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit.Properties;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Font = System.Drawing.Font;
using Clipboard = System.Windows.Forms.Clipboard;
using System.Windows.Forms;
using System.Globalization;
using Resources = Telvimex.LC120.ControlKit.Properties.Resources;

namespace Telvimex.LC120.ControlKit.Charts
{
	/// <summary>Поддерживает взаимодействие с графиком: добавление и перемещение аннотаций, 
	/// зум, отображение временного сплошного позиционного маркера и пр.</summary>
	public class ChartBase : XtraUserControl
	{
		#region fields

		/// <summary>
		/// Annotation extension through which the user draws the zoom rectangle; the constructor
		/// assigns a fresh instance and registers that one with the chart.
		/// </summary>
		private readonly Annotations annotations = new Annotations();
		/// <summary>
		/// Command whose mode is in effect, or -1 for none; AnnotationObjectCreated acts only while
		/// this equals the Zoom command id.
		/// </summary>
		private int activeCommandId = -1;
		/// <summary>
		/// Zoomed range in axis values as (left X, top Y, right X, bottom Y), or null when not
		/// zoomed, in which case RefresZoom() does nothing.
		/// </summary>
		private Tuple<double, double, double, double> currentZoomArea;

		/// <summary>
		/// Ids of commands that get unchecked when Zoom is checked, if they are also grouped; it is
		/// empty here, and subclasses fill it through the property.
		/// </summary>
		private List<int> canExecuteInParallel = new List<int>();

		private IContainer components = null;
		protected Chart chart;

		/// <summary>Toolbar item id that draws a separator.</summary>
		protected const int ToggleSeparatorID = -1;
		
		#endregion fields

		#region properties

		protected Annotations Annotations
		{
			get
			{
				return annotations;
			}
		}

		protected int ActiveCommandId
		{
			get
			{
				return activeCommandId;
			}
			set
			{
				activeCommandId = value;
			}
		}

		protected List<int> CanExecuteInParallel
		{
			get
			{
				return canExecuteInParallel;
			}
		}

		/// <summary>Заголовки графика.</summary>
		public TitleCollection Titles
		{
			get
			{
				return chart.Titles;
			}
		}

		#endregion properties

		#region constructors

		protected ChartBase()
			: base()
		{
			// Must come first, because it creates the chart that every following line configures.
			this.InitializeComponent();

			this.chart.Background = new ChartFX.WinForms.Adornments.SolidBackground(Color.White);
			this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(SimpleBorderType.None);
			this.chart.LegendBox.Visible = false;
			this.chart.Highlight.Enabled = false;
			this.chart.Zoom = false;
			this.chart.ContextMenus = true;
			this.chart.AxisX.ForceZero = false;
			this.chart.AxisY.ForceZero = false;

			this.chart.Commands[29475].SubCommands.Clear();
			this.chart.Commands[29480].SubCommands.Clear();
			this.chart.Commands[29474].SubCommands.Clear();
			this.chart.Commands[29477].SubCommands.Clear();
			this.chart.Commands[29479].SubCommands.Clear();
			this.chart.Commands[29473].SubCommands.Clear();
			this.chart.Commands[29476].SubCommands.Clear();
			this.chart.Commands[29539].SubCommands.Clear();

			annotations = new Annotations();
			// Registers the annotation extension on the chart; without it no rectangles can be
			// drawn, so zooming by drag cannot start.
			this.chart.Extensions.Add(this.Annotations);
			// Lets the user draw objects with the mouse; ObjectCreated fires once a drawn object
			// is complete.
			Annotations.EnableUI = true;
			Annotations.ObjectCreated += AnnotationObjectCreated;

			// Toolbar clicks reach ChartCommandExecuted, and user scrolling keeps currentZoomArea
			// matched to the visible range.
			this.chart.UserCommand += ChartCommandExecuted;
			this.chart.UserScroll += this.ChartOnUserScroll;
		}

		#endregion constructors

		#region routines

		/// <summary>Выбор команды на панели инструментов графика</summary>
		protected virtual void ChartCommandExecuted(object sender, CommandUIEventArgs e)
		{
			switch (e.CommandId)
			{
				// включаем режим аннотаций - позиционный маркер, зум
				case (int)BaseChartCommands.Zoom:
					// InitializeCommands gives Zoom the Grouped style, so a click toggles it:
					// checked enters zoom mode, unchecked leaves it. Without that style, zoom mode
					// is entered but activeCommandId is not set, so drawn rectangles are not
					// turned into zooms here.
					if ((chart.Commands[(int)BaseChartCommands.Zoom].Style & CommandStyles.Grouped) != 0)
					{
						if (chart.Commands[(int)BaseChartCommands.Zoom].Checked)
						{
							activeCommandId = (int)BaseChartCommands.Zoom;

							// Unchecks every other grouped toolbar command listed in
							// CanExecuteInParallel, so only Zoom stays pressed.
							for (int i = 0; i < chart.ToolBar.Length; i++)
							{
								if (chart.ToolBar[i].CommandId != activeCommandId 
									&& CanExecuteInParallel.Contains(chart.ToolBar[i].CommandId)
									&& (chart.Commands[chart.ToolBar[i].CommandId].Style & CommandStyles.Grouped) != 0)
								{
									chart.Commands[chart.ToolBar[i].CommandId].Checked = false;
								}
							}

							if (Zooming != null)
								Zooming(this, new EventArgs());
							// The next object the user draws is a rectangle, which
							// AnnotationObjectCreated turns into a zoom.
							annotations.NewObjectType = typeof(AnnotationRectangle);
						}
						else
						{
							if (CancelZooming != null)
								CancelZooming(this, new EventArgs());
							this.activeCommandId = -1;
						}
					}
					else
					{
						if (Zooming != null)
							Zooming(this, new EventArgs());
						annotations.NewObjectType = typeof(AnnotationRectangle);
					}

					break;
				// сбрасываем режим аннотаций, убираем позиционный маркер и выключаем зум, если был нажат
				case (int)BaseChartCommands.CancelZoom:
					// Holds the id only while ResetZoom and CancelZooming run; it ends at -1, so
					// later drawn rectangles no longer zoom.
					activeCommandId = (int)BaseChartCommands.CancelZoom;

					ResetZoom();

					if (CancelZooming != null)
						CancelZooming(this, new EventArgs());
					this.activeCommandId = -1;
					break;
			}
		}

		/// <summary>Возврат исходного вида графика без зума и отображенного позиционного маркера</summary>
		protected virtual void ResetZoom()
		{
			// Restores the full range of both axes; clearing the field stops RefresZoom() from
			// zooming back in.
			chart.AxisX.ZoomOff();
			chart.AxisY.ZoomOff();
			this.currentZoomArea = null;
		}

		protected virtual void AnnotationObjectCreated(object sender, AnnotationEventArgs e)
		{
			switch (ActiveCommandId)
			{
				case (int)BaseChartCommands.Zoom:
					// The drawn rectangle is only a selection, so it is taken out of the
					// annotation and selection lists before zooming.
					annotations.List.Remove(e.Object);
					annotations.SelectionList.Remove(e.Object);
					// Spans in axis values; a span of 1e-8 or less counts as zero and gets a pad,
					// because a zero-width or zero-height window cannot be zoomed to.
					double chartWidthDelta = Math.Abs(chart.AxisX.PixelToValue(e.Object.ObjectBounds.Right) - chart.AxisX.PixelToValue(e.Object.ObjectBounds.Left));
					double chartHeightDelta = Math.Abs(chart.AxisY.PixelToValue(e.Object.ObjectBounds.Top) - chart.AxisY.PixelToValue(e.Object.ObjectBounds.Bottom));

					// just zoom
					if (chartWidthDelta > 1.0E-08 && chartHeightDelta > 1.0E-08)
					{
							this.RefresZoom(Rectangle.FromLTRB(e.Object.ObjectBounds.Left, e.Object.ObjectBounds.Top,
								e.Object.ObjectBounds.Right, e.Object.ObjectBounds.Bottom));
					}
					else
					{
						// we've select vertical line via pointer, can't zoom. We should add a little height for our zoomed area
						if (chartWidthDelta > 1.0E-08)
						{
							// The pad is PixelsPerUnit * 1e-8 rounded up to a whole pixel. For example,
							// at 500 pixels per unit it is 0.000005, which becomes 1.
							this.RefresZoom(Rectangle.FromLTRB(e.Object.ObjectBounds.Left, e.Object.ObjectBounds.Bottom + (int)Math.Ceiling(chart.AxisY.PixelsPerUnit * 0.00000001),
								e.Object.ObjectBounds.Right, e.Object.ObjectBounds.Bottom));
						}
						else
						{
							// it's horizontal pointer. Adding a little width to current bound.
							if (chartHeightDelta > 1.0E-08)
							{
								this.RefresZoom(Rectangle.FromLTRB(e.Object.ObjectBounds.Left, e.Object.ObjectBounds.Top,
									e.Object.ObjectBounds.Left + (int)Math.Ceiling(chart.AxisX.PixelsPerUnit * 0.00000001), e.Object.ObjectBounds.Bottom));
							}
							else
							{
								// we've just clicked somewhere. We've adding a little height and width for
								// take the abil to zoom again.
								this.RefresZoom(Rectangle.FromLTRB(e.Object.ObjectBounds.Left, e.Object.ObjectBounds.Bottom + (int)Math.Ceiling(chart.AxisY.PixelsPerUnit * 0.00000001),
									e.Object.ObjectBounds.Left + (int)Math.Ceiling(chart.AxisX.PixelsPerUnit * 0.00000001), e.Object.ObjectBounds.Bottom));
							}
						}
					}
					
					// Redraws the control after the zoom before Zoomed is raised.
					Refresh();

					if (Zoomed != null)
					{
						Zoomed(this, new EventArgs());
					}
					break;
			}
		}

		private void ChartOnUserScroll(object sender, AxisEventArgs axisEventArgs)
		{
			double x1;
			double x2;
			chart.AxisX.GetScrollView(out x1, out x2);
			double y1;
			double y2;
			chart.AxisY.GetScrollView(out y1, out y2);
			// Stored as x1, y2, x2, y1 so that RefresZoom() passes (x1, x2) to AxisX.Zoom and (y1,
			// y2) to AxisY.Zoom, in the order GetScrollView returned them.
			this.currentZoomArea = new Tuple<double, double, double, double>(x1, y2, x2, y1);
		}

		/// <summary>Обновление текущего зума</summary>
		public void RefresZoom()
		{
			if (this.currentZoomArea != null)
			{
				chart.AxisX.Zoom(this.currentZoomArea.Item1, this.currentZoomArea.Item3);
				// Item4 is the bottom value and Item2 the top value, so for a rectangle-based zoom
				// the Y range goes from the bottom edge up to the top edge.
				chart.AxisY.Zoom(this.currentZoomArea.Item4, this.currentZoomArea.Item2);
				chart.Refresh();
			}
		}

		/// <summary>Инициализирует команды на панели инструментов графика: установка изображений и текста всплывающих подсказок</summary>
		protected virtual void InitializeCommands()
		{
			// Each icon is scaled to 16 by 16 and appended to the annotation command image list;
			// the returned position becomes the command's ImageIndex.
			var zoomCommand = new Command((int)BaseChartCommands.Zoom)
			{
				Text = "Zoom",
				Style = CommandStyles.CheckBox | CommandStyles.Grouped,
				ImageIndex = annotations.Commands.AppendImage(new Bitmap(Resources.Icon_Zoom, 16, 16))
			};

			var cancelCommand = new Command((int)BaseChartCommands.CancelZoom)
			{
				Text = "Cancel Zoom",
				Style = CommandStyles.CheckBox,
				ImageIndex = annotations.Commands.AppendImage(new Bitmap(Resources.Icon_Zoom_cancel, 16, 16))
			};

			// The base ChartCommandExecuted has no case for this id, so clicking it does nothing
			// unless a subclass override handles it.
			var axisScalingSettingCommand = new Command((int)BaseChartCommands.ShowAxisScalingSettings)
			{
				Text = "Axis Scaling Settings",
				Style = CommandStyles.CheckBox,
				ImageIndex = annotations.Commands.AppendImage(new Bitmap(Resources.ErrorIcon, 16, 16))
			};

			chart.Commands.Add(zoomCommand);
			chart.Commands.Add(cancelCommand);
			chart.Commands.Add(axisScalingSettingCommand);
		}

		/// <summary>Добавляет команды на панель инструментов графика: установка изображений и текста всплывающих подсказок</summary>
		protected virtual void ArrangeCommands()
		{
			// Rebuilds the toolbar in a fixed order: Zoom, Cancel Zoom, Axis Scaling Settings,
			// then a separator using ToggleSeparatorID.
			chart.ToolBar.Clear();
			int startIndex = 0;

			chart.ToolBar.Insert(startIndex, new ToolBarItem((int)BaseChartCommands.Zoom));
			startIndex++;
			chart.ToolBar.Insert(startIndex, new ToolBarItem((int)BaseChartCommands.CancelZoom));
			startIndex++;
			chart.ToolBar.Insert(startIndex, new ToolBarItem((int)BaseChartCommands.ShowAxisScalingSettings));
			startIndex++;
			chart.ToolBar.Insert(startIndex, new ToolBarItem(ToggleSeparatorID));

			// startIndex is 3 after the inserts, so the toolbar is shown.
			if (startIndex > 0)
			{
				chart.ToolBar.Visible = true;
			}
			else
			{
				chart.ToolBar.Visible = false;
			}
		}

		/// <summary>Произведение зума с автоматическим коррегированием размеров зум области</summary>
		/// <param name="objectBounds">Выделенная область в пикселях.</param>
		protected virtual void ZoomToWindow(Rectangle objectBounds)
		{
			// Uses the same degenerate-span tests as AnnotationObjectCreated, but pads down and
			// right from Top and Left. For example, a click at (100, 50) with 500 pixels per unit
			// on both axes gets a pad of ceil(0.000005) = 1 and becomes the window
			// (100,50)-(101,51).
			double chartWidthDelta = Math.Abs(chart.AxisX.PixelToValue(objectBounds.Right) - chart.AxisX.PixelToValue(objectBounds.Left));
			double chartHeightDelta = Math.Abs(chart.AxisY.PixelToValue(objectBounds.Top) - chart.AxisY.PixelToValue(objectBounds.Bottom));
			Rectangle currentZoomRectangle;
			// just zoom
			if (chartWidthDelta > 1.0E-08 && chartHeightDelta > 1.0E-08)
			{
				currentZoomRectangle = objectBounds;
			}
			else
			{
				// we've select vertical line via pointer, can't zoom. We should add a little height for our zoomed area
				if (chartWidthDelta > 1.0E-08)
				{
					currentZoomRectangle = Rectangle.FromLTRB(objectBounds.Left, objectBounds.Top,
													objectBounds.Right, objectBounds.Top + (int)Math.Ceiling(chart.AxisY.PixelsPerUnit * 0.00000001));
				}
				else
				{
					// it's horizontal pointer. Adding a little width to current bound.
					if (chartHeightDelta > 1.0E-08)
					{
						currentZoomRectangle = Rectangle.FromLTRB(objectBounds.Left, objectBounds.Top,
													objectBounds.Left + (int)Math.Ceiling(chart.AxisX.PixelsPerUnit * 0.00000001), objectBounds.Bottom);
					}
					else
					{
						// we've just clicked somewhere. We've adding a little height and width for
						// take the abil to zoom again.
						currentZoomRectangle = Rectangle.FromLTRB(objectBounds.Left, objectBounds.Top,
													objectBounds.Left + (int)Math.Ceiling(chart.AxisX.PixelsPerUnit * 0.00000001), objectBounds.Top + (int)Math.Ceiling(chart.AxisY.PixelsPerUnit * 0.00000001));
					}

				}
			}

			this.RefresZoom(currentZoomRectangle);
		}

		/// <summary>Экспорт графика в буфер обмена</summary>
		protected virtual void ExportToClipBoard()
		{
			using (var memoryStream = new MemoryStream())
			{
				// Renders the chart into memory and builds a Bitmap from the stream; the copy flag
				// true keeps the image on the clipboard after the application exits.
				this.chart.Export(FileFormat.Bitmap, memoryStream);
				Clipboard.SetDataObject(new Bitmap(memoryStream), true);
			}
		}

		/// <summary>Экспорт графика в указанный файл</summary>
		protected virtual void ExportAsImage()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "PNG image (*.png)|*.png|GIF image (*.gif)|*.gif";
				dlg.RestoreDirectory = true;
				dlg.DefaultExt = "png";

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// Lower-casing with the invariant culture makes ".PNG" match too; any other
					// extension is still written as PNG under the chosen name.
					string ext = Path.GetExtension(dlg.FileName).ToLower(CultureInfo.InvariantCulture);
					switch (ext)
					{
						case ".png":
							Export(dlg.FileName, ImageFormat.Png);
							break;
						case ".gif":
							Export(dlg.FileName, ImageFormat.Gif);
							break;
						default:
							Export(dlg.FileName, ImageFormat.Png);
							break;
					}
				}
			}
		}

		protected virtual void Export(string fileName, ImageFormat format)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				// A Bitmap read from a stream needs that stream open while it is used, so the save
				// happens inside the using block, and finally disposes the bitmap even if Save
				// throws.
				this.chart.Export(FileFormat.Bitmap, ms);
				Bitmap bitmap = new Bitmap(ms);
				try
				{
					bitmap.Save(fileName, format);
				}
				finally
				{
					bitmap.Dispose();
				}
			}
		}

		#endregion routines

		#region events definition

		/// <summary>
		/// Raised when zoom mode is entered.
		/// </summary>
		public event EventHandler<EventArgs> Zooming;

		/// <summary>
		/// Raised after a drawn rectangle has been applied as the new zoom and the control redrawn.
		/// </summary>
		public event EventHandler<EventArgs> Zoomed;

		/// <summary>
		/// Raised when the Zoom toggle is unchecked or Cancel Zoom is chosen.
		/// </summary>
		public event EventHandler<EventArgs> CancelZooming;

		#endregion events definition

		#region Private Methods

		private void RefresZoom(Rectangle currentZoomRectangle)
		{
			// The pixel corners are turned into values before ZoomToWindow, because once the chart
			// is zoomed the same pixels map to different values.
			this.currentZoomArea = new Tuple<double, double, double, double>(
							chart.AxisX.PixelToValue(currentZoomRectangle.Left), chart.AxisY.PixelToValue(currentZoomRectangle.Top),
							chart.AxisX.PixelToValue(currentZoomRectangle.Right), chart.AxisY.PixelToValue(currentZoomRectangle.Bottom));
			this.chart.ZoomToWindow(currentZoomRectangle.Left, currentZoomRectangle.Top,
				currentZoomRectangle.Right, currentZoomRectangle.Bottom);
			Refresh();
		}

		#endregion Private Methods

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the chart and applies the resources stored under the keys "chart" and "$this";
		/// the BeginInit/EndInit pair brackets the setup.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartBase));
			this.chart = new Chart();
			((ISupportInitialize)(this.chart)).BeginInit();
			this.SuspendLayout();
			// 
			// chart
			// 
			resources.ApplyResources(this.chart, "chart");
			this.chart.Name = "chart";
			// 
			// ChartBase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chart);
			this.Name = "ChartBase";
			((ISupportInitialize)(this.chart)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Component Designer generated code

	}
}
