#region Using directives

using System;
using System.Drawing;

#endregion

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>
    /// Contains information about the items of the IPlateView custom draw event
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CustomItemDrawEventArgs<T> : EventArgs
    {

        #region Private Fields
        /// <summary>
        /// All fields are set once in the constructor and exposed read-only, so handlers cannot
        /// change what the sender passes.
        /// </summary>
        private Rectangle bounds;

        private Font font;

        /// <summary>
        /// This is the drawing surface for the current paint pass. Handlers should draw only inside
        /// Bounds and should not keep it after the event returns.
        /// </summary>
        private Graphics graphics;

        private bool isSelected;

        private T item;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomItemDrawEventArgs{T}" /> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="graphics">The graphics.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="font">The font.</param>
        /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
        public CustomItemDrawEventArgs(T item, Graphics graphics, Rectangle bounds, Font font, bool isSelected)
        {
            // Nothing is checked here. Null item, graphics or font values are passed through to
            // handlers unchanged.
            this.item = item;
            this.graphics = graphics;
            this.bounds = bounds;
            this.font = font;
            this.isSelected = isSelected;
        }

        #region Public Properties

        /// <summary>
        /// Gets the bounds.
        /// </summary>
        /// <value>The bounds.</value>
        public Rectangle Bounds
        {
            get { return bounds; }
        }

        /// <summary>
        /// Gets the font.
        /// </summary>
        /// <value>The font.</value>
        public Font Font
        {
            get { return font; }
        }

        /// <summary>
        /// Gets the graphics.
        /// </summary>
        /// <value>The graphics.</value>
        public Graphics Graphics
        {
            get { return graphics; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get { return isSelected; }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public T Item
        {
            get { return item; }
        }

        #endregion

    }
}
