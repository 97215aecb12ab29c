/*
 * Holds display options for a callout; callers set properties on a fresh instance and pass it on.
 * The constructor turns on HideOnLock, StaysOpen and the close button and sets a 2500 ms toast
 * interval. Every other flag starts false, and every brush, color and element starts null.
 */
using System.Windows;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    public class CalloutConfiguration
    {
        private const double DefaultToastInterval = 2500;

        public CalloutConfiguration()
        {
            this.HideOnLock = true;
            this.StaysOpen = true;
            this.IsCloseButtonVisible = true;
            this.ToastInterval = DefaultToastInterval;
        }

        /// <summary>
        /// Returns a new instance on each read, so changing one never alters what later callers
        /// get.
        /// </summary>
        public static CalloutConfiguration Default
        {
            get { return new CalloutConfiguration(); }
        }

        public bool IsModal { get; set; }

        public bool CloseOnEscape { get; set; }

        public bool IsToast { get; set; }

        public bool StaysOpen { get; set; }

        public bool HideOnLock { get; set; }

        public bool IsCloseButtonVisible { get; set; }

        public FrameworkElement BrandedBackground { get; set; }

        public Color? BackgroundColor { get; set; }

        public bool UseZeroMargin { get; set; }

        public Brush BorderBrush { get; set; }

        /// <summary>
        ///     Gets or sets the interval in milliseconds for a toast.
        /// </summary>
        public double ToastInterval { get; set; }

        public bool CloseCalloutsOnSameTarget { get; set; }

        internal string HotspotId { get; set; }
    }
}
