/*
 * Keeps a process-wide registry that maps hotspot IDs to the UI elements registered under them, so
 * other code can look up an element by ID. Every method upper-cases the ID with the invariant
 * culture, so lookups ignore case. Each ID holds a TargetElements list. Register appends to it,
 * Unregister removes from it and drops the ID once the list is empty, and TryGet returns the
 * newest element still registered.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Hotspots
{
    public static class HotspotManager
    {
        #region fields

        /// <summary>
        /// Only IDs with at least one element remain as keys, because Unregister deletes a key once
        /// its list empties.
        /// </summary>
        private static readonly Dictionary<string, TargetElements> Targets = new Dictionary<string, TargetElements>();

        #endregion fields

        #region public properties

        public static HotspotRegisteredEventHandler HotspotRegisteredEvent { get; set; }

        #endregion

        #region public

        public static void Register(string hotspotId, FrameworkElement obj)
        {
            Guard.ArgumentIsNotNull(obj, () => obj);
            Guard.ArgumentIsNotNullOrEmpty(hotspotId, () => hotspotId);

            // "Tab1" and "TAB1" both become "TAB1" and share one list.
            hotspotId = hotspotId.ToUpperInvariant();

            if (Targets.ContainsKey(hotspotId))
            {
                // Registering the same element twice stores it twice, so one Unregister then
                // removes only one copy.
                Targets[hotspotId].Add(obj);
            }
            else
            {
                Targets.Add(hotspotId, new TargetElements(obj));
            }

            // The handler gets the upper-cased ID and runs after the element is stored, so a
            // TryGet inside it already finds the element.
            if (HotspotRegisteredEvent != null)
            {
                HotspotRegisteredEvent(hotspotId, obj);
            }
        }

        /// <summary>
        /// 	Gets the target element for the specified hotspot or 
        /// 	<c>null</c> if no hotspot for the specified ID is registered.
        /// </summary>
        /// <param name="hotspotId"> 
        /// 	The hotspot identification.
        /// </param>
        /// <returns> 
        /// 	The <see cref="FrameworkElement"/> or <c>null</c> if 
        /// 	no hotspot for the specified ID is registered.
        /// </returns>
        public static FrameworkElement TryGet(string hotspotId)
        {
            // An empty ID passes this check but never matches, since Register rejects empty IDs.
            Guard.ArgumentIsNotNull(hotspotId, () => hotspotId);

            hotspotId = hotspotId.ToUpperInvariant();

            // Returns the element added last, so a later registration under the same ID hides
            // earlier ones until it is unregistered.
            return Targets.ContainsKey(hotspotId) ? Targets[hotspotId].GetLast() : null;
        }

        public static void Unregister(string hotspotId, FrameworkElement obj)
        {
            Guard.ArgumentIsNotNull(obj, () => obj);
            Guard.ArgumentIsNotNullOrEmpty(hotspotId, () => hotspotId);

            hotspotId = hotspotId.ToUpperInvariant();

            if (Targets.ContainsKey(hotspotId))
            {
                var targetElements = Targets[hotspotId];

                targetElements.Remove(obj);

                if (targetElements.IsEmpty())
                {
                    Targets.Remove(hotspotId);
                }
            }
        }

        #endregion public
    }
}
