/*
 * Keeps a process-wide, case-insensitive table that maps button size names to pixel sizes. The
 * static field initializer runs LoadButtonSizeDefinitions once. That method seeds the built-in
 * sizes, then merges entries from the XML configuration, so a configured name replaces a built-in
 * one. FromName looks sizes up, AddButtonSizeDefinition adds or replaces entries at any later
 * time, and GetButtonSizeNames lists the names for selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// The <see cref="CUIButtonSize"/> structure provides methods needed to expose enumerations for the L7B UI specification.
    /// </summary>
    public struct CUIButtonSize
    {
        private static IDictionary<string, Size> LoadButtonSizeDefinitions()
        {
            // Assigned here, before the return value reaches the field, because
            // AddButtonSizeDefinition and the configuration merge below write through
            // fSizeDefinitions while the type is still initializing.
            fSizeDefinitions = new Dictionary<string, Size>(StringComparer.OrdinalIgnoreCase);

            Size defaultSize = new Size(108, 36);
            Size defaultWideSize = new Size(144, 36);
            // Ten percent above 120x40: integer math gives 120*110/100 = 132 and 40*110/100 = 44.
            Size largeSize = new Size(120*110/100, 40*110/100);
            Size GlobalButton100Size = new Size(100, 100);
            Size GlobalButton80Size = new Size(80, 80);
            Size GlobalButtonSize = new Size(72, 72);
            Size GlobalButton64Size = new Size(64, 64);
            Size GlobalButton50Size = new Size(50, 50);
            Size GlobalButton40Size = new Size(40, 40);

            AddButtonSizeDefinition("Default", defaultSize);
            AddButtonSizeDefinition("DefaultWide", defaultWideSize);
            AddButtonSizeDefinition("Large", largeSize);
            AddButtonSizeDefinition("GlobalButton100", GlobalButton100Size);
            AddButtonSizeDefinition("GlobalButton", GlobalButtonSize);
            AddButtonSizeDefinition("GlobalButton80", GlobalButton80Size);
            // Same 72x72 value as GlobalButton, so both names resolve alike.
            AddButtonSizeDefinition("GlobalButton72", GlobalButtonSize);
            AddButtonSizeDefinition("GlobalButton64", GlobalButton64Size);
            AddButtonSizeDefinition("GlobalButton50", GlobalButton50Size);
            AddButtonSizeDefinition("GlobalButton40", GlobalButton40Size);

            // Runs after the built-ins so configured sizes override them; with the ignore-case
            // comparer a configured "default" replaces "Default".
            Telvimex.DMCore.CUI.Configuration.CUIConfiguration.AddButtonSizeDefinitions();

            return fSizeDefinitions;
        }        
        /// <summary>
        /// Adds the button size definition.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="size">The size.</param>
        public static void AddButtonSizeDefinition(string name, Size size)
        {
            if (fSizeDefinitions.ContainsKey(name))
            {
                fSizeDefinitions[name] = size;
            }
            else
            {
                fSizeDefinitions.Add(name, size);
            }
        }
        /// <summary>
        /// Froms the name.
        /// </summary>
        /// <param name="name">A button sizes name.</param>
        public static Size FromName(string name)
        {
            // Size.Empty (0x0) is the result for null, empty or unregistered names.
            Size size = Size.Empty;

            if (!String.IsNullOrEmpty(name) && fSizeDefinitions.ContainsKey(name))
            {
                size = fSizeDefinitions[name];
            }

            return size;
        }
        /// <summary>
        /// Gets the array of button size names.
        /// </summary>
        /// <returns>The button size names.</returns>
        public static string[] GetButtonSizeNames()
        {
            List<string> sizeNames = new List<string>(fSizeDefinitions.Keys);
            sizeNames.Sort();
            // Added after sorting so it heads the list; "None" is not a key, so FromName returns
            // Size.Empty for it.
            sizeNames.Insert(0, "None");
            return sizeNames.ToArray();
        }

        // Private members
        private static IDictionary<string, Size> fSizeDefinitions = LoadButtonSizeDefinitions();
    }
}
