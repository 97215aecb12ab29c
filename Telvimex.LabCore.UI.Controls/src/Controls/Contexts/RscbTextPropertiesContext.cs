/*
 * Set of optional text formatting values in which null means "not specified". Merge fills each
 * unset value from another instance and keeps values already set, so merging several instances in
 * turn gives priority to the first one that set a value. Brushes, font families and decoration
 * collections are copied by reference, not cloned.
 */
using System.Windows;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Extensions;

#pragma warning disable 1591

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
  public class RscbTextPropertiesContext : RscbContextBase
  {
    public RscbTextPropertiesContext()
    {
    }

    /// <summary>
    /// Starts with every property null, so the merge copies all of the template's values.
    /// </summary>
    public RscbTextPropertiesContext(RscbTextPropertiesContext templateProperties)
    {
      Merge(templateProperties);
    }

    public bool? Highlight { get; set; }
    public FontFamily FontFamily { get; set; }
    public FontStyle? FontStyle { get; set; }
    public double? FontSize { get; set; }
    public double? RelativeFontSizeFactor { get; set; }
    public TextDecorationCollection TextDecorations { get; set; }
    public FontWeight? FontWeight { get; set; }
    public Brush Foreground { get; set; }
    public Thickness? Margin { get; set; }
    public double? FontSizeRelativeVerticalOffset { get; set; }

    /// <summary>
    /// Each property uses null-coalescing, so a value already set here wins. For example, FontSize
    /// 12 here and 14 in the argument stays 12; null here takes 14; null in both stays null. The
    /// argument is checked by Guard before any property is read.
    /// </summary>
    public void Merge(RscbTextPropertiesContext propertiesToMerge)
    {
      Guard.ArgumentIsNotNull(propertiesToMerge, () => propertiesToMerge);

      Highlight = Highlight ?? propertiesToMerge.Highlight;

      FontFamily = FontFamily ?? propertiesToMerge.FontFamily;
      FontStyle = FontStyle ?? propertiesToMerge.FontStyle;
      FontSize = FontSize ?? propertiesToMerge.FontSize;
      RelativeFontSizeFactor = RelativeFontSizeFactor ?? propertiesToMerge.RelativeFontSizeFactor;
      TextDecorations = TextDecorations ?? propertiesToMerge.TextDecorations;
      FontWeight = FontWeight ?? propertiesToMerge.FontWeight;

      Foreground = Foreground ?? propertiesToMerge.Foreground;

      Margin = Margin ?? propertiesToMerge.Margin;

      FontSizeRelativeVerticalOffset = FontSizeRelativeVerticalOffset ?? propertiesToMerge.FontSizeRelativeVerticalOffset;
    }
  }
}

#pragma warning restore 1591
