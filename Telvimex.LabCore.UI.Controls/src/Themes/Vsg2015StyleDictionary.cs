using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Themes
{
    /// <summary>Names the style resource of an enumeration member (e.g. of an icon).</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class StyleName : Attribute
    {
        public StyleName(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The style guide's styles (Themes/Vsg2015Styles.xaml), loaded once on first use.</summary>
    public class Vsg2015StyleDictionary : ResourceDictionary
    {
        private const string SourcePath = "/Telvimex.LabCore.UI.Controls.WPF;component/Themes/Vsg2015Styles.xaml";

        private static readonly Lazy<Vsg2015StyleDictionary> instance = new Lazy<Vsg2015StyleDictionary>(() => new Vsg2015StyleDictionary());

        public Vsg2015StyleDictionary()
        {
            Source = new Uri(SourcePath, UriKind.RelativeOrAbsolute);
        }

        public static Vsg2015StyleDictionary Instance
        {
            get { return instance.Value; }
        }
    }
}
