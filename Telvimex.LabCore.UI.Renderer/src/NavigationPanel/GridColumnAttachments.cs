using System.Windows;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
    using System.Linq.Expressions;
    using System.Windows.Controls;

    /// <summary>
    /// The grid column attachments.
    /// </summary>
    public static class GridColumnAttachments
    {
        /// <summary>
        /// The column width property.
        /// </summary>
        public static readonly DependencyProperty ColumnWidthProperty =
            DependencyProperty.RegisterAttached(
                "ColumnWidth", 
                typeof(double), 
                typeof(GridColumnAttachments), 
                new PropertyMetadata(OnColumnWidthChanged));

        /// <summary>
        /// The is animated property.
        /// </summary>
        public static readonly DependencyProperty IsAnimatedProperty =
            DependencyProperty.RegisterAttached(
                "IsAnimated", typeof(bool), typeof(GridColumnAttachments), new PropertyMetadata(false));

        #region Public Methods and Operators

        /// <summary>
        /// The set is animated.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetIsAnimated(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(IsAnimatedProperty, value);
        }

        /// <summary>
        /// The get is animated.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The get is animated.
        /// </returns>
        public static bool GetIsAnimated(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)element.GetValue(IsAnimatedProperty);
        }

        /// <summary>
        /// Gets the column width.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        public static double GetColumnWidth(DependencyObject dependencyObject)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);

            return (double)dependencyObject.GetValue(ColumnWidthProperty);
        }

        /// <summary>
        /// Sets the column width.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="value">The value.</param>
        public static void SetColumnWidth(DependencyObject dependencyObject, double value)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);
            dependencyObject.SetValue(ColumnWidthProperty, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on column width changed.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void OnColumnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only valid on a ColumnDefinition; attaching it to any other element throws an
            // InvalidCastException on the first change.
            var columnDefinition = (ColumnDefinition)d;
            // Animated values are taken as pixels so a running animation gives exact widths;
            // otherwise the same number is a star weight, so 2 next to 1 takes two thirds of the
            // room. IsAnimated is read at change time, so switching it takes effect only on the
            // next width change.
            columnDefinition.Width = GetIsAnimated(d)
                                         ? new GridLength((double)e.NewValue, GridUnitType.Pixel)
                                         : new GridLength((double)e.NewValue, GridUnitType.Star);
        }

        #endregion
    }
}
