/*
 * Holds a static, case-insensitive table of named fonts, which is filled at type initialization
 * with built-ins and then with whatever CUIConfiguration adds, and serves lookups and a sorted
 * name list from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telvimex.DMCore.CUI.Configuration;

namespace Telvimex.DMCore.CUI {
	public struct CUIFont {
		private static IDictionary<string, Font> fFontDefinitions = LoadFontDefinitions();

		private static IDictionary<string, Font> LoadFontDefinitions() {
			fFontDefinitions = new Dictionary<string, Font>(StringComparer.OrdinalIgnoreCase);
			AddFontDefinition("Default", new Font("Arial", 11));
			AddFontDefinition("WorkingArea", new Font("Arial", 11));
			AddFontDefinition("Edit", new Font("Courier New", 11));
			AddFontDefinition("Button", new Font("Arial", 11));
			AddFontDefinition("TabHeader", new Font("Arial", 16));
			AddFontDefinition("SubTabHeader", new Font("Arial", 14));
			AddFontDefinition("GlobalButton", new Font("Arial", 8));
			
			CUIConfiguration.AddFontDefinitions();

			return fFontDefinitions;
		}

		public static void AddFontDefinition(string name, Font font) {
			if (fFontDefinitions.ContainsKey(name)) {
				fFontDefinitions[name] = font;
			} else {
				fFontDefinitions.Add(name, font);
			}
		}

		/// <summary>
		/// Returns null for a null, empty or unregistered name; otherwise it returns the stored
		/// Font instance itself, shared by all callers.
		/// </summary>
		public static Font FromName(string name) {
			Font font = null;
			if (!string.IsNullOrEmpty(name)) {
				if (fFontDefinitions.ContainsKey(name)) {
					font = fFontDefinitions[name];
				}
			}
			return font;
		}

		public static string[] GetFontNames() {
			List<string> fonts = new List<string>(fFontDefinitions.Keys);
			fonts.Sort();
			// "None" is inserted after sorting, so it stays first whatever the other names are.
			fonts.Insert(0, "None");

			return fonts.ToArray();
		}
	}

}
