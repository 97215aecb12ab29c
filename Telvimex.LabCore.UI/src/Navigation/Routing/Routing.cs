using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.LabCore.UI.Navigation.Routing
{
    /// <summary>A node of the sitemap: one segment of the routes the shell knows.</summary>
    public interface ISitemapNode
    {
        string Segment { get; }

        string DisplayName { get; }

        string Description { get; }

        IList<ISitemapNode> ChildNodes { get; }

        ISitemapNode ParentNode { get; }

        bool IsRootNode { get; }

        string DefaultChild { get; }

        /// <summary>Whether content of this node replaces the panels beside it.</summary>
        bool IsExclusive { get; }

        ISitemapNode GetDefaultChildNode();
    }

    /// <summary>The tree of nodes that routes are resolved against.</summary>
    public interface ISitemap
    {
        ISitemapNode RootNode { get; }
    }

    /// <summary>A plain sitemap node.</summary>
    public class SitemapNode : ISitemapNode
    {
        public SitemapNode(string segment)
        {
            Segment = segment;
            ChildNodes = new List<ISitemapNode>();
        }

        public string Segment { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public IList<ISitemapNode> ChildNodes { get; private set; }

        public ISitemapNode ParentNode { get; set; }

        public bool IsRootNode
        {
            get { return ParentNode == null; }
        }

        public string DefaultChild { get; set; }

        public bool IsExclusive { get; set; }

        /// <summary>Adds a child and makes this node its parent.</summary>
        public SitemapNode Add(SitemapNode child)
        {
            Guard.ArgumentIsNotNull(child, () => child);
            child.ParentNode = this;
            ChildNodes.Add(child);
            return this;
        }

        public ISitemapNode GetDefaultChildNode()
        {
            if (string.IsNullOrEmpty(DefaultChild))
            {
                return null;
            }
            return ChildNodes.FirstOrDefault(n => string.Equals(n.Segment, DefaultChild, StringComparison.OrdinalIgnoreCase));
        }

        public override string ToString()
        {
            return Segment;
        }
    }

    /// <summary>A sitemap with one root node.</summary>
    public class Sitemap : ISitemap
    {
        public Sitemap(ISitemapNode rootNode)
        {
            Guard.ArgumentIsNotNull(rootNode, () => rootNode);
            RootNode = rootNode;
        }

        public ISitemapNode RootNode { get; private set; }
    }

    /// <summary>One segment of a route and the sitemap node it stands on.</summary>
    public interface IRouteNode
    {
        string Segment { get; }

        /// <summary>The display name of the node's sitemap node; null when it has none.</summary>
        string DisplayName { get; }

        ISitemapNode SitemapNode { get; }
    }

    /// <summary>A path of segments from the top of the sitemap down to the target node.</summary>
    public interface IRoute : IEquatable<IRoute>
    {
        IList<RouteNode> RouteNodes { get; }

        RouteNode TargetNode { get; }

        /// <summary>The segments joined by '/'.</summary>
        string Path { get; }
    }

    /// <summary>A segment of a route; it knows the node before it (<see cref="Parent"/>), so that it stands for the route up to itself.</summary>
    public sealed class RouteNode : IRouteNode
    {
        public RouteNode(string segment, ISitemapNode sitemapNode)
            : this(segment, sitemapNode, null)
        {
        }

        public RouteNode(string segment, ISitemapNode sitemapNode, RouteNode parent)
        {
            Guard.ArgumentIsNotNull(segment, () => segment);
            Segment = segment;
            SitemapNode = sitemapNode ?? new SitemapNode(segment);
            Parent = parent;
        }

        public string Segment { get; private set; }

        public string DisplayName
        {
            get { return SitemapNode.DisplayName; }
        }

        /// <summary>The description of the node's sitemap node.</summary>
        public string Description
        {
            get { return SitemapNode.Description; }
        }

        public ISitemapNode SitemapNode { get; private set; }

        /// <summary>The node before this one in the route; null for the first.</summary>
        public RouteNode Parent { get; private set; }

        /// <summary>This node and the nodes before it, this one first.</summary>
        public IEnumerable<RouteNode> GetAncestorsOrSelf()
        {
            for (var node = this; node != null; node = node.Parent)
            {
                yield return node;
            }
        }

        public override string ToString()
        {
            return Segment;
        }
    }

    /// <summary>A route; two routes are equal when their paths are equal.</summary>
    public sealed class Route : IRoute
    {
        /// <summary>Makes the route of the nodes; a node whose parent is not the node before it is chained anew.</summary>
        public Route(IEnumerable<RouteNode> nodes)
        {
            Guard.ArgumentIsNotNull(nodes, () => nodes);
            var chain = new List<RouteNode>();
            foreach (var node in nodes)
            {
                var previous = chain.Count == 0 ? null : chain[chain.Count - 1];
                chain.Add(ReferenceEquals(node.Parent, previous) ? node : new RouteNode(node.Segment, node.SitemapNode, previous));
            }
            if (chain.Count == 0)
            {
                throw new ArgumentException("A route has at least one segment.", "nodes");
            }
            RouteNodes = chain.AsReadOnly();
        }

        public IList<RouteNode> RouteNodes { get; private set; }

        public RouteNode TargetNode
        {
            get { return RouteNodes[RouteNodes.Count - 1]; }
        }

        public string Path
        {
            get { return string.Join("/", RouteNodes.Select(n => n.Segment)); }
        }

        public bool Equals(IRoute other)
        {
            return other != null && string.Equals(Path, other.Path, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IRoute);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Path);
        }

        public override string ToString()
        {
            return Path;
        }
    }

    /// <summary>Builds routes from sitemap nodes, paths and other routes.</summary>
    public static class RouteBuilder
    {
        /// <summary>The route from the top of the sitemap (below the root) down to the node.</summary>
        public static IRoute GetDefaultRoute(ISitemapNode node)
        {
            Guard.ArgumentIsNotNull(node, () => node);
            var nodes = new List<RouteNode>();
            for (var current = node; current != null && !(current.IsRootNode && current != node); current = current.ParentNode)
            {
                nodes.Insert(0, new RouteNode(current.Segment, current));
            }
            return new Route(nodes);
        }

        /// <summary>The route a node stands for: the nodes before it and the node.</summary>
        public static IRoute ResolveRoute(RouteNode node)
        {
            Guard.ArgumentIsNotNull(node, () => node);
            return new Route(node.GetAncestorsOrSelf().Reverse());
        }

        /// <summary>The uri of the route's target segment (the resource the route ends at).</summary>
        public static Uri GetSegmentUri(IRoute route)
        {
            Guard.ArgumentIsNotNull(route, () => route);
            return RequestData.CreateUri(route.TargetNode.Segment);
        }

        /// <summary>The route one segment shorter, or null for a route of one segment.</summary>
        public static IRoute TryGetParentRoute(IRoute route)
        {
            if (route == null || route.RouteNodes.Count < 2)
            {
                return null;
            }
            return new Route(route.RouteNodes.Take(route.RouteNodes.Count - 1));
        }

        /// <summary>The route extended by the default child of its target node, or null.</summary>
        public static IRoute TryGetDefaultChildRoute(IRoute route)
        {
            if (route == null)
            {
                return null;
            }
            var child = route.TargetNode.SitemapNode.GetDefaultChildNode();
            return child == null ? null : Append(route, child.Segment);
        }

        /// <summary>The route extended by one segment (a child node of the target if the sitemap has one).</summary>
        public static IRoute Append(IRoute route, string segment)
        {
            Guard.ArgumentIsNotNull(segment, () => segment);
            if (route == null)
            {
                return new Route(new[] { new RouteNode(segment, null) });
            }
            var child = route.TargetNode.SitemapNode.ChildNodes.FirstOrDefault(n => string.Equals(n.Segment, segment, StringComparison.OrdinalIgnoreCase));
            return new Route(route.RouteNodes.Concat(new[] { new RouteNode(segment, child) }));
        }

        /// <summary>
        /// Resolves a path ("a/b/c") against the sitemap: segment by segment from the root's children;
        /// a single segment that is not a top node is looked up anywhere in the sitemap. Segments the
        /// sitemap does not hold are kept as nodes of their own. Null for an empty path.
        /// </summary>
        public static IRoute Parse(ISitemap sitemap, string path)
        {
            var segments = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                return null;
            }
            if (sitemap != null && segments.Length == 1)
            {
                var found = Find(sitemap.RootNode, segments[0]);
                if (found != null)
                {
                    return GetDefaultRoute(found);
                }
            }
            IRoute route = null;
            ISitemapNode parent = sitemap == null ? null : sitemap.RootNode;
            foreach (var segment in segments)
            {
                ISitemapNode node = parent == null ? null : parent.ChildNodes.FirstOrDefault(n => string.Equals(n.Segment, segment, StringComparison.OrdinalIgnoreCase));
                var nodes = route == null ? new List<RouteNode>() : route.RouteNodes.ToList();
                nodes.Add(new RouteNode(segment, node));
                route = new Route(nodes);
                parent = node;
            }
            return route;
        }

        private static ISitemapNode Find(ISitemapNode node, string segment)
        {
            foreach (var child in node.ChildNodes)
            {
                if (string.Equals(child.Segment, segment, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
            }
            foreach (var child in node.ChildNodes)
            {
                var found = Find(child, segment);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
