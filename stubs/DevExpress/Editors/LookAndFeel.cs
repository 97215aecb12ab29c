// Stand-in for DevExpress.LookAndFeel (look-and-feel settings and their skin colours), written for this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>
    /// Skin name and style of a control, or of the whole program (Default). A control's settings
    /// follow the default ones while UseDefaultLookAndFeel is true. Only colours come of it.
    /// </summary>
    public class UserLookAndFeel : IDisposable
    {
        private static UserLookAndFeel defaultLookAndFeel;
        private UserLookAndFeel parent;
        private string skinName = "DevExpress Style";
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private bool useDefaultLookAndFeel = true;
        private bool useWindowsXPTheme;

        public UserLookAndFeel(object owner)
        {
            Owner = owner;
            if (owner != null) ParentLookAndFeel = Default;
        }

        public static UserLookAndFeel Default
        {
            get { return defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel(null) { useDefaultLookAndFeel = false }); }
        }

        public object Owner { get; private set; }
        public event EventHandler StyleChanged;

        public UserLookAndFeel ParentLookAndFeel
        {
            get { return parent; }
            set
            {
                if (parent != null) parent.StyleChanged -= ParentStyleChanged;
                parent = value;
                if (parent != null) parent.StyleChanged += ParentStyleChanged;
            }
        }

        public string SkinName { get { return skinName; } set { if (skinName != value) { skinName = value; OnStyleChanged(); } } }
        public LookAndFeelStyle Style { get { return style; } set { if (style != value) { style = value; OnStyleChanged(); } } }
        public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; OnStyleChanged(); } }
        public bool UseDefaultLookAndFeel
        {
            get { return useDefaultLookAndFeel; }
            set { if (useDefaultLookAndFeel != value) { useDefaultLookAndFeel = value; OnStyleChanged(); } }
        }

        /// <summary>The settings in force: the parent's while UseDefaultLookAndFeel is set.</summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return useDefaultLookAndFeel && parent != null && parent != this ? parent.ActiveLookAndFeel : this; }
        }

        public string ActiveSkinName { get { return ActiveLookAndFeel.skinName; } }
        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                UserLookAndFeel a = ActiveLookAndFeel;
                if (a.useWindowsXPTheme) return ActiveLookAndFeelStyle.WindowsXP;
                return (ActiveLookAndFeelStyle)Enum.Parse(typeof(ActiveLookAndFeelStyle), a.style.ToString());
            }
        }

        public void SetSkinStyle(string skinName) { this.skinName = skinName; style = LookAndFeelStyle.Skin; useWindowsXPTheme = false; useDefaultLookAndFeel = false; OnStyleChanged(); }
        public void SetFlatStyle() { style = LookAndFeelStyle.Flat; useDefaultLookAndFeel = false; OnStyleChanged(); }
        public void SetDefaultStyle() { useDefaultLookAndFeel = true; OnStyleChanged(); }
        public void Reset() { skinName = "DevExpress Style"; style = LookAndFeelStyle.Skin; useDefaultLookAndFeel = true; OnStyleChanged(); }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            skinName = source.skinName; style = source.style; useDefaultLookAndFeel = source.useDefaultLookAndFeel; useWindowsXPTheme = source.useWindowsXPTheme;
            OnStyleChanged();
        }

        /// <summary>The active skin, or null when no skin is in force or the name is not registered.</summary>
        public Skin GetActiveSkin()
        {
            UserLookAndFeel a = ActiveLookAndFeel;
            if (a.style != LookAndFeelStyle.Skin || a.useWindowsXPTheme) return null;
            SkinContainer c = SkinManager.Default.Skins[a.skinName];
            return c == null ? null : c.GetSkin();
        }

        /// <summary>A colour of the active skin by name (Control, ControlText, Window...), or Empty.</summary>
        public Color GetSkinColor(string name)
        {
            Skin skin = GetActiveSkin();
            return skin == null ? Color.Empty : skin.GetColor(name);
        }

        internal void Reapply() { OnStyleChanged(); }

        private void ParentStyleChanged(object sender, EventArgs e) { if (useDefaultLookAndFeel) OnStyleChanged(); }

        protected virtual void OnStyleChanged() { if (StyleChanged != null) StyleChanged(this, EventArgs.Empty); }

        public void Dispose() { ParentLookAndFeel = null; }
        public override string ToString() { return ActiveSkinName; }
    }

    /// <summary>Component that sets the program's default look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { if (container != null) container.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }

    /// <summary>Applies skin colours to a control that has no colour of its own set.</summary>
    public static class LookAndFeelColors
    {
        public static void Apply(Control control, UserLookAndFeel lookAndFeel, DevExpress.Utils.AppearanceObject appearance, string backName, string foreName)
        {
            if (control == null || lookAndFeel == null) return;
            Skin skin = lookAndFeel.GetActiveSkin();
            if (skin != null)
            {
                Color back = skin.GetColor(backName);
                Color fore = skin.GetColor(foreName);
                if (!back.IsEmpty && (appearance == null || !appearance.Options.UseBackColor)) SetBack(control, back);
                if (!fore.IsEmpty && (appearance == null || !appearance.Options.UseForeColor)) control.ForeColor = fore;
            }
            if (appearance != null) appearance.ApplyTo(control);
        }

        private static void SetBack(Control control, Color c)
        {
            try { control.BackColor = c; } catch (ArgumentException) { }
        }
    }
}
