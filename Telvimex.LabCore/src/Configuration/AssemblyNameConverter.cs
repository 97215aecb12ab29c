using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Reflection;

namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Converts an assembly name configuration propertey to the string representation.
    /// </summary>
    public class AssemblyNameConverter : ConfigurationConverterBase
    {
        /// <summary>
        /// Converts the given value object to the specified type.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null, empty or non-string input yields null instead of an exception.
            AssemblyName assemblyName = null;

            var stringValue = value as string;
            if (!string.IsNullOrEmpty(stringValue))
            {
                // A malformed name makes AssemblyName throw, which surfaces as a configuration
                // error.
                assemblyName = new AssemblyName(stringValue);
            }

            return assemblyName;
        }

        /// <summary>
        /// Converts the given value object to the specified type.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Checks value, not destinationType, despite the argument name passed to the guard.
            Guard.ArgumentIsAssignable(typeof(AssemblyName), value, "destinationType");

            var assemblyName = string.Empty;

            var assembly = value as AssemblyName;
            if (assembly != null)
            {
                // FullName also includes version, culture and public key token when they are
                // known.
                assemblyName = assembly.FullName;
            }

            // A value that is not an AssemblyName falls through to an empty string.
            return assemblyName;
        }
    }
}
