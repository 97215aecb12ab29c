namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Shows loading indicator.
    /// </summary>
    [Obsolete("Use TelvimexBusyIndicator")]
    public partial class TelvimexLoadingIndicator : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TelvimexLoadingIndicator"/> class.
        /// </summary>
        public TelvimexLoadingIndicator()
        {
            // Loads the XAML markup, which declares no child content, so the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
