/*
 * Converts a UserAccessOperationModeType value to a bool that is true only for RestrictedLogOff,
 * for use in one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Renderer.AccessMode
{
   public class UserAccessOperationModeConverter : IValueConverter
   {
   	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
   	{
   	    // Unboxing assumes the value is this enum, so null or any other type throws.
   	    return (UserAccessOperationModeType) value == UserAccessOperationModeType.RestrictedLogOff;
   	}

   	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
   	{
   		throw new NotImplementedException();
   	}
   }
}
