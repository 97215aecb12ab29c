namespace Telvimex.LabCore.UI.Renderer
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A culture that stands for whatever culture the given function returns at the time it is
    /// asked (e.g. the current culture), so that XAML keeps following culture changes.
    /// </summary>
    public partial class RedirectingCultureInfo
    {
        public RedirectingCultureInfo(Func<CultureInfo> culture)
            : base(CultureInfo.InvariantCulture.Name)
        {
            Guard.ArgumentIsNotNull(culture, () => culture);
            this.culture = culture;
        }
    }
}
