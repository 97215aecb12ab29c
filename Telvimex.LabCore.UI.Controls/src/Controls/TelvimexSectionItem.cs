/*
 * Tab item with its own default style that reports itself to UITools.TrackFocus whenever it loses
 * focus.
 */
using System.Windows;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexSectionItem : TelvimexTabItem
    {

        static TelvimexSectionItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexSectionItem), new FrameworkPropertyMetadata(typeof(TelvimexSectionItem)));
        }
            

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Tracking runs before the base handling of the event.
            UITools.TrackFocus(this);
            base.OnLostFocus(e);
        }
    }
}
