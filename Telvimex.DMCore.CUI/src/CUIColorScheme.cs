/*
 * Keeps a static, case-insensitive table of named background/foreground colour pairs and wraps one
 * selection from it as a CUIColorScheme whose Scheme name and BackColor/ForeColor stay in step.
 * Choosing a name copies its pair, and changing a colour looks the pair back up to a name, or to
 * Unknown. Config and ToString turn the selection into a single string, either a name or "[back;
 * fore]", and parse it back, and each real change raises Changed. ApplyTo pushes the colours onto
 * a control, and the designer classes in the second namespace list names and paint swatches from
 * the same table.
 */
namespace Telvimex.DMCore.CUI {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Telvimex.DMCore.CUI.Editors;
	using Telvimex.DMCore.CUI.Configuration;

	using DevExpress.Utils;

	[TypeConverter(typeof(CUIColorSchemeTypeConverter))]
	[Editor(typeof(CUIColorSchemeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class CUIColorScheme {

		#region constants ************************************************************************

		/// <summary>
		/// Marker name for a selection that matches no definition; the scheme editor draws it as a
		/// crossed box, and Config returns the default for it.
		/// </summary>
		internal const string Unknown = "Unknown";
		/// <summary>
		/// Null is the DefaultValue of Scheme and Config, and Config returns it for an Unknown or
		/// empty selection.
		/// </summary>
		internal const string ConfigurationDefault = null;

		#endregion

		#region class SchemeDefinition ***********************************************************
    /// <summary>
    /// Immutable pair stored per name; redefining a name swaps in a new object rather than editing
    /// the old one.
    /// </summary>
    private class SchemeDefinition {

      #region construction & destruction *******************************************************

      public SchemeDefinition(Color backColor, Color foreColor) {
        BackColor = backColor;
        ForeColor = foreColor;
      }

      #endregion

      public Color BackColor { get; private set; }
      public Color ForeColor { get; private set; }
    }

		#endregion

		#region member variables *****************************************************************

		/// <summary>
		/// Built during type initialization. LoadColorSchemeDefinitions assigns this field itself
		/// before adding entries, so AddColorSchemeDefinition already has a dictionary to write
		/// into, and it then returns that same instance.
		/// </summary>
		private static IDictionary<string, CUIColorScheme.SchemeDefinition> fSchemeDefinitions = LoadColorSchemeDefinitions();

		private string	fScheme;
		private Color		fForeColor;
		private Color		fBackColor;
		private EventHandler fChanged;

		#endregion

		#region static methods *******************************************************************
		
		private static IDictionary<string, SchemeDefinition> LoadColorSchemeDefinitions() {
			// Keys compare ignoring case, so "control.backgrounds" finds the "Control.Backgrounds"
			// entry.
			fSchemeDefinitions = new Dictionary<string, SchemeDefinition>(StringComparer.OrdinalIgnoreCase);

			AddColorSchemeDefinition("Control.Backgrounds",
				CUIColor.White, CUIColor.DarkBlue);
			AddColorSchemeDefinition("Control.DisabledColor", 
				CUIColor.MiddleGray, CUIColor.Black);
			AddColorSchemeDefinition("Control.ActiveTab",
				CUIColor.BackgroundBlue, CUIColor.Black);
			AddColorSchemeDefinition("Control.GroupLevel1",
				CUIColor.BackgroundBlue1, CUIColor.Black);
			AddColorSchemeDefinition("Control.GroupLevel2",
				CUIColor.BackgroundBlue2, CUIColor.Black);
			AddColorSchemeDefinition("Control.GroupLevel3",
				CUIColor.BackgroundBlue3, CUIColor.Black);
			AddColorSchemeDefinition("Control.ActivatableElement",
				CUIColor.MiddleBlue, CUIColor.White);
			AddColorSchemeDefinition("Control.SelectionColor",
				CUIColor.SelectBlue, CUIColor.Black);
			AddColorSchemeDefinition("Control.StatusFontColor",
				CUIColor.DarkBlue, CUIColor.White);
			AddColorSchemeDefinition("Control.UnselectedTab",
				CUIColor.LightGray, CUIColor.Black);
			AddColorSchemeDefinition("Control.BorderGray",
				CUIColor.MiddleGray, CUIColor.Black);

			AddColorSchemeDefinition("GlobalButton.Gray", 
				CUIColor.White, CUIColor.Gray);
			AddColorSchemeDefinition("GlobalButton.Green", 
				CUIColor.White, CUIColor.Green);
			AddColorSchemeDefinition("GlobalButton.Yellow", 
				CUIColor.White, CUIColor.Yellow);
			AddColorSchemeDefinition("GlobalButton.Red", 
				CUIColor.White, CUIColor.Red);

      AddColorSchemeDefinition("AlarmButton.Info",
        CUIColor.LighterGreen, CUIColor.DarkestGreen);
      AddColorSchemeDefinition("AlarmButton.Warn",
        CUIColor.LightYellow, CUIColor.DarkYellow);
      AddColorSchemeDefinition("AlarmButton.Error",
        CUIColor.LightRed, CUIColor.DarkRed);
			
			// Runs after the built-in entries exist, so anything registered here through
			// AddColorSchemeDefinition under one of those names replaces the built-in pair.
			CUIConfiguration.AddColorSchemeDefinitions();

			return fSchemeDefinitions;
		}
		
		/// <summary>
		/// Inserts or replaces: a second call with the same name, in any letter case, overwrites
		/// the earlier pair. Dictionary keys cannot be null, so a null name throws.
		/// </summary>
		public static void AddColorSchemeDefinition(string name, Color backColor, Color foreColor) {
			if (fSchemeDefinitions.ContainsKey(name)) {
				fSchemeDefinitions[name] = new SchemeDefinition(backColor, foreColor);
			} else {
				fSchemeDefinitions.Add(name, new SchemeDefinition(backColor, foreColor));
			}
		}

		/// <summary>
		/// Returns a sorted copy, so callers such as the scheme type converter hold an array that
		/// does not track later additions.
		/// </summary>
		public static string[] GetSchemeNames() {
			List<string> schemes = new List<string>(fSchemeDefinitions.Keys);
			schemes.Sort();

			return schemes.ToArray();
		}

		#endregion

		#region construction & destruction *******************************************************

		public CUIColorScheme() {

			fScheme = CUIColorScheme.Unknown;
			fBackColor = Color.Empty;
			fForeColor = Color.Empty;

		}
		
		/// <summary>
		/// The name is kept even when it is undefined, and both colours then stay Color.Empty; for
		/// example, new CUIColorScheme("Foo") reports Scheme "Foo" and ToString "Foo".
		/// </summary>
		public CUIColorScheme(string name) : this() {
			if (!string.IsNullOrEmpty(name)) {
				fScheme = name;
				if (fSchemeDefinitions.ContainsKey(name)) {
						SchemeDefinition definition = fSchemeDefinitions[name];
						this.fBackColor = definition.BackColor;
						this.fForeColor = definition.ForeColor;
				}
			}
		}

		#endregion

		#region properties ***********************************************************************
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("CUI Color scheme of the control")]
		[DefaultValue(CUIColorScheme.ConfigurationDefault)]
		[TypeConverter(typeof(CUISchemeTypeConverter))]
		[Editor(typeof(CUISchemeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Scheme {
			get { return fScheme; }
			set {
				// This comparison is case-sensitive although lookups are not, so changing only the
				// letter case still stores the new spelling and raises Changed.
				if (fScheme != value) {
					fScheme = value;
					// An undefined, null or empty name leaves the previous colours in place; only
					// the name changes.
					if (!string.IsNullOrEmpty(fScheme) && fSchemeDefinitions.ContainsKey(fScheme)) {
						SchemeDefinition definition = fSchemeDefinitions[fScheme];
						fBackColor = definition.BackColor;
						fForeColor = definition.ForeColor;
					}
					OnChanged();
				}
			}
		}

		[Description("ForeColor of the control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[TypeConverter(typeof(CUIColorTypeConverter))]
		[Editor(typeof(CUIColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color ForeColor {
			get { return fForeColor; }
			set {
				if (!object.Equals(fForeColor, value)) {
					fForeColor = value;
					// Recomputes the name from the pair, so a hand-picked colour that completes a
					// defined pair adopts that name, and any other pair becomes Unknown.
					fScheme = SchemeFromColors(fBackColor, fForeColor);
					OnChanged();
				}
			}
		}

		[Description("BackColor of the control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[TypeConverter(typeof(CUIColorTypeConverter))]
		[Editor(typeof(CUIColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackColor {
			get { return fBackColor; }
			set {
				if (!object.Equals(fBackColor, value)) {
					fBackColor = value;
					// While ForeColor is still empty, SchemeFromColors sees an empty colour and
					// yields Unknown.
					fScheme = SchemeFromColors(fBackColor, fForeColor);
					OnChanged();
				}
			}
		}

		[Browsable(false)]
		[DefaultValue(CUIColorScheme.ConfigurationDefault)]
		public string Config {
			get {
				string config = ToString();
				// Unknown or empty serialises as null, that is, as the default, so nothing is
				// written. A custom pair with no name serialises as "[back; fore]".
				if (string.IsNullOrEmpty(config) || string.Equals(config, Unknown, StringComparison.OrdinalIgnoreCase)) {
					config = ConfigurationDefault;
				}
				return config;
			}
			set {
				if (!string.IsNullOrEmpty(value)) {
					// A leading '[' marks the "[back; fore]" form that ToString produces for an
					// unnamed pair; anything else is taken as a scheme name.
					if (value[0] == '[') {
						// custom scheme
						string[] colors = value.Trim(new char[] {'[',']'}).Split(';');
						Color backColor = CUIColor.FromName(colors[0].Trim());
						Color foreColor = CUIColor.FromName(colors[1].Trim());
						// Changed fires only when a colour actually differs. The name is
						// re-derived, so a pair equal to a definition takes that definition's
						// name.
						if (!object.Equals(fBackColor, backColor) || !object.Equals(fForeColor, foreColor)) {
							fBackColor = backColor;
							fForeColor = foreColor;
							fScheme = SchemeFromColors(fBackColor, fForeColor);
							OnChanged();
						}
					} else {
            Scheme = value;
					}
				} else {
					// Null or empty goes through the Scheme setter, which stores it as the name
					// and leaves the colours unchanged.
					Scheme = value;
				}
			}
		}
		
		#endregion

		#region events ***************************************************************************

		public event EventHandler Changed {
			add { fChanged += value; }
			remove { fChanged -= value; }
		}
		/// <summary>
		/// Raised synchronously after every actual change of name or colours; it is virtual so
		/// derived types can intercept each notification.
		/// </summary>
		protected virtual void OnChanged() {
			if (fChanged != null) {
				fChanged(this, new EventArgs());
			}
		}

		#endregion

		#region methods **************************************************************************

		/// <summary>
		/// Reverse lookup: it returns the first definition, in dictionary enumeration order, whose
		/// pair equals both colours, or Unknown if either colour is empty or nothing matches.
		/// MiddleGray/Black is defined as both Control.DisabledColor and Control.BorderGray, so
		/// only one of those names can come back for that pair.
		/// </summary>
		private static string SchemeFromColors(Color backColor, Color foreColor) {
			string scheme = Unknown;
			if (!backColor.IsEmpty && !foreColor.IsEmpty) {
				foreach (string name in fSchemeDefinitions.Keys) {
					SchemeDefinition definition = fSchemeDefinitions[name];
					if (object.Equals(definition.BackColor, backColor) && object.Equals(definition.ForeColor, foreColor)) {
						scheme = name;
						break;
					}
				}
			}
			return scheme;
		}

		/// <summary>
		/// Yields the scheme name when it is set and is not Unknown. Otherwise it yields "Unknown"
		/// if both colours are empty, else "[back; fore]" built with CUIColor.ToString, which is
		/// the form the Config setter parses.
		/// </summary>
		public override string ToString() {
			string config = null;
			if (string.IsNullOrEmpty(fScheme) || string.Equals(fScheme, Unknown, StringComparison.OrdinalIgnoreCase)) {
				if (object.Equals(BackColor, Color.Empty) && object.Equals(ForeColor, Color.Empty)) {
					config = Unknown;
				} else {
					config = string.Format("[{0}; {1}]", CUIColor.ToString(fBackColor), CUIColor.ToString(fForeColor));
				}
			} else {
				config = fScheme;
			}
			return config;
		}

		/// <summary>
		/// Empty colours are skipped, so the target keeps its current value for that side. Every
		/// branch sets applied, so the result is true whenever the call returns. The control must
		/// not be null, because the non-button path calls GetType on it.
		/// </summary>
		public bool ApplyTo(Control control) {
			bool applied = false;
			// Buttons of this type take the pair as their icon colours rather than as their own
			// BackColor/ForeColor.
			GlobalButton btn = control as GlobalButton;
			if (btn != null) {
				if (!object.Equals(Color.Empty, BackColor)) btn.ButtonIconBackColor = this.BackColor;
				if (!object.Equals(Color.Empty, ForeColor)) btn.ButtonIconForeColor = this.ForeColor;
				applied = true;
			} else {
				// Controls with a public Appearance property of type AppearanceObject get the
				// colours there; others, or ones whose Appearance is null, fall back to the
				// Control properties.
				AppearanceObject appearance = GetAppearanceObject(control);
				if (appearance == null) {
					if (!object.Equals(Color.Empty, BackColor)) control.BackColor = this.BackColor;
					if (!object.Equals(Color.Empty, ForeColor)) control.ForeColor = this.ForeColor;
					applied = true;
				} else {
					if (!object.Equals(Color.Empty, BackColor)) appearance.BackColor = this.BackColor;
					if (!object.Equals(Color.Empty, ForeColor)) appearance.ForeColor = this.ForeColor;
					applied = true;
				}
			}
			return applied;
		}

		private static AppearanceObject GetAppearanceObject(Control control) {
			AppearanceObject appearance = null;
			// Looks up a public property named Appearance declared with type AppearanceObject;
			// when none exists, null is returned and ApplyTo uses the Control fallback.
			System.Reflection.PropertyInfo propertyInfo = control.GetType().GetProperty("Appearance", typeof(AppearanceObject));
			if (propertyInfo != null) {
				appearance = (AppearanceObject)propertyInfo.GetValue(control, null);
			}
			return appearance;
		}


		#endregion
	}
}

namespace Telvimex.DMCore.CUI.Editors {
	using System;
	using System.ComponentModel;
	using System.Drawing;

	#region class CUISchemeTypeConverter ********************************************************
	
	/// <summary>
	/// Supplies the sorted scheme names as a drop-down for the Scheme property. The standard values
	/// are not marked exclusive, so other names can still be typed.
	/// </summary>
	class CUISchemeTypeConverter : TypeConverter {

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			string[] schemes = CUIColorScheme.GetSchemeNames();
			return new StandardValuesCollection(schemes);
		}
	}

	#endregion
	#region class CUISchemeTypeEditor ***********************************************************
	
	class CUISchemeTypeEditor : System.Drawing.Design.UITypeEditor {
		
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}
		
		/// <summary>
		/// Unknown draws a crossed box. Any other name is resolved through the constructor, so an
		/// undefined name gets two empty halves, and DrawRect draws each as a cross.
		/// </summary>
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e) {
			if (e.Value is string) {
				if (string.Equals((string)e.Value, CUIColorScheme.Unknown, StringComparison.OrdinalIgnoreCase)) {
					Rectangle r = PaintHelper.FixRectangleBounds(e.Bounds);
					PaintHelper.PaintDisabledRect(e.Graphics, r);
				} else {
					CUIColorScheme scheme = new CUIColorScheme((string)e.Value);
					if (scheme != null) {
						Rectangle r = PaintHelper.FixRectangleBounds(e.Bounds);
						PaintHelper.PaintColorRect(e.Graphics, r, scheme.BackColor, scheme.ForeColor);
					}
				}
			}
		}

	}

	#endregion

	class CUIColorSchemeTypeConverter : TypeConverter {

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return true;
		}

		/// <summary>
		/// When the object is expanded in a property grid, lists only the browsable properties of
		/// CUIColorScheme, which leaves out Config because it is marked Browsable(false).
		/// Array.Resize grows the array by one slot per match, starting from null.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			PropertyDescriptorCollection all = System.ComponentModel.TypeDescriptor.GetProperties(typeof(CUIColorScheme));
			PropertyDescriptor[] properties = null;
			int verticals = 0;
			foreach (PropertyDescriptor p in all) {
				if (p.IsBrowsable) {
					Array.Resize<PropertyDescriptor>(ref properties, verticals + 1);
					properties[verticals] = p;
					verticals++;
				}
			}
			return new PropertyDescriptorCollection(properties);
		}

	}

	class CUIColorSchemeEditor : System.Drawing.Design.UITypeEditor {

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}

		/// <summary>
		/// The swatch shows BackColor on the left half and ForeColor on the right.
		/// </summary>
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e) {
			if (e.Value is CUIColorScheme) {
				Rectangle r = PaintHelper.FixRectangleBounds(e.Bounds);
				PaintHelper.PaintColorRect(e.Graphics, r, ((CUIColorScheme)e.Value).BackColor, ((CUIColorScheme)e.Value).ForeColor);
			}
		}

	}

	static class PaintHelper {
		/// <summary>
		/// Insets by one pixel on each side; for example, (0,0,20,14) becomes (1,1,18,12).
		/// </summary>
		public static Rectangle FixRectangleBounds(Rectangle r) {
			return new Rectangle(r.Left + 1, r.Top + 1, r.Width - 2, r.Height - 2);
		}

		/// <summary>
		/// The left half gets half the width rounded down and the right half gets the rest, so no
		/// pixel is lost to rounding; for example, width 19 gives 9 and 10, with the right half
		/// starting at X+9.
		/// </summary>
		public static void PaintColorRect(Graphics g, Rectangle r, Color leftColor, Color rightColor) {
			Rectangle leftCol = r;
			leftCol.Width = leftCol.Width / 2;
			Rectangle rightCol = r;
			rightCol.X = rightCol.X + rightCol.Width / 2;
			rightCol.Width = r.Width - leftCol.Width;
			DrawRect(g, leftCol, leftColor);
			DrawRect(g, rightCol, rightColor);
		}

		public static void PaintColorRect(Graphics g, Rectangle r, Color color) {
			DrawRect(g, r, color);
		}
		
		/// <summary>
		/// Marks an empty or unknown colour with the two diagonals of r.
		/// </summary>
		public static void PaintDisabledRect(Graphics g, Rectangle r) {
			Pen p = new Pen(System.Drawing.Color.LightGray);
			// Draw lines to the corners of the rectangle.    
			g.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom); 
			g.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top); 
		}

		private static void DrawRect(Graphics g, Rectangle r, Color color) {
			if (color.IsEmpty) {
				PaintDisabledRect(g, r);
			} else {
				g.FillRectangle(new SolidBrush(color), r);
			}
		}

		/// <summary>
		/// Scales the whole image to fill r.
		/// </summary>
		public static void PaintImage(Graphics g, Rectangle r, Image image) {
			Rectangle imageRect = new Rectangle(0, 0, image.Width, image.Height);
			g.DrawImage(image, r, imageRect, GraphicsUnit.Pixel);
		}

	}

}
