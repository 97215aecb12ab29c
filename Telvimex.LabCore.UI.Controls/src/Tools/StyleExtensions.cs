namespace Telvimex.LabCore.UI.Controls.Tools {
    using System.Windows;
    using Telvimex.LabCore.UI.Controls.Controls;

    /// <summary>
    ///     Extension methods to manage lower level styles.
    /// </summary>
    public static class StyleExtensions {
        /// <summary>
        ///     The icon style dependency property.
        /// </summary>
        public static readonly DependencyProperty IconStyleProperty =
            DependencyProperty.RegisterAttached("IconStyle", typeof(Style), typeof(StyleExtensions), new PropertyMetadata(null));

        /// <summary>
        ///     The corner radius dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached(
                "CornerRadius", typeof(CornerRadius), typeof(StyleExtensions), new PropertyMetadata(new CornerRadius(0d, 0d, 0d, 0d)));

        /// <summary>
        ///     The framer opacity dependency property.
        /// </summary>
        public static readonly DependencyProperty FrameOpacityProperty =
            DependencyProperty.RegisterAttached("FrameOpacity", typeof(double), typeof(StyleExtensions), new PropertyMetadata(1.0));

        /// <summary>
        ///     Gets if the framer will use a drop shadow.
        /// </summary>
        public static readonly DependencyProperty UseDropShadowProperty =
            DependencyProperty.RegisterAttached("UseDropShadow", typeof(bool), typeof(StyleExtensions), new PropertyMetadata(false));

        /// <summary>
        ///     The use focus border dependency property.
        /// </summary>
        public static readonly DependencyProperty UseFocusBorderProperty =
            DependencyProperty.RegisterAttached("UseFocusBorder", typeof(bool), typeof(StyleExtensions), new PropertyMetadata(false));

        /// <summary>
        ///     The drop shadow visibility dependency property.
        /// </summary>
        public static readonly DependencyProperty DropShadowVisibilityProperty = DependencyProperty.RegisterAttached(
            "DropShadowVisibility",
            typeof(DropShadowVisibility),
            typeof(StyleExtensions),
            new PropertyMetadata(TelvimexDropShadow.GetDefaultShadowVisibility()));

        /// <summary>
        ///     The sensitive margin dependency property.
        /// </summary>
        public static readonly DependencyProperty SensitiveMarginProperty =
            DependencyProperty.RegisterAttached("SensitiveMargin", typeof(Thickness), typeof(StyleExtensions), new PropertyMetadata(default(Thickness)));

        /// <summary>
        ///     Sets the given sensitive margin within the element.
        /// </summary>
        /// <param name="element">
        ///     The element to set margin.
        /// </param>
        /// <param name="value">
        ///     The margin value to set.
        /// </param>
        public static void SetSensitiveMargin(DependencyObject element, Thickness value) {
            // Every accessor rejects a null element before touching the property store.
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(SensitiveMarginProperty, value);
        }

        /// <summary>
        ///     Returns the value of the sensitive margin within the element.
        /// </summary>
        /// <param name="element">
        ///     The element to get the margin value.
        /// </param>
        /// <returns>
        ///     SensitiveMargin of given element.
        /// </returns>
        public static Thickness GetSensitiveMargin(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // The value is unboxed straight to Thickness, which is sound because the property is
            // registered with that type and defaults to zero on every side.
            return (Thickness)element.GetValue(SensitiveMarginProperty);
        }

        /// <summary>
        ///     Sets the drop shadow visibility.
        /// </summary>
        /// <param name="element">
        ///     The element to set the drop shadow visibility value to.
        /// </param>
        /// <param name="value">
        ///     The drop shadow visibility value.
        /// </param>
        public static void SetDropShadowVisibility(this DependencyObject element, DropShadowVisibility value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(DropShadowVisibilityProperty, value);
        }

        /// <summary>
        ///     Gets the drop shadow visibility.
        /// </summary>
        /// <param name="element">
        ///     The element to get the drop shadow visibility value.
        /// </param>
        /// <returns>
        ///     The <see cref="DropShadowVisibility" />
        /// </returns>
        public static DropShadowVisibility GetDropShadowVisibility(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // The cast matches the registered type DropShadowVisibility.
            return (DropShadowVisibility)element.GetValue(DropShadowVisibilityProperty);
        }

        /// <summary>
        ///     Gets the style for the icon portion of the control.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <returns>
        ///     The icon style for the control.
        /// </returns>
        public static Style GetIconStyle(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // Null is the registered default, so an element with no icon style set returns null.
            return (Style)element.GetValue(IconStyleProperty);
        }

        /// <summary>
        ///     Sets the framer opacity.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <param name="value">
        ///     New value.
        /// </param>
        public static void SetFrameOpacity(DependencyObject element, double value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(FrameOpacityProperty, value);
        }

        /// <summary>
        ///     Sets the corner radius.
        /// </summary>
        /// <param name="element">
        ///     Element to get
        /// </param>
        /// <param name="value">
        ///     New value.
        /// </param>
        public static void SetCornerRadius(DependencyObject element, CornerRadius value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        ///     Gets the corner radius.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <returns>
        ///     The <see cref="CornerRadius" />.
        /// </returns>
        public static CornerRadius GetCornerRadius(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // Without a value set, all four corners are zero.
            return (CornerRadius)element.GetValue(CornerRadiusProperty);
        }

        /// <summary>
        ///     Sets the style for the icon portion of the control.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <param name="value">
        ///     The new value.
        /// </param>
        public static void SetIconStyle(DependencyObject element, Style value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IconStyleProperty, value);
        }

        /// <summary>
        ///     Gets the framer opacity.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <returns>
        ///     The framer opacity.
        /// </returns>
        public static double GetFrameOpacity(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // Without a value set the opacity is 1.0, fully opaque.
            return (double)element.GetValue(FrameOpacityProperty);
        }

        /// <summary>
        ///     Sets if the control will use a drop shadow.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <param name="value">
        ///     New value.
        /// </param>
        public static void SetUseDropShadow(DependencyObject element, bool value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(UseDropShadowProperty, value);
        }

        /// <summary>
        ///     Gets if the control will use a drop shadow.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <returns>
        ///     Whether the framer will use a drop shadow.
        /// </returns>
        public static bool GetUseDropShadow(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // Without a value set no drop shadow is used.
            return (bool)element.GetValue(UseDropShadowProperty);
        }

        /// <summary>
        ///     Sets if the control has the focus border.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <param name="value">
        ///     New value.
        /// </param>
        public static void SetUseFocusBorder(DependencyObject element, bool value) {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(UseFocusBorderProperty, value);
        }

        /// <summary>
        ///     Gets if the control has the focus border.
        /// </summary>
        /// <param name="element">
        ///     Element to get.
        /// </param>
        /// <returns>
        ///     True if the control has a focus border; otherwise false.
        /// </returns>
        public static bool GetUseFocusBorder(DependencyObject element) {
            Guard.ArgumentIsNotNull(element, () => element);
            // Without a value set no focus border is used.
            return (bool)element.GetValue(UseFocusBorderProperty);
        }
    }
}
