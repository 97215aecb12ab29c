using System.Collections.Generic;
using System.Windows;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Renderer.Utils
{
    class VisualTreeUtil
    {
        /// <summary>
        /// Method is convenient if the element's parent chain has a missing measure pass due to c1 bug
        /// this call will invalidate parent's measure up to a certain type
        /// </summary>
        /// <typeparam name="T">The first type that will stop the measure invalidation</typeparam>
        internal static void InvalidateAncestorMeasure<T>(FrameworkElement element) where T : class
        {
            // Walks upward from the element and stops at the first ancestor of type T, which is
            // itself excluded from invalidation.
            Guard.ArgumentIsNotNull(element, "element");
            var parents = new List<FrameworkElement>(16);

            // Search and cache all parent elements until first parent of type T is found
            TelvimexVisualTreeWalker.FindParent(element, (FrameworkElement e) =>
            {
                if (e is T) return true;

                parents.Add(e);

                return false;
            });

            // invalidate all parents backwards
            InvalidateChain(parents);
        }

        private static void InvalidateChain(List<FrameworkElement> parents)
        {
            // Parents are handled from the outermost to the innermost, so each container is
            // measured before the children inside it.
            for (int i = parents.Count - 1; i >= 0; --i)
            {
                // Measuring with a zero size forces a new measure pass on each parent in the
                // chain.
                parents[i].Measure(new Size(0, 0));
            }
        }
    }
}
