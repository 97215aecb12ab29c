using System;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer
{
    /// <summary>
    /// Utilities class used to visualize input for the Analyzer
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        ///  Get a "strong typed casted" Parameter value
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="defaultValue"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public static T GetParameterNullCheck<T>(this Curve curve, T defaultValue, ParameterTemplate template)
        {
            // Any exception from the lookup or the conversion, including a null curve or template,
            // is swallowed and the default returned, so callers cannot tell a missing parameter
            // from a bad value.
            try
            {
                return GetParameter<T>(curve, template);   
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Get a "strong typed casted" Parameter value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="curve"></param>
        /// <param name="template">The ParameterTemplate that shall be fetched from the parameter list.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when the either <paramref name="curve"/> or <paramref name="template"/> are null 
        /// </exception>
        /// <exception cref="System.Exception">
        /// Thrown when the <paramref name="ParameterTemplate.FullName"/> is not a valid "path" within the <see cref="Curve"/> 
        /// </exception>
        /// <returns>the "strong typed casted" Parameter value</returns>
        public static T GetParameter<T>(this Curve curve, ParameterTemplate template)
        {
            if (curve == null)
            {
                throw new ArgumentNullException("curve");
            }
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            // A missing path or a null Value surfaces here before the conversion block, so it is
            // not wrapped in the FormatException below.
            object par = curve.GetParameter(template).Value;

            try
            {
                // Primitive targets go through Convert with the invariant culture so "1.5" parses
                // the same on every machine; the double cast through object is needed because T is
                // not known to be int at compile time.
                if (typeof (T) == typeof (int))
                {
                    return (T) (object) Convert.ToInt32(par, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (typeof (T) == typeof (double))
                {
                    return (T) (object) Convert.ToDouble(par, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (typeof (T) == typeof (string))
                {
                    return (T) (object) Convert.ToString(par, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (typeof(T) == typeof(DateTime))
                {
                    return (T) (object) Convert.ToDateTime(par, System.Globalization.CultureInfo.InvariantCulture);
                }
                // Other types get a plain unboxing cast, so the stored value must already be
                // exactly of type T; an int stored for a long target fails here.
                return (T) par;
            }
            catch (Exception ex)
            {
                // Every conversion failure becomes a FormatException naming the parameter path;
                // the inner exception is not attached, only its message.
                throw new FormatException("Couldn't cast parameter '" + template.FullName + "' for curve. " + ex.Message);
            }
        }

        /// <summary>
        /// Get a "strong typed casted" Parameter value. The parameter Template will be constructed automatically.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="curve"></param>
        /// <param name="parametername"></param>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// Thrown when the constructed ParameterTemplate is not a valid "path" within the <see cref="Curve"/>
        /// </exception>
        /// <returns>the strong typed casted Parameter value</returns>
        public static T GetParameter<T>(this Curve curve, params string[] parametername)
        {
            // The template is built from the path segments and the requested type T.
            return GetParameter<T>(curve, new ParameterTemplate(parametername, typeof(T)));
        }

        /// <summary>
        /// Get a "strong typed casted" Parameter value. The name will be constructed automatically.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="curve"></param>
        /// <param name="defaultValue"></param>
        /// <param name="parametername"></param>
        /// <returns></returns>
        public static T GetParameterNullCheck<T>(this Curve curve, T defaultValue, params string[] parametername)
        {
            try
            {
                return GetParameter<T>(curve, parametername);
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }
    }
}
