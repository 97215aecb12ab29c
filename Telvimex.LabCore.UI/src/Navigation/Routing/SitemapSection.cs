/*
 * Reads the "sitemap" configuration section and turns it into a tree of SitemapNode objects under
 * one root. CreateSitemap makes the root, then the section's node collection calls CreateNode on
 * each element through AddTo. CreateNode builds a node and repeats the same step for its own
 * nested collection, so the XML nesting becomes the parent and child links that SitemapNode.Add
 * sets. Empty attribute values become null on the nodes.
 */
using System.Configuration;

namespace Telvimex.LabCore.UI.Navigation.Routing
{
    /// <summary>
    /// The sitemap of an application, read from its configuration (section "sitemap"): the nodes
    /// below the root are the work area tabs, their nodes the resources shown in them, e.g.
    /// <code>
    /// &lt;sitemap&gt;
    ///   &lt;node segment="Archives" displayName="Archives" defaultChild="ArchivesContainer"&gt;
    ///     &lt;node segment="ArchivesContainer" /&gt;
    ///   &lt;/node&gt;
    /// &lt;/sitemap&gt;
    /// </code>
    /// </summary>
    public class SitemapSection : ConfigurationSection
    {
        public const string SectionName = "sitemap";

        /// <summary>
        /// The default value is empty; CreateSitemap then gives the root a null DefaultChild, so
        /// GetDefaultChildNode on the root returns null.
        /// </summary>
        [ConfigurationProperty("defaultChild", DefaultValue = "")]
        public string DefaultChild
        {
            get { return (string)this["defaultChild"]; }
        }

        /// <summary>
        /// The unnamed default collection lets node elements sit directly inside sitemap, with no
        /// wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SitemapNodeElementCollection Nodes
        {
            get { return (SitemapNodeElementCollection)this[""]; }
        }

        /// <summary>Makes the sitemap: a root node holding the configured nodes.</summary>
        public ISitemap CreateSitemap()
        {
            // The root gets no parent, so IsRootNode is true for it alone, and
            // RouteBuilder.GetDefaultRoute stops below it; its "root" segment never enters a route
            // built that way.
            var root = new SitemapNode("root") { DefaultChild = string.IsNullOrEmpty(DefaultChild) ? null : DefaultChild };
            Nodes.AddTo(root);
            return new Sitemap(root);
        }
    }

    /// <summary>A configured sitemap node and its child nodes.</summary>
    public class SitemapNodeElement : ConfigurationElement
    {
        /// <summary>
        /// Segment is the key GetElementKey returns, and keys hold per collection, so only siblings
        /// are told apart by it; the same segment may appear under different parents.
        /// </summary>
        [ConfigurationProperty("segment", IsRequired = true, IsKey = true)]
        public string Segment
        {
            get { return (string)this["segment"]; }
        }

        [ConfigurationProperty("displayName", DefaultValue = "")]
        public string DisplayName
        {
            get { return (string)this["displayName"]; }
        }

        [ConfigurationProperty("description", DefaultValue = "")]
        public string Description
        {
            get { return (string)this["description"]; }
        }

        [ConfigurationProperty("defaultChild", DefaultValue = "")]
        public string DefaultChild
        {
            get { return (string)this["defaultChild"]; }
        }

        [ConfigurationProperty("isExclusive", DefaultValue = false)]
        public bool IsExclusive
        {
            get { return (bool)this["isExclusive"]; }
        }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SitemapNodeElementCollection Nodes
        {
            get { return (SitemapNodeElementCollection)this[""]; }
        }

        internal SitemapNode CreateNode()
        {
            // Empty strings become null, so DisplayName stays null when none is configured, as
            // IRouteNode expects.
            var node = new SitemapNode(Segment)
            {
                DisplayName = string.IsNullOrEmpty(DisplayName) ? null : DisplayName,
                Description = string.IsNullOrEmpty(Description) ? null : Description,
                DefaultChild = string.IsNullOrEmpty(DefaultChild) ? null : DefaultChild,
                IsExclusive = IsExclusive
            };
            // This recursion builds the whole subtree before its node is added to the parent.
            Nodes.AddTo(node);
            return node;
        }
    }

    /// <summary>
    /// BasicMap lets each child be written as a plain node element, with no add, remove or clear
    /// elements.
    /// </summary>
    [ConfigurationCollection(typeof(SitemapNodeElement), AddItemName = "node", CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class SitemapNodeElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "node"; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new SitemapNodeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SitemapNodeElement)element).Segment;
        }

        internal void AddTo(SitemapNode parent)
        {
            foreach (SitemapNodeElement element in this)
            {
                parent.Add(element.CreateNode());
            }
        }
    }
}
