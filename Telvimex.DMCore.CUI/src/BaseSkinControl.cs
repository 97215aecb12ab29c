using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;

namespace Telvimex.DMCore.CUI
{
	/// <summary>
	/// Basecontrol for Skin-Images.
	/// Will draw its Skin-Image, or a default Image if none is specified.
	/// </summary>
	[ToolboxItem(false), Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class BaseSkinControl : UserControl
	{
		private SkinElement			FSkinElement;
		private int					FSkinImageIndex = 0;
		private Image				FSkinImage = null;
		private int					FSkinImageCount = 1;
		private Padding				FSkinSizingMargins = new Padding( 0 );

		/// <summary>
		/// Simple Constructor
		/// </summary>
		public BaseSkinControl() : base()
		{
			// Double buffering, painting only in WM_PAINT and redrawing on resize keep the
			// stretched skin image from flickering or leaving stale edges when the control is
			// resized.
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.ResizeRedraw, true );
			// create the skin representation
			CreateSkinElement();
		}
		/// <summary>
		/// Set all Skin-Element relevant properties and re-generate the skin element
		/// </summary>
		/// <param name="image"></param>
		/// <param name="imageCount"></param>
		/// <param name="sizingMargins"></param>
		/// <param name="index"></param>
		protected void SetSkinValues(Image image, int imageCount, Padding sizingMargins, int index)
		{
			this.FSkinImage = image;
			this.FSkinImageCount = imageCount;
			this.FSkinSizingMargins = sizingMargins;
			this.FSkinImageIndex = index;
			// (re)create the skin element.
			this.CreateSkinElement();
		}
		/// <summary>
		/// Current Image Index in Skin Image
		/// </summary>
		[
		Description( "Currently drawn skinning image" ), DefaultValue( 0 ),
		Category( "Skin" )
		]
		protected int SkinImageIndex
		{
			get
			{
				return FSkinImageIndex;
			}
			set
			{
				// A new index only selects another frame of the existing element, so a repaint is
				// enough and no rebuild is needed.
				if ( !FSkinImageIndex.Equals( value ) )
				{
					FSkinImageIndex = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// The Skinning Image
		/// </summary>
		[
		Description( "Skinning Image" ),
		Category( "Skin" )
		]
		protected Image SkinImage
		{
			get
			{
				return FSkinImage;
			}
			set
			{
				// Images are compared by reference, so assigning the same Image again does not
				// rebuild the element.
				if ( !object.Equals( FSkinImage, value ) )
				{
					FSkinImage = value;
					CreateSkinElement();
				}
			}
		}
		/// <summary>
		/// Number of images in the Skin-Image
		/// </summary>
		[
		Description( "# of Images in Skinning Image" ), DefaultValue( 1 ),
		Category( "Skin" )
		]
		protected int SkinImageCount
		{
			get
			{
				return FSkinImageCount;
			}
			set
			{
				if ( !FSkinImageCount.Equals( value ) )
				{
					FSkinImageCount = value;
					CreateSkinElement();
				}
			}
		}
		/// <summary>
		/// Size-Margins for the Skin-Image
		/// </summary>
		[
		Description( "Stretch drawing edges" ),
		Category( "Skin" )
		]
		protected Padding SkinSizingMargins
		{
			get
			{
				return FSkinSizingMargins;
			}
			set
			{
				if ( !object.Equals( FSkinSizingMargins, value) )
				{
					FSkinSizingMargins = value;
					CreateSkinElement();
				}
			}
		}
		// create a skin element, either from user-specified skin or custom created skin
		private void CreateSkinElement()
		{
			// The builder stays null outside design mode when no image is set, so at run time a
			// control without an image paints only its background.
			SkinBuilderElementInfo aSkinBuilder = null;
			// if no custom image has been specified
			if ( FSkinImage == null )
			{
				// paint a simple rectangle when in design-mode
				if ( this.DesignMode )
				{
					aSkinBuilder = new SkinBuilderElementInfo();
					// The placeholder is cut to the control's current size, so it is only as large
					// as the control was when the skin element was built.
					aSkinBuilder.Image = new SkinImage( CreateDefaultImage() );
					// adjust default values
					FSkinImageIndex = 0;
					FSkinImage = null;
					FSkinImageCount = 1;
					FSkinSizingMargins = new Padding( 0 );
				}
			}
			else
			{
				// create builder with custom image
				aSkinBuilder = new SkinBuilderElementInfo();
				aSkinBuilder.Image = new SkinImage( FSkinImage );
			}
			// if display is possible
			if ( aSkinBuilder != null )
			{
				// define how to paint the skin
				aSkinBuilder.Image.Layout = SkinImageLayout.Horizontal;
				// With a horizontal layout the image is split into ImageCount equal columns. For
				// example, a 300 pixel wide image with a count of 3 gives three 100 pixel frames,
				// chosen by SkinImageIndex.
				aSkinBuilder.Image.ImageCount = FSkinImageCount;
				aSkinBuilder.Image.Stretch = SkinImageStretch.Stretch;
				// maintain edges
				aSkinBuilder.Image.SizingMargins.Left = FSkinSizingMargins.Left;
				aSkinBuilder.Image.SizingMargins.Top = FSkinSizingMargins.Top;
				aSkinBuilder.Image.SizingMargins.Right = FSkinSizingMargins.Right;
				aSkinBuilder.Image.SizingMargins.Bottom = FSkinSizingMargins.Bottom;
				// create the skin element
				SkinBuilder aEmptySkin = new SkinBuilder( "CUI_Custom" );
				// The element is keyed by the runtime type name, so each subclass gets its own
				// element name inside a fresh "CUI_Custom" skin built on every call.
				aEmptySkin.CreateElement( this.GetType().ToString(), aSkinBuilder );
				// and store it
				FSkinElement = aEmptySkin.Skin[ this.GetType().ToString() ];
			}
			else
			{
				// no skin element available, paint our standard
				FSkinElement = null;
			}
			// paint if necessary
			this.Invalidate();
		}
		//create a simple image to paint when in design-mode
		private Image CreateDefaultImage()
		{
			// Bitmap throws on a zero width or height, so this path needs a control with a
			// positive size.
			Bitmap aImage = new Bitmap( this.Width, this.Height );
			Graphics aGraphics = Graphics.FromImage( aImage );
			aGraphics.DrawRectangle( new Pen( Color.Black ), 0, 0, this.Width - 1, this.Height - 1 );
			Pen aPen = new Pen( Color.Black );
			aGraphics.DrawLine( aPen, 0, 0, this.Width - 1, this.Height - 1 );
			aGraphics.DrawLine( aPen, this.Width - 1, 0, 0, this.Height - 1 );
			aGraphics.Dispose();
			return aImage;
		}
		// overload paint event-handler
		protected override void OnPaint(PaintEventArgs e)
		{
			// always draw background
			base.OnPaint( e );
			// skip skinning if not possible
			if ( FSkinElement == null )
			{
				return;
			}
			// create element for painting
			SkinElementInfo anElementInfo = new SkinElementInfo( FSkinElement, new Rectangle( 0, 0, this.Width, this.Height ) );
			// Only the index changes per paint, which is why SkinImageIndex merely invalidates
			// while the other skin properties rebuild the element.
			anElementInfo.ImageIndex = FSkinImageIndex;
			// cache graphics
			GraphicsCache aCache = new GraphicsCache( e );
			// let DevExpress take over..
			ObjectPainter.DrawObject( aCache, SkinElementPainter.Default, anElementInfo );
		}
	}
}
