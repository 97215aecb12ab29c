namespace Telvimex.LC120.InstrumentManager.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// A bar showing how much of the instrument's file space is taken: <see cref="Used"/> files of
    /// <see cref="Maximum"/>, with the count written on it. The bar turns red when the space is full.
    /// </summary>
    public class AvailableSpaceView : Control
    {
        private int maximum = 100;

        private int used;

        /// <summary>
        /// Initializes a new instance of the <see cref="AvailableSpaceView"/> class.
        /// </summary>
        public AvailableSpaceView()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gets or sets the number of files the instrument can hold.
        /// </summary>
        [DefaultValue(100)]
        public int Maximum
        {
            get
            {
                return this.maximum;
            }

            set
            {
                this.maximum = Math.Max(0, value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the number of files on the instrument.
        /// </summary>
        [DefaultValue(0)]
        public int Used
        {
            get
            {
                return this.used;
            }

            set
            {
                this.used = Math.Max(0, value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Draws the bar and the count.
        /// </summary>
        /// <param name="e">Paint data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.FillRectangle(Brushes.White, bounds);
            if (this.maximum > 0)
            {
                int width = (int)Math.Round(bounds.Width * Math.Min(1.0, this.used / (double)this.maximum));
                using (var brush = new SolidBrush(this.used >= this.maximum ? Color.IndianRed : Color.FromArgb(120, 160, 210)))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y, width, bounds.Height));
                }
            }

            e.Graphics.DrawRectangle(Pens.Gray, bounds);
            string text = string.Format(CultureInfo.CurrentCulture, "{0} / {1}", this.used, this.maximum);
            TextRenderer.DrawText(e.Graphics, text, this.Font, bounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
