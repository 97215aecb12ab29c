/*
 * Keeps a static, case-insensitive table of named CUI colours and converts between names and Color
 * values. The table is built once, during type initialization: first the built-in colours, then
 * the colours from the configuration, which go through AddColorDefinition and so replace built-ins
 * of the same name. FromName looks a name up in the table first and only then reads it as an HTML
 * colour. ToString goes the other way and returns the first name whose value matches. The named
 * properties call FromName on every read, so they return the values of any replacements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Telvimex.DMCore.CUI.Configuration;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// The named colours of the CUI (see <see cref="CUIColors"/>). Built-in definitions come first,
    /// colours from the configuration file replace or add to them.
    /// </summary>
    public struct CUIColor
    {
        /// <summary>
        /// The loader assigns the field itself, because AddColorDefinition, including calls from
        /// CUIConfiguration, writes into it during static initialization.
        /// </summary>
        private static IDictionary<string, Color> fColorDefinitions = LoadColorDefinitions();

        private static IDictionary<string, Color> LoadColorDefinitions()
        {
            // Case-insensitive, so FromName("white") and FromName("WHITE") find the same entry,
            // and a configured colour replaces a built-in even when its name is cased differently.
            fColorDefinitions = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase);
            // Built-in values as red, green and blue bytes with full alpha; a later
            // AddColorDefinition with the same name overwrites them.
            AddColorDefinition(CUIColors.White, Color.FromArgb(0xFF, 0xFF, 0xFF));
            AddColorDefinition(CUIColors.Black, Color.FromArgb(0x00, 0x00, 0x00));
            AddColorDefinition(CUIColors.Gray, Color.FromArgb(0xD4, 0xD0, 0xC8));
            AddColorDefinition(CUIColors.MiddleGray, Color.FromArgb(0xB0, 0xB0, 0xB0));
            AddColorDefinition(CUIColors.BackgroundBlue, Color.FromArgb(0xF0, 0xF0, 0xF0));
            AddColorDefinition(CUIColors.BackgroundBlue1, Color.FromArgb(0xE9, 0xEC, 0xF6));
            AddColorDefinition(CUIColors.BackgroundBlue2, Color.FromArgb(0xE2, 0xE7, 0xF1));
            AddColorDefinition(CUIColors.BackgroundBlue3, Color.FromArgb(0xDB, 0xE2, 0xEC));
            AddColorDefinition(CUIColors.BackgroundBlue4, Color.FromArgb(0xD4, 0xDD, 0xE7));
            AddColorDefinition(CUIColors.MiddleBlue, Color.FromArgb(0xB0, 0xB4, 0xCA));
            AddColorDefinition(CUIColors.SelectBlue, Color.FromArgb(0xB7, 0xBB, 0xCC));
            AddColorDefinition(CUIColors.IceBlue, Color.FromArgb(0xCB, 0xD1, 0xE0));
            AddColorDefinition(CUIColors.DarkBlue, Color.FromArgb(0xA7, 0xAF, 0xBE));
            AddColorDefinition(CUIColors.LightGray, Color.FromArgb(0xDC, 0xDC, 0xDC));
            AddColorDefinition(CUIColors.Green, Color.FromArgb(0x46, 0x50, 0x46));
            AddColorDefinition(CUIColors.Yellow, Color.FromArgb(0x98, 0x96, 0x32));
            AddColorDefinition(CUIColors.Red, Color.FromArgb(0x50, 0x00, 0x00));
            AddColorDefinition(CUIColors.LightGreen, Color.FromArgb(0x93, 0xD5, 0x71));
            AddColorDefinition(CUIColors.LightYellow, Color.FromArgb(0xED, 0xDD, 0x45));
            AddColorDefinition(CUIColors.LightRed, Color.FromArgb(0xF7, 0x3D, 0x3D));
            AddColorDefinition(CUIColors.MediumGray, Color.FromArgb(0x9B, 0x9B, 0x9B));
            AddColorDefinition(CUIColors.DarkGreen, Color.FromArgb(0x2A, 0x5B, 0x2D));
            AddColorDefinition(CUIColors.DarkYellow, Color.FromArgb(0x53, 0x4F, 0x00));
            AddColorDefinition(CUIColors.DarkRed, Color.FromArgb(0x59, 0x00, 0x00));
            AddColorDefinition(CUIColors.LighterGreen, Color.FromArgb(0xB4, 0xE7, 0x8C));
            AddColorDefinition(CUIColors.LighterYellow, Color.FromArgb(0xFD, 0xFC, 0x4A));
            AddColorDefinition(CUIColors.LighterRed, Color.FromArgb(0xEC, 0x7A, 0x64));
            AddColorDefinition(CUIColors.LightBlue, Color.FromArgb(0xB6, 0xBD, 0xCC));
            AddColorDefinition(CUIColors.DarkestGreen, Color.FromArgb(0x0C, 0x49, 0x1E));

            // This runs after the built-in colours, so configured colours with the same name
            // replace them.
            CUIConfiguration.AddColorDefinitions();

            return fColorDefinitions;
        }

        /// <summary>
        /// Public, so colours can also be added or replaced after initialization. The indexer
        /// overwrites an existing name instead of throwing, and a null name throws
        /// ArgumentNullException.
        /// </summary>
        public static void AddColorDefinition(string name, Color color)
        {
            fColorDefinitions[name] = color;
        }

        /// <summary>
        /// The colour of a CUI colour name; other names are read as HTML colours ("#B0B4CA",
        /// "Red"). A null, empty or unreadable name gives Color.Empty.
        /// </summary>
        public static Color FromName(string name)
        {
            Color color = Color.Empty;
            // A name equal to CUIColors.Empty, in any casing, means no colour; this is also the
            // name ToString writes for Color.Empty, so the pair reads back unchanged.
            if (!string.IsNullOrEmpty(name) && !string.Equals(name, CUIColors.Empty, StringComparison.OrdinalIgnoreCase))
            {
                // A CUI name comes before an HTML colour of the same spelling, so a configured or
                // built-in name hides the HTML colour.
                if (!fColorDefinitions.TryGetValue(name, out color))
                {
                    try
                    {
                        // FromHtml reads "#RRGGBB" and known colour names. Text it cannot read
                        // gives Color.Empty; exceptions of any other type still propagate.
                        color = ColorTranslator.FromHtml(name);
                    }
                    catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
                    {
                        color = Color.Empty;
                    }
                }
            }
            return color;
        }

        /// <summary>
        /// The CUI name of a colour, or its HTML form ("#RRGGBB") when no CUI colour has its value;
        /// FromName reads both back.
        /// </summary>
        public static string ToString(Color color)
        {
            // Empty maps to the CUIColors.Empty name, which FromName turns back into Color.Empty.
            if (color.IsEmpty)
            {
                return CUIColors.Empty;
            }
            foreach (KeyValuePair<string, Color> definition in fColorDefinitions)
            {
                // Compares ARGB values and ignores how the Color was made, so Color.White matches
                // the built-in White entry (FF, FF, FF with full alpha). When several names share
                // a value, the first one met in the dictionary wins.
                if (definition.Value.ToArgb() == color.ToArgb())
                {
                    return definition.Key;
                }
            }
            // A known colour that is not in the table gives its own name, for example "Orange";
            // any other colour gives six hex digits. Alpha is dropped, so (128, 0x12, 0x34, 0x56)
            // becomes "#123456" and reads back opaque.
            return color.IsNamedColor ? color.Name : string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        public static string[] GetColorNames()
        {
            // A sorted copy of the names, compared with the default string comparer.
            List<string> colors = new List<string>(fColorDefinitions.Keys);
            colors.Sort();
            return colors.ToArray();
        }

        /// <summary>
        /// Each property looks its colour up on every read and does not cache it.
        /// </summary>
        public static Color White { get { return FromName(CUIColors.White); } }
        public static Color Black { get { return FromName(CUIColors.Black); } }
        public static Color Gray { get { return FromName(CUIColors.Gray); } }
        public static Color MiddleGray { get { return FromName(CUIColors.MiddleGray); } }
        public static Color BackgroundBlue { get { return FromName(CUIColors.BackgroundBlue); } }
        public static Color BackgroundBlue1 { get { return FromName(CUIColors.BackgroundBlue1); } }
        public static Color BackgroundBlue2 { get { return FromName(CUIColors.BackgroundBlue2); } }
        public static Color BackgroundBlue3 { get { return FromName(CUIColors.BackgroundBlue3); } }
        public static Color BackgroundBlue4 { get { return FromName(CUIColors.BackgroundBlue4); } }
        public static Color MiddleBlue { get { return FromName(CUIColors.MiddleBlue); } }
        public static Color SelectBlue { get { return FromName(CUIColors.SelectBlue); } }
        public static Color IceBlue { get { return FromName(CUIColors.IceBlue); } }
        public static Color DarkBlue { get { return FromName(CUIColors.DarkBlue); } }
        public static Color LightGray { get { return FromName(CUIColors.LightGray); } }
        public static Color Green { get { return FromName(CUIColors.Green); } }
        public static Color Yellow { get { return FromName(CUIColors.Yellow); } }
        public static Color Red { get { return FromName(CUIColors.Red); } }
        public static Color LightGreen { get { return FromName(CUIColors.LightGreen); } }
        public static Color LightYellow { get { return FromName(CUIColors.LightYellow); } }
        public static Color LightRed { get { return FromName(CUIColors.LightRed); } }
        public static Color MediumGray { get { return FromName(CUIColors.MediumGray); } }
        public static Color DarkGreen { get { return FromName(CUIColors.DarkGreen); } }
        public static Color DarkYellow { get { return FromName(CUIColors.DarkYellow); } }
        public static Color DarkRed { get { return FromName(CUIColors.DarkRed); } }
        public static Color LighterGreen { get { return FromName(CUIColors.LighterGreen); } }
        public static Color LighterYellow { get { return FromName(CUIColors.LighterYellow); } }
        public static Color LighterRed { get { return FromName(CUIColors.LighterRed); } }
        public static Color LightBlue { get { return FromName(CUIColors.LightBlue); } }
        public static Color DarkestGreen { get { return FromName(CUIColors.DarkestGreen); } }
    }
}
