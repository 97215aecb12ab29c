using System;
using System.Windows;
using System.Windows.Markup;

using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Extensions
{
    /// <summary> Extends the MarkupExtension to retrieve font style resources by key</summary>
    [MarkupExtensionReturnType(typeof(Style))]
    public class FontStyleResourceExtension : MarkupExtension
    {
        /// <summary> 
        /// Initializes a new instance of the FontStyleResourceExtension class.
        /// </summary>
        public FontStyleResourceExtension()
        {
        }

        /// <summary> 
        /// Initializes a new instance of the FontStyleResourceExtension class.
        /// </summary>
        public FontStyleResourceExtension(CuiFontStyle fontStyle)
        {
            FontStyle = fontStyle;
        }

        /// <summary> Gets or sets the font style. </summary>
        [ConstructorArgument("fontStyle")]
        public CuiFontStyle? FontStyle { get; set; }

        /// <summary> Gets or sets a value indicating whether the multiline variant of the font style is retrieved. </summary>
        public bool Multiline { get; set; }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Multiline)
            {
                // A null FontStyle falls back to F4 in both the multiline and single-line lookups.
                return FontStyle == null ? ResourceTools.GetMultilineFontStyleResource(CuiFontStyle.F4) : ResourceTools.GetMultilineFontStyleResource((CuiFontStyle)FontStyle);
            }

            return FontStyle == null ? ResourceTools.GetFontStyleResource(CuiFontStyle.F4) : ResourceTools.GetFontStyleResource((CuiFontStyle)FontStyle);
        }
    }
}
