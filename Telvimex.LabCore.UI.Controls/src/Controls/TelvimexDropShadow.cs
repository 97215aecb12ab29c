using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telvimex.LabCore.UI.Controls.Controls.Internal;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Renders a shadow around the borders of this element
    /// when the dependency properties are set accordingly.
    /// Inherit from this class, if infrastructure is needed to render shadows around the inheriting element,
    /// In most cases you will want to use TelvimexDropShadowDecorator instead.
    /// </summary>
    /// <seealso cref="TelvimexDropShadow" />
    public class TelvimexDropShadow : TelvimexShadowBase
    {
        /// <summary>
        /// Peak opacity reached once the binomial weights of the blur kernel have summed up.
        /// </summary>
        private const double ShadowOpacity = 0.26;
        private CornerRadius cornerRadius;
        private bool hasUniformRadii;
        private Rect shadowBounds;
        /// <summary>
        /// Static and unbounded, shared by all instances; entries are frozen so they can be reused
        /// across renders.
        /// </summary>
        private static readonly Dictionary<Tuple<Size, Vsg2015Theme, DropShadowVisibility, CornerRadius>, BitmapSource> BitmapCache = new Dictionary<Tuple<Size, Vsg2015Theme, DropShadowVisibility, CornerRadius>, BitmapSource>();
        private readonly int kernelRadius = GetKernelRadius();

        /// <summary>
        /// Identifies the DropShadowVisibility dependency property
        /// </summary>
        public static readonly DependencyProperty DropShadowVisibilityProperty = DependencyProperty.Register("DropShadowVisibility", typeof(DropShadowVisibility), typeof(TelvimexDropShadow), new FrameworkPropertyMetadata(DropShadowVisibility.All, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Identifies the ObscuringBackground dependency property
        /// </summary>
        public static readonly DependencyProperty ObscuringBackgroundProperty = DependencyProperty.Register("ObscuringBackground", typeof(Brush), typeof(TelvimexDropShadow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Identifies the ShowShadowOnZeroSize dependency property
        /// </summary>
        public static readonly DependencyProperty ShowShadowOnZeroSizeProperty = DependencyProperty.Register("ShowShadowOnZeroSize", typeof(bool), typeof(TelvimexDropShadow), new FrameworkPropertyMetadata(BooleanBoxes.FalseBox, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets a value indicating which of the four sides of the element will receive a drop shadow.
        /// </summary>
        public DropShadowVisibility DropShadowVisibility
        {
            get { return (DropShadowVisibility)GetValue(DropShadowVisibilityProperty); }
            set { SetValue(DropShadowVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background that is used to check whether the whole element or a part of it is obscured.
        /// </summary>
        /// <value>
        /// The obscuring background.
        /// </value>
        public Brush ObscuringBackground
        {
            get { return (Brush)GetValue(ObscuringBackgroundProperty); }
            set { SetValue(ObscuringBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the shadow is displayed even if the element has a width and/or height of zero.
        /// </summary>
        /// <value>
        /// <c>true</c> if the shadow will be displayed if there is an element; otherwise, <c>false</c>.
        /// </value>
        public bool ShowShadowOnZeroSize
        {
            get { return (bool)GetValue(ShowShadowOnZeroSizeProperty); }
            set { SetValue(ShowShadowOnZeroSizeProperty, value); }
        }

        private bool ClipContentArea
        {
            get
            {
                SolidColorBrush solidColorBrush = ObscuringBackground as SolidColorBrush;
                if (solidColorBrush != null)
                    return solidColorBrush.Color.A < 255;

                return true;
            }
        }

        /// <summary>
        /// Renders a shadow around the element depending on the element's actual size and the values of the <see cref="DropShadowVisibility" />,
        /// <see cref="ObscuringBackground" /> and <see cref="ShowShadowOnZeroSize" /> properties.
        /// </summary>
        /// <param name="drawingContext">The drawing context.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Guard.ArgumentIsNotNull(drawingContext, "drawingContext");
            // Nothing is drawn for a non-positive kernel, no visible side, or a zero-sized element
            // unless ShowShadowOnZeroSize is set.
            if (kernelRadius <= 0 || DropShadowVisibility == DropShadowVisibility.None ||
                (!ShowShadowOnZeroSize && (RenderSize.Width == 0d || RenderSize.Height == 0d)))
                return;

            // The bounds extend one kernel radius past every edge and shift down by the vertical
            // offset, matching the bitmap size built in GetOrCreateCache.
            shadowBounds = new Rect(-kernelRadius, -kernelRadius + verticalOffset, RenderSize.Width + 2 * kernelRadius, RenderSize.Height + 2 * kernelRadius);
            if (UseGlobalCache)
            {
                BitmapSource bitmapSource = GetOrCreateCache(RenderSize, Parameterization.Mapping.VsgColorMapping.Instance.Theme, DropShadowVisibility, CornerRadius);
                drawingContext.DrawImage(bitmapSource, shadowBounds);
            }
            else
            {
                Draw(drawingContext);
            }
        }

        private bool UseGlobalCache
        {
            get
            {
                // Caching only square, fully shadowed, unclipped elements no wider than Y keeps
                // the key space small, since size and radius vary while visibility is fixed.
                return RenderSize.Width == RenderSize.Height && RenderSize.Width <= VsgParameterMapping.Instance.Y &&
                       DropShadowVisibility == DropShadowVisibility.All && !ClipContentArea && !ShowShadowOnZeroSize; // This leads to a cache size not bigger than Y^3.
            }
        }


        private BitmapSource GetOrCreateCache(Size size, Vsg2015Theme vsgTheme, DropShadowVisibility visibility,
            CornerRadius radius)
        {
            Tuple<Size, Vsg2015Theme, DropShadowVisibility, CornerRadius> cacheKey = new Tuple<Size, Vsg2015Theme, DropShadowVisibility, CornerRadius>(size, vsgTheme, visibility, radius); 
            BitmapSource bitmapSource;
            if (!BitmapCache.TryGetValue(cacheKey, out bitmapSource))
            {
                var drawingVisual = new DrawingVisual();
                using (DrawingContext context = drawingVisual.RenderOpen())
                {
                    // Shifts the drawing so the shadow's top left lands at the bitmap origin;
                    // DrawImage later places it back at shadowBounds.
                    context.PushTransform(new TranslateTransform(kernelRadius, kernelRadius - verticalOffset));
                    Draw(context);
                }
                  {
                      // Size is truncated to whole pixels, so fractional render sizes share the
                      // bitmap of their integer size.
                      var target = new RenderTargetBitmap((int)RenderSize.Width + 2 * kernelRadius, (int)RenderSize.Height + 2 * kernelRadius, 96, 96, PixelFormats.Default);
                      target.Render(drawingVisual);
                      target.Freeze();
                      BitmapCache.Add(cacheKey, target);
                      return target;
                  }
            }
            return bitmapSource;
        }

        private void Draw(DrawingContext drawingContext)
        {
            cornerRadius = GetEffectiveCornerRadius();
            hasUniformRadii = IsUniform(cornerRadius);

            PushClipping(drawingContext);

            int blurKernelSize = kernelRadius * 2;
            int coefficient = 1;
            int sum = 0;
            // The binomial row for 2r has total 2^(2r); dividing by it makes the running sum reach
            // ShadowOpacity when the row completes. Example: r = 3 gives 1/64.
            double opacityFactor = 1d / (1 << blurKernelSize);
            double baseOpacity = ShadowOpacity * opacityFactor;
            Thickness shadowMargin = CalculateShadowMargin();
            // The loop may not run past the kernel row length, or the binomial coefficients would
            // turn to zero and the sums stop meaning anything.
            if (kernelRadius + verticalOffset > blurKernelSize)
                throw new NotSupportedException();

            for (int i = 0; i < kernelRadius + verticalOffset; ++i)
            {
                sum += coefficient;
                CalculateShadowRectAndDrawShadowLayer(drawingContext, sum * baseOpacity, i - kernelRadius, shadowMargin);
                // Next binomial coefficient C(2r, i+1) from C(2r, i); multiplying before dividing
                // keeps it an exact integer.
                coefficient = coefficient * (blurKernelSize - i) / (i + 1);
            }

            PopClipping(drawingContext);
        }

        private void CalculateShadowRectAndDrawShadowLayer(DrawingContext drawingContext, double opacity, int offset, Thickness margin)
        {
            // Layers below one percent opacity are skipped to save drawing work.
            if (opacity < .01)
                return;

            drawingContext.PushOpacity(opacity);
            // Each layer is inset by its offset plus half a pixel; negative offsets make layers
            // larger than the element, building the soft outer edge.
            double offsetPosition = offset + 0.5;
            double width = RenderSize.Width - 2.0 * offsetPosition + margin.Right + margin.Left;
            double height = RenderSize.Height - 2.0 * offsetPosition + margin.Top + margin.Bottom;
            if (width > 0 && height > 0)
            {
                Rect rect = new Rect(offsetPosition - margin.Left, offsetPosition + verticalOffset - margin.Top, width, height);
                DrawShadowLayer(drawingContext, hasUniformRadii, false, cornerRadius, offset, rect);
            }

            drawingContext.Pop();
        }

        private Thickness CalculateShadowMargin()
        {
            // Sides without a shadow and with square corners are extended by the kernel radius so
            // the shadow runs straight into a neighbouring control; a bottom-only shadow is lifted
            // by two radii to hide its top rounding.
            return new Thickness(HasAdjacentLeftControl ? kernelRadius : 0, DropShadowVisibility == DropShadowVisibility.Bottom ? kernelRadius * 2 : 0,
                HasAdjacentRightControl ? kernelRadius : 0, 0);
        }

        private bool HasAdjacentLeftControl
        {
            get { return (DropShadowVisibility.HasFlag(DropShadowVisibility.Left) == false) && DoubleUtil.IsZero(cornerRadius.TopLeft) && DoubleUtil.IsZero(cornerRadius.BottomLeft); }
        }

        private bool HasAdjacentRightControl
        {
            get { return (DropShadowVisibility.HasFlag(DropShadowVisibility.Right) == false) && DoubleUtil.IsZero(cornerRadius.TopRight) && DoubleUtil.IsZero(cornerRadius.BottomRight); }
        }

        private CornerRadius GetEffectiveCornerRadius()
        {
            // Corners on sides with no shadow are squared off; a bottom shadow keeps both bottom
            // corners even when left or right are hidden.
            return new CornerRadius((DropShadowVisibility & DropShadowVisibility.Left) != 0 ? CornerRadius.TopLeft : 0, (DropShadowVisibility & DropShadowVisibility.Right) == 0 ? 0 : CornerRadius.TopRight, (DropShadowVisibility & (DropShadowVisibility.Right | DropShadowVisibility.Bottom)) == 0 ? 0 : CornerRadius.BottomRight,
                (DropShadowVisibility & (DropShadowVisibility.Left | DropShadowVisibility.Bottom)) == 0 ? 0 : CornerRadius.BottomLeft);
        }

        private static bool IsUniform(CornerRadius cornerRadius)
        {
            return cornerRadius.TopRight == cornerRadius.TopLeft && cornerRadius.TopLeft == cornerRadius.BottomLeft && cornerRadius.TopRight == cornerRadius.BottomRight;
        }

        private void PushClipping(DrawingContext drawingContext)
        {
            if (DropShadowVisibility != DropShadowVisibility.All)
                drawingContext.PushClip(CreateDropShadowVisibilityCroppingGeometry());
            // Clips are pushed in this order and PopClipping pops them in reverse; the two must
            // stay symmetric.
            if (ClipContentArea)
                drawingContext.PushClip(CreateContentExcludingGeometry());
        }

        private Geometry CreateDropShadowVisibilityCroppingGeometry()
        {
            Thickness offset = GetClippingOffset();
            return new RectangleGeometry(new Rect(new Point(offset.Left, offset.Top), new Point(RenderSize.Width + offset.Right, RenderSize.Height + offset.Bottom)));
        }

        private Geometry CreateContentExcludingGeometry()
        {
            Rect clipBounds = new Rect(new Point(0, 0), RenderSize);
            // Cuts the element's own rounded area out of the shadow so a translucent background
            // does not show the shadow through it.
            return new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(shadowBounds), GenerateRoundedRectGeometry(clipBounds, cornerRadius));
        }

        private Thickness GetClippingOffset()
        {
            DropShadowVisibility visibility = DropShadowVisibility;
            return new Thickness(visibility.HasFlag(DropShadowVisibility.Left) ? -kernelRadius : 0, (visibility.HasFlag(DropShadowVisibility.Left) || visibility.HasFlag(DropShadowVisibility.Right))
                        ? -kernelRadius + verticalOffset
                        : 0, visibility.HasFlag(DropShadowVisibility.Right) ? kernelRadius : 0,
                visibility.HasFlag(DropShadowVisibility.Bottom) ? kernelRadius + verticalOffset : 0);
        }

        private void PopClipping(DrawingContext drawingContext)
        {
            if (ClipContentArea)
                drawingContext.Pop();
            if (DropShadowVisibility != DropShadowVisibility.All)
                drawingContext.Pop();
        }

        internal static DropShadowVisibility GetDefaultShadowVisibility()
        {
            return DropShadowVisibility.All;
        }

        private static int GetKernelRadius()
        {
            // Kernel radius is three eighths of M, rounded. Example: M = 8 gives 3.
            return (int)Math.Round((VsgParameterMapping.Instance.M / 8.0) * 3);
        }

        private static int GetVerticalOffset()
        {
            // Example: M = 9 gives an offset of 2.
            return (int)Math.Round(VsgParameterMapping.Instance.M / 4.5);
        }

        private readonly int verticalOffset = GetVerticalOffset();

        /// <summary>
        /// Gets the thickness of the shadow to the side.
        /// Is used when an upper instance have to calculate whether it can
        /// render its own shadow or not.
        /// </summary>
        public static double GetSideShadowDepth()
        {
            // Both depth helpers use the same formulas as the per-instance fields, so parents can
            // reserve space matching what is drawn.
            return GetKernelRadius();
        }

        /// <summary>
        /// Gets the thickness of the shadow to the bottom side.
        /// Is used when an upper instance have to calculate whether it can
        /// render its own shadow or not.
        /// </summary>
        public static double GetBottomShadowDepth()
        {
            return GetKernelRadius() + GetVerticalOffset();
        }
    }
}
