/*
 * Lays out a callout made of two children. Children[0] is a CalloutView and Children[1] a
 * CalloutPennant, placed next to a target element within bounding rectangles taken from the
 * target's ICalloutContainer ancestors. MeasureOverride snapshots those constraints and the target
 * bounds, then asks a CalloutAndPennantArranger for an arrangement, shrinking and remeasuring the
 * view until it fits. When that fails, or there is no target, the view is centered in a default
 * bounding rect with no pennant. ArrangeOverride then applies the stored arrangement and orients
 * and mirrors the pennant through a render transform. NeedsUpdate compares the snapshots with
 * current values to tell when a new layout pass is due.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    public class CalloutContainerPanel : Panel
    {
        /// <summary>
        /// Infinite measure size meaning unconstrained; a width or height still equal to it counts
        /// as not restricted.
        /// </summary>
        private const double Auto = double.PositiveInfinity;

        private static readonly double PennantIndent = 2d * VsgParameterMapping.Instance.Shs;
        private static readonly double DistanceFromTarget = VsgParameterMapping.Instance.M;
        /// <summary>
        /// Maps (x, y) to (y, x), turning the horizontally drawn pennant into a vertical one.
        /// </summary>
        private static readonly Matrix SwitchAxes = new Matrix(0d, 1d, 1d, 0d, 0d, 0d);

        private readonly CalloutAndPennantArranger arranger;
        private readonly ITracer tracer;
        /// <summary>
        /// Result of the last measure pass; ArrangeOverride only reads it and never recomputes it.
        /// </summary>
        private CalloutAndPennantArrangement arrangement;
        /// <summary>
        /// Snapshots refreshed in MeasureOverride and compared by NeedsUpdate, together with
        /// currentBoundingConstraints.
        /// </summary>
        private Rect targetBoundingRect;
        private FrameworkElement target;
        private Size calloutMinSize;
        /// <summary>
        /// The constructor adds the transposition before the scale, so mirroring acts on the
        /// already transposed pennant.
        /// </summary>
        private readonly TransformGroup pennantTransform = new TransformGroup();
        private readonly MatrixTransform pennantTransposition = new MatrixTransform();
        private readonly ScaleTransform pennantScale = new ScaleTransform();
        private BoundingConstraint[] currentBoundingConstraints = new BoundingConstraint[0];

        public CalloutContainerPanel()
        {
            tracer = Tracer.Create<CalloutContainerPanel>();
            pennantTransform.Children.Add(pennantTransposition);
            pennantTransform.Children.Add(pennantScale);
            arranger = new CalloutAndPennantArranger
            {
                PennantDistanceFromCorner = PennantIndent,
                DistanceFromTarget = DistanceFromTarget
            };
        }

        public static IBoundingRectProvider DefaultBoundingRectProvider { get; set; }

        /// <summary>
        /// Lower bound merged into the callout's desired size wherever that size is used for
        /// layout; setting it or Target forces a new measure.
        /// </summary>
        public Size CalloutMinSize
        {
            get { return calloutMinSize; }
            set
            {
                calloutMinSize = value;
                InvalidateMeasure();
            }
        }

        public FrameworkElement Target
        {
            get { return target; }
            set
            {
                target = value;
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// True when the target's bounding rect or the container constraints changed since the last
        /// measure; constraints are compared element by element with the struct's field-wise
        /// equality.
        /// </summary>
        internal bool NeedsUpdate
        {
            get
            {
                return targetBoundingRect != GetTargetBoundingRectOrEmpty()
                       || !currentBoundingConstraints.SequenceEqual(FindBoundingConstraints());
            }
        }

        private GeneralTransform Transform
        {
            get
            {
                // An ArgumentException from TransformToVisual is rethrown as
                // InvalidOperationException, so MeasureCalloutWithTarget's catch turns it into the
                // centered fallback.
                try
                {
                    return Target.TransformToVisual(TargetRootVisual);
                }
                catch (ArgumentException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        private static BoundingConstraint[] DefaultBoundingConstraints
        {
            // A single non-optional constraint covering DefaultBoundingRect.
            get { return new[] { new BoundingConstraint { BoundingRect = DefaultBoundingRect } }; }
        }

        private static Rect DefaultBoundingRect
        {
            get
            {
                // A static provider, when set, takes precedence over the bounds of the
                // application's root visual.
                if (DefaultBoundingRectProvider != null)
                {
                    return DefaultBoundingRectProvider.BoundingRect;
                }
                return UITools.GetBoundingRect(RootVisual);
            }
        }

        private static Size AutoSize
        {
            get { return new Size(Auto, Auto); }
        }

        private static FrameworkElement RootVisual
        {
            get { return (FrameworkElement)UIApplication.Current.RootVisual; }
        }

        private FrameworkElement TargetRootVisual
        {
            get
            {
                if (Target != null)
                {
                    return UITools.GetTopmostParent(Target) as FrameworkElement;
                }
                // Same exception type as Transform uses, so MeasureCalloutWithTarget catches this
                // too.
                throw new InvalidOperationException("TargetRootVisual cannot be determined when Target is null.");
            }
        }

        /// <summary>
        /// Children[0] must be a CalloutView and Children[1] a CalloutPennant; otherwise these
        /// indexes or casts fail.
        /// </summary>
        private CalloutView CalloutView
        {
            get { return (CalloutView)Children[0]; }
        }

        private CalloutPennant Pennant
        {
            get { return (CalloutPennant)Children[1]; }
        }

        private Point TargetOrigin
        {
            get { return Transform.Transform(new Point(0d, 0d)); }
        }

        private static Rect CollapsedRect
        {
            get { return new Rect(0d, 0d, 0d, 0d); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Snapshots are taken before measuring so that NeedsUpdate compares against the values
            // this layout used.
            currentBoundingConstraints = FindBoundingConstraints();
            targetBoundingRect = GetTargetBoundingRectOrEmpty();
            if (Target != null)
            {
                if (!MeasureCalloutWithTarget())
                {
                    MeasureCalloutWithoutTarget();
                }
            }
            else
            {
                MeasureCalloutWithoutTarget();
            }
            // The panel takes the callout view's size; the pennant is placed only through the
            // arrangement rects in ArrangeOverride.
            return CalloutView.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // When measure left an empty callout rect, both children collapse to zero size.
            if (!arrangement.CalloutArrangement.IsEmpty)
            {
                var pennantArrangement = arrangement.PennantArrangement;
                pennantScale.ScaleX = pennantArrangement.HorizontallyMirrored ? -1 : 1;
                pennantScale.ScaleY = pennantArrangement.VerticallyMirrored ? -1 : 1;
                // Vertical pennants are transposed first; the mirroring scale then flips them
                // about the center set below.
                pennantTransposition.Matrix = pennantArrangement.Orientation == Orientation.Horizontal
                    ? Matrix.Identity
                    : SwitchAxes;
                SetScaleCenterToPennantCenter(pennantScale, Pennant.DesiredSize, pennantArrangement.Orientation);
                Pennant.RenderTransform = pennantTransform;
                CalloutView.Arrange(arrangement.CalloutArrangement);
                // In vertical orientation the layout rect goes through RectExtensions.Flip,
                // matching the axis swap the render transform applies afterwards.
                Pennant.Arrange(pennantArrangement.Orientation == Orientation.Horizontal
                    ? pennantArrangement.Rect
                    : RectExtensions.Flip(pennantArrangement.Rect));
                // The shadow flag is true only for a horizontal pennant that is mirrored
                // vertically.
                Pennant.UpdateShadow(pennantArrangement.VerticallyMirrored && pennantArrangement.Orientation == Orientation.Horizontal);
                return finalSize;
            }

            CalloutView.Arrange(CollapsedRect);
            Pennant.Arrange(CollapsedRect);
            return new Size(0d, 0d);
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // Only a Popup parent is hooked; removing the handler first keeps repeated parent
            // changes from subscribing it twice.
            var popup = Parent as Popup;
            if (popup != null)
            {
                popup.Loaded -= OnWindowOnLoaded;
                popup.Loaded += OnWindowOnLoaded;
            }
        }

        private void OnWindowOnLoaded(object sender, RoutedEventArgs args)
        {
            // Forces a fresh measure once the popup has loaded.
            InvalidateMeasure();
        }

        /// <summary>
        /// Centers are given in the pennant's transposed space: a vertical pennant with desired
        /// size 10×4 gets center (2, 5), since after the axis swap it spans 4 by 10.
        /// </summary>
        private static void SetScaleCenterToPennantCenter(ScaleTransform scaleTransform, Size size, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                scaleTransform.CenterX = size.Width / 2d;
                scaleTransform.CenterY = size.Height / 2d;
                return;
            }
            scaleTransform.CenterX = size.Height / 2d;
            scaleTransform.CenterY = size.Width / 2d;
        }

        /// <summary>
        /// Returns false when the arranger yields no callout rect or the target transform can't be
        /// computed, so MeasureOverride centers the callout instead.
        /// </summary>
        private bool MeasureCalloutWithTarget()
        {
            try
            {
                var calloutView = CalloutView;
                var pennant = Pennant;
                calloutView.Measure(AutoSize);
                pennant.Measure(AutoSize);
                PrepareArranger();

                double width = Auto;
                double height = Auto;
                int restrictedDimensions = 0;
                // Each pass must restrict more dimensions than the last to continue; since the
                // count reaches at most 2, the loop runs at most three passes.
                while (true)
                {
                    // Only the constraint list cut by TakeUntil at the first non-optional entry is
                    // offered to the arranger.
                    arrangement = arranger.CalculateArrangement(
                        currentBoundingConstraints
                            .TakeUntil(c => !c.Optional)
                            .Select(c => c.BoundingRect));
                    if (arrangement.CalloutArrangement.IsEmpty)
                    {
                        return false;
                    }

                    // Where the arranged rect is smaller than the view wants, that dimension is
                    // capped at the arranged size; the view is then remeasured under the cap and
                    // the arranger prepared again with the new desired size.
                    int newRestrictedDimensions = RestrictDimensions(
                        RectExtensions.Size(arrangement.CalloutArrangement), calloutView.DesiredSize, ref width, ref height);
                    if (newRestrictedDimensions <= restrictedDimensions)
                    {
                        return true;
                    }

                    restrictedDimensions = newRestrictedDimensions;
                    calloutView.Measure(new Size(width, height));
                    PrepareArranger();
                }
            }
            catch (InvalidOperationException)
            {
                tracer.Debug("Callout measure failed. Callout will be centered.");
                return false;
            }
        }

        private void MeasureCalloutWithoutTarget()
        {
            var calloutView = CalloutView;
            Rect boundingRect = DefaultBoundingRect;
            Size maxSize = RectExtensions.Size(boundingRect);
            calloutView.Measure(AutoSize);

            double width = Auto;
            double height = Auto;
            int restrictedDimensions = 0;
            // The same capped-remeasure loop, but capped by the bounding rect's size with
            // CalloutMinSize merged in. Example: with bounds 300×200 and desired 400×150, width is
            // capped to 300 (count 1); remeasured at that width the view wants 250 tall, so height
            // is capped to 200 (count 2); the next pass returns 2 and stops.
            while (true)
            {
                Size desiredSize = Union(calloutView.DesiredSize, calloutMinSize);
                int newRestrictedDimensions = RestrictDimensions(maxSize, desiredSize, ref width, ref height);
                if (newRestrictedDimensions <= restrictedDimensions)
                {
                    break;
                }
                restrictedDimensions = newRestrictedDimensions;
                calloutView.Measure(new Size(width, height));
            }

            Size calloutSize = Union(calloutView.DesiredSize, calloutMinSize);
            Point center = RectExtensions.Center(boundingRect);
            var calloutRect = new Rect(center.X - calloutSize.Width / 2d, center.Y - calloutSize.Height / 2d,
                calloutSize.Width, calloutSize.Height);
            // Intersecting clips the centered rect to the bounds, which matters when
            // CalloutMinSize exceeds them.
            calloutRect.Intersect(boundingRect);
            // No pennant arrangement is set in this case.
            arrangement = new CalloutAndPennantArrangement { CalloutArrangement = calloutRect };
        }

        /// <summary>
        /// Caps width and height, which carry over between calls, then counts how many are no
        /// longer Auto.
        /// </summary>
        private static int RestrictDimensions(Size maxSize, Size desiredSize, ref double width, ref double height)
        {
            if (maxSize.Width < desiredSize.Width)
            {
                width = maxSize.Width;
            }
            if (maxSize.Height < desiredSize.Height)
            {
                height = maxSize.Height;
            }
            return GetNumberOfRestrictedDimensions(width, height);
        }

        private static int GetNumberOfRestrictedDimensions(double reducedHeight, double reducedWidth)
        {
            int count = 0;
            if (!IsAuto(reducedHeight))
            {
                count++;
            }
            if (!IsAuto(reducedWidth))
            {
                count++;
            }
            return count;
        }

        private BoundingConstraint[] FindBoundingConstraints()
        {
            if (Target == null)
            {
                return DefaultBoundingConstraints;
            }

            // Turns each ICalloutContainer ancestor of the target into a constraint, dropping
            // empty or zero-area rects.
            BoundingConstraint[] constraints = TelvimexVisualTreeWalker
                .FindParents(Target, p => p is ICalloutContainer)
                .Cast<ICalloutContainer>()
                .Select(p => new BoundingConstraint { Optional = p.IsOptional, BoundingRect = p.BoundingRect })
                .Where(p => !p.BoundingRect.IsEmpty && p.BoundingRect.Width > 0d && p.BoundingRect.Height > 0d)
                .ToArray();

            // With no usable containers, the default bounding rect becomes the only constraint.
            if (constraints.Length == 0)
            {
                return DefaultBoundingConstraints;
            }

            ClipConstraints(constraints);
            return constraints;
        }

        /// <summary>
        /// Each constraint before the root is intersected cumulatively with the root and every
        /// constraint between them; entries after the root stay as they are. Example: with root
        /// (0,0,100,100), index 1 (50,50,100,100) becomes (50,50,50,50), then index 0 (0,0,60,60)
        /// becomes (50,50,10,10).
        /// </summary>
        private static void ClipConstraints(BoundingConstraint[] boundingConstraints)
        {
            int rootIndex = RootIndex(boundingConstraints);
            Rect clip = boundingConstraints[rootIndex].BoundingRect;
            for (int i = rootIndex - 1; i >= 0; i--)
            {
                clip.Intersect(boundingConstraints[i].BoundingRect);
                boundingConstraints[i].BoundingRect = clip;
            }
        }

        /// <summary>
        /// The first non-optional constraint is the root; if all are optional, the last one is. It
        /// is only called with a non-empty array.
        /// </summary>
        private static int RootIndex(BoundingConstraint[] boundingConstraints)
        {
            for (int i = 0; i < boundingConstraints.Length; i++)
            {
                if (!boundingConstraints[i].Optional)
                {
                    return i;
                }
            }
            return boundingConstraints.Length - 1;
        }

        private void PrepareArranger()
        {
            arranger.CalloutSize = Union(CalloutView.DesiredSize, calloutMinSize);
            arranger.PennantParallelEdgeWidth = Pennant.DesiredSize.Width;
            arranger.PennantOrthogonalEdgeWidth = Pennant.DesiredSize.Height;
            Point origin = TargetOrigin;
            // Target origin and size are rounded to whole units, so an origin of (10.4, 20.6)
            // becomes (10, 21).
            arranger.TargetRect = new Rect(
                new Point(Math.Round(origin.X), Math.Round(origin.Y)),
                new Size(Math.Round(Target.RenderSize.Width), Math.Round(Target.RenderSize.Height)));
        }

        private Rect GetTargetBoundingRectOrEmpty()
        {
            if (Target != null)
            {
                return UITools.GetBoundingRect(Target);
            }
            return Rect.Empty;
        }

        private static bool IsAuto(double size)
        {
            return double.IsPositiveInfinity(size);
        }

        /// <summary>
        /// Component-wise maximum: 120×40 with a minimum of 100×60 gives 120×60.
        /// </summary>
        private static Size Union(Size size1, Size size2)
        {
            return new Size(Math.Max(size1.Width, size2.Width), Math.Max(size1.Height, size2.Height));
        }

        private struct BoundingConstraint
        {
            public Rect BoundingRect { get; set; }
            public bool Optional { get; set; }
        }
    }
}
