/*
 * Lets a designer property offer a fixed drop-down of the button size names, which are read from
 * CUIButtonSize.GetButtonSizeNames each time the list is requested.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System.ComponentModel;

    internal class CUIButtonSizeTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(CUIButtonSize.GetButtonSizeNames());
        }    
    }
}
