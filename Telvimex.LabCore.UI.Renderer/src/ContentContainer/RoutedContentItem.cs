/*
 * A drill-down item keyed by a route. It can cache the presentation data built for that route and
 * the request that produced it, and it decides parent and child links from the route structure.
 */
using static Telvimex.LabCore.Guard;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer.ContentContainer
{
    public sealed class RoutedContentItem : IContentContainerItem<IRoute>
    {
        /// <summary>
        /// The interface's Value is implemented explicitly, and it reads and writes the same
        /// storage as Route.
        /// </summary>
        IRoute IContentContainerItem<IRoute>.Value
        {
            get
            {
                return Route;
            }
            set
            {
                Route = value;
            }
        }

        public IRoute Route { get; set; }

        /// <summary>
        /// An item counts as instantiated only once a presentation cache has been assigned.
        /// </summary>
        public bool IsInstantiated
        {
            get { return PresentationDataCache != null; }
        }

        public PresentationData PresentationDataCache { get; set; }
        public IResourceRequest Request { get; set; }

        /// <summary>
        /// True when the parent route of this item's route equals the given route.
        /// </summary>
        public bool IsChildOf(IRoute item)
        {
            ArgumentIsNotNull(item, () => item);

            return item.Equals(RouteBuilder.TryGetParentRoute(Route));
        }
    }
}
