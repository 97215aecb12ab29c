using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>
    /// Provides an interface for plate item.
    /// </summary>
    public interface IPlateItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets column index for plate item.
        /// </summary>
        int ColumnIndex { get; }

        /// <summary>
        /// Gets row index for plate item.
        /// </summary>
        int RowIndex { get; }

        /// <summary>
        /// Draws ploate item.
        /// </summary>
        /// <param name="graphic">Graphics object.</param>
        /// <param name="drawingArea">Area of drawing.</param>
        /// <param name="font">Text font.</param>
        /// <param name="isSelected">Flag indicating whether item is selected.</param>
        void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected);

        /// <summary>
        /// Prints item.
        /// </summary>
        /// <param name="graphic">Graphics object.</param>
        /// <param name="drawingArea">Area of drawing.</param>
        /// <param name="font">Text font.</param>
        void PrintItem(IGraphics graphic, RectangleF drawingArea, Font font);
    }
}
