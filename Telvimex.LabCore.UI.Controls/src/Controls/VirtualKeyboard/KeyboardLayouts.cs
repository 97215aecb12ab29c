using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
    /// <summary>The physical arrangement of the keys (which keys exist and where).</summary>
    public enum MechanicalLayout
    {
        Ansi,
        Iso,
        Jis,
        Abnt2,
        KoreanDubeolsik,
        InstallOnDemand
    }

    /// <summary>A keyboard layout the on-screen keyboard can show.</summary>
    public interface IKeyboardLayoutDescriptor
    {
        /// <summary>The identifier of the layout (its platform code).</summary>
        string Id { get; }

        /// <summary>The operating system's code of the input language and layout, e.g. "0407:00000407".</summary>
        string PlatformCode { get; }

        string DisplayName { get; }

        MechanicalLayout MechanicalLayout { get; }

        /// <summary>Whether the layout has an AltGr key (third and fourth key levels).</summary>
        bool HasAltGrKey { get; }

        /// <summary>The culture whose characters label the character keys; null for the invariant culture.</summary>
        CultureInfo CharacterLabelCulture { get; }

        /// <summary>The culture of the labels of the special keys (Shift, Enter...).</summary>
        CultureInfo SpecialKeyLabelCulture { get; }

        /// <summary>The resource path of an XML keyboard definition that labels the keys; null when the characters label them.</summary>
        string FileName { get; }
    }

    /// <summary>The keyboard layouts offered.</summary>
    public interface ISupportedKeyboardLayouts
    {
        IEnumerable<IKeyboardLayoutDescriptor> LayoutDescriptors { get; }
    }

    /// <summary>A keyboard layout described by its values.</summary>
    public class KeyboardLayoutDescriptor : IKeyboardLayoutDescriptor
    {
        public KeyboardLayoutDescriptor(string platformCode, MechanicalLayout mechanicalLayout, bool hasAltGrKey, string displayName, CultureInfo characterLabelCulture, CultureInfo specialKeyLabelCulture, string fileName = null)
        {
            Guard.ArgumentIsNotNullOrEmpty(platformCode, () => platformCode);
            PlatformCode = platformCode;
            MechanicalLayout = mechanicalLayout;
            HasAltGrKey = hasAltGrKey;
            DisplayName = displayName;
            CharacterLabelCulture = characterLabelCulture;
            SpecialKeyLabelCulture = specialKeyLabelCulture;
            FileName = fileName;
        }

        public string Id
        {
            get { return PlatformCode; }
        }

        public string PlatformCode { get; private set; }

        public virtual string DisplayName { get; private set; }

        public MechanicalLayout MechanicalLayout { get; private set; }

        public bool HasAltGrKey { get; private set; }

        public CultureInfo CharacterLabelCulture { get; private set; }

        public CultureInfo SpecialKeyLabelCulture { get; private set; }

        public string FileName { get; private set; }

        public override string ToString()
        {
            return DisplayName ?? PlatformCode;
        }
    }

    /// <summary>A keyboard layout whose display name is the localized text of the given resource name.</summary>
    public class ResourceKeyboardLayoutDescriptor : KeyboardLayoutDescriptor
    {
        private readonly string resourceName;

        public ResourceKeyboardLayoutDescriptor(string platformCode, MechanicalLayout mechanicalLayout, bool hasAltGrKey, string resourceName, CultureInfo characterLabelCulture, CultureInfo specialKeyLabelCulture, string layoutDescriptionResourcePath = null)
            : base(platformCode, mechanicalLayout, hasAltGrKey, resourceName, characterLabelCulture, specialKeyLabelCulture, layoutDescriptionResourcePath)
        {
            Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            this.resourceName = resourceName;
        }

        public override string DisplayName
        {
            get { return KeyboardLayoutNames.ResourceManager.GetString(resourceName, KeyboardLayoutNames.Culture) ?? resourceName; }
        }
    }
}
