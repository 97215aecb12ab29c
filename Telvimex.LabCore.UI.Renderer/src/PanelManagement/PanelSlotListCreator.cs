/*
 * Builds new panel slot lists from an existing one for navigation events: placing freshly
 * navigated content, filling spare capacity with default child routes, shrinking or growing the
 * active window when capacity changes, closing a slot, and focusing a route whose slots already
 * exist. Apart from the content and default-children builders, which need the navigation service,
 * every builder is static. Each one works on a clone or on a new list, so the caller's list keeps
 * its state, though slot contents are shared between the old and new lists. Capacity is the most
 * slots that may be active at once, and exclusive sitemap nodes limit how far activation spreads.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Telvimex.LabCore.Collections;
    using Telvimex.LabCore.Dispatching;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Navigation.Routing;

    internal class PanelSlotListCreator
    {
        /// <summary>
        /// Handed to each NavigationData built here and used to fetch default child resources.
        /// </summary>
        private INavigationService navigationService;

        public PanelSlotListCreator(INavigationService navigationService, IDispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);

            this.navigationService = navigationService;
        }

        /// <summary>
        /// Creates a PanelSlotList from content, that can be produced directly by a renderer.
        /// </summary>
        /// <param name="list">The current list.</param>
        /// <param name="presentationData">The pres data.</param>
        /// <param name="context">The context.</param>
        /// <param name="capacity">The capacity.</param>
        /// <returns>Returns the slot list.</returns>
        public PanelSlotList CreatePanelSlotListFromContent(PanelSlotList list, IPresentationData presentationData, NavigationContext context, int capacity)
        {
            Guard.ArgumentIsNotNull(list, () => list);
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);
            Guard.ArgumentIsNotNull(context, () => context);

            // The Replace direction forces the new route to start at slot 0, and ExclusiveDeepLink
            // treats the route as exclusive so only the target remains active.
            return this.CreatePanelSlotListFromContent(
                list,
                presentationData,
                context.Request.Route,
                context.Request.Direction == NavigationDirection.Replace,
                context.Request.Direction == NavigationDirection.ExclusiveDeepLink,
                context.Data,
                context.NavigationListeners,
                capacity);
        }

        /// <summary>
        /// Replaces the active panel.
        /// </summary>
        public PanelSlotList CreatePanelSlotListFromContent(
            PanelSlotList list, 
            IPresentationData presentationData, 
            IRoute route,
            bool forceReplace, 
            bool forceExclusive, 
            ParameterCollection parameterCollection, 
            NavigationListenerProxy listeners, 
            int capacity)
        {
            Guard.ArgumentIsNotNull(list, () => list);
            Guard.ArgumentIsNotNull(presentationData, () => presentationData);
            Guard.ArgumentIsNotNull(route, () => route);

            // Slots before the insertion index keep their old contents, and every slot from there
            // on is new; forceReplace sets that index to 0, which discards all old contents.
            var listForest = new PanelSlotList();

            // Create the slot forest...
            //
            var index = forceReplace ? 0 : CalculateInsertionIndex(list, route);
            // Exclusive when forced, when the target node is exclusive, or when any active slot in
            // the current list is exclusive.
            var oldRouteIsExclusive = forceExclusive || route.TargetNode.SitemapNode.IsExclusive || IsActiveSlotExclusive(list);
            // True when an old active slot must give up its place: either the list is at capacity
            // and the target does not land on an active slot, or the route is exclusive.
            var unclaimedOldActiveSlots = (list.ActiveCount == capacity
                                           && (index >= list.Count || !list[index].IsActive))
                                          || oldRouteIsExclusive;

            for (var i = 0; i < route.RouteNodes.Count; i++)
            {
                // Set new node...
                //
                var node = route.RouteNodes[i];
                var panelSlot = new PanelSlot { Node = node };

                // A reused position; the index never exceeds list.Count, so list[i] exists.
                if (i < index)
                {
                    // Previous slot data...
                    //
                    var oldSlot = list[i];
                    panelSlot.Contents = oldSlot.Contents;

                    // Check against capacity...
                    //
                    panelSlot.IsActive = oldSlot.IsActive && !unclaimedOldActiveSlots;

                    // Null out unclaimedOldActiveSlots...
                    //
                    if (oldSlot.IsActive && !oldRouteIsExclusive)
                    {
                        // When the flag is set, the first old active slot met is deactivated and,
                        // unless the route is exclusive, the flag then clears so later slots keep
                        // their state. With capacity 2, list a > [b > c] and route a > b > c > d,
                        // b turns inactive and the result is a > b > [c > d].
                        unclaimedOldActiveSlots = false;
                    }
                }
                else
                {
                    // New slot data...
                    //
                    var isTarget = node == route.TargetNode;
                    // Among new slots only the target becomes active, and every other new slot
                    // stays inactive.
                    panelSlot.IsActive = isTarget;

                    if (isTarget)
                    {
                        // The target gets the rendered presentation data and starts in
                        // Initializing, and a null listener proxy is replaced by an empty one.
                        panelSlot.Contents = new PanelSlotContents
                                                 {
                                                     PresentationData = presentationData,
                                                     NavigationData = new NavigationData
                                                                          {
                                                                              Parameters =
                                                                                  new ParameterCollection(
                                                                                  parameterCollection),
                                                                              NavigationService =
                                                                                  this.navigationService,
                                                                              NodeRoute = route,
                                                                              NavigationListeners =
                                                                                  listeners
                                                                                  ?? new NavigationListenerProxy()
                                                                          },
                                                     LifecycleState = LifecycleState.Initializing
                                                 };
                    }
                    else
                    {
                        // We cannot render this yet, so add a placeholder data set...
                        //
                        var nodeRoute = RouteBuilder.ResolveRoute(node);

                        // A placeholder with no presentation data, empty parameters and the node's
                        // own resolved route, left Uninitialized so that a later injected request
                        // can load it.
                        panelSlot.Contents = new PanelSlotContents
                        {
                            PresentationData = null,
                            NavigationData = new NavigationData
                            {
                                Parameters = new ParameterCollection(),
                                NavigationService = this.navigationService,
                                NodeRoute = nodeRoute,
                                NavigationListeners = null
                            },
                            LifecycleState = LifecycleState.Uninitialized
                        };
                    }
                }

                listForest.Append(panelSlot);
            }

            // The result has exactly one slot per route node.
            return listForest;
        }

        /// <summary>
        /// Determines whether active slot is exclusive.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>True if the panel slot has an exclusive item on an active panel.</returns>
        private static bool IsActiveSlotExclusive(IEnumerable<PanelSlot> list)
        {
            // Inactive slots are ignored even when their node is exclusive.
            return list.Any(s => s.IsActive && s.Node.SitemapNode.IsExclusive);
        }

        /// <summary>
        /// Fills spare capacity after the last active slot by following default child routes, each
        /// fetched through the navigation service, until capacity is reached or a child cannot be
        /// used. With capacity 3 and a &gt; [b], default children c and d give a &gt; [b &gt; c
        /// &gt; d].
        /// </summary>
        public PanelSlotList CreatePanelSlotListFromDefaultChildren(PanelSlotList list, int capacity)
        {
            Guard.ArgumentIsNotNull(list, () => list);

            var result = list.Clone();

            // A full list, a list with no active slot, or one whose last active slot is exclusive
            // comes back as an unchanged clone.
            if (result.ActiveCount < capacity)
            {
                var activeItem = result.Where(item => item.IsActive).LastOrDefault();
                if (activeItem == null)
                {
                    return result;
                }

                if (activeItem.Node.SitemapNode.IsExclusive)
                {
                    return result;
                }

                // Chop off children from the active item onwards...
                //
                for (var i = result.Count - 1; i >= 0; i--)
                {
                    // Matched by reference within the clone.
                    if (result[i] == activeItem)
                    {
                        // When the active item is already last, there is nothing to remove.
                        if (i + 1 > result.Count - 1)
                        {
                            break;
                        }

                        // Slots after the active item are dropped because the default children
                        // take their place.
                        result.RemoveItemAndDescendants(i + 1);
                        break;
                    }
                }

                // Each step descends from the route of the slot added last, starting with the
                // active item's route.
                var route = activeItem.Contents.NavigationData.NodeRoute;
                while (result.ActiveCount < capacity)
                {
                    var childRoute = RouteBuilder.TryGetDefaultChildRoute(route);

                    // Check whether or not default items or exclusive...
                    //
                    if (childRoute == null || childRoute.TargetNode.SitemapNode.IsExclusive)
                    {
                        // Stops when there is no default child or the child is exclusive, so
                        // exclusive content is never opened automatically.
                        break;
                    }

                    // Requests the child as content appended to the existing chain, and any status
                    // other than SuccessGotSomething ends the filling.
                    var resource = this.navigationService.GetResource(Request.WhichAppendsResourceToExistingContent(Request.For(childRoute)));
                    if (resource.MetaData.Status != ResponseStatus.SuccessGotSomething)
                    {
                        break;
                    }

                    // Push the new target onto the list
                    //
                    childRoute = resource.Context.Request.Route;
                    // Uses the route from the response rather than the requested one, and this
                    // route becomes the base for the next default child.
                    var panelSlot = new PanelSlot
                    {
                        Contents = new PanelSlotContents()
                        {
                            PresentationData = resource.PresentationData,
                            NavigationData = new NavigationData()
                            {
                                Parameters = new ParameterCollection(resource.Context.Data),
                                NavigationService = this.navigationService,
                                NodeRoute = childRoute,
                                NavigationListeners = resource.Context.NavigationListeners ?? new NavigationListenerProxy()
                            },
                            LifecycleState = LifecycleState.Initializing
                        },
                        IsActive = true
                    };

                    result.Append(panelSlot);
                    // After the loop every slot's Node is realigned with this final route, which
                    // therefore must have at least as many nodes as the list has slots.
                    route = childRoute;
                }

                // Update the node of the panels to be in line with the actual route chosen, which may be the default
                // route chosen for an incomplete deep link...
                //
                SetNodeItems(result, route);
            }

            return result;
        }

        private static void SetNodeItems(PanelSlotList list, IRoute route)
        {
            for (var i = 0; i < list.Count; i++)
            {
                // Slot i takes node i of the route, so a slot's position in the list equals its
                // depth in the route.
                list[i].Node = route.RouteNodes[i];
            }
        }

        /// <summary>
        /// Returns the index of the first item that is different between the two lists.
        /// </summary>
        private static int CalculateInsertionIndex(PanelSlotList currentList, IRoute route)
        {
            // Counts how many leading list segments match the route's nodes, leaving out the
            // route's last node.
            var insertionIndex = 0;
            var count = Math.Min(currentList.Count, route.RouteNodes.Count - 1);
            for (var i = 0; i < count; i++)
            {
                // Segments compare case-insensitively.
                if (!string.Equals(currentList[i].Node.Segment, route.RouteNodes[i].Segment, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }

                insertionIndex++;
            }

            // The route fits only if every node before its target matched. With list a > b > c,
            // route a > b > d gives 2 and route a > x > d gives 0; list a > b with route a > b > c
            // > d also gives 0.
            if (route.RouteNodes.Count - 1 == insertionIndex)
            {
                return insertionIndex;
            }

            // Zero means the route is placed from the root with no old contents kept.
            return 0;
        }

        /// <summary>
        /// Deactivates active slots from the right until no more than capacity remain, so the
        /// leftmost active slots survive. With capacity 1 and a &gt; [b &gt; c &gt; d], c and d
        /// turn inactive, leaving a &gt; [b] &gt; c &gt; d.
        /// </summary>
        public static PanelSlotList CreatePanelSlotListWithReducedCapacity(PanelSlotList currentList, int capacity)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);

            var result = currentList.Clone();

            if (result.ActiveCount > capacity)
            {
                // The surplus is taken from currentList, whose active count equals the clone's.
                var iterations = currentList.ActiveCount - capacity;
                for (var i = result.Count - 1; i >= 0; i--)
                {
                    if (result[i].IsActive)
                    {
                        result[i].IsActive = false;
                        iterations--;

                        if (iterations == 0)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Grows the active window rightwards from the last active slot until capacity is reached,
        /// the list ends or an exclusive node is met, and never activates slots to its left. With
        /// capacity 3 and a &gt; [b] &gt; c &gt; d, c and d become active.
        /// </summary>
        public static PanelSlotList CreatePanelSlotListWithEnlargedCapacity(PanelSlotList currentList, int capacity)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);

            var result = currentList.Clone();

            // A list with no active slot comes back unchanged because the outer loop finds nothing
            // to extend from.
            if (result.ActiveCount < capacity)
            {
                var iterations = capacity - currentList.ActiveCount;

                for (var i = result.Count - 1; i >= 0; i--)
                {
                    if (result[i].IsActive)
                    {
                        for (var j = i + 1; j < result.Count; j++)
                        {
                            if (result[j].Node.SitemapNode.IsExclusive)
                            {
                                break;
                            }

                            result[j].IsActive = true;
                            iterations--;

                            if (iterations == 0)
                            {
                                break;
                            }
                        }

                        // Only the last active slot is extended from, and the outer loop stops
                        // after it.
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a panel slot list with only the panel to open re-setted.
        /// </summary>
        public static PanelSlotList CreatePanelSlotListWithClosedSlot(PanelSlotList currentList, int index, bool doMoveUp)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);

            // The closed slot and everything after it are removed; when the closed slot was
            // active, doMoveUp lets slots to its left become active so that as many stay active as
            // before.
            var result = currentList.Clone();
            var numberOfActiveSlots = result.ActiveCount;
            // Captured before the list is cut, because the index no longer exists afterwards; an
            // index outside the list counts as inactive.
            var isActive = index >= 0 && index < result.Count ? result[index].IsActive : false;

            // Overriding doMoveUp in some cases
            //
            if (index > 0
                && result[index].IsActive
                && !result[index - 1].IsActive
                && !doMoveUp)
            {
                // The closed slot is the leftmost active one, so only its parent is activated,
                // whatever the caller asked for.
                doMoveUp = true;
                numberOfActiveSlots = 1;
            }

            // When the slot two places left of the closed one is exclusive, moving up across
            // several slots is cancelled and no slot is activated by moving up.
            if (doMoveUp && numberOfActiveSlots > 1 && index > 1 && result[index - 2].Node.SitemapNode.IsExclusive)
            {
                doMoveUp = false;
                numberOfActiveSlots = 1;
            }

            // Removing child slots from the list
            //
            result.RemoveItemAndDescendants(index);

            // Moving up to show more panels if needed
            //
            if (doMoveUp)
            {
                // Only activates 'index-1' if index was active
                //
                if (isActive)
                {
                    var lastIndex = index - 1;

                    // Activating panels 
                    //
                    var firstIndex = Math.Max(0, lastIndex - numberOfActiveSlots + 1);
                    // Activates up to numberOfActiveSlots slots ending at the new last slot.
                    // Closing index 3 of a > b > [c > d] with doMoveUp gives lastIndex 2 and
                    // firstIndex 1, so the result is a > [b > c].
                    for (var i = lastIndex; i >= firstIndex; i--)
                    {
                        result[i].IsActive = true;
                    }
                }
            }

            // Resolving the route to restore the parent feature
            //
            var resolvedRoute = RouteBuilder.ResolveRoute(result.Last().Node);

            // Update the node of the panels to be in line with the actual route chosen, which may be the default
            // route chosen for an incomplete deep link...
            //
            SetNodeItems(result, resolvedRoute);

            // Every remaining slot's Node now comes from the route resolved from the last
            // remaining node.
            return result;
        }

        /// <summary>
        /// Activates slots around the last node of a route whose slots already exist, and reports
        /// through actionRequired whether the active window moved. The route must not be longer
        /// than the list, and each of its segments must match the slot at the same position, or
        /// InvalidOperationException is thrown.
        /// </summary>
        public static PanelSlotList CreatePanelSlotListWithInjectedRequest(
            PanelSlotList currentList, 
            IRoute route, 
            Func<PanelSlot, RequestData> requestData, 
            int capacity,
            out bool actionRequired,
            out PanelSlot target)
        {
            Guard.ArgumentIsNotNull(currentList, () => currentList);
            Guard.ArgumentIsNotNull(route, () => route);
            Guard.ArgumentIsNotNull(requestData, () => requestData);

            // We are going to place one of 3 possible routing choices. 
            // We can put the look-up item into an Active block of items (i.e. assuming there is one that matches).
            // We can put the item to the left of an active block (in this case, the last node remains active).
            // We can put the item to the right of an active block (in this case the active state is chopped to chop the right of the list, to focus only on the target).

            target = null;
            var result = currentList.Clone();

            if (route.RouteNodes.Count > result.Count)
            {
                throw new InvalidOperationException("Invalid route, does not fit in panel slot list.");
            }

            // After the loop the phase describes the slot under the route's last node:
            // InActiveBlock when that slot is active, RightOfActiveBlock when it is inactive but
            // an earlier route slot is active, and LeftOfActiveBlock when no slot up to it is
            // active.
            var checkingPlacementPhase = InjectedContentPlacement.Unspecified;
            // Holds the last active index seen within the route, which equals the route's last
            // index whenever the phase ends InActiveBlock.
            var activeSlotIndex = -1;
            for (var i = 0; i < route.RouteNodes.Count; i++)
            {
                // What slot type are we dealing with?
                //
                if (result[i].IsActive)
                {
                    checkingPlacementPhase = InjectedContentPlacement.InActiveBlock;
                    activeSlotIndex = i;
                }
                else
                {
                    switch (checkingPlacementPhase)
                    {
                        case InjectedContentPlacement.Unspecified:
                            checkingPlacementPhase = InjectedContentPlacement.LeftOfActiveBlock;
                            break;
                        case InjectedContentPlacement.InActiveBlock:
                            checkingPlacementPhase = InjectedContentPlacement.RightOfActiveBlock;
                            break;
                    }
                }

                // Make sure we can swap them around...
                //
                var segment1 = result[i].Node.Segment;
                var segment2 = route.RouteNodes[i].Segment;
                if (!string.Equals(segment1, segment2, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException(string.Format(@"Non-matching segment names: [{0}] / [{1}].", segment1, segment2));
                }
            }

            switch (checkingPlacementPhase)
            {
                case InjectedContentPlacement.InActiveBlock:
                    // The target slot is already shown, so it becomes the target without any
                    // active flag changing.
                    if (activeSlotIndex >= 0)
                    {
                        target = result[activeSlotIndex];
                    }

                    actionRequired = false;
                    return result;
                case InjectedContentPlacement.LeftOfActiveBlock:
                    // Focus our load on the last item in the route...
                    //
                    var lastRouteSlotIndex = route.RouteNodes.Count - 1;
                    // Every slot is deactivated before the new window is set.
                    result.ForEach(item => item.IsActive = false);
                    // An exclusive target is shown alone.
                    if (route.TargetNode.SitemapNode.IsExclusive)
                    {
                        SetActiveStateAndTarget(requestData, result[lastRouteSlotIndex], true, ref target);
                    }
                    else
                    {
                        var isFirst = true;
                        // Walks right from the target over at most capacity slots; with capacity
                        // 2, list a > b > [c] and route a, slots a and b become active, b only if
                        // it is already initialized and not exclusive.
                        for (var i = lastRouteSlotIndex; i < Math.Min(lastRouteSlotIndex + capacity, result.Count); i++)
                        {
                            if (SetActiveStateAndTarget(requestData, result[i], isFirst, ref target))
                            {
                                break;
                            }

                            isFirst = false;
                        }
                    }

                    // Tells the caller that the active window changed.
                    actionRequired = true;
                    return result;
                case InjectedContentPlacement.RightOfActiveBlock:
                    lastRouteSlotIndex = route.RouteNodes.Count - 1;
                    result.ForEach(item => item.IsActive = false);
                    if (route.TargetNode.SitemapNode.IsExclusive)
                    {
                        SetActiveStateAndTarget(requestData, result[lastRouteSlotIndex], true, ref target);
                    }
                    else
                    {
                        var isFirst = true;
                        // Walks left from the target down to index 0 at most, and takes up to
                        // capacity slots; the bounds come from this loop as written.
                        for (var i = lastRouteSlotIndex; i > Math.Max(-1, lastRouteSlotIndex - capacity); i--)
                        {
                            // With capacity 2, list a > [b] > c > d and route a > b > c > d, the
                            // walk covers d and then c, giving a > b > [c > d] when c is
                            // initialized.
                            if (SetActiveStateAndTarget(requestData, result[i], isFirst, ref target))
                            {
                                break;
                            }

                            isFirst = false;
                        }
                    }

                    actionRequired = true;

                    return result;
            }

            // Nothing queued for load in this route, so just make it all active...
            actionRequired = false;
            // Reached only for an empty route, which leaves the clone unchanged.
            return result;
        }

        /// <summary>
        /// Activates one slot of a window walk and returns true to end the walk. Only the first
        /// slot may be uninitialized or exclusive; when it is uninitialized it also receives a
        /// creation request from requestData, and it becomes the target.
        /// </summary>
        private static bool SetActiveStateAndTarget(Func<PanelSlot, RequestData> requestData, PanelSlot item, bool first, ref PanelSlot target)
        {
            if (!first && (item.Contents.LifecycleState == LifecycleState.Uninitialized
                          || item.Node.SitemapNode.IsExclusive))
            {
                // Short-circuit the loop as soon as possible...
                //
                return true;
            }

            if (first && item.Contents.LifecycleState == LifecycleState.Uninitialized)
            {
                // Load what we can on the first item in the selection...
                //
                item.CreationRequest = requestData.Invoke(item);
            }

            item.IsActive = true;

            if (first)
            {
                target = item;
            }

            // Returning false lets the walk continue to the next slot.
            return false;
        }

        /// <summary>
        /// The position of a route's last slot relative to the active slots, as found by the scan
        /// in CreatePanelSlotListWithInjectedRequest.
        /// </summary>
        private enum InjectedContentPlacement
        {
            Unspecified,
            LeftOfActiveBlock,
            InActiveBlock,
            RightOfActiveBlock
        }
    }
}
