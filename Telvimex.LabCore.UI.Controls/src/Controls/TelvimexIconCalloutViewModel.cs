using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     TelvimexIconCalloutViewModel
    /// </summary>
    public class TelvimexIconCalloutViewModel
    {
        /// <summary>
        /// Holds either the caller's object or a TextBlock built from a string. The getter never
        /// returns the original string.
        /// </summary>
        private object content;

        /// <summary>
        /// Gets or sets the Content.
        /// </summary>
        /// <value>
        /// The Content.
        /// </value>
        public object Content
        {
            get { return content; }

            set
            {
                // A plain string is wrapped in a TextBlock that wraps at 300 device-independent
                // pixels and uses the tooltip font style. Any other object, including null, is
                // stored unchanged.
                if (value is string)
                {
                    var textBlock = new TextBlock
                    {
                        Text = (string) value,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 300,
                        Style = FontExtension.ProvideValue<Style>(Vsg2015Font.Tooltip),
                    };
                    content = textBlock;
                }
                else
                {
                    content = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public Style IconStyle { get; set; }

        /// <summary>
        /// Gets or sets the icon visibility.
        /// </summary>
        /// <value>
        /// The icon visibility.
        /// </value>
        public Visibility IconVisibility { get; set; }
    }
}
