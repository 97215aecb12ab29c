namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using Properties;

    public class ImageLinkLabel : LinkLabel
    {
        /// <summary>The text starts this far in, past the left-aligned arrow.</summary>
        private const int TextIndent = 30;

        public ImageLinkLabel()
        {
            Image = Resources.Arrow1;
            LinkBehavior = LinkBehavior.HoverUnderline;
            LinkColor = Color.Black;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleLeft;
            // No left padding: Mono's LinkLabel draws its image where the text starts and clips the
            // text (and takes its clicks) a left padding further in than it draws it. The label draws
            // the arrow itself and the text TextIndent further right, and moves the mouse back by as
            // much; the right padding keeps the room in its size.
            Padding = new Padding(0, 0, TextIndent, 0);
            TabStop = true;

            // Visited links stay black.
            VisitedLinkColor = Color.Black;
        }

        /// <summary>The arrow, drawn by this label left of the text (LinkLabel would draw it at the text).</summary>
        public new Image Image { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            DrawImage(e.Graphics, Image, ClientRectangle, ImageAlign);
            // Drawn into a bitmap placed further right: under a moved Graphics Mono's LinkLabel would
            // draw its focus rectangle moved twice.
            using (Bitmap text = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(text))
                {
                    base.OnPaint(new PaintEventArgs(g, ClientRectangle));
                }
                e.Graphics.DrawImageUnscaled(text, TextIndent, 0);
            }
        }

        /// <summary>A link area repainted is shown a text indent further right: the whole label is.</summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            if (e.InvalidRect != ClientRectangle)
            {
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(Indented(e)); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(Indented(e)); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(Indented(e)); }

        private static MouseEventArgs Indented(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X - TextIndent, e.Y, e.Delta);
        }
    }
}
