/*
 * Property-grid editor that only paints a small swatch of the current colour beside its text; it
 * opens no drop-down or dialog of its own.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;

    /// <summary>
    /// Paints a swatch of the colour in the property grid.
    /// </summary>
    internal class CUIColorEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // Values that are not a Color are left unpainted.
            if (e.Value is Color)
            {
                Rectangle rect = PaintHelper.FixRectangleBounds(e.Bounds);
                PaintHelper.PaintColorRect(e.Graphics, rect, (Color)e.Value);
            }
        }
    }
}
