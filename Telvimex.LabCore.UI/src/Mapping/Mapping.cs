using System.Windows.Media;
using Telvimex.LabCore.UI.Configuration;

namespace Telvimex.LabCore.UI.Parameterization
{
    /// <summary>Colors of the 2015 visual style guide.</summary>
    public enum Vsg2015Color
    {
        None = 0,
        BaseBlack,
        BaseWhite,
        HighLight,
        R5,
        R30,
        R80,
        AqnTypoHeadline,
        AqnTypoTextInvert,
        AqnMsgCautionBackground,
        AqnMsgDangerBackground,
        AqnMsgWarningBackground
    }

    /// <summary>Fonts and text styles of the 2015 visual style guide.</summary>
    public enum Vsg2015Font
    {
        Text = 0,
        TextBlockBoldStyle,
        Tooltip,
        Font6,
        Heading2,
        MarkupText,
        MarkupTextSmall,
        SmallTitle,
        SubTitle,
        TypeAheadTitle
    }

    /// <summary>Color themes of the 2015 visual style guide.</summary>
    public enum Vsg2015Theme
    {
        Default = 0,
        Dark = 1
    }

    /// <summary>Values of the colors for the themes.</summary>
    public static class Vsg2015Palette
    {
        public static Color GetColor(Vsg2015Color color, Vsg2015Theme theme)
        {
            bool dark = theme == Vsg2015Theme.Dark;
            switch (color)
            {
                case Vsg2015Color.BaseBlack:
                    return dark ? Colors.White : Color.FromRgb(0x00, 0x00, 0x00);
                case Vsg2015Color.BaseWhite:
                    return dark ? Color.FromRgb(0x1E, 0x1E, 0x1E) : Colors.White;
                case Vsg2015Color.HighLight:
                    return Color.FromRgb(0x00, 0x66, 0xCC);
                case Vsg2015Color.R5:
                    return dark ? Color.FromRgb(0x2A, 0x2A, 0x2A) : Color.FromRgb(0xF2, 0xF2, 0xF2);
                case Vsg2015Color.R30:
                    return Color.FromRgb(0xB3, 0xB3, 0xB3);
                case Vsg2015Color.R80:
                    return dark ? Color.FromRgb(0x33, 0x33, 0x33) : Color.FromRgb(0xFF, 0xFF, 0xFF);
                case Vsg2015Color.AqnTypoHeadline:
                    return dark ? Colors.White : Color.FromRgb(0x33, 0x33, 0x33);
                case Vsg2015Color.AqnTypoTextInvert:
                    return dark ? Colors.Black : Colors.White;
                case Vsg2015Color.AqnMsgCautionBackground:
                    return Color.FromRgb(0xFF, 0xD2, 0x00);
                case Vsg2015Color.AqnMsgDangerBackground:
                    return Color.FromRgb(0xE7, 0x00, 0x1D);
                case Vsg2015Color.AqnMsgWarningBackground:
                    return Color.FromRgb(0xEC, 0x66, 0x02);
                default:
                    return Colors.Transparent;
            }
        }
    }

    public static class Vsg2015ColorExtensions
    {
        /// <summary>The color (or a brush of it) in the current theme.</summary>
        public static T ProvideValue<T>(this Vsg2015Color color)
        {
            return MarkupExtensions.ColorExtension.ProvideValue<T>(color);
        }
    }
}

namespace Telvimex.LabCore.UI.Parameterization.Mapping
{
    /// <summary>Spacing and line metrics of the visual style guide, in device independent pixels.</summary>
    public class VsgParameterMapping
    {
        private static readonly VsgParameterMapping instance = new VsgParameterMapping();

        public static VsgParameterMapping Instance
        {
            get { return instance; }
        }

        /// <summary>Line width.</summary>
        public double L { get; set; } = 1;

        /// <summary>Small margin.</summary>
        public double M { get; set; } = 4;

        /// <summary>Corner radius.</summary>
        public double R { get; set; } = 2;

        /// <summary>Horizontal base unit.</summary>
        public double X { get; set; } = 8;

        /// <summary>Vertical base unit.</summary>
        public double Y { get; set; } = 8;

        /// <summary>Gap between grouped elements.</summary>
        public double Ga { get; set; } = 12;

        /// <summary>Standard horizontal spacing.</summary>
        public double Shs { get; set; } = 16;

        /// <summary>Standard vertical spacing.</summary>
        public double Svs { get; set; } = 16;
    }

    /// <summary>The interaction mode the shell runs in.</summary>
    public class InteractionModeMapping
    {
        private static readonly InteractionModeMapping instance = new InteractionModeMapping();

        public static InteractionModeMapping Instance
        {
            get { return instance; }
        }

        public InteractionModeKind InteractionMode { get; set; } = InteractionModeKind.Standard;

        public bool IsCompactTouchScreen
        {
            get { return InteractionMode == InteractionModeKind.CompactTouch; }
        }
    }

    /// <summary>The color theme in use and the fixed colors of the style guide.</summary>
    public class VsgColorMapping
    {
        private static readonly VsgColorMapping instance = new VsgColorMapping();

        /// <summary>Shadow line color of the default theme.</summary>
        public static readonly Color C10 = Color.FromArgb(0x1A, 0x00, 0x00, 0x00);

        /// <summary>Shadow line color of the dark theme.</summary>
        public static readonly Color DC13 = Color.FromArgb(0x21, 0x00, 0x00, 0x00);

        public static VsgColorMapping Instance
        {
            get { return instance; }
        }

        public Vsg2015Theme Theme { get; set; }
    }
}
