using System.Collections.Generic;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer.NavigationFrame.Internal
{
    /// <summary>
    /// Represents an entry in a sitemap.
    /// </summary>
    public sealed class FrameSitemapNode : ISitemapNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrameSitemapNode"/> class.
        /// </summary>
        public FrameSitemapNode()
        {
            ChildNodes = new List<ISitemapNode>();
        }

        /// <summary>
        /// Gets or sets url segment.
        /// </summary>
        /// <value>
        /// Url segment.
        /// </value>
        public string Segment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating human-readable name of the url segment.
        /// </summary>
        /// <value>
        /// The human-readable name of the url segment.
        /// </value>       
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating description text, possibly containing functional description.
        /// </summary>
        /// <value>
        /// Description text, possibly containing functional description.
        /// </value>       
        public string Description { get; set; }

        /// <summary>
        /// Gets reffered nodes, containing only immediate children. Does not include deeper descendands.
        /// </summary>
        /// <value>
        /// Reffered nodes, containing only immediate children. Does not include deeper descendands.
        /// </value>    
        public IList<ISitemapNode> ChildNodes { get; private set; }

        /// <summary>
        /// Gets or sets reffered parent node.
        /// </summary>
        /// <value>
        /// Reffered parent node.
        /// </value>     
        public ISitemapNode ParentNode { get; set; }

        /// <summary>
        /// Gets value indicating wheter this node represents root.
        /// </summary>
        /// <value>
        /// Value indicating wheter this node represents root.
        /// </value> 
        public bool IsRootNode
        {
            get { return ParentNode == null; }
        }

        /// <summary>
        /// Gets value indicating child url segment, that shoud be used where default node is requested.
        /// </summary>
        /// <value>
        /// Child url segment, that shoud be used where default node is requested.
        /// </value>
        public string DefaultChild
        {
            get { return DefaultChildNode?.Segment; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an exclusive routing should be applied when this node is targeted by route.
        /// </summary>
        /// <value>
        /// Exclusive routing flag.
        /// </value>
        public bool IsExclusive { get; set; }

        /// <summary>
        /// Gets or sets reffered node, that shoud be used where default node is requested.
        /// </summary>
        /// <value>
        /// Reffered node, that shoud be used where default node is requested.
        /// </value>
        public ISitemapNode DefaultChildNode { get; set; }

        ISitemapNode ISitemapNode.GetDefaultChildNode()
        {
            return DefaultChildNode;
        }
    }
}
