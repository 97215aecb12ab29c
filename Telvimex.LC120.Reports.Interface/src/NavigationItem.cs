/*
 * Implements a navigation node as either a leaf holding a URI or a branch holding child nodes;
 * both forms start non-expandable, and Id, Index and IsExpandable stay settable after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Reports.Interface
{
    public class NavigationItem : INavigationItem
    {
        private readonly List<INavigationItem> nodes = new List<INavigationItem>();
        private readonly string title;
        private readonly Uri uri;

        /// <summary>
        /// This leaf form leaves SubNodes as an empty list.
        /// </summary>
        public NavigationItem(string title, Uri uri)
        {
            IsExpandable = false;
            this.title = title;
            this.uri = uri;
        }

        /// <summary>
        /// The nodes are copied into the private list, so later changes to the source sequence are
        /// not seen; Uri stays null here.
        /// </summary>
        public NavigationItem(string title, IEnumerable<INavigationItem> nodes)
        {
            IsExpandable = false;
            this.title = title;
            this.nodes.AddRange(nodes);
        }

        public string Title
        {
            get { return title; }
        }

        public Uri Uri
        {
            get { return uri; }
        }

        public IEnumerable<INavigationItem> SubNodes
        {
            get { return nodes; }
        }

        public int Index { get; set; }
        public string Id { get; set; }
        public bool IsExpandable { get; set; }
    }
}
