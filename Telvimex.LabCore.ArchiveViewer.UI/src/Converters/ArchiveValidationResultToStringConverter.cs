using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.UI.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telvimex.LabCore.ArchiveViewer.UI.Converters
{
    /// <summary>
    /// Converter used to return the Arvhive validation result(result of trying to deserialize and exposes the data as application object,
    /// entry level checking of the package) as string.
    /// </summary>
    public class ArchiveValidationResultToStringConverter : IValueConverter
    {
        /// <summary>
        /// Convert the Arvhive validation result(result of trying to deserialize and exposes the data as application object,
        /// entry level checking of the package) as string.
        /// </summary>
        /// <param name="value">Archive validation result to be converted as string.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The archive verification result equivalent string.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // None maps to an empty string so that no message shows before validation has run;
            // every other value falls through to the switch below.
            if (value != null && (ArchiveValidationResult)value == ArchiveValidationResult.None)
            {
                return string.Empty;
            }

            // The unboxing cast assumes a boxed ArchiveValidationResult. A null value passes the
            // check above and then throws here, and a value of another type throws an invalid
            // cast.
            switch ((ArchiveValidationResult)value)
            {
                case ArchiveValidationResult.IndexFileNameDoesNotMatch:
                    return Labels.IndexFileNameDoesNotMatch_String;
                case ArchiveValidationResult.InvalidArchiveAge:
                    return Labels.InvalidArchiveAge_String;
                case ArchiveValidationResult.InvalidArchiveLocationFolder:
                    return Labels.InvalidArchiveLocationFolder_String;
                case ArchiveValidationResult.InvalidArchiveVersion:
                    return Labels.InvalidArchiveVersion_String;
                case ArchiveValidationResult.InvalidParts:
                    return Labels.InvalidParts_String;
                case ArchiveValidationResult.Supported:
                    return Labels.Supported_String;
                case ArchiveValidationResult.MaximumParts:
                    return Labels.MoreThan99Parts_String;
                case ArchiveValidationResult.MinimumParts:
                    return Labels.MinimumPartsAllowed_String;
                // Each new ArchiveValidationResult member needs a case here, or the binding throws
                // instead of showing text.
                default:
                    throw new NotImplementedException("The archive validation value" + value + "is not expected.");
            }
        }

        /// <summary>
        /// Convert from string to archive verification result, not supported.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Not supported exception in the case of calling this method.</returns>
        /// <exception cref="System.NotImplementedException">There is no back convert.
        /// </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // These converters only feed one-way bindings, so nothing is ever converted back.
            throw new NotImplementedException("There is no back convert.");
        }
    }
}
