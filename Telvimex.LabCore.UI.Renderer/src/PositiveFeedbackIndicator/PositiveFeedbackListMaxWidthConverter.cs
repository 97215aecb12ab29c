namespace Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Telvimex.LabCore.UI.Parameterization.Mapping;

    /// <summary>
    /// Converts the PositiveFeedbackIndicator's window with the layout independent svs parameter. The Svs parameter 
    /// specifies the space between the window border and inner content. Therfore the window is substracted by 2*Svs.
    /// </summary>
    public class PositiveFeedbackListMaxWidthConverter : IValueConverter
    {
        #region Implementation of IValueConverter
        /// <summary>
        /// Converts the  <see cref="T:System.Windows.Controls.StackPanel"/> actual with minus two times
        /// the svs value.
        /// </summary>
        /// <returns>
        /// This method returns the actual with minus two times the svs value.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // calculate new width value
            double svsValue = VsgParameterMapping.Instance.Svs;
            // The bound value must be a boxed double or the cast throws. Example: width 300 with
            // Svs 10 gives 280.
            double maxValue = (double)value - (2 * svsValue);
            
            // check for initialization phase
            if (!(maxValue > 0))
            {
                // Zero, negative and NaN results all fail the test, for example a width of 0
                // before the first layout. The input is then returned unchanged.
                return value;
            }

            return maxValue;
        }

        /// <summary>
        /// Only one-way bindings can use this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
