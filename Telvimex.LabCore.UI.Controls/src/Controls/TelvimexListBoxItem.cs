namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// List box item control.
    /// </summary>
    public class TelvimexListBoxItem : ListBoxItem
    {
        /// <summary>
        /// Initializes static members of the <see cref="TelvimexListBoxItem"/> class.
        /// </summary>
        static TelvimexListBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexListBoxItem), new FrameworkPropertyMetadata(typeof(TelvimexListBoxItem)));
        }

        /// <summary>
        /// Raises the <see cref="UIElement.LostFocus"/> routed event by using the event data that is provided.
        /// </summary>
        /// <param name="e"><see cref="RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Focus is reported to UITools.TrackFocus before the base handling of LostFocus runs,
            // so tracking happens ahead of any LostFocus handlers.
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }
    }
}
