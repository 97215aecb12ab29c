using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// A visual tree helper for LabCore UI controls.
  /// </summary>
  public class TelvimexVisualTreeHelper : ITelvimexVisualTreeHelper
  {
    /// <summary>
    /// Finds the elements on the hit layer.
    /// </summary>
    /// <param name="position">The position.</param>
    /// <returns>All elements on the hit layer.</returns>
    public IEnumerable<object> FindElementsOnHitLayer(Point position)
    {
      // Open popups come before the root visual, so an element in a popup over the point wins.
      // Union also drops duplicates.
      IEnumerable<UIElement> visuals = UITools.GetOpenPopups().Select(s => s.Child).Union(new[] { UIApplication.Current.RootVisual });

      foreach (var visual in visuals)
      {
        IEnumerable<UIElement> elements = UITools.FindElementsInHostCoordinates(position, visual);

        // Only the first layer with any hit is returned, and the layers below it are ignored.
        if (elements.Any())
        {
          return elements;
        }
      }

      return Enumerable.Empty<object>();
    }
  }
}
