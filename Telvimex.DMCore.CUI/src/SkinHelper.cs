using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Telvimex.DMCore.CUI.Configuration;

namespace Telvimex.DMCore.CUI
{
	/// <summary>
	/// CUI Skin Helper Class
	/// </summary>
	public static class SkinHelper
	{
        #region Constants
		/// <summary>
		/// Name of the CUI Skin
		/// </summary>
		public const string fCUISkin = "CUI 30";
		public const string fCUISkinTouchScreen = "CUI 30 Touch Screen";
		public const string fCUISkinButtonRed = "CUI 30 Button Red";
		public const string fCUISkinButtonGreen = "CUI 30 Button Green";
		public const string fCUISkinButtonYellow = "CUI 30 Button Yellow";
		private static readonly string fSkinDataName = "Telvimex.DMCore.CUI.Skins.SkinData";
		private static readonly string fSkinDataNameTouchScreen = "Telvimex.DMCore.CUI.Skins.SkinDataTouchScreen";
		private static readonly string fSkinDataNameButtonRed = "Telvimex.DMCore.CUI.Skins.SkinDataButtonRed";
		private static readonly string fSkinDataNameButtonGreen = "Telvimex.DMCore.CUI.Skins.SkinDataButtonGreen";
		private static readonly string fSkinDataNameButtonYellow = "Telvimex.DMCore.CUI.Skins.SkinDataButtonYellow";
		private static readonly string fResourceIdentifier = "cui 30";
		private static readonly string fResourceIdentifierTouchScreen = "cui 30 touch screen";
		private static readonly string fResourceIdentifierButtonRed = "cui 30 button red";
		private static readonly string fResourceIdentifierButtonGreen = "cui 30 button green";
		private static readonly string fResourceIdentifierButtonYellow = "cui 30 button yellow";
        #endregion Constants
        #region Fields
        /// <summary>
        /// The flag is set before registering, so a failure partway through is never retried in
        /// this process, and concurrent first calls are not guarded.
        /// </summary>
        private static bool fCUISkinRegistered = false;
        #endregion Fields
        #region Public Methods
        /// <summary>
        /// <p>Registers the embedded CUI Skins and the Skins that had been defined in the Assemblies referenced by the Configuration</p>
        /// <p>If a skin could not be registered this is because the reference is not valid (i.e. Assembly does not implement a Skin)</p>
        /// </summary>
        public static void RegisterCUISkins()
        {
            // This runs from every ToggleButton's constructor and style change, so the flag keeps
            // the embedded skins from being registered again each time.
            if (!fCUISkinRegistered)
            {
                fCUISkinRegistered = true;
                RegisterCUISkins(fCUISkin, fSkinDataName, fResourceIdentifier);
                RegisterCUISkins(fCUISkinTouchScreen, fSkinDataNameTouchScreen, fResourceIdentifierTouchScreen);
                RegisterCUISkins(fCUISkinButtonRed, fSkinDataNameButtonRed, fResourceIdentifierButtonRed);
                RegisterCUISkins(fCUISkinButtonGreen, fSkinDataNameButtonGreen, fResourceIdentifierButtonGreen);
                RegisterCUISkins(fCUISkinButtonYellow, fSkinDataNameButtonYellow, fResourceIdentifierButtonYellow);
            }
        }

        /// <summary>
		/// Activates the Skin with the given name for the Running Application.
		/// </summary>
		public static bool ActivateSkin(string skinName)
		{
            foreach (SkinContainer sk in SkinManager.Default.Skins)
            {
                // Skin names are matched ignoring case, but the registered spelling is the one
                // written into the look and feel.
                if (String.Equals(sk.SkinName, skinName, StringComparison.OrdinalIgnoreCase))
                {
                    UserLookAndFeel.Default.SkinName = sk.SkinName;
                    UserLookAndFeel.Default.Style = LookAndFeelStyle.Skin;
                    UserLookAndFeel.Default.UseWindowsXPTheme = false;
                    return true;
                }
            }

			// When no registered skin matches, the current look and feel stays as it was.
			return false;
		}

		/// <summary>
		/// Activates the default Skin
		/// </summary>
        public static void ActivateDefaultSkin(string alternativeSkin)
        {
            // The configured skin is tried first. The alternative is used when no skin is
            // configured or the configured name is not registered. The result of the fallback is
            // ignored.
            string aDefaultSkinName = CUIConfiguration.GetDefaultSkinName();

            if (!String.IsNullOrEmpty(aDefaultSkinName))
            {
                if (!ActivateSkin(aDefaultSkinName))
                {
                    ActivateSkin(alternativeSkin);
                }
            }
            else
            {
                ActivateSkin(alternativeSkin);
            }
        }
        #endregion Public Methods
        #region Private Methods

        /// <summary>
		/// <p>Registers Skins that had been defined in the Assemblies referenced by the Configuration</p>
		/// <p>If a skin could not be registered this is because the reference is not valid (i.e. Assembly does not implement a Skin)</p>
		/// </summary>
		private static void RegisterCUISkins(string skinName, string skinDataName, string resourceIdentifier)
		{   // enable Form skining
			// Every call reloads and walks the whole configured assembly list, so with five
			// embedded skins each configured assembly is processed five times.
			SkinManager.EnableFormSkins();
            // now load the default skin..
            // register the default skin only once.
            if (!FindSkin(skinName))
            {
                SkinManager.Default.RegisterSkin(new EmbeddedSkinCreator(skinName, skinDataName, resourceIdentifier));
            }
            // now load all registered skins to have for the default behaviour..
            IList<String> skinlist = CUIConfiguration.GetSkinAssemblyNames();
            // now iterate through the list and regsiter the skins
            foreach (string anAssemblyName in skinlist)
            {
                try
                {
                    Assembly anAssembly = Assembly.Load(anAssemblyName);
                    // Assemblies that DevExpress cannot register itself get a second attempt
                    // through the attribute and key-token check below.
                    if (!SkinManager.Default.RegisterSkins(anAssembly))
                    {   // this could be a Skin assembly that needs to be registered manually.
                        RegisterCUISkins(anAssembly);
                    } // else, all Skins visible in this assembly have been registered automatically.
                }
                catch (ArgumentNullException)
                {
                    // DO NOTHING...
                }
                catch (ArgumentException)
                {
                    // DO NOTHING...
                }
                catch (FileNotFoundException)
                {
                    // DO NOTHING...
                }
                catch (FileLoadException)
                {
                    // DO NOTHING...
                }
                catch (BadImageFormatException)
                {
                    // DO NOTHING...
                }
            }
		}

        /// <summary>
        /// Check whether skin is already registered.
        /// </summary>
        /// <param name="skinname"></param>
        /// <returns></returns>
        private static bool FindSkin(string skinname)
        {
            bool skinFound = false;
            foreach (SkinContainer sk in SkinManager.Default.Skins)
            {
                skinFound = String.Equals(sk.SkinName, skinname, StringComparison.OrdinalIgnoreCase);
                if (skinFound)
                {
                    break;
                }
            }
            return skinFound;
        }

		/// <summary>
		/// Iterates all Types (and all Methods in Types) of an Assembly to find Skin-Providing Methods.
		/// </summary>
		/// <param name="asm">Assembly to search Skin-Providing Methods for</param>
		/// <returns>Returns true if the Assembly could be registered successfully.</returns>
		private static bool RegisterCUISkins( Assembly asm )
		{	// check for the skin assembly attribute
			object[] attributes = asm.GetCustomAttributes( typeof( SkinAssemblyAttribute ), true );
			if ( attributes == null || attributes.Length == 0 )
			{	// not a Skin Provider Assembly, ignore..
				return false;
			}
			if ( !IsCUISkinAssembly( asm ) )
			{
				return false;
			}
			// iterate all Types
			Type[] aTypes = asm.GetTypes();
			foreach ( Type iType in aTypes )
			{	// iterate all methods
				MethodInfo[] aMethods = iType.GetMethods( BindingFlags.Public | BindingFlags.Static );
				foreach ( MethodInfo iMethod in aMethods )
				{	// "Executes" the method, ignore the result.
					// Every public static method of every type that takes no parameters is invoked
					// without arguments.
					if ( iMethod.GetParameters().Length == 0 )
					{
						iMethod.Invoke( null, null );
					}
				}
			}
			return true;
		}

		// verify the skin assembly for safety reasons..
		private static bool IsCUISkinAssembly( System.Reflection.Assembly asm )
		{	// grab publickeytoken from this assembly
			// When this assembly has no public key token, any assembly carrying the skin attribute
			// is accepted. Otherwise its token must match byte for byte.
			bool isDelaySigned = typeof( SkinHelper ).Assembly.GetName().GetPublicKeyToken().Length > 0;
			return !isDelaySigned || CompareKeyToken( asm.GetName().GetPublicKeyToken(), typeof( SkinHelper ).Assembly.GetName().GetPublicKeyToken() );
		}

		// verify assemblies
		private static bool CompareKeyToken( byte[] b1, byte[] b2 )
		{
			// A missing token on either side counts as a mismatch.
			if ( b1 == null || b2 == null )
			{
				return false;
			}
			if ( b1.Length != b2.Length )
			{
				return false;
			}
			for ( int i = 0; i < b1.Length; i++ )
			{
				if ( b1[i] != b2[i] )
				{
					return false;
				}
			}
			return true;
		}
        #endregion Private Methods
	}
}
