/*
 * Panel that keeps its TelvimexButton pinned to the right edge of the visible part of a
 * horizontally scrolled area. It finds the ScrollViewer through the templated-parent row's owning
 * table, or else through a visual ancestor, and caches it. It re-arranges on every ScrollChanged,
 * and on Unloaded it drops the subscription and the reference.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;


namespace Telvimex.LabCore.UI.Controls.Controls.Internals
{
    internal class DrilldownArrangePanel : Panel
    {
        /// <summary>
        /// AffectsArrange makes assigning another button re-run ArrangeOverride.
        /// </summary>
        public static readonly DependencyProperty TelvimexButtonProperty =
                DependencyProperty.Register(
                    "TelvimexButton",
                    typeof(TelvimexButton),
                    typeof(DrilldownArrangePanel),
                    new FrameworkPropertyMetadata(
                        null, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Cached on first lookup and reset to null on unload, so a later load looks it up again.
        /// </summary>
        private ScrollViewer scrollViewer;


        public DrilldownArrangePanel()
        {
            Unloaded += (sender, args) =>
            {
                DetachEventsAndReferences();
            };

            Loaded += (sender, args) =>
            {
                // Loaded subscribes again after an earlier unload cleared the scroll viewer.
                AttachScrollEvent();
                InvalidateArrange();
            };
        }


        public TelvimexButton TelvimexButton
        {
            get { return (TelvimexButton) GetValue(TelvimexButtonProperty); }
            set { SetValue(TelvimexButtonProperty, value); }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (TelvimexButton != null)
            {
                // The lookup is retried here because arrange can run before Loaded or after an
                // earlier failed lookup; without a scroll viewer the button is not positioned.
                AttachScrollEvent();
                if (scrollViewer == null)
                {
                    return finalSize;
                }

                // Example: viewport width 400, horizontal offset 100 and Y 20 give a right edge of
                // 500 and a button spanning x 475 to 500.
                var visibleRightEdge = scrollViewer.ViewportWidth + scrollViewer.HorizontalOffset;
                double xPos = visibleRightEdge - (VsgParameterMapping.Instance.Y + 5);
                TelvimexButton.Arrange(new Rect(new Point(xPos, 0), new Point(visibleRightEdge, finalSize.Height)));
            }

            return finalSize;
        }

        private void AttachScrollEvent()
        {
            if (scrollViewer == null)
            {
                var parent = TemplatedParent as TelvimexTableRow;
                scrollViewer = parent != null
                               ? parent.OwnerTable.ScrollViewer
                               : UITools.FindParent<ScrollViewer>(this);
            }

            if (scrollViewer != null)
            {
                // Removing before adding keeps a single subscription however often this runs.
                scrollViewer.ScrollChanged -= ScrollViewerOnScrollChanged;
                scrollViewer.ScrollChanged += ScrollViewerOnScrollChanged;
            }
        }

        private void DetachEventsAndReferences()
        {
            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged -= ScrollViewerOnScrollChanged;
                scrollViewer = null;
            }
        }

        private void ScrollViewerOnScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs)
        {
            InvalidateArrange();
        }
    }
}
