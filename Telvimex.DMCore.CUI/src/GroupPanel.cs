/*
 * A WinForms container panel that paints a filled header strip above a body area, a one-pixel
 * border around both and the Text caption inside the header. Resizing or changing
 * HeaderPanelHeight runs CreateRegion, which sets the control's Region and caches the header and
 * body rectangles that OnPaint fills. CreateRegion does nothing while OnLoad is running and is
 * called once afterwards. Setting BackColor to one of three known blue shades also picks a
 * matching header shade, and a disabled panel draws its caption in a gray color translated through
 * the default DevExpress skin.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace Telvimex.DMCore.CUI
{
	[
	ToolboxItem(true),
	Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner)),
	ToolboxBitmap(typeof(GroupPanel), "DesignTime.GroupPanel.bmp")
	]
	public class GroupPanel : UserControl
	{
		public GroupPanel()
		{
			InitializeComponent();
			
			// ContainerControl lets the panel host child controls, ResizeRedraw repaints on every
			// resize, and double buffering with AllPaintingInWmPaint reduces flicker.
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			UpdateStyles();
			
			// Assigning BackColor can raise BackColorChanged, whose handler is wired in
			// InitializeComponent and may already set HeaderColor; the next line sets it
			// explicitly in any case.
			BackColor = CUIColor.BackgroundBlue1; 
			HeaderColor = CUIColor.BackgroundBlue2; 
		}


		#region LoadControl

		//prevent from  creation several Regions at design time
		bool	fLoading = false;
		protected override void OnLoad(EventArgs e)
		{
			// The flag makes CreateRegion return early while base.OnLoad runs, so the region is
			// built once, after loading.
			fLoading = true;
			base.OnLoad(e);
			fLoading = false;
			
			CreateRegion();
		}

		protected override Padding DefaultPadding
		{
			// The padding equals the border width, so docked children leave the one-pixel border
			// visible.
			get { return new Padding(PenWidth); }
		}
		#endregion

		#region HeaderPanelHeight

		private const int	HeaderPanelHeightDefault = 30;
		private int fHeaderPanelHeight = HeaderPanelHeightDefault;
		[
		Category("Layout"),
		Description("Height of Header Panel"),
		DefaultValue(HeaderPanelHeightDefault)
		]
		public int HeaderPanelHeight 
		{
			get
			{
				return fHeaderPanelHeight;
			}
			set
			{
				if (fHeaderPanelHeight != value)
				{
					fHeaderPanelHeight = value;
					// Only the region and cached rectangles are rebuilt here; no Invalidate call
					// is made.
					CreateRegion();
				}
			}
		}
		#endregion

		#region HeaderColor
		
		Color	fHeaderColor= CUIColor.BackgroundBlue2;
		[
		Description("Color of Header Panel"),
		Category("Appearance")
		]
		public virtual Color HeaderColor 
		{
			get
			{
				return fHeaderColor;
			}
			set
			{
				// This setter does not call Invalidate, so a new header color appears on the next
				// repaint.
				fHeaderColor = value;
			}
		}
		
		
		private void GroupPanel_BackColorChanged(object sender, System.EventArgs e)
		{
			// The mapping is BackgroundBlue1 to 2, 2 to 3 and 3 to 4; any other BackColor leaves
			// HeaderColor unchanged.
			if (BackColor.Equals(CUIColor.BackgroundBlue1))
				HeaderColor = CUIColor.BackgroundBlue2;
			else if (BackColor.Equals(CUIColor.BackgroundBlue2))
				HeaderColor = CUIColor.BackgroundBlue3;
			else if (BackColor.Equals(CUIColor.BackgroundBlue3))
				HeaderColor = CUIColor.BackgroundBlue4;
		}
		#endregion

		#region Text
		
		[
		Browsable(true),
		EditorBrowsable(EditorBrowsableState.Always),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public override string Text 
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Invalidate();
			}
		}
		#endregion

		#region TextAlignment

		StringAlignment fTextAlignment = StringAlignment.Near;
		[
		Category("Appearance"),
		DefaultValue(StringAlignment.Near),
		Description("Specifies the Alignment of text.")
		]
		public StringAlignment TextAlignment
		{
			get 
			{
				return fTextAlignment;
			}
			set
			{
				if(fTextAlignment != value) 
				{
					fTextAlignment = value;
					Invalidate();
				}
			}
		}
		
		#endregion

		#region BorderColor
		
		Color	fBorderColor = CUIColor.White;
		[
		Category("Appearance"),
		Description("Color of Border")
		]
		public Color BorderColor 
		{
			get
			{
				return fBorderColor;
			}
			set
			{
				if(fBorderColor != value)
				{
					fBorderColor = value;
					Invalidate();
				}
			}
		}
		#endregion

		#region Events
		protected override void OnResize(EventArgs e)
		{
			CreateRegion();
			base.OnResize (e);
			Invalidate();
		}


		Rectangle	fHeaderRect;
		Rectangle	fBodyRect;
		void CreateRegion()
		{
			if (!fLoading)
			{
				// Example: Width 200, Height 100 and header height 30 give a header of
				// (0,0,200,30) and a body of (0,30,200,70), which together cover the whole
				// control.
				Rectangle HeaderRect = new Rectangle(0, 0, Width, fHeaderPanelHeight);
				Rectangle BodyRect = new Rectangle(0, fHeaderPanelHeight, Width, Height - fHeaderPanelHeight);
 
				System.Drawing.Drawing2D.GraphicsPath region = new System.Drawing.Drawing2D.GraphicsPath();
				region.AddRectangle(HeaderRect);
				region.AddRectangle(BodyRect);
				region.CloseAllFigures();

				Region = new Region(region);

				// The painted rectangles are one pixel narrower and shorter, e.g. (0,0,199,29) and
				// (0,30,199,69), so the fills stay within the border drawn at Width-1 by Height-1.
				fHeaderRect = new Rectangle(0, 0, Width-1, fHeaderPanelHeight-1);
				fBodyRect = new Rectangle(0, fHeaderPanelHeight, Width-1, Height - fHeaderPanelHeight-1);
			}
		}
		

		
		const int	PenWidth = 1;
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);			

			//draw header (smooth) area
			SolidBrush headerBrush = new SolidBrush(HeaderColor);
			e.Graphics.FillRectangle(headerBrush, fHeaderRect);

			//draw body area
			SolidBrush bodyBrush = new SolidBrush(this.BackColor);
			e.Graphics.FillRectangle(bodyBrush, fBodyRect);

			//draw border
			Pen	Pen;
			Pen = new Pen(fBorderColor);
			Pen.Width = PenWidth;
			e.Graphics.DrawRectangle(Pen, new Rectangle(0, 0, Width-1, Height-1));


            if (!string.IsNullOrEmpty(this.Text))
            {
                Size size = e.Graphics.MeasureString(this.Text, this.Font).ToSize();
                const int spacing = 3;
                // Centers the text vertically in the header: a header 30 high and text 15 high
                // give y = 0 + (30 - 15) / 2 = 7.
                int y = fHeaderRect.Y + (fHeaderRect.Height - size.Height)/2;
                int height = size.Height;
                // The text starts 3 pixels from the left edge and its width is reduced by the same
                // 3 pixels.
                Rectangle textRect = new Rectangle(fHeaderRect.Left + spacing, y, fHeaderRect.Width - spacing, height);
                
                // Create a StringFormat with the Alignment and HotkeyPrefix properties
                StringFormat textChangeformat = new StringFormat();
                textChangeformat.Alignment = fTextAlignment;
                // An ampersand in Text is hidden and the character that follows it is underlined.
                textChangeformat.HotkeyPrefix = HotkeyPrefix.Show; // Underline the character following the ampersand.
                
                // Draw string to screen.
                Color foreColor = this.ForeColor;
                if(!this.Enabled)
                {
                    Skin skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
                    // A disabled panel uses the skin's translation of the system gray text color
                    // instead of ForeColor.
                    foreColor = skin.TranslateColor(SystemColors.GrayText);
                }
                e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(foreColor), textRect, textChangeformat);
            }
        }
		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GroupPanel
			// 
			this.Name = "GroupPanel";
			this.BackColorChanged += new System.EventHandler(this.GroupPanel_BackColorChanged);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
