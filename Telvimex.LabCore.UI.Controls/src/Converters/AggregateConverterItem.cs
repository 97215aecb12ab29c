/*
 * Describes one step of an AggregateConverter: its converter and the types it converts to and
 * from.
 */
using System.Windows.Data;
using System.Windows.Markup;

namespace Telvimex.LabCore.UI.Controls.Converters
{
    [ContentProperty("Converter")]
    public class AggregateConverterItem
    {
        public IValueConverter Converter { get; set; }

        public object TargetType { get; set; }

        public object SourceType { get; set; }
    }
}
