/*
 * Gives buttons their CUI kind, size and image through the Windows Forms extender-provider
 * mechanism. The provider keeps the last value set for each control in one dictionary per property
 * and applies it to the control at once. A kind is turned into a skin name: SimpleButtons take the
 * whole skin, while other controls take only the skin's "Button" colour as their back colour.
 * Sizes and images are looked up by name through CUIButtonSize and CUIImage. The getters report
 * the stored value, or the default when nothing was set, even when applying the value changed
 * nothing on screen.
 */
namespace Telvimex.DMCore.CUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.XtraEditors;
    using Telvimex.DMCore.CUI.Editors;

    /// <summary>
    /// Gives buttons their CUI look: the colour coding of a <see cref="ButtonKind"/> (through the
    /// CUI button skins), a named size (<see cref="CUIButtonSize"/>) and a named image
    /// (<see cref="CUIImage"/>).
    /// </summary>
    [ProvideProperty("ButtonKind", typeof(Control))]
    [ProvideProperty("ButtonSize", typeof(Control))]
    [ProvideProperty("CUIImage", typeof(Control))]
    public class CUIButtonProvider : Component, IExtenderProvider
    {
        /// <summary>
        /// Value last set for each control, keyed by the control itself; this class only adds or
        /// overwrites entries.
        /// </summary>
        private readonly IDictionary<Control, ButtonKind> kindDictionary = new Dictionary<Control, ButtonKind>();
        private readonly IDictionary<Control, string> sizeDictionary = new Dictionary<Control, string>();
        private readonly IDictionary<Control, string> imageDictionary = new Dictionary<Control, string>();

        /// <summary>
        /// The designer offers the three extender properties only for controls that derive from
        /// ButtonBase.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is ButtonBase;
        }

        [Category("CUI"), Description("Colour coding of the button")]
        [DefaultValue(ButtonKind.Default)]
        public ButtonKind GetButtonKind(Control control)
        {
            ButtonKind kind;
            // An unset control reports ButtonKind.Default, the same value as the DefaultValue
            // attribute, so the designer does not serialize it.
            return kindDictionary.TryGetValue(control, out kind) ? kind : ButtonKind.Default;
        }

        /// <summary>
        /// Close buttons are drawn red, Open buttons green, Jump buttons yellow, all others in the
        /// plain CUI skin.
        /// </summary>
        public void SetButtonKind(Control control, ButtonKind kind)
        {
            // Stored before the skin is looked up, so the getter returns the kind even when no
            // matching skin or colour is found.
            kindDictionary[control] = kind;
            // Called on every set, before the skin name is used below.
            SkinHelper.RegisterCUISkins();
            string skinName = GetSkinName(kind);
            SimpleButton button = control as SimpleButton;
            if (button != null)
            {
                button.LookAndFeel.Style = LookAndFeelStyle.Skin;
                button.LookAndFeel.SkinName = skinName;
                // Without this the button would keep following the default look and feel, and the
                // SkinName set above would not be used.
                button.LookAndFeel.UseDefaultLookAndFeel = false;
            }
            else
            {
                // Controls other than SimpleButton only take the skin's "Button" colour; a missing
                // skin or an empty colour leaves BackColor unchanged.
                Skin skin = SkinManager.Default.GetSkin(skinName);
                Color back = skin == null ? Color.Empty : skin.GetColor("Button");
                if (!back.IsEmpty)
                {
                    control.BackColor = back;
                }
            }
        }

        private static string GetSkinName(ButtonKind kind)
        {
            // Any kind other than Close, Open or Jump, Default included, gets the plain CUI skin.
            switch (kind)
            {
                case ButtonKind.Close:
                    return SkinHelper.fCUISkinButtonRed;
                case ButtonKind.Open:
                    return SkinHelper.fCUISkinButtonGreen;
                case ButtonKind.Jump:
                    return SkinHelper.fCUISkinButtonYellow;
                default:
                    return SkinHelper.fCUISkin;
            }
        }

        [Category("CUI"), Description("Named size of the button")]
        [DefaultValue("None")]
        [TypeConverter(typeof(CUIButtonSizeTypeConverter))]
        public string GetButtonSize(Control control)
        {
            string size;
            // "None" matches the DefaultValue attribute, so an unset size is not serialized.
            return sizeDictionary.TryGetValue(control, out size) ? size : "None";
        }

        /// <summary>
        /// Sizes the button; "None" or an unknown name leaves its size as it is.
        /// </summary>
        public void SetButtonSize(Control control, string size)
        {
            // The name is stored even when it resolves to no size, so the property still shows
            // what was entered.
            sizeDictionary[control] = size;
            Size buttonSize = CUIButtonSize.FromName(size);
            if (!buttonSize.IsEmpty)
            {
                control.Size = buttonSize;
            }
        }

        [Category("CUI"), Description("Named image of the button")]
        [DefaultValue("None")]
        [TypeConverter(typeof(CUIImageTypeConverter))]
        [Editor(typeof(CUIImageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GetCUIImage(Control control)
        {
            string image;
            return imageDictionary.TryGetValue(control, out image) ? image : "None";
        }

        /// <summary>
        /// Shows the named image on the button (a global button's icon); "None" removes it.
        /// </summary>
        public void SetCUIImage(Control control, string image)
        {
            imageDictionary[control] = image;
            // "None" is compared ignoring case and clears the image; any other name is resolved
            // through CUIImage.
            Image picture = string.Equals(image, "None", StringComparison.OrdinalIgnoreCase) ? null : CUIImage.FromName(image);
            GlobalButton globalButton = control as GlobalButton;
            ButtonBase button = control as ButtonBase;
            // A GlobalButton gets the picture as its ButtonIcon, so it is redrawn in the button's
            // icon colours; other ButtonBase controls show it as is, and any other control is left
            // unchanged.
            if (globalButton != null)
            {
                globalButton.ButtonIcon = picture;
            }
            else if (button != null)
            {
                button.Image = picture;
            }
        }
    }
}
