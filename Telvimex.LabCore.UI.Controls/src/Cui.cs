using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls
{
  /// <summary>
  /// Enum for CUI colors which are defined within the Cui.xaml resource dictionary.
  /// </summary>
  public enum CuiColor
  {
    /// <summary>
    /// Color C1.
    /// </summary>
    C1,
    C2,
    C4,
    C5,
    C6,
    C8,
    C9,
    C10,
    C11,
    C12,
    C13,
    C14,
    C15,
    C16,
    C17,
    C18,
    C19,
    C21,
    C22,
    C23,
    C24,
    C25,
    C26,
    C27,
    CC1,
    CC2,
    CC3,
    CC4,
    CC5,
    CC6,
    CC7,
    CC8,
    CC9,
    CC10,
    CC11,
    CC12,
    CC13,
    CC14,
    CC15,
    CC16,
    CC17,
    CC18,
    CC19,
    CC20,
  };

  /// <summary>
  /// Enum for Cui brushes which are defined within the Cui.xaml resource dictionary. Can be used for the attached <see cref="ThemingEx.ForegroundBrushProperty"/> and <see cref="ThemingEx.BackgroundBrushProperty"/> directly.
  /// </summary>
  public enum CuiBrush
  {
    /// <summary>
    /// Brush C1.
    /// </summary>
    C1,
    C2,
    C4,
    C5,
    C6,
    C8,
    C9,
    C10,
    C11,
    C12,
    C13,
    C14,
    C15,
    C16,
    C17,
    C18,
    C19,
    C21,
    C22,
    C23,
    C24,
    C25,
    C26,
    C27,
    CC1,
    CC2,
    CC3,
    CC4,
    CC5,
    CC6,
    CC7,
    CC8,
    CC9,
    CC10,
    CC11,
    CC12,
    CC13,
    CC14,
    CC15,
    CC16,
    CC17,
    CC18,
    CC19,
    CC20,
    G1,
    G2,
    G3,
    G4,
    G5,
    G6,
    G7,
    G8,
    G9,
    G10,
    G11,
    G12,
    G13,
    G14,
    G15,
    G16,
    GG1A,
    GG2A,
    GG3A,
    GG4A,
    GG5A,
    GG6A,
    GG7A,
    GG8A,
    GG9A,
    GG10A,
    GG11A,
    GG12A,
    GG1B,
    GG2B,
    GG3B,
    GG4B,
    GG5B,
    GG6B,
    GG7B,
    GG8B,
    GG9B,
    GG10B,
    GG11B,
    GG12B,
  };

  /// <summary>
  /// Enum for Cui font styles which are defined within the Cui.xaml resource dictionary. Can be used for the attached <see cref="ThemingEx.FontStyleProperty"/> directly.
  /// </summary>
  public enum CuiFontStyle
  {
    /// <summary>
    /// Font style F1.
    /// </summary>
    F1,
    F2,
    F3,
    F4,
    F5,
    F6,
  };
}
