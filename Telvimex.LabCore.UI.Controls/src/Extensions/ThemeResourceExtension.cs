using System;
using System.Windows.Markup;

using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Extensions
{
    /// <summary> Extends the MarkupExtension to retrieve theme resources by key</summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class ThemeResourceExtension : MarkupExtension
    {
        /// <summary> Gets or sets the resource key. </summary>
        public string ResourceKey { get; set; }

        /// <summary> 
        /// Initializes a new instance of the ThemeResourceExtension class.
        /// </summary>
        public ThemeResourceExtension()
        {
        }

        /// <summary> 
        /// Initializes a new instance of the ThemeResourceExtension class.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        public ThemeResourceExtension(string resourceKey)
        {
            ResourceKey = resourceKey;
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The resource is resolved once when the markup extension is evaluated, so later theme
            // changes are not picked up by the property. ResourceKey may be null when the default
            // constructor is used.
            return ResourceTools.GetApplicationResource<object>(ResourceKey);
        }
    }
}
