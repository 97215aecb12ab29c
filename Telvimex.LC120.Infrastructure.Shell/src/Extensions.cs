/*
 * Shortens a path string to fit a pixel size in a font by letting WinForms replace middle folders
 * with an ellipsis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvimex.LC120.Infrastructure.Shell
{
    internal static class Extensions
    {
        public static string ShortPath(this string longVersion, Size maxSize, Font usedFont)
        {
            // MeasureText with ModifyString writes the shortened text into the string it is given,
            // so a separate copy is passed and the caller's string is left unchanged.
            string pathString = string.Copy(longVersion);

            TextRenderer.MeasureText(pathString, usedFont,
                           maxSize, TextFormatFlags.PathEllipsis |
                           TextFormatFlags.ModifyString);

            // The shortened text ends at the first null character and may be followed by leftover
            // characters, so only the part before it is returned.
            String[] parts = pathString.Split('\0');
            return parts.Length > 0 ? parts[0] : pathString;
        }
    }
}
