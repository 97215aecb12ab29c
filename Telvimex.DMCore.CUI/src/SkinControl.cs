using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telvimex.DMCore.CUI
{
	/// <summary>
	/// A Skin-Control.
	/// Similar to a Panel, completely controlled by the CUI Skining mechanism.
	/// </summary>
	[ToolboxItem( true ), ToolboxBitmap( typeof( SkinControl ), "DesignTime.SkinControl.bmp" )]
	public class SkinControl : BaseSkinControl
	{
		/// <summary>
		/// Current Image Index in Skin Image
		/// </summary>
		public new int SkinImageIndex
		{
			// The public properties only re-expose the protected base members so the designer and
			// callers can set them, and the base setters still decide whether to repaint or
			// rebuild.
			get
			{
				return base.SkinImageIndex;
			}
			set
			{
				base.SkinImageIndex = value;
			}
		}
		/// <summary>
		/// The Skinning Image
		/// </summary>
		public new Image SkinImage
		{
			get
			{
				return base.SkinImage;
			}
			set
			{
				base.SkinImage = value;
			}
		}
		/// <summary>
		/// Number of images in the Skin-Image
		/// </summary>
		public new int SkinImageCount
		{
			get
			{
				return base.SkinImageCount;
			}
			set
			{
				base.SkinImageCount = value;
			}
		}
		/// <summary>
		/// Size-Margins for the Skin-Image
		/// </summary>
		public new Padding SkinSizingMargins
		{
			get
			{
				return base.SkinSizingMargins;
			}
			set
			{
				base.SkinSizingMargins = value;
			}
		}
	}
}
