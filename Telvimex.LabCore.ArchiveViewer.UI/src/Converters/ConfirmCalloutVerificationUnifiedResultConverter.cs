using Telvimex.LabCore.ArchiveViewer.UI.Models;
using Telvimex.LabCore.ArchiveViewer.UI.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telvimex.LabCore.ArchiveViewer.UI.Converters
{
    /// <summary>
    /// Converter used to convert the unified verification result string to verification result string.
    /// </summary>
    public class ConfirmCalloutVerificationUnifiedResultConverter : IValueConverter
    {
        /// <summary>
        /// Convert the unified verification result string to verification result string.
        /// </summary>
        /// <param name="value">The unified verification result string.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Verification result string.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            // This switch merges validation outcomes and signature outcomes into one message,
            // reusing the labels of the two other converters so that the callout wording matches
            // them.
            switch ((VerificationUnifiedResult)value)
            {
                // None shares the Success label, so a result that was never set reads as success
                // in the callout.
                case VerificationUnifiedResult.None:
                    result = Labels.Success_String;
                    break;
                case VerificationUnifiedResult.Success:
                    result = Labels.Success_String;
                    break;
                case VerificationUnifiedResult.MaximumParts:
                    result = Labels.MoreThan99Parts_String;
                    break;
                case VerificationUnifiedResult.MaximumEntities:
                    result = Labels.MoreThan1MilionEntities;
                    break;
                case VerificationUnifiedResult.InvalidPackage:
                    result = Labels.InvalidPackage_String;
                    break;
                case VerificationUnifiedResult.NotSigned:
                    result = Labels.NoSignature_String;
                    break;
                case VerificationUnifiedResult.Invalid:
                    result = Labels.InvalidSignature_String;
                    break;
                case VerificationUnifiedResult.CertificateNotTrusted:
                    result = Labels.NotTrusted_String;
                    break;
                case VerificationUnifiedResult.InvalidParts:
                    result = Labels.InvalidParts_String;
                    break;
                case VerificationUnifiedResult.MinimumParts:
                    result = Labels.MinimumPartsAllowed_String;
                    break;
                case VerificationUnifiedResult.InvalidVersion:
                    result = Labels.InvalidArchiveVersion_String;
                    break;
                // Unknown values also read as success, so a new enum member with no case here is
                // shown as a success message.
                default:
                    return Labels.Success_String;
            }

            return result;
        }

        /// <summary>
        /// Convert from string to unified result, not supported.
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
            throw new NotImplementedException("There is no back convert.");
        }
    }
}
