/*
 * Draws a small preview for an image-name value in the designer. The name None, in any letter
 * case, gets a disabled placeholder, and any other string is looked up through CUIImage and
 * painted if an image is found. Non-string values and names with no image draw nothing.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;

    internal class CUIImageTypeEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is string)
            {
                // Tested before the lookup, so None never reaches CUIImage.FromName.
                if(string.Equals((string)e.Value,"None",StringComparison.OrdinalIgnoreCase))
                {
                    Rectangle rect = PaintHelper.FixRectangleBounds(e.Bounds);
                    PaintHelper.PaintDisabledRect(e.Graphics,rect);
                    return;
                }
                Image img = CUIImage.FromName((string)e.Value);
                if (img != null)
                {
                    Rectangle rect = PaintHelper.FixRectangleBounds(e.Bounds);
                    PaintHelper.PaintImage(e.Graphics, rect, img);
                }
            }
        }

    }
}
