/*
 * Supplies a fixed catalog of keyboard layout descriptors, built once when the type is first
 * initialized from the private platform-code constants below. Each entry joins a platform code to
 * a mechanical layout, a boolean flag, a resource name, a culture, an optional second culture and,
 * for three Asian layouts, a layout definition resource path. The two Chinese entries choose their
 * code with OperatingSystemVersion.IsWindows10OrHigher. That check runs only once, during type
 * initialization, not on each call. LayoutDescriptors then hands every caller that same list.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
#pragma warning disable 1591
    /// <summary>
    /// Provides the layout descriptors supported by the virtual keyboard control.
    /// </summary>
    /// <remarks>This implementation is not regionalized (using only English language).</remarks>
    public class SupportedKeyboardLayouts : ISupportedKeyboardLayouts
    {
        /// <summary>
        /// Each code is a string of two colon-separated hexadecimal groups. The strings are passed
        /// to the descriptors unchanged and are not parsed here, so their exact text, including
        /// letter case, is what reaches the descriptor. Every constant in this block is distinct,
        /// and that is what separates list entries that share a culture.
        /// </summary>
        private const string AlbanianPlatformCode = "041c:0000041c";
        private const string BosnianLatinPlatformCode = "141a:0000041a";
        private const string BulgarianPlatformCode = "0402:00030402";
        /// <summary>
        /// Codes for input-method layouts add a third segment after the second colon, holding two
        /// braced GUIDs. This constant and the next differ only in the first GUID. The list picks
        /// one of them by Windows version, so the one not picked is unused on that machine.
        /// </summary>
        private const string ChineseTraditionalNewPhoneticPlatformCode = "0404:00000404:{531FDEBF-9B4C-4A43-A2AA-960E8FCDC732}{B2F9C502-1742-11D4-9790-0080C882687E}";
        private const string ChineseTraditionalNewPhoneticPlatformCodeWin10 = "0404:00000404:{B115690A-EA02-48D5-A231-E3578D2FDF80}{B2F9C502-1742-11D4-9790-0080C882687E}";
        /// <summary>
        /// The Pinyin pair shares its first GUID and differs in the second, the reverse of the
        /// phonetic pair above. As there, only one of the two reaches the list at run time.
        /// </summary>
        private const string ChineseSimplifiedPinyinPlatformCode = "0804:00000804:{81D4E9C9-1D3B-41BC-9E6C-4B40BF79E35E}{F3BA9077-6C7E-11D4-97FA-0080C882687E}";
        private const string ChineseSimplifiedPinyinPlatformCodeWin10 = "0804:00000804:{81D4E9C9-1D3B-41BC-9E6C-4B40BF79E35E}{FA550B04-5AD7-411f-A5AC-CA038EC515D7}";
        private const string CroatianPlatformCode = "041a:0000041a";
        private const string CzechQwertyPlatformCode = "0405:00010405";
        private const string DanishPlatformCode = "0406:00000406";
        private const string DutchPlatformCode = "0413:00000413";
        private const string EnglishCanadianMultilingualStandardPlatformCode = "1009:00011009";
        private const string EnglishUnitedKingdomPlatformCode = "0809:00000809";
        private const string EnglishUSPlatformCode = "0409:00000409";
        private const string EnglishUnitedStatesInternationalPlatformCode = "0409:00020409";
        private const string EstonianPlatformCode = "0425:00000425";
        private const string FinnishPlatformCode = "040b:0000040b";
        private const string FrenchPlatformCode = "040c:0000040c";
        private const string FrenchBelgiumPlatformCode = "080c:0000080c";
        /// <summary>
        /// The second group need not repeat the digits of the first: here 0c0c is paired with
        /// 00001009. The Italian (Switzerland), Spanish, Serbian Latin and Bosnian Latin codes
        /// likewise pair differing groups, so one half cannot be derived from the other.
        /// </summary>
        private const string FrenchCanadaPlatformCode = "0c0c:00001009";
        private const string FrenchSwitzerlandPlatformCode = "100c:0000100c";
        private const string GermanPlatformCode = "0407:00000407";
        private const string GermanSwitzerlandPlatformCode = "0807:00000807";
        /// <summary>
        /// Greek is the only entry given MechanicalLayout.InstallOnDemand. Its entry still passes
        /// true for the flag, as the Iso entries do.
        /// </summary>
        private const string GreekPlatformCode = "0408:00000408";
        private const string HungarianPlatformCode = "040e:0000040e";
        private const string ItalianPlatformCode = "0410:00000410";
        private const string ItalianSwitzerlandPlatformCode = "0810:00000410";
        /// <summary>
        /// The Japanese code, and the Korean one further down, also carry the braced GUID segment.
        /// Their list entries, with the traditional Chinese phonetic one, are the only three that
        /// supply a layout definition XML path.
        /// </summary>
        private const string JapanesePlatformCode = "0411:00000411:{03B5835F-F03C-411B-9CE2-AA23E1171E36}{A76C93D9-5523-4E90-AAFA-4DB112F9AC76}";
        private const string LatvianPlatformCode = "0426:00000426";
        private const string LithuanianPlatformCode = "0427:00010427";
        private const string KoreanPlatformCode = "0412:00000412:{A028AE76-01B1-46C2-99C4-ACD9858AE02F}{B5FE1F02-D5F2-4445-9C03-C568F23C99A1}";
        private const string NorwegianPlatformCode = "0414:00000414";
        /// <summary>
        /// The two Polish codes share their first group and differ only in the second. In the list,
        /// this constant goes with the resource name Polish_214 and the next one with Polish, both
        /// under the pl-PL culture.
        /// </summary>
        private const string PolishPlatformCode = "0415:00010415";
        private const string PolishProgrammersPlatformCode = "0415:00000415";
        private const string PortuguesePlatformCode = "0816:00000816";
        /// <summary>
        /// Only entry using MechanicalLayout.Abnt2; like the Iso entries, it passes true for the
        /// flag.
        /// </summary>
        private const string PortugueseBrazilianAbnt2PlatformCode = "0416:00010416";
        private const string RomanianPlatformCode = "0418:00010418";
        private const string RussianPlatformCode = "0419:00000419";
        private const string SerbianLatinPlatformCode = "241a:0000081a";
        private const string SlovakPlatformCode = "041b:0000041b";
        private const string SlovakQwertyPlatformCode = "041b:0001041b";
        private const string SlovenianPlatformCode = "0424:00000424";
        private const string SpanishPlatformCode = "0c0a:0000040a";
        private const string SpanishLatinAmericanPlatformCode = "080a:0000080a";
        private const string SwedishPlatformCode = "041d:0000041d";
        private const string ThaiKedmaneePlatformCode = "041e:0000041e";
        /// <summary>
        /// The two Thai codes share 041e as their first group and differ only in the second. Both
        /// list entries use th-TH, so the code and resource name are what tell them apart.
        /// </summary>
        private const string ThaiPattachotePlatformCode = "041e:0001041e";
        private const string TurkishQPlatformCode = "041f:0000041f";

        /// <summary>
        /// Arguments are, in order: platform code, mechanical layout, a boolean flag, resource
        /// name, culture, optional second culture and, in three entries, the named
        /// layoutDescriptionResourcePath. Every Iso, Abnt2 and InstallOnDemand entry here passes
        /// true for the flag, and every Ansi, Jis and KoreanDubeolsik entry passes false. Only
        /// German passes a second culture. All CultureInfo constructors run during type
        /// initialization, so a culture name the system cannot resolve throws there, and every
        /// later use of the type fails too.
        /// </summary>
        private static readonly IEnumerable<IKeyboardLayoutDescriptor> KeyboardList = new List<ResourceKeyboardLayoutDescriptor>
                                                                                {
                                                                                    new ResourceKeyboardLayoutDescriptor(AlbanianPlatformCode, MechanicalLayout.Iso, true, "Albanian", new CultureInfo("sq-AL"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(BosnianLatinPlatformCode, MechanicalLayout.Iso, true, "Bosnian_Latin", new CultureInfo("bs-Latn-BA"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(BulgarianPlatformCode, MechanicalLayout.Ansi, false, "Bulgarian", new CultureInfo("bg-BG"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(OperatingSystemVersion.IsWindows10OrHigher ? ChineseTraditionalNewPhoneticPlatformCodeWin10 : ChineseTraditionalNewPhoneticPlatformCode, MechanicalLayout.Ansi, false, "Chinese_Traditional_NewPhonetic", new CultureInfo("zh-TW"), null, layoutDescriptionResourcePath: "/Telvimex.LabCore.UI.Controls.WPF;component/Controls/VirtualKeyboard/KeyboardLayout/Definitions/zh-phonetic.xml"),
                                                                                    new ResourceKeyboardLayoutDescriptor(OperatingSystemVersion.IsWindows10OrHigher ? ChineseSimplifiedPinyinPlatformCodeWin10 : ChineseSimplifiedPinyinPlatformCode, MechanicalLayout.Ansi, false, "Chinese_Simplified_Pinyin", new CultureInfo("zh-CN"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(CroatianPlatformCode, MechanicalLayout.Iso, true, "Croatian", new CultureInfo("hr-HR"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(CzechQwertyPlatformCode, MechanicalLayout.Iso, true, "Czech_QWERTY", new CultureInfo("cs-CZ"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(DanishPlatformCode, MechanicalLayout.Iso, true, "Danish", new CultureInfo("da-DK"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(DutchPlatformCode, MechanicalLayout.Iso, true, "Dutch", new CultureInfo("nl-NL"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(EnglishCanadianMultilingualStandardPlatformCode, MechanicalLayout.Iso, true, "English_CanadianMultilingualStandard", new CultureInfo("en-CA"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(EnglishUnitedKingdomPlatformCode, MechanicalLayout.Iso, true, "English_UnitedKingdom", new CultureInfo("en-GB"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(EnglishUSPlatformCode, MechanicalLayout.Ansi, false, "English_US", new CultureInfo("en-US"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(EnglishUnitedStatesInternationalPlatformCode, MechanicalLayout.Iso, true, "English_UnitedStatesInternational", new CultureInfo("en-US"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(EstonianPlatformCode, MechanicalLayout.Iso, true, "Estonian", new CultureInfo("et-EE"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(FinnishPlatformCode, MechanicalLayout.Iso, true, "Finnish", new CultureInfo("fi-FI"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(FrenchPlatformCode, MechanicalLayout.Iso, true, "French", new CultureInfo("fr-FR"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(FrenchBelgiumPlatformCode, MechanicalLayout.Iso, true, "French_Belgium", new CultureInfo("fr-BE"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(FrenchCanadaPlatformCode, MechanicalLayout.Iso, true, "French_Canada", new CultureInfo("fr-CA"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(FrenchSwitzerlandPlatformCode, MechanicalLayout.Iso, true, "French_Switzerland", new CultureInfo("fr-CH"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(GermanPlatformCode, MechanicalLayout.Iso, true, "German", new CultureInfo("de-DE"), new CultureInfo("de-DE")),
                                                                                    new ResourceKeyboardLayoutDescriptor(GermanSwitzerlandPlatformCode, MechanicalLayout.Iso, true, "German_Switzerland", new CultureInfo("de-CH"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(GreekPlatformCode, MechanicalLayout.InstallOnDemand, true, "Greek", new CultureInfo("el-GR"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(HungarianPlatformCode, MechanicalLayout.Iso, true, "Hungarian", new CultureInfo("hu-HU"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(ItalianPlatformCode, MechanicalLayout.Iso, true, "Italian", new CultureInfo("it-IT"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(ItalianSwitzerlandPlatformCode, MechanicalLayout.Iso, true, "Italian_Switzerland", new CultureInfo("it-CH"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(JapanesePlatformCode, MechanicalLayout.Jis, false, "Japanese", new CultureInfo("ja-JP"), null, layoutDescriptionResourcePath: "/Telvimex.LabCore.UI.Controls.WPF;component/Controls/VirtualKeyboard/KeyboardLayout/Definitions/ja-jp.xml"),
                                                                                    new ResourceKeyboardLayoutDescriptor(KoreanPlatformCode, MechanicalLayout.KoreanDubeolsik, false, "Korean", new CultureInfo("ko-KR"), null, layoutDescriptionResourcePath: "/Telvimex.LabCore.UI.Controls.WPF;component/Controls/VirtualKeyboard/KeyboardLayout/Definitions/ko-kr.xml"),
                                                                                    new ResourceKeyboardLayoutDescriptor(LatvianPlatformCode, MechanicalLayout.Iso, true, "Latvian", new CultureInfo("lv-LV"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(LithuanianPlatformCode, MechanicalLayout.Iso, true, "Lithuanian", new CultureInfo("lt-LT"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(NorwegianPlatformCode, MechanicalLayout.Iso, true, "Norwegian", new CultureInfo("nb-NO"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(PolishPlatformCode, MechanicalLayout.Iso, true, "Polish_214", new CultureInfo("pl-PL"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(PolishProgrammersPlatformCode, MechanicalLayout.Iso, true, "Polish", new CultureInfo("pl-PL"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(PortuguesePlatformCode, MechanicalLayout.Iso, true, "Portuguese", new CultureInfo("pt-PT"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(PortugueseBrazilianAbnt2PlatformCode, MechanicalLayout.Abnt2, true, "Portuguese_BrazilianABNT2", new CultureInfo("pt-BR"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(RomanianPlatformCode, MechanicalLayout.Iso, true, "Romanian", new CultureInfo("ro-RO"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(RussianPlatformCode, MechanicalLayout.Ansi, false, "Russian", new CultureInfo("ru-RU"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SerbianLatinPlatformCode, MechanicalLayout.Iso, true, "Serbian_Latin", new CultureInfo("sr-Latn-RS"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SlovakPlatformCode, MechanicalLayout.Iso, true, "Slovak", new CultureInfo("sk-SK"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SlovakQwertyPlatformCode, MechanicalLayout.Iso, true, "Slovak_QWERTY", new CultureInfo("sk-SK"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SlovenianPlatformCode, MechanicalLayout.Iso, true, "Slovenian", new CultureInfo("sl-SI"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SpanishPlatformCode, MechanicalLayout.Iso, true, "Spanish", new CultureInfo("es-ES"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SpanishLatinAmericanPlatformCode, MechanicalLayout.Iso, true, "Spanish_LatinAmerican", new CultureInfo("es-MX"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(SwedishPlatformCode, MechanicalLayout.Iso, true, "Swedish", new CultureInfo("sv-SE"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(ThaiKedmaneePlatformCode, MechanicalLayout.Iso, true, "Thai_Kedmanee", new CultureInfo("th-TH"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(ThaiPattachotePlatformCode, MechanicalLayout.Iso, true, "Thai_Pattachote", new CultureInfo("th-TH"), null),
                                                                                    new ResourceKeyboardLayoutDescriptor(TurkishQPlatformCode, MechanicalLayout.Iso, true, "Turkish_Q", new CultureInfo("tr-TR"), null),
                                                                                };
        /// <summary>
        /// A derived class can override this to return its own set in place of the static catalog.
        /// Culture does not identify an entry: en-US, pl-PL, sk-SK and th-TH each appear twice,
        /// each time with a different platform code and resource name. Only those two fields tell
        /// such entries apart.
        /// </summary>
        public virtual IEnumerable<IKeyboardLayoutDescriptor> LayoutDescriptors
        {
            // No copy is made: every call on every instance yields the same static list in
            // declaration order. It is never null or empty, because the initializer above always
            // fills it.
            get { return KeyboardList; }
        }
    }
#pragma warning restore 1591
}
