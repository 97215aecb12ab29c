/*
 * Adds rounded clipping, a derived focus corner radius, a border-thickness compensation and popup
 * shadow margins to a templated content control. Dependency-property callbacks and
 * OnPropertyChanged send each change to an update method. Loaded stores the current margin, then
 * applies the clip and the popup margin. The clip is placed on PART_MainBorder, which
 * OnApplyTemplate looks up. Clip updates are skipped while that part is missing, and the popup
 * margin is restored only after Loaded has captured it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Parameterization;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     Base class for all TelvimexInput elements
    /// </summary>
    [ContentProperty("Content")]
    public class TelvimexBorderBase : ContentControl
    {
        public static readonly DependencyProperty TelvimexInputStateProperty = DependencyProperty.Register("TelvimexInputState", typeof (TelvimexInputState), typeof (TelvimexBorderBase), new PropertyMetadata(TelvimexInputState.Normal));
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof (CornerRadius), typeof (TelvimexBorderBase), new PropertyMetadata(new CornerRadius(), OnCornerRadiusChanged));
        public static readonly DependencyProperty UseInnerGlowProperty = DependencyProperty.Register("UseInnerGlow", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false));
        public static readonly DependencyProperty UseDropShadowEffectProperty = DependencyProperty.Register("UseDropShadowEffect", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false, OnUseDropShadowChanged));
        /// <summary>
        /// The default comes from TelvimexDropShadow and is evaluated once, when the field is
        /// registered. Every instance therefore starts from the same value.
        /// </summary>
        public static readonly DependencyProperty DropShadowVisibilityProperty = DependencyProperty.Register("DropShadowVisibility", typeof (DropShadowVisibility), typeof (TelvimexBorderBase), new PropertyMetadata(TelvimexDropShadow.GetDefaultShadowVisibility()));
        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register("HasErrors", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false));
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.Register("IsFocused", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false));
        public static readonly DependencyProperty SensitiveMarginProperty = DependencyProperty.Register("SensitiveMargin", typeof (Thickness), typeof (TelvimexBorderBase), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty ShowAsteriskProperty = DependencyProperty.Register("ShowAsterisk", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false));
        public static readonly DependencyProperty UseSensitiveMarginProperty = DependencyProperty.Register("UseSensitiveMargin", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(true));
        /// <summary>
        /// This property is separate from the inherited UIElement.ClipToBounds and hides it. It
        /// does not clip this element itself; instead, its callback sets or removes a geometry clip
        /// on the main border.
        /// </summary>
        public static readonly DependencyProperty ClipToBoundsProperty = DependencyProperty.Register("ClipToBounds", typeof (bool), typeof (TelvimexBorderBase), new PropertyMetadata(false, OnClipToBoundsChanged));
        /// <summary>
        /// The read-only keys are internal, and their CLR setters are private. FocusCornerRadius is
        /// written only by UpdateFocusCornerRadius, and BorderThicknessCompensation only by
        /// UpdateBorderThicknessCompensation.
        /// </summary>
        internal static readonly DependencyPropertyKey FocusCornerRadiusKey = DependencyProperty.RegisterReadOnly("FocusCornerRadius", typeof (CornerRadius), typeof (TelvimexBorderBase), new PropertyMetadata(new CornerRadius()));
        public static readonly DependencyProperty FocusCornerRadiusProperty = FocusCornerRadiusKey.DependencyProperty;
        internal static readonly DependencyPropertyKey BorderThicknessCompensationKey = DependencyProperty.RegisterReadOnly("BorderThicknessCompensation", typeof (Thickness), typeof (TelvimexBorderBase), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty BorderThicknessCompensationProperty = BorderThicknessCompensationKey.DependencyProperty;
        /// <summary>
        /// Null until a template containing PART_MainBorder is applied. Every clip update checks it
        /// first.
        /// </summary>
        private Border mainBorder;
        /// <summary>
        /// Margin as it was at the last Loaded event. UpdateMarginWhenDirectParentIsPopup restores
        /// it when the shadow margins no longer apply.
        /// </summary>
        private Thickness originalMargin;

        static TelvimexBorderBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TelvimexBorderBase),
                                                     new FrameworkPropertyMetadata(typeof (TelvimexBorderBase)));
        }


        public TelvimexBorderBase()
        {
            // Loaded can fire more than once, for example after the control is re-added to a tree.
            // Each time, the margin is captured again and the clip is reapplied.
            Loaded += OnLoaded;
        }

        public DropShadowVisibility DropShadowVisibility
        {
            get { return (DropShadowVisibility)GetValue(DropShadowVisibilityProperty); }
            set { SetValue(DropShadowVisibilityProperty, value); }
        }

        /// <summary>
        ///     If true, the margin values are set to the defaults of all Rohce input elements (it's not required to set
        ///     ContentPadding manually).
        ///     If false, the margin value should be set manually to adjust the Borders size. This is useful, eg, when the input
        ///     elements has
        ///     a special content like a grid with a separate label.
        /// </summary>
        public bool UseSensitiveMargin
        {
            get { return (bool) GetValue(UseSensitiveMarginProperty); }
            set { SetValue(UseSensitiveMarginProperty, value); }
        }

        /// <summary>
        ///     Shows / hides the red asterisk ("Pflichtfeld")
        /// </summary>
        public bool ShowAsterisk
        {
            get { return (bool) GetValue(ShowAsteriskProperty); }
            set { SetValue(ShowAsteriskProperty, value); }
        }

        public Thickness SensitiveMargin
        {
            get { return (Thickness) GetValue(SensitiveMarginProperty); }
            set { SetValue(SensitiveMarginProperty, value); }
        }

        public bool ClipToBounds
        {
            get { return (bool) GetValue(ClipToBoundsProperty); }
            set { SetValue(ClipToBoundsProperty, value); }
        }


        /// <summary>
        ///     Shows / hides the "error" border
        /// </summary>
        public bool HasErrors
        {
            get { return (bool) GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        public CornerRadius FocusCornerRadius
        {
            get { return (CornerRadius) GetValue(FocusCornerRadiusProperty); }
            private set { SetValue(FocusCornerRadiusKey, value); }
        }

        public Thickness BorderThicknessCompensation
        {
            get { return (Thickness) GetValue(BorderThicknessCompensationProperty); }
            private set { SetValue(BorderThicknessCompensationKey, value); }
        }

        /// <summary>
        ///     Shows / hides the "focus" border.
        /// </summary>
        public bool IsFocused
        {
            get { return (bool) GetValue(IsFocusedProperty); }
            set { SetValue(IsFocusedProperty, value); }
        }


        /// <summary>
        ///     Displays the silver drop shadow.
        ///     This is useful when the control is used as a overlay (e.g. popup).
        /// </summary>
        public bool UseDropShadowEffect
        {
            get { return (bool) GetValue(UseDropShadowEffectProperty); }
            set { SetValue(UseDropShadowEffectProperty, value); }
        }

        /// <summary>
        ///     Displays the inner glow.
        ///     This is useful when the control is used as a overlay (e.g. popup).
        /// </summary>
        public bool UseInnerGlow
        {
            get { return (bool) GetValue(UseInnerGlowProperty); }
            set { SetValue(UseInnerGlowProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius) GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public TelvimexInputState TelvimexInputState
        {
            get { return (TelvimexInputState) GetValue(TelvimexInputStateProperty); }
            set { SetValue(TelvimexInputStateProperty, value); }
        }

        /// <summary>
        /// A missing part does not throw. The clip is first applied on Loaded, or when CornerRadius
        /// or ClipToBounds changes after the template exists.
        /// </summary>
        public override void OnApplyTemplate()
        {
            mainBorder = GetTemplateChild("PART_MainBorder") as Border;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Matching is done on the property name, so the cases fire for the inherited
            // Background, BorderBrush, Padding and BorderThickness properties.
            switch (e.Property.Name)
            {
                case "Background":
                case "BorderBrush":
                {
                    // Reruns on every Background or BorderBrush change, so setting differing
                    // brushes restores the Padding and BorderThickness assigned on the control.
                    PreventBorderBackgroundCornerHoles();
                    break;
                }

                case "Padding":
                case "BorderThickness":
                {
                    // This also runs when PreventBorderBackgroundCornerHoles changes Padding or
                    // BorderThickness, so the compensation follows those adjustments.
                    UpdateBorderThicknessCompensation();
                    break;
                }
            }
        }

        /// <summary>
        /// Checks whether both brushes are solid and the same color. If so, it moves the border
        /// width into Padding and sets BorderThickness to zero. For example, BorderThickness 2 with
        /// Padding 0 becomes Padding 2 with BorderThickness 0. Any non-solid brush goes to the
        /// restore branch. SetCurrentValue changes the effective value without replacing local
        /// values or bindings, which is what lets RestoreBaseValue undo it.
        /// </summary>
        private void PreventBorderBackgroundCornerHoles()
        {
            var backgroundBrush = Background as SolidColorBrush;
            var borderBrush = BorderBrush as SolidColorBrush;

            if (backgroundBrush != null && borderBrush != null && backgroundBrush.Color == borderBrush.Color)
            {
                // Only an all-zero Padding is replaced. A non-zero Padding is kept as it is, while
                // BorderThickness is still set to zero.
                if (Padding.Left == 0 && Padding.Top == 0 && Padding.Right == 0 && Padding.Bottom == 0)
                {
                    SetCurrentValue(PaddingProperty, BorderThickness);
                }
                SetCurrentValue(BorderThicknessProperty, new Thickness());
            }
            else
            {
                // Explicit Padding or BorderThickness settings are restored whenever the brushes
                // differ.
                RestoreBaseValue(PaddingProperty);
                RestoreBaseValue(BorderThicknessProperty);
            }
        }

        /// <summary>
        /// Undoes a SetCurrentValue override according to the property's local entry. With no local
        /// value, ClearValue falls back to the style or default value. A local Thickness is written
        /// back, which replaces the current value. Any other local entry, such as a binding
        /// expression, is re-evaluated through InvalidateProperty.
        /// </summary>
        private void RestoreBaseValue(DependencyProperty property)
        {
            object localValue = ReadLocalValue(property);
            if (localValue == DependencyProperty.UnsetValue)
            {
                ClearValue(property);
            }
            else if (localValue is Thickness)
            {
                SetValue(property, localValue);
            }
            else
            {
                InvalidateProperty(property);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Captured before the popup adjustment below, so the stored value is the margin before
            // shadow space was added.
            originalMargin = Margin;
            UpdateClipBehavior(ClipToBounds);
            UpdateMarginWhenDirectParentIsPopup();
        }

        /// <summary>
        /// Applies only when the logical parent's type is exactly Popup; a subclass of Popup does
        /// not match. With both the drop shadow and ClipToBounds on, the bottom, left and right
        /// margins are raised to at least the shadow depths, larger margins are kept, and the top
        /// is never changed. For example, with a side depth of 5, a Left margin of 2 becomes 5
        /// while a Left margin of 8 stays 8.
        /// </summary>
        private void UpdateMarginWhenDirectParentIsPopup()
        {
            if ((Parent != null) && (Parent.GetType() == typeof (Popup)))
            {
                if (UseDropShadowEffect && ClipToBounds)
                {
                    double borderPadding = TelvimexDropShadow.GetSideShadowDepth();
                    double bottomPadding = TelvimexDropShadow.GetBottomShadowDepth();

                    Thickness newMargin = Margin;

                    if (Margin.Bottom < bottomPadding)
                    {
                        newMargin.Bottom = bottomPadding;
                    }

                    if (Margin.Left < borderPadding)
                    {
                        newMargin.Left = borderPadding;
                    }

                    if (Margin.Right < borderPadding)
                    {
                        newMargin.Right = borderPadding;
                    }

                    // This assigns a local Margin value, which replaces any margin coming from a
                    // style.
                    Margin = newMargin;
                }
                else if (IsLoaded)
                {
                    // Restores the margin from load time. Before Loaded, originalMargin is not
                    // captured yet, so the margin is left as it is.
                    Margin = originalMargin;
                }
            }
        }

        /// <summary>
        /// Shrinks each corner separately with GetInnerFocusRadius. The clip is then rebuilt,
        /// because its shape depends on CornerRadius.
        /// </summary>
        private void UpdateFocusCornerRadius()
        {
            FocusCornerRadius = new CornerRadius(
                GetInnerFocusRadius(CornerRadius.TopLeft),
                GetInnerFocusRadius(CornerRadius.TopRight),
                GetInnerFocusRadius(CornerRadius.BottomRight),
                GetInnerFocusRadius(CornerRadius.BottomLeft));

            UpdateClipBehavior(ClipToBounds);
        }

        /// <summary>
        /// With no template part yet, the call does nothing. The clip is applied again later by
        /// Loaded or by a property callback.
        /// </summary>
        private void UpdateClipBehavior(bool clip)
        {
            if (mainBorder != null)
            {
                if (clip)
                {
                    // The handler is removed before it is added, so repeated calls subscribe
                    // OnSizeChanged only once.
                    SizeChanged -= OnSizeChanged;
                    SizeChanged += OnSizeChanged;
                    UpdateClippingGeometry();
                }
                else
                {
                    SizeChanged -= OnSizeChanged;
                    // Removing a handler that is not subscribed has no effect, so turning clipping
                    // off twice is harmless.
                    mainBorder.Clip = null;
                }
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            UpdateClippingGeometry();
        }

        /// <summary>
        /// The clip rectangle starts at the origin and uses the control's full ActualWidth and
        /// ActualHeight, with no border-thickness inset. Radii that differ by less than 0.001 count
        /// as uniform: 4, 4, 4 and 4.0005 give a rounded rectangle with radius 4.
        /// </summary>
        private void UpdateClippingGeometry()
        {
            if (Math.Abs(CornerRadius.BottomLeft - CornerRadius.BottomRight) < 0.001 &&
                Math.Abs(CornerRadius.TopLeft - CornerRadius.TopRight) < 0.001 &&
                Math.Abs(CornerRadius.TopLeft - CornerRadius.BottomLeft) < 0.001) // is uniform
            {
                double radius = CornerRadius.TopLeft;

                mainBorder.Clip = new RectangleGeometry(new Rect(new Size(ActualWidth, ActualHeight)), radius, radius);
            }
            else
            {
                mainBorder.Clip = GetNonUniformClippingGeometry(new Rect(new Size(ActualWidth, ActualHeight)),
                    CornerRadius);
            }
        }

        /// <summary>
        /// Each side becomes the negative of the smaller of its border thickness and padding. For
        /// example, BorderThickness 2 with Padding 1 gives -1, and BorderThickness 0 gives 0.
        /// </summary>
        private void UpdateBorderThicknessCompensation()
        {
            BorderThicknessCompensation = new Thickness(
                -Math.Min(BorderThickness.Left, Padding.Left),
                -Math.Min(BorderThickness.Top, Padding.Top),
                -Math.Min(BorderThickness.Right, Padding.Right),
                -Math.Min(BorderThickness.Bottom, Padding.Bottom));
        }

        /// <summary>
        /// L is read from VsgParameterMapping.Instance on every call. The result is the outer
        /// radius minus 1.75 × L, clamped at zero. For example, with L = 2 an outer radius of 5
        /// gives 1.5, and an outer radius of 3 gives 0.
        /// </summary>
        private static double GetInnerFocusRadius(double outerRadius)
        {
            double L = VsgParameterMapping.Instance.L;
            return Math.Max(outerRadius - 1.75 * L, 0);
        }

        /// <summary>
        /// The arc size is the outer radius itself, so the clipping arcs match the border's own
        /// corners.
        /// </summary>
        private static double GetClippingRadius(double outerRadius)
        {
            return outerRadius;
        }

        /// <summary>
        /// Draws one closed, filled, clockwise figure. It starts on the left edge below the
        /// top-left corner and uses four 90-degree corner arcs joined by three straight edges. The
        /// figure's automatic close adds the final left edge. The stream geometry is frozen and
        /// then wrapped in the returned PathGeometry.
        /// </summary>
        private static PathGeometry GetNonUniformClippingGeometry(Rect rect, CornerRadius cornerRadius)
        {
            StreamGeometry geometry = new StreamGeometry();

            PathGeometry uiElementClip = new PathGeometry();

            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(rect.TopLeft + new Vector(0, cornerRadius.TopLeft), true, true);
                context.ArcTo(new Point(rect.TopLeft.X + cornerRadius.TopLeft, rect.TopLeft.Y),
                    new Size(GetClippingRadius(cornerRadius.TopLeft), GetClippingRadius(cornerRadius.TopLeft)), 90, false,
                    SweepDirection.Clockwise, true, true);
                context.LineTo(rect.TopRight - new Vector(cornerRadius.TopRight, 0), true, true);
                context.ArcTo(new Point(rect.TopRight.X, rect.TopRight.Y + cornerRadius.TopRight),
                    new Size(GetClippingRadius(cornerRadius.TopRight), GetClippingRadius(cornerRadius.TopRight)), 90, false,
                    SweepDirection.Clockwise, true, true);
                context.LineTo(rect.BottomRight - new Vector(0, cornerRadius.BottomRight), true, true);
                context.ArcTo(new Point(rect.BottomRight.X - cornerRadius.BottomRight, rect.BottomRight.Y),
                    new Size(GetClippingRadius(cornerRadius.BottomRight), GetClippingRadius(cornerRadius.BottomRight)), 90,
                    false, SweepDirection.Clockwise, true, true);
                context.LineTo(rect.BottomLeft + new Vector(cornerRadius.BottomLeft, 0), true, true);
                context.ArcTo(new Point(rect.BottomLeft.X, rect.BottomLeft.Y - cornerRadius.BottomLeft),
                    new Size(GetClippingRadius(cornerRadius.BottomLeft), GetClippingRadius(cornerRadius.BottomLeft)), 90, false,
                    SweepDirection.Clockwise, true, true);
            }

            geometry.Freeze();

            uiElementClip.AddGeometry(geometry);

            return uiElementClip;
        }

        /// <summary>
        /// Toggling the shadow can add the popup margins or restore the margin captured at Loaded.
        /// </summary>
        private static void OnUseDropShadowChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var telvimexBorder = obj as TelvimexBorderBase;
            if (telvimexBorder != null)
            {
                telvimexBorder.UpdateMarginWhenDirectParentIsPopup();
            }
        }

        private static void OnCornerRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var telvimexBorder = obj as TelvimexBorderBase;
            if (telvimexBorder != null)
            {
                telvimexBorder.UpdateFocusCornerRadius();
            }
        }

        /// <summary>
        /// The clip is updated before the margin because ClipToBounds affects both: it turns the
        /// main border's clip on or off, and it is also one of the two conditions for popup shadow
        /// margins.
        /// </summary>
        private static void OnClipToBoundsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var telvimexBorder = obj as TelvimexBorderBase;
            if (telvimexBorder != null)
            {
                telvimexBorder.UpdateClipBehavior(telvimexBorder.ClipToBounds);
                telvimexBorder.UpdateMarginWhenDirectParentIsPopup();
            }
        }
    }
}
