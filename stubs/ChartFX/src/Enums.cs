// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// the enumerations the code names, with the members it uses.
using System;

namespace ChartFX.WinForms
{
    public enum Gallery
    {
        None, Lines, Bar, Area, Curve, CurveArea, Scatter, Step, Cube, Contour, Candlestick,
        Bubble, Doughnut, Gantt, HighLowClose, OpenHighLowClose, Pareto, Pie, Pyramid, Radar, Surface
    }

    public enum MarkerShape
    {
        None, Rect, Circle, Triangle, Diamond, Marble, HorizontalLine, VerticalLine, Cross,
        InvertedTriangle, X, Picture, Many
    }

    public enum AxisFormat { None, Number, Scientific, Percentage, Date, Time, DateTime }

    [Flags]
    public enum AxisStyles { None = 0, ZeroBased = 1 }

    public enum AxisPosition { Near, Far }

    public enum DockArea { Top, Bottom, Left, Right }

    /// <summary>What a hit test found. Axes report <see cref="Symbol"/>, custom grid lines
    /// <see cref="CustomText"/>.</summary>
    public enum HitType { None, Background, PlotArea, Point, Symbol, Title, LegendBox, CustomText, Annotation }

    public enum FileFormat { Bitmap, Bmp, Png, Gif, Jpeg }

    public enum BorderEffect { None, Raised, Emboss, GradientIn }

    [Flags]
    public enum CommandStyles
    {
        None = 0, Button = 1, Push = 2, Toolbar = 4, AutoCheck = 8, CheckBox = 16, Check = 32,
        Checkable = 64, KeepChecked = 128, Grouped = 256, Radio = 512, OwnerDrawn = 1024, HasTextChildren = 2048
    }

    /// <summary>Ids of the chart's own commands and context menus.</summary>
    public enum CommandId
    {
        Export = 29440,
        AsImage = 29441,
        Copy = 29442,
        Data = 29473,
        Edit = 29474,
    }

    /// <summary>Ids of the built-in context menus (sub-command lists) of a chart.</summary>
    internal static class MenuIds
    {
        public const int AxisY = 29473, Background = 29474, Legend = 29475, AxisXMarks = 29476,
            AxisX = 29477, AxisXCaptions = 29479, Series = 29480, AxisXTicks = 29539;

        public static readonly int[] All = { AxisY, Background, Legend, AxisXMarks, AxisX, AxisXCaptions, Series, AxisXTicks };
    }
}

namespace ChartFX.WinForms.Internal
{
    /// <summary>Drawing defaults shared by the chart parts.</summary>
    public static class Defaults
    {
        public static readonly System.Drawing.Color[] Palette =
        {
            System.Drawing.Color.FromArgb(0, 114, 189), System.Drawing.Color.FromArgb(217, 83, 25),
            System.Drawing.Color.FromArgb(237, 177, 32), System.Drawing.Color.FromArgb(126, 47, 142),
            System.Drawing.Color.FromArgb(119, 172, 48), System.Drawing.Color.FromArgb(77, 190, 238),
            System.Drawing.Color.FromArgb(162, 20, 47), System.Drawing.Color.FromArgb(90, 90, 90),
        };
    }
}
