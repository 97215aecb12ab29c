/*
 * Lets a designer property offer a fixed drop-down of the font names, which are read from
 * CUIFont.GetFontNames each time the list is requested.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System.ComponentModel;

    internal class CUIFontTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(CUIFont.GetFontNames());
        }        
    }
}
