/*
 * Expands environment variables in a configuration value. Non-string or blank values are returned
 * unchanged; a string is expanded only when it contains a '%'.
 */
using System;
using System.Text;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.Configuration
{
    internal static class VariableReplace
    {
        public static object ExpandVariables(this object obj)
        {
            String text = obj as String;
            if (String.IsNullOrWhiteSpace(text))
                return obj;

            if (text.Contains("%"))
            {
                ExpandEnvironmentVariables(ref text);
            }

            return text;
        }

        private static void ExpandEnvironmentVariables(ref String text)
        {
            StringBuilder traceText = new StringBuilder(text);
            traceText.Append("=");

            String current = String.Empty;
            // Expansion repeats so that a variable whose value itself holds %NAME% is also
            // resolved; for example, with A set to %B% and B set to x, "%A%" becomes "%B%" and
            // then "x". The current != text test ends the loop when a pass changes nothing, as
            // happens with an undefined variable.
            while (text.Contains("%") && current != text)
            {
                current = text;
                text = Environment.ExpandEnvironmentVariables(text);
            }
            traceText.Append(text);

            Tracer.Create("ExpandEnvironmentVariables").Debug(traceText.ToString());
        }
    }
}
