/*
 * Data grid cell that draws its own right and bottom grid lines with the owning grid's border
 * brush, as selected by the grid's GridLinesVisibility.
 */
using Telvimex.LabCore.UI.Parameterization.Mapping;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexTableCell : DataGridCell
    {
        static TelvimexTableCell()
        {
            // Points the default style lookup at this type, so a theme style keyed by
            // TelvimexTableCell applies instead of the DataGridCell style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTableCell),
                new FrameworkPropertyMetadata(typeof(TelvimexTableCell)));
        }

        internal TelvimexTableCell(DataGrid dataGrid)
        {
            this.Owner = dataGrid;
            // Pixel snapping and layout rounding keep the thin lines drawn in OnRender on whole
            // device pixels.
            this.SnapsToDevicePixels = true;
            this.UseLayoutRounding = true;
        }

        public DataGrid Owner { get; private set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            LabCore.Guard.ArgumentIsNotNull(drawingContext, () => drawingContext);

            if (this.Owner.GridLinesVisibility == DataGridGridLinesVisibility.None)
            {
                return;
            }

            var thickness = VsgParameterMapping.Instance.L;

            var pen = new Pen(this.Owner.BorderBrush, thickness);
            // Shrinking the rectangle by half the pen width keeps a line centred on the edge
            // inside the cell; e.g. thickness 1 on a 100 by 20 cell draws at x 99.5 and y 19.5.
            var offset = thickness / 2;
            var rect = new Rect(new Size(this.RenderSize.Width - offset, this.RenderSize.Height - offset));
            if (Owner.GridLinesVisibility == DataGridGridLinesVisibility.Vertical || Owner.GridLinesVisibility == DataGridGridLinesVisibility.All)
            {
                drawingContext.DrawLine(pen, rect.TopRight, rect.BottomRight);
            }

            if (Owner.GridLinesVisibility == DataGridGridLinesVisibility.Horizontal || Owner.GridLinesVisibility == DataGridGridLinesVisibility.All)
            {
                drawingContext.DrawLine(pen, rect.BottomLeft, rect.BottomRight);
            }
        }
    }
}
