using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// A <see cref="CUIBaseStatusArea"/> class can optionally be used to display tertiary status information to the user.  
    /// There will be one <see cref="CUIBaseStatusArea"/> instance per instrument.  Refer to the UI and CUI specifications 
    /// for detailed descriptions of the status area.
    /// </summary>
    [ToolboxItem(false)]
    public partial class CUIBaseStatusArea : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CUIBaseStatusArea"/> class.
        /// </summary>
        public CUIBaseStatusArea()
        {
            // This must follow InitializeComponent, which loads the image. The cast assumes the
            // resource is a Bitmap. MakeTransparent without arguments makes the image's lower-left
            // pixel colour transparent.
            InitializeComponent();
            ((Bitmap)StatusPictureBox.Image).MakeTransparent();
        }
        /// <summary>
        /// Sets the dimensions of the Global Buttons area.
        /// </summary>
        /// <param name="buttonSizePix">The button size in pixels.</param>
        /// <param name="buttonGapPix">The button gap in pixels.</param>
        public virtual void SetGolbalButtonDim(int buttonSizePix, int buttonGapPix)
        {
            // For example, buttonSizePix 72 and buttonGapPix 4 give w = 80. With a 55-pixel image
            // the picture width becomes 80 - (25 / 2) = 68, using integer division.
            int w = buttonSizePix + 2 * buttonGapPix;  // local or "occupied" button with
             int li_width = StatusPictureBox.Image.Width;             
             StatusPictureBox.Width =  w - ((w - li_width) / 2);
             // The last table column holds the picture box. Its absolute width is replaced so that
             // it matches the global button area.
             tableLayoutPanel1.ColumnStyles[tableLayoutPanel1.ColumnCount-1] = new ColumnStyle(SizeType.Absolute, (float) w);
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
