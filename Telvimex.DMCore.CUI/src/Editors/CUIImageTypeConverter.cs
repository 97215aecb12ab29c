/*
 * Lets a designer property offer a fixed drop-down of image names, which are read from
 * CUIImage.GetImageNames each time the list is requested.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System.ComponentModel;

    internal class CUIImageTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(CUIImage.GetImageNames());
        }
    }
}
