/*
 * Exercises the CUI library through its static entry points and extender providers: skin
 * registration and activation, button kinds, colour schemes and permission-driven read-only state.
 * The first test changes process-wide state (registered skins and UserLookAndFeel.Default), so
 * later tests in the same process see the skins it registered. The permission test sets a static
 * delegate and clears it in a finally block, so a failed assertion cannot leave the delegate in
 * place for other tests.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using Xunit;

namespace Telvimex.DMCore.CUI.Tests
{
    public class CUITests
    {
        [Fact]
        public void StartRegistersTheEmbeddedSkinsAndTheSkinAssembly()
        {
            // As the shell does at start: the CUI skins, then the skin assembly loaded by name.
            SkinHelper.RegisterCUISkins();
            // Assembly.Load by name throws FileNotFoundException unless the skin assembly can be
            // resolved from the test's folder.
            SkinManager.Default.RegisterAssembly(Assembly.Load("Telvimex.DMCore.CUI.Skins"));

            // Passes only if ActivateSkin accepts this spelling and makes the default look use the
            // skin named by fCUISkinButtonRed.
            Assert.True(SkinHelper.ActivateSkin("cui 30 button red"));
            Assert.Equal(SkinHelper.fCUISkinButtonRed, UserLookAndFeel.Default.SkinName);
            // A failed activation must return false and leave the skin activated just before it in
            // place, which the next line checks.
            Assert.False(SkinHelper.ActivateSkin("no such skin"));
            Assert.Equal(SkinHelper.fCUISkinButtonRed, UserLookAndFeel.Default.SkinName);
            Assert.True(SkinHelper.ActivateSkin(SkinHelper.fCUISkin));
            // A non-empty colour shows that the skin was loaded with its colour table, not only
            // registered by name.
            Assert.NotEqual(Color.Empty, SkinManager.Default.GetSkin(SkinHelper.fCUISkin).GetColor("Control"));
        }

        [Fact]
        public void ButtonKindsGetTheirColourCoding()
        {
            CUIButtonProvider provider = new CUIButtonProvider();
            SimpleButton close = new SimpleButton();
            SimpleButton primary = new SimpleButton();

            provider.SetButtonKind(close, ButtonKind.Close);
            provider.SetButtonKind(primary, ButtonKind.Primary);

            Assert.Equal(SkinHelper.fCUISkinButtonRed, close.LookAndFeel.SkinName);
            Assert.Equal(SkinHelper.fCUISkin, primary.LookAndFeel.SkinName);
            // Shows that the kind changes the button's colours, not only the skin name it stores.
            Assert.NotEqual(close.BackColor, primary.BackColor);
        }

        [Fact]
        public void ColorSchemeConfigRoundTripsNamedAndCustomPairs()
        {
            CUIColorScheme named = new CUIColorScheme { Config = ControlColorSchemes.GroupLevel1 };
            Assert.Equal(CUIColor.BackgroundBlue1, named.BackColor);
            // Reading Config back must give the same name it was set with, not a serialized colour
            // pair.
            Assert.Equal(ControlColorSchemes.GroupLevel1, named.Config);

            CUIColorScheme custom = new CUIColorScheme { BackColor = CUIColor.IceBlue, ForeColor = Color.FromArgb(1, 2, 3) };
            // Feeds the ToString form into Config, so the test requires that string to parse back
            // into the same colours.
            CUIColorScheme copy = new CUIColorScheme { Config = custom.ToString() };
            // Compares ARGB values because Color.Equals also compares name and known-colour state,
            // so equal colours from different sources could differ.
            Assert.Equal(custom.BackColor.ToArgb(), copy.BackColor.ToArgb());
            Assert.Equal(custom.ForeColor.ToArgb(), copy.ForeColor.ToArgb());
        }

        [Fact]
        public void CustomColourPairIsStoredInConfig()
        {
            CUIColorScheme custom = new CUIColorScheme { BackColor = CUIColor.IceBlue, ForeColor = Color.FromArgb(1, 2, 3) };

            // Unlike the test above, this goes through Config rather than ToString.
            CUIColorScheme reloaded = new CUIColorScheme { Config = custom.Config };

            Assert.Equal(custom.BackColor.ToArgb(), reloaded.BackColor.ToArgb());
            Assert.Equal(custom.ForeColor.ToArgb(), reloaded.ForeColor.ToArgb());
        }

        [Fact]
        public void MissingPermissionMakesTheControlReadOnly()
        {
            // Grants every permission except "EditRun", so the box lacks exactly the one it is
            // bound to below.
            PermissionProvider.PermissionDelegate = (control, permission) => permission != "EditRun";
            try
            {
                using (PermissionProvider provider = new PermissionProvider())
                using (TextBox box = new TextBox())
                {
                    provider.SetPermissionReadOnly(box, "EditRun");

                    Assert.True(box.ReadOnly);
                }
            }
            finally
            {
                PermissionProvider.PermissionDelegate = null;
            }
        }
    }
}
