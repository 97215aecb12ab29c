// Stand-in for the WPF toolkit's input assembly: XAML namespace mapping as the toolkit has it.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "System.Windows.Controls")]
