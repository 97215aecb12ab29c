using System;
using System.Windows.Markup;
using System.Windows.Media;

using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Extensions
{
    /// <summary> Extends the MarkupExtension to retrieve color brush resources by key</summary>
    [MarkupExtensionReturnType(typeof(Brush))]
    public class ColorBrushResourceExtension : MarkupExtension
    {
        /// <summary> Gets or sets the brush resource to retrieve. </summary>
        public CuiBrush? Brush { get; set; }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no Brush set, C18 is used as the default.
            return Brush == null ? ResourceTools.GetBrushResource(CuiBrush.C18) : ResourceTools.GetBrushResource((CuiBrush)Brush);
        }
    }
}
