/*
 * Gives callouts the area of the outer control below the navigation bar. The area is recalculated
 * from both controls each time it is read.
 */
using System.Windows;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Renderer.ContentArea
{
    public class ContentAreaCalloutContainerProvider : ICalloutContainer, IBoundingRectProvider
    {
        private readonly FrameworkElement outerControl;
        private readonly FrameworkElement navigationBarControl;

        public ContentAreaCalloutContainerProvider(FrameworkElement outerControl, FrameworkElement navigationBarControl)
        {
            this.outerControl = outerControl;
            this.navigationBarControl = navigationBarControl;
        }

        public Rect BoundingRect
        {
            get
            {
                var outerRect = UITools.GetBoundingRect(outerControl);
                var navigationBarRect = UITools.GetBoundingRect(navigationBarControl);
                // Starts at the navigation bar's bottom edge and extends without limit, so
                // clipping it to the outer rectangle trims it. For example, an outer rectangle
                // from Y 0 that is 800 high, with the bar ending at 60, gives Y 60 and a height of
                // 740.
                var resultRect = new Rect(outerRect.X, navigationBarRect.Bottom, outerRect.Width, double.PositiveInfinity);
                resultRect.Intersect(outerRect);

                return resultRect;
            }
        }

        public bool IsOptional => false;
    }
}
