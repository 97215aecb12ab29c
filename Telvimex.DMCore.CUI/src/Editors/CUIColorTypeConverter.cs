/*
 * Converts CUI colours to and from text for the property grid. Text is read through
 * CUIColor.FromName, and colours are written through CUIColor.ToString, so CUI names and HTML
 * forms both round-trip. The drop-down lists every colour from CUIColor.GetColorNames, sorted by
 * name.
 */
namespace Telvimex.DMCore.CUI.Editors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// Shows a colour by its CUI name and gives the property grid a drop-down of the named colours.
    /// </summary>
    internal class CUIColorTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Each name is turned back into its Color, so the list holds Color values in name order,
        /// and ConvertTo later shows each one by name.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] names = CUIColor.GetColorNames();
            Color[] colors = new Color[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                colors[i] = CUIColor.FromName(names[i]);
            }
            return new StandardValuesCollection(colors);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            // The text is trimmed first, so " White " works. Unreadable text becomes Color.Empty
            // and does not throw.
            return name != null ? CUIColor.FromName(name.Trim()) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Color)
            {
                return CUIColor.ToString((Color)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
