// Stand-in for System.Windows.Interactivity: XAML namespace mapping as the Blend SDK assembly has it.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]
