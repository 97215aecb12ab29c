/*
 * Pairs a text value with a grid column width; TelvimexTaskbarButton shows each instance's text in
 * one template column of that width.
 */
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.ShellControls
{
    public class OptionalFieldInfo
    {
        public OptionalFieldInfo()
        {
            
        }
        public OptionalFieldInfo(string propertyValue, GridLength width)
        {
            this.PropertyValue = propertyValue;
            this.Width = width;
        }

        public string PropertyValue { get; set; }

        public GridLength Width { get; set; }
    }
}
