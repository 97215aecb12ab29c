using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Styled TabItem class
    /// </summary>
    /// <seealso cref="System.Windows.Controls.TabItem" />
    public class TelvimexTabItem
        : TabItem
    {
        #region Constructors
        static TelvimexTabItem()
        {
           DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTabItem), new FrameworkPropertyMetadata(typeof(TelvimexTabItem)));
        }
        /// <summary>
        /// Every instance subscribes to its own IsEnabledChanged.
        /// </summary>
        public TelvimexTabItem()
        {
            IsEnabledChanged += OnIsEnabledChanged;
        }
        #endregion

        #region Private methods
        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Only a logical parent that is a TelvimexTabControl is updated; tabs created through
            // ItemsSource may have no such parent.
            var parentTabControl = Parent as TelvimexTabControl;
            if (parentTabControl != null && IsSelected)
            {
                parentTabControl.IsSelectedItemEnabled = IsEnabled;
            }
        }
        #endregion
    }
}
