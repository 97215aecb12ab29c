/*
 * Lets a designer attach two extra properties, a color scheme and a named font, to any Control,
 * and keeps the control in step with them. Per-control state lives in dictionaries:
 * colorDictionary maps a control to its CUIColorScheme, and fontDictionary maps it to a font name,
 * where "None" means leave the font alone. The Get methods register a control on first read and
 * hook its change events; the Set methods store the value and apply it at once. Later color or
 * font changes on the control, and Changed on a scheme, cause the stored value to be applied
 * again.
 */
namespace Telvimex.DMCore.CUI
{

	using Telvimex.DMCore.CUI.Editors;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraTab;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Reflection;
	using System.Windows.Forms;


	/// <summary>
	/// This compontent adds support for CUIColorschemes and CUIFonts for various control
	/// </summary>
	[ToolboxBitmap(typeof(CUIStyleProvider), "DesignTime.CUIStyleProvider.bmp")]
	[ProvideProperty("CUIColorScheme", typeof(Control))]
	[ProvideProperty("CUIFont", typeof(Control))]
	public class CUIStyleProvider : Component, IExtenderProvider
	{

		/// <summary>
		/// A control gets its color-change hooks only when it is first added here, so each key is
		/// hooked once. A GlobalButton is hooked on its icon color events; every other control is
		/// hooked on BackColorChanged and ForeColorChanged.
		/// </summary>
		private IDictionary<Control, CUIColorScheme> colorDictionary = new Dictionary<Control, CUIColorScheme>();
		/// <summary>
		/// Holds names that CUIFont.FromName resolves. A control first seen through GetCUIFont
		/// starts as "None". FontChanged is hooked only when a control is first added.
		/// </summary>
		private IDictionary<Control, string> fontDictionary = new Dictionary<Control, string>();
        /// <summary>
        /// Holds Font objects per control. Control_HandleCreated reads them.
        /// </summary>
        private Dictionary<Control, Font> controls = new Dictionary<Control, Font>();


        /// <summary>
        /// Unhooks using the same GlobalButton test that was used when hooking. A GlobalButton was
        /// hooked on its icon color events, so removing the handler from BackColorChanged instead
        /// would leave the real subscription in place. Subscriptions on the schemes' Changed events
        /// are not removed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (Control control in colorDictionary.Keys)
            {
                GlobalButton cuiButton = control as GlobalButton;
                if (cuiButton != null)
                {
                    cuiButton.ButtonIconBackColorChanged -= new EventHandler(BackColorChanged);
                    cuiButton.ButtonIconForeColorChanged -= new EventHandler(ForeColorChanged);
                }
                else
                {
                    control.BackColorChanged -= new EventHandler(BackColorChanged);
                    control.ForeColorChanged -= new EventHandler(ForeColorChanged);
                }
            }

            foreach (Control control in fontDictionary.Keys)
            {
                control.FontChanged -= new EventHandler(FontChanged);
            }
        }

        /// <summary>
        /// Any Control, including editors and tab controls, receives both extender properties.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return (extendee is Control);
        }



        /// <summary>
        /// Reflection looks for a public property named Appearance whose type is AppearanceObject.
        /// Controls without one give null, and SetFont then falls back to Control.Font.
        /// </summary>
        private static AppearanceObject GetAppearanceObject(Control control)
        {
            AppearanceObject appearanceObject = null;
            PropertyInfo property = control.GetType().GetProperty("Appearance", typeof(AppearanceObject));

            if (property != null)
            {
                appearanceObject = (AppearanceObject)property.GetValue(control, null);
            }

            return appearanceObject;
        }
        
        [Category("CUI"), Description("CUIColor scheme for the control"), ExtenderProvidedProperty]
		[DefaultValue(null)]
		public CUIColorScheme GetCUIColorScheme(Control control)
        {
            // The first read registers the control with a fresh scheme and hooks its events, but
            // does not apply the scheme. Reading the property therefore never changes colors by
            // itself.
            if (!this.colorDictionary.ContainsKey(control))
            {
                // If the CUIColorScheme is changed, the control needs to be updated to reflect the new settings.
                CUIColorScheme scheme = new CUIColorScheme();
                scheme.Changed += CUIColorSchemeChanged;

                GlobalButton cuiButton = control as GlobalButton;
                if (cuiButton != null)
                {
                    cuiButton.ButtonIconBackColorChanged += new EventHandler(BackColorChanged);
                    cuiButton.ButtonIconForeColorChanged += new EventHandler(ForeColorChanged);
                }
                else
                {
                    control.BackColorChanged += new EventHandler(BackColorChanged);
                    control.ForeColorChanged += new EventHandler(ForeColorChanged);
                }

                // Stored so that later reads return this same scheme instance and its edits keep
                // reaching the control.
                this.colorDictionary.Add(control, scheme);
            }

            return this.colorDictionary[control];
        }


        private static void ApplyCUIColorScheme(Control control, CUIColorScheme scheme)
        {
            if (scheme != null)
            {
                scheme.ApplyTo(control);
            }
        }


        [ExtenderProvidedProperty]
        public void SetCUIColorScheme(Control control, CUIColorScheme scheme)
        {
            // Replacing an existing scheme leaves the events of the previous scheme hooked to
            // CUIColorSchemeChanged, and hooks Changed on the new scheme when it is not null.
            // The scheme is still applied immediately below in both branches.
            if (this.colorDictionary.ContainsKey(control))
            {
                this.colorDictionary[control] = scheme;
                if (scheme != null)
                {
                    // Removing before adding keeps exactly one subscription when the same scheme
                    // object is set again. Without the removal, each repeated Set would add
                    // another handler, and every Changed event would apply the scheme more than
                    // once.
                    scheme.Changed -= CUIColorSchemeChanged;
                    scheme.Changed += CUIColorSchemeChanged;
                }
            }
            else
            {
                // For a control not yet tracked, the scheme must not be null, because Changed is
                // subscribed here without a null check.
                scheme.Changed += CUIColorSchemeChanged;

                GlobalButton cuiButton = control as GlobalButton;
                if (cuiButton != null)
                {
                    cuiButton.ButtonIconBackColorChanged += new EventHandler(BackColorChanged);
                    cuiButton.ButtonIconForeColorChanged += new EventHandler(ForeColorChanged);
                }
                else
                {
                    control.BackColorChanged += new EventHandler(BackColorChanged);
                    control.ForeColorChanged += new EventHandler(ForeColorChanged);
                }

                this.colorDictionary.Add(control, scheme);
            }

            // ApplyCUIColorScheme skips a null scheme, so storing null leaves the control's
            // current colors as they are.
            ApplyCUIColorScheme(control, scheme);
        }
        

        /// <summary>
        /// Reapplies the stored scheme whenever the control reports a back color change. A sender
        /// that is not a tracked Control is ignored.
        /// </summary>
        private void BackColorChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if ((control != null) && (this.colorDictionary.ContainsKey(control)))
            {
                ApplyCUIColorScheme(control, this.colorDictionary[control]);
            }
        }


        /// <summary>
        /// Same as BackColorChanged, triggered by the fore color events.
        /// </summary>
        private void ForeColorChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if ((control != null) && (this.colorDictionary.ContainsKey(control)))
            {
                ApplyCUIColorScheme(control, this.colorDictionary[control]);
            }
        }


        /// <summary>
        /// The sender is the scheme that changed. ReferenceEquals compares identity, so one scheme
        /// shared by several controls is reapplied to each of them, while a different scheme object
        /// with equal values is not matched. The scan runs over all tracked controls.
        /// </summary>
        private void CUIColorSchemeChanged(object sender, EventArgs e)
        {
            foreach (Control control in this.colorDictionary.Keys)
            {
                if (ReferenceEquals(colorDictionary[control], sender))
                {
                    ApplyCUIColorScheme(control, (CUIColorScheme)sender);
                }
            }
        }
        
        [ExtenderProvidedProperty]
        [TypeConverter(typeof(Telvimex.DMCore.CUI.Editors.CUIFontTypeConverter))]
		[DefaultValue("None")]
        [Description("CUIFont of Control")]
        [Category("CUI")]
        public string GetCUIFont(Control control)
        {
            // The first read registers the control with "None", which matches DefaultValue, and
            // hooks FontChanged once. No font is applied.
            if (!this.fontDictionary.ContainsKey(control))
            {
                control.FontChanged += new EventHandler(FontChanged);
                this.fontDictionary.Add(control, "None");
            }

            return this.fontDictionary[control];
        }


        /// <summary>
        /// Returns the tab control's page appearance, or null for any other control.
        /// </summary>
        private static PageAppearance GetPageAppearanceObject(Control control)
        {
            PageAppearance appearancePage = null;

            XtraTabControl tab = control as XtraTabControl;
            if (tab != null)
            {
                appearancePage = tab.AppearancePage;
            }

            return appearancePage;
        }


        /// <summary>
        /// Walks an object's public properties recursively. Each writable, non-indexed instance
        /// property of type Font is set to font. For each readable, non-indexed instance property
        /// holding an IEnumerable, every item is visited in the same way. The hashtable records
        /// visited items, so an item reachable along several paths or through a cycle is handled
        /// once; the starting object itself is not recorded.
        /// </summary>
        private static void SetControlFont(object o, Font font, Hashtable hasthable)
        {
            foreach (PropertyInfo propertyInfo in o.GetType().GetProperties())
            {
                if (typeof(Font).IsAssignableFrom(propertyInfo.PropertyType))
                {
                    if (propertyInfo.CanWrite
                        && propertyInfo.GetIndexParameters().Length <= 0
                        && !propertyInfo.GetSetMethod().IsStatic)
                    {
                        propertyInfo.SetValue(o, font, null);
                    }
                }
                else if (typeof(IEnumerable).IsAssignableFrom(propertyInfo.PropertyType))
                {
                    if (propertyInfo.CanRead
                        && propertyInfo.GetIndexParameters().Length <= 0
                        && !(propertyInfo.GetGetMethod().IsStatic))
                    {
                        IEnumerable enumerable = propertyInfo.GetValue(o, null) as IEnumerable;
                        if (enumerable != null)
                        {
                            foreach (object item in enumerable)
                            {
                                // Hashtable tests membership with Equals and GetHashCode, so an
                                // item that is equal in value to one already visited is also
                                // skipped.
                                if (!hasthable.Contains(item))
                                {
                                    hasthable.Add(item, item);
                                    SetControlFont(item, font, hasthable);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sets the plain Font together with the normal, disabled, focused and read-only
        /// appearances, so the editor shows the same font in each of those states.
        /// </summary>
        private static void SetBaseEditFont(BaseEdit control, Font font)
        {
            control.Font = font;
            control.Properties.Appearance.Font = font;
            control.Properties.AppearanceDisabled.Font = font;
            control.Properties.AppearanceFocused.Font = font;
            control.Properties.AppearanceReadOnly.Font = font;
        }


        /// <summary>
        /// Applies the font stored in controls through the reflective walk. Each call starts with
        /// an empty visited set, so every handle creation walks the whole graph again.
        /// </summary>
        private void Control_HandleCreated(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if ((control != null) && (controls.ContainsKey(control)))
            {
                SetControlFont(control, controls[control], new Hashtable());
            }
        }


        /// <summary>
        /// Picks one target by control type; a null font does nothing. An XtraTabControl gets only
        /// its page header font. A BaseEdit subclass gets all of its editor appearances, plus the
        /// drop-down appearance for a ComboBoxEdit or its subclasses. Any other control uses its
        /// Appearance object if it has one, and otherwise Control.Font.
        /// </summary>
        private static void SetFont(Control control, Font font)
        {
            if (font != null)
            {
                if (control is XtraTabControl)
                {
                    ((XtraTabControl)control).AppearancePage.Header.Font = font;
                }
                else if (control.GetType().IsSubclassOf(typeof(BaseEdit)))
                {
                    SetBaseEditFont((BaseEdit)control, font);
                    if (control as ComboBoxEdit != null)
                    {
                        ((ComboBoxEdit)control).Properties.AppearanceDropDown.Font = font;
                    }
                }
                else
                {
                    AppearanceObject appearanceObject = GetAppearanceObject(control);
                    if (appearanceObject != null)
                    {
                        appearanceObject.Font = font;
                    }
                    else
                    {
                        // Assigning Control.Font can raise FontChanged, which routes back into the
                        // FontChanged handler of this provider.
                        control.Font = font;
                    }
                }
            }
        }


        [ExtenderProvidedProperty, TypeConverter(typeof(Telvimex.DMCore.CUI.Editors.CUIFontTypeConverter))]
        public void SetCUIFont(Control control, string font)
        {
            // An already tracked control only has its name replaced, because FontChanged was
            // hooked when it was first added.
            if (this.fontDictionary.ContainsKey(control))
            {
                this.fontDictionary[control] = font;
            }
            else
            {
                control.FontChanged += new EventHandler(FontChanged);
                this.fontDictionary.Add(control, font);
            }

            // "None" in any casing is stored but applies nothing. It does not reset the font, so a
            // control switched to "None" keeps the font applied last.
            if (string.Equals(font, "None", StringComparison.OrdinalIgnoreCase) == false)
            {
                SetFont(control, CUIFont.FromName(font));
            }
        }


        /// <summary>
        /// Whenever the control's font changes, the named font is resolved and set again over the
        /// new value. Null, empty and "None" (compared ignoring case, so "none" too) are skipped,
        /// and the new font then stays.
        /// </summary>
        private void FontChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if ((control != null) && (this.fontDictionary.ContainsKey(control)))
            {
                string font = this.fontDictionary[control];
                if (!string.IsNullOrEmpty(font))
                {
					if (string.Compare(font, "None", true) != 0)
					{
						SetFont(control, CUIFont.FromName(font));
					}
                }
            }
        }

    }
}
