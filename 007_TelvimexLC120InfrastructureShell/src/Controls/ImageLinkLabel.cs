namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using Properties;

    public class ImageLinkLabel : LinkLabel
    {
        public ImageLinkLabel()
        {
            Image = Resources.Arrow1;
            LinkBehavior = LinkBehavior.HoverUnderline;
            LinkColor = Color.Black;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleLeft;
            // A left padding of 30 px moves the text past the left-aligned arrow.
            Padding = new Padding(30, 0, 0, 0);
            TabStop = true;

            // Visited links stay black.
            VisitedLinkColor = Color.Black;
        }
    }
}
