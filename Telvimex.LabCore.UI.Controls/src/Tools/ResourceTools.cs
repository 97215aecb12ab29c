using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Telvimex.LabCore.Collections;
using Telvimex.LabCore.UI.Controls.Themes;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Implements static methods for accessing resources, e.g. icons, brushes or styles
  /// </summary>
  public static class ResourceTools
  {
    /// <summary>
    /// The mapping between the <see cref="CuiIcon"/>s and their resource names
    /// </summary>
    private static readonly Dictionary<CuiIcon, string> CuiIconNames = CreateStyleMapping(typeof(CuiIcon));

    /// <summary>
    /// Returns the icon resource for the given named icon.
    /// </summary>
    /// <param name="icon">The icon type to get the resource for.</param>
    /// <returns>
    /// The icon resource for the given named icon.
    /// </returns>
    /// <exception cref="T:System.Collections.Generic.KeyNotFoundException">
    /// Raised when <paramref name="icon"/> is no valid value according to <see cref="CuiIcon"/>.
    /// </exception>
    public static Style GetIconResource(CuiIcon icon)
    {
      // The map is built once when the type is initialized. A value not defined on CuiIcon, such
      // as a cast integer, throws KeyNotFoundException instead of returning null.
      return GetApplicationResource<Style>(CuiIconNames[icon]);
    }

    /// <summary>
    /// Gets a solid colored brush resource for accessing a CUI color.
    /// </summary>
    /// <param name="color">The color.</param>
    /// <returns>A solid colored brush resource for accessing a CUI color.</returns>
    [Obsolete("Use GetColorResource or GetBrushResource", true)]
    public static SolidColorBrush GetColorBrushResource(CuiColor color)
    {
      // The error flag makes any call to this member a compile error.
      return GetApplicationResource<SolidColorBrush>(
        string.Format(CultureInfo.InvariantCulture, "TelvimexBrush{0}", color));
    }

    /// <summary>
    /// Gets a color resource for accessing a CUI color.
    /// </summary>
    /// <param name="color">The color.</param>
    /// <returns><see cref="Color"/> CUI color.</returns>
    public static Color GetColorResource(CuiColor color)
    {
      // The key is the prefix plus the enum's ToString, so CuiColor.X looks up "TelvimexColorX".
      // When nothing is found, default(Color) is returned rather than an error.
      return GetApplicationResource<Color>("TelvimexColor" + color);
    }

    /// <summary>
    /// Gets a brush resource for accessing a CUI brush.
    /// </summary>
    /// <param name="brush">The brush.</param>
    /// <returns><see cref="Brush"/> CUI brush.</returns>
    public static Brush GetBrushResource(CuiBrush brush)
    {
      return GetApplicationResource<Brush>("TelvimexBrush" + brush);
    }

    /// <summary>
    /// Gets a text block style resource for accessing a certain font style.
    /// </summary>
    /// <param name="fontStyle">The font style.</param>
    /// <returns>A text block style resource for accessing a certain font style.</returns>
    public static Style GetFontStyleResource(CuiFontStyle fontStyle)
    {
      return GetApplicationResource<Style>(
        string.Format(CultureInfo.InvariantCulture, "TelvimexTextBlockStyle{0}", fontStyle));
    }

    /// <summary>
    /// Gets a multiline text block style resource for accessing a certain font style.
    /// </summary>
    /// <param name="fontStyle">The font style.</param>
    /// <returns>A multiline text block style resource for accessing a certain font style.</returns>
    public static Style GetMultilineFontStyleResource(CuiFontStyle fontStyle)
    {
      return GetApplicationResource<Style>(
        string.Format(CultureInfo.InvariantCulture, "TelvimexTextBlockMultilineStyle{0}", fontStyle));
    }

    /// <summary>Gets a resource for the given resource name from the given resource dictionaries.</summary>
    /// <param name="resourceDictionary">The resource dictionaries to search.</param>
    /// <param name="resourceName">The resource name to get the resource for.</param>
    /// <typeparam name="T">The type of the resource object to get.</typeparam>
    /// <returns>The requested resource object, or null, if none has been found.</returns>
    public static T GetResource<T>(IEnumerable<ResourceDictionary> resourceDictionary, string resourceName)
    {
      Guard.ArgumentIsNotNull(resourceDictionary, () => resourceDictionary);

      foreach (ResourceDictionary resources in resourceDictionary)
      {
        // The ResourceDictionary indexer returns null for a missing key. The first dictionary that
        // holds the key wins, so the order of the dictionaries decides the result. A value of
        // another type makes the cast throw.
        object resourceObject = resources[resourceName];
        if (resourceObject != null)
          return (T)resourceObject;
      }
      // This is null for reference types and the zero value for structs.
      return default(T);
    }

    /// <summary>Gets an application resource for the given resource name.</summary>
    /// <param name="resourceName">The resource name to get the resource for.</param>
    /// <typeparam name="T">The type of the resource object to get.</typeparam>
    /// <returns>The requested resource object, or null, if none has been found.</returns>
    public static T GetApplicationResource<T>(string resourceName)
    {
      // A null or empty name returns default without any lookup.
      if (!string.IsNullOrEmpty(resourceName))
      {
        // The lookup order is the application's own resources, then each of their merged
        // dictionaries, then the Vsg2015StyleDictionary merged dictionaries as a last fallback.
        object resource = UIApplication.Current.Resources[resourceName] 
          ?? GetResource<object>(UIApplication.Current.Resources.MergedDictionaries, resourceName) 
          ?? GetResource<object>(Vsg2015StyleDictionary.Instance.MergedDictionaries,resourceName); 

        // A resource found under the name but of a different type makes this cast throw
        // InvalidCastException.
        return resource == null ? default(T) : (T)resource;
      }

      return default(T);
    }

    /// <summary>Gets a style resource for the given resource name.</summary>
    /// <param name="resourceName">The resource name to get the resource for.</param>
    /// <returns>The requested style, or null, if none has been found.</returns>
    public static Style GetStyleResource(string resourceName)
    {
      return GetApplicationResource<Style>(resourceName);
    }

    /// <summary>
    /// Creates a <see cref="T:System.Windows.Data.Binding"/> with the specified property path and source.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <param name="source">The source to bind to.</param>
    /// <returns>A <see cref="T:System.Windows.Data.Binding"/> with the specified property path and source.</returns>
    public static Binding CreateBinding(string propertyName, object source)
    {
      // No Mode is set, so the binding uses the default mode of the target property.
      return new Binding(propertyName) { Source = source };
    }

    /// <summary>
    /// Creates a <see cref="T:System.Windows.Data.Binding"/> with the specified property path and source
    /// that is always two-way.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <param name="source">The source to bind to.</param>
    /// <returns>A <see cref="T:System.Windows.Data.Binding"/> with the specified property path and source.</returns>
    public static Binding CreateBindingTwoWay(string propertyName, object source)
    {
      return new Binding(propertyName) { Source = source, Mode = BindingMode.TwoWay };
    }

    /// <summary>
    /// Creates a mapping from an enumeration type (integer, not flag type enums) to value names.
    /// You can define a value names for enumeration values using the <see cref="StyleName"/> attribute.
    /// 
    /// Every value that doesn't have a specified value name gets the enumeration
    /// value name followed by "Icon".
    /// 
    /// Example:
    /// * Enumeration value is 'Greek'
    /// * Resulting value name is 'GreekIcon'
    /// </summary>
    /// <param name="enumType">The enumeration type to create the value mappings for.</param>
    /// <returns>The created value mapping for the given enumeration type.</returns>
    private static Dictionary<CuiIcon, string> CreateStyleMapping(Type enumType)
    {
      var result = new Dictionary<CuiIcon, string>();
      // The public static fields of an enum type are exactly its members.
      FieldInfo[] fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);

      foreach (FieldInfo field in fields)
      {
        StyleName styleNameAttribute = field.GetCustomAttribute<StyleName>(); 

        // The cast only works because the only caller passes typeof(CuiIcon). Any other enum type
        // would throw here.
        var value = (CuiIcon)field.GetValue(null);
        // Members without a StyleName get the member name plus "Icon", so Print maps to
        // "PrintIcon". Two members sharing a value would make Add throw during type
        // initialization, which breaks every use of ResourceTools.
        result.Add(value, (styleNameAttribute != null) ?styleNameAttribute.Name:string.Format(CultureInfo.InvariantCulture,"{0}{1}", Enum.GetName(enumType, value),"Icon" ));
      }

      return result;
    }
  }
}
