/*
 * Loads UI settings from an XML configuration file and registers them in the CUI lookup tables for
 * skins, colors, color schemes, fonts, images and button sizes. Each public method calls
 * GetConfiguration<T>, which locates the file through GetConfigFileName, finds every element named
 * after T's XmlType and deserializes each into a T. The Cfg classes at the end describe those
 * elements as XML attributes. The file is located and parsed anew on every call, and a missing
 * file yields empty lists, so the methods then register nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;

namespace Telvimex.DMCore.CUI.Configuration
{
    /// <summary>
    /// Reads the configuration for the CUI tools application environment: the default colors, fonts, default skin, etc.
    /// </summary>
    internal class CUIConfiguration : Control
    {
        #region Methods
        // Public Methods

        public static string GetDefaultSkinName()
        {
            // Stays null when the file has no DefaultSkin element; with several, only the first in
            // document order counts.
            string defaultSkinName = null;

            IList<DefaultSkinCfg> defaultSkins = GetConfiguration<DefaultSkinCfg>();
            if (defaultSkins.Count > 0)
            {
                defaultSkinName = defaultSkins[0].Name;
            }

            return defaultSkinName;
        }

        public static IList<string> GetSkinAssemblyNames()
        {
            IList<string> skinAssemblyNames = new List<string>();

            IList<SkinAssemblyCfg> skinAssemblySettings = GetConfiguration<SkinAssemblyCfg>();
            foreach (SkinAssemblyCfg skinAssemblySetting in skinAssemblySettings)
            {
                skinAssemblyNames.Add(skinAssemblySetting.Name);
            }

            return skinAssemblyNames;
        }

        public static void AddColorDefinitions()
        {
            IList<CUIColorCfg> colorSettings = GetConfiguration<CUIColorCfg>();
            foreach (CUIColorCfg colorSetting in colorSettings)
            {
                // FromHtml parses the Color attribute as an HTML color such as "#RRGGBB" or a
                // color name; an unparsable value throws and stops the remaining entries.
                CUIColor.AddColorDefinition(colorSetting.Name, ColorTranslator.FromHtml(colorSetting.Color));
            }
        }

        public static void AddColorSchemeDefinitions()
        {
            IList<CUIColorSchemeCfg> colorSchemeSettings = GetConfiguration<CUIColorSchemeCfg>();
            foreach (CUIColorSchemeCfg colorSchemeSetting in colorSchemeSettings)
            {
                // Unlike CUIColor entries, BackColor and ForeColor hold names looked up through
                // CUIColor.FromName rather than literal color values.
                CUIColorScheme.AddColorSchemeDefinition(colorSchemeSetting.Name, CUIColor.FromName(colorSchemeSetting.BackColor), CUIColor.FromName(colorSchemeSetting.ForeColor));
            }
        }


        public static void AddFontDefinitions()
        {
            IList<CUIFontCfg> fontSettings = GetConfiguration<CUIFontCfg>();
            foreach (CUIFontCfg fontSetting in fontSettings)
            {
                // The file uses ";" between font fields; swapping in the current culture's list
                // separator lets the Font converter, which parses with the current culture, split
                // them. Example: "Arial; 12pt" becomes "Arial, 12pt" under an English culture.
                string fntStr = fontSetting.Font.Replace(";", CultureInfo.CurrentCulture.TextInfo.ListSeparator);
                TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
                CUIFont.AddFontDefinition(fontSetting.Name, (Font)fontConverter.ConvertFromString(fntStr));
            }
        }

        public static void AddImageDefinitions()
        {
            IList<CUIImageCfg> imageSettings = GetConfiguration<CUIImageCfg>();
            foreach (CUIImageCfg imageSetting in imageSettings)
            {
                // Image paths are relative to the configuration file's folder, whether that is the
                // design-time settings folder or the runtime one.
                string fileDir = Path.GetDirectoryName(GetConfigFileName());
                Image image = Image.FromFile(Path.Combine(fileDir, imageSetting.File));
                CUIImage.AddImageDefinition(imageSetting.Name, image);
            }
        }
        public static void AddButtonSizeDefinitions()
        {
            IList<CUIButtonSizeCfg> buttonSizeSettings = GetConfiguration<CUIButtonSizeCfg>();
            foreach (CUIButtonSizeCfg buttonSizeSetting in buttonSizeSettings)
            {
                // A name already registered, built-in or earlier in the file, has its size
                // replaced.
                CUIButtonSize.AddButtonSizeDefinition(buttonSizeSetting.Name, new Size(buttonSizeSetting.Width, buttonSizeSetting.Height));
            }
        }
                
        // Private Methods
        private static string GetXmlTypeName<T>()
        {
            // Falls back to the class name when T carries no XmlType attribute.
            string typeName = typeof(T).Name;

            object[] typeAttributes = typeof(T).GetCustomAttributes(false);
            if (typeAttributes != null)
            {
                foreach (Attribute typeAttribute in typeAttributes)
                {
                    if (typeAttribute.GetType().Equals(typeof(XmlTypeAttribute)))
                    {
                        typeName = ((XmlTypeAttribute)typeAttribute).TypeName;
                        break;
                    }
                }
            }

            return typeName;
        }

        private static IList<T> GetConfiguration<T>()
        {
            IList<T> configList = new List<T>();

            string configFileName = GetConfigFileName();
            // A missing file is not an error: the empty list is returned.
            if (File.Exists(configFileName))
            {
                XmlDocument doc = new XmlDocument();
                // Without a resolver, external DTDs or entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(configFileName);

                string xmlTypeName = GetXmlTypeName<T>();

                // "//" matches elements of that name at any depth, in document order, so nesting
                // in the file does not matter.
                XmlNodeList xmlNodeList = doc.SelectNodes("//" + xmlTypeName);
                // Each matched element is the root of its own reader, and the serializer expects
                // the root name from T's XmlType, so one name drives both the search and the
                // deserialization.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    using (XmlNodeReader reader = new XmlNodeReader(xmlNode))
                    {
                        configList.Add((T)serializer.Deserialize(reader));
                    }
                }
            }

            return configList;
        }

        private static string GetConfigFileName()
        {
            string configFileName = null;

            Assembly assembly = typeof(CUIConfiguration).Assembly; 
            
            // Inside the designer process the file comes from a settings folder named in the
            // current user's registry, with a built-in path if the value is absent; CreateSubKey
            // creates the key when it does not exist.
            if (Process.GetCurrentProcess().ProcessName.Equals("devenv", StringComparison.OrdinalIgnoreCase)) //design time
            {
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(@"Software\Telvimex\DMCore");
                string registryDesignTimeSettingsPath = registryKey.GetValue("DesignTimeSettingsPath", @"C:\Work\DMCore1.2\IDESettings").ToString();
                registryKey.Close();

                configFileName = Path.Combine(registryDesignTimeSettingsPath, Path.GetFileName(assembly.Location) + ".config");
            }
            else //run time
            {  
                // At run time the file sits beside the assembly, e.g. Lib.dll.config next to
                // Lib.dll.
                configFileName = assembly.Location + ".config";
                if (!File.Exists(configFileName))
                {
                    // Falls back to the startup executable's folder, taken from the first
                    // command-line argument; this path is returned even if it does not exist, and
                    // GetConfiguration then treats it as absent.
                    string baseDir = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
                    string name = Path.GetFileName(assembly.Location);
                    configFileName = Path.Combine(baseDir, name + ".config"); //search the base directory of the startup application
                }               
            }

            return configFileName;
        }
        #endregion
    }

    #region Configuration

    /// <summary>
    /// TypeName is the element name GetConfiguration searches for and the serializer expects as
    /// root, e.g. &lt;DefaultSkin Name="..."/&gt;.
    /// </summary>
    [XmlType(TypeName = "DefaultSkin")]
    public class DefaultSkinCfg
    {
        [XmlAttribute]
        public string Name;
    }

    [XmlType(TypeName = "SkinAssembly")]
    public class SkinAssemblyCfg
    {
        [XmlAttribute]
        public string Name;
    }

    [XmlType(TypeName = "CUIColor")]
    public class CUIColorCfg
    {
        [XmlAttribute]
        public string Name;
        
        [XmlAttribute]
        public string Color;
    }
    

    [XmlType(TypeName = "CUIFont")]
    public class CUIFontCfg
    {
        [XmlAttribute]
        public string Name;
        
        [XmlAttribute]
        public string Font;
    }

    [XmlType(TypeName = "CUIImage")]
    public class CUIImageCfg
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string File;
    }

    [XmlType(TypeName = "CUIButtonSize")]
    public class CUIButtonSizeCfg
    {
        [XmlAttribute]
        public string Name;

        /// <summary>
        /// Read as an integer; a missing attribute leaves 0 and a non-numeric value makes
        /// Deserialize throw.
        /// </summary>
        [XmlAttribute]
        public int Width;

        [XmlAttribute]
        public int Height;
    }

    [XmlType(TypeName = "CUIColorScheme")]
    public class CUIColorSchemeCfg
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ForeColor;

        [XmlAttribute]
        public string BackColor;
    }
    #endregion
}
