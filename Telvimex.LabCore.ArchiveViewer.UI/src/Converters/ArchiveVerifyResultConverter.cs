using Telvimex.LabCore.ArchiveViewer.UI.Resources;
using Telvimex.LabCore.Security;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telvimex.LabCore.ArchiveViewer.UI.Converters
{
    /// <summary>
    /// Converter used to convert the verified package result returned by security layer as string.
    /// </summary>
    public class ArchiveVerifyResultConverter : IValueConverter
    {
        /// <summary>
        /// Convert the verified package result returned by security layer as string.
        /// </summary>
        /// <param name="value">The verified package result.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Validation result string equivalent.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The empty default is also what is returned for any VerifyResult value not listed
            // below, so unknown results show as blank text.
            string result = string.Empty;
            // The cast assumes a boxed VerifyResult. A null or differently typed value throws here
            // instead of falling to the default.
            switch ((VerifyResult)value)
            {
                case VerifyResult.Success:
                    result = Labels.Success_String;
                    break;
                case VerifyResult.NotSigned:
                    result = Labels.NoSignature_String;
                    break;
                case VerifyResult.Invalid:
                    result = Labels.InvalidSignature_String;
                    break;
                case VerifyResult.CertificateNotTrusted:
                    result = Labels.NotTrusted_String;
                    break;
                // Unlike the archive validation converter, an unexpected value yields an empty
                // string here and never throws.
                default:
                    return result;
            }

            return result;
        }

        /// <summary>
        /// Convert from string to Verification result, not supported.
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
