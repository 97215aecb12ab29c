namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Provides a label with transparent capabilities.</summary>
    public class TransparentLabel : Control
    {
        /// <summary>Initializes a new instance of the TransparentLabel class.</summary>
        public TransparentLabel()
        {
            // A label takes no keyboard focus, so Tab skips it.
            this.TabStop = false;
        }

        /// <summary>Gets or sets the font of the text displayed by the control.</summary>
        public override Font Font
        {
            get { return base.Font; }

            set
            {
                base.Font = value;
                // Recreating the handle makes the area beneath repaint. The background is never
                // painted here, so a plain redraw could leave the old text under the new.
                this.RecreateHandle();
            }
        }

        /// <summary>Gets or sets a value indicating whether text displayed by the label control is displayed from right to left.</summary>
        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }

            set
            {
                base.RightToLeft = value;
                this.RecreateHandle();
            }
        }

        /// <summary>Gets or sets the text associated with this control.</summary>
        public override string Text
        {
            get { return base.Text; }

            set
            {
                base.Text = value;
                this.RecreateHandle();
            }
        }

        /// <summary>Gets the required creation parameters when the control handle is created.</summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            [System.Security.Permissions.EnvironmentPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds the WS_EX_TRANSPARENT extended style, so the controls beneath paint first
                // and show through the label.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>Invokes the Paint event.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (e != null)
            {
                using (var brush = new SolidBrush(this.ForeColor))
                {
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        var size = e.Graphics.MeasureString(this.Text, this.Font);
                        // Right-aligns the text. With Width 100 and text measuring 60, drawing
                        // starts at x = 40.
                        e.Graphics.DrawString(this.Text, this.Font, brush, this.Width - size.Width, 0);
                    }
                    else
                    {
                        e.Graphics.DrawString(this.Text, this.Font, brush, -1, 0);
                    }
                }
            }
        }

        /// <summary>Invokes the PaintBackground event.</summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
        }
    }
}
