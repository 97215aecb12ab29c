namespace Telvimex.LabCore.UI.Renderer
{
    using System.Globalization;

    /// <summary>
    /// Simple wrapper around <see cref="XamlCurrentCultureInfo"/> proxying the current <see cref="CultureInfo.CurrentCulture"/>.
    /// Required for using <see cref="XamlCurrentCultureInfo"/> in XAML bindings.
    /// </summary>
    public class XamlCurrentCultureInfo : RedirectingCultureInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamlCurrentCultureInfo" /> class.
        /// </summary>
        public XamlCurrentCultureInfo() : base(() => CultureInfo.CurrentCulture)
        {
        }
    }

    /// <summary>
    /// Simple wrapper around <see cref="XamlCurrentUICultureInfo"/> proxying the current <see cref="CultureInfo.CurrentUICulture"/>.
    /// Required for using <see cref="XamlCurrentUICultureInfo"/> in XAML bindings.
    /// </summary>
    public class XamlCurrentUICultureInfo : RedirectingCultureInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamlCurrentUICultureInfo" /> class.
        /// </summary>
        public XamlCurrentUICultureInfo() : base(() => CultureInfo.CurrentUICulture)
        {
        }
    }   
}
