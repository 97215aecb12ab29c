/*
 * Large SimpleButton whose shown Image is a tile built from a separate source icon. The source is
 * kept in fButtonIcon and is never changed; every change to the icon or to either icon colour
 * rebuilds the tile in UpdateIcon. Between BeginInit and EndInit the rebuilds are skipped, and
 * EndInit does a single rebuild. The constructor puts the image above the caption and applies the
 * "GlobalButton" named size when that name resolves to a size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// A large button with an icon above its caption. The icon is drawn in ButtonIconForeColor on a
    /// ButtonIconBackColor tile, so a colour scheme recolours it (see <see cref="GlobalButtonColorSchemes"/>).
    /// </summary>
    [ToolboxItem(true)]
    public class GlobalButton : SimpleButton, ISupportInitialize
    {
        private Image fButtonIcon;
        private Color fButtonIconBackColor = Color.White;
        private Color fButtonIconForeColor = Color.Black;
        private bool fInitializing;

        public GlobalButton()
        {
            ImageLocation = ImageLocation.TopCenter;
            Size size = CUIButtonSize.FromName("GlobalButton");
            if (!size.IsEmpty)
            {
                Size = size;
            }
        }

        public event EventHandler ButtonIconBackColorChanged;
        public event EventHandler ButtonIconForeColorChanged;

        [Category("Appearance"), DefaultValue(null)]
        public Image ButtonIcon
        {
            get { return fButtonIcon; }
            set { fButtonIcon = value; UpdateIcon(); }
        }

        [Category("Appearance")]
        public Color ButtonIconBackColor
        {
            get { return fButtonIconBackColor; }
            set
            {
                // An unchanged value returns early, with no rebuild and no change event.
                if (fButtonIconBackColor == value) return;
                fButtonIconBackColor = value;
                UpdateIcon();
                if (ButtonIconBackColorChanged != null) ButtonIconBackColorChanged(this, EventArgs.Empty);
            }
        }

        [Category("Appearance")]
        public Color ButtonIconForeColor
        {
            get { return fButtonIconForeColor; }
            set
            {
                if (fButtonIconForeColor == value) return;
                fButtonIconForeColor = value;
                UpdateIcon();
                if (ButtonIconForeColorChanged != null) ButtonIconForeColorChanged(this, EventArgs.Empty);
            }
        }

        public void BeginInit()
        {
            fInitializing = true;
        }

        public void EndInit()
        {
            fInitializing = false;
            UpdateIcon();
        }

        /// <summary>
        /// Draws the icon's shape (its alpha) in the fore colour on a tile of the back colour.
        /// </summary>
        private void UpdateIcon()
        {
            // While initializing, the tile is built only once, in EndInit.
            if (fInitializing) return;
            if (fButtonIcon == null)
            {
                Image = null;
                return;
            }
            const int margin = 4;
            // The tile is the icon plus a 4-pixel margin on every side, so a 32×32 icon gives a
            // 40×40 tile.
            Bitmap tile = new Bitmap(fButtonIcon.Width + 2 * margin, fButtonIcon.Height + 2 * margin);
            using (Graphics g = Graphics.FromImage(tile))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (Brush back = new SolidBrush(fButtonIconBackColor))
                {
                    g.FillRectangle(back, 0, 0, tile.Width, tile.Height);
                }
                // The matrix drops the icon's own RGB, scales its alpha by the fore colour's alpha
                // and adds the fore colour's RGB. Every pixel is therefore drawn in the fore
                // colour, with the pixel's own coverage: with opaque red as fore colour, a pixel
                // of alpha 128 is drawn red at alpha 128 over the back colour.
                ColorMatrix matrix = new ColorMatrix(new float[][]
                {
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, fButtonIconForeColor.A / 255f, 0 },
                    new float[] { fButtonIconForeColor.R / 255f, fButtonIconForeColor.G / 255f, fButtonIconForeColor.B / 255f, 0, 1 },
                });
                attributes.SetColorMatrix(matrix);
                g.DrawImage(fButtonIcon, new Rectangle(margin, margin, fButtonIcon.Width, fButtonIcon.Height),
                    0, 0, fButtonIcon.Width, fButtonIcon.Height, GraphicsUnit.Pixel, attributes);
            }
            // The tile replaces the old Image, and the old one is disposed only after that. The
            // check keeps the caller's source icon from being disposed if it was the shown Image;
            // tiles made here belong to the button.
            Image old = Image;
            Image = tile;
            if (old != null && old != fButtonIcon) old.Dispose();
        }
    }
}
