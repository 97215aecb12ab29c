namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Telvimex.LabCore.UI.Parameterization;
    using Telvimex.LabCore.UI.Parameterization.Mapping;

    /// <summary>
    /// This <see cref="RscbStyleMapperBase"/> instance is a placeholder for TelvimexStructuredContent
    /// list elements (&lt;ol&gt; and &lt;ul&gt;).
    /// </summary>
    public class RscbListStyleMapper : RscbContentControlStyleMapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbListStyleMapper"/> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's text blocks.
        /// May be null or empty. If null or empty, no style is assigned.
        /// </param>
        /// <param name="itemStyleName">
        /// The name of a style resource that is used for this style mapper's list items.
        /// May be null or empty. If null or empty, no style is assigned.
        /// </param>
        /// <param name="itemPrefixTemplate">The template used for generating item prefixes, e.g. list item numbers.</param>
        public RscbListStyleMapper(string styleName, string itemStyleName, string itemPrefixTemplate)
            : base(styleName)
        {
            // The template is handed to every list context pushed below and formatted with the
            // running item index.
            ItemPrefixTemplate = itemPrefixTemplate;
            ItemStyle = ResourceTools.GetStyleResource(itemStyleName);

            // The default gap between items is half of the mapping's M value.
            LineSpacing = VsgParameterMapping.Instance.M / 2.0;
        }

        /// <summary>
        /// Gets or sets the item style.
        /// </summary>
        /// <value>The item style.</value>
        public Style ItemStyle { get; set; }

        /// <summary>
        /// Gets or sets the optional line spacing between two list elements (Default: VsgParameterMapping.Instance.M / 2.0).
        /// </summary>
        public double LineSpacing { get; set; }

        /// <summary>
        /// Gets the string template used for item prefixes.
        /// </summary>
        /// <value>The item prefix string template.</value>
        public string ItemPrefixTemplate { get; private set; }

        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Create a new instance of <see cref="RscbContentControlStyleMapperResult" /> that contains
        /// the content of its child elements, mapped together with their style mapper instances.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use
        /// by child nodes. See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element. This object
        /// provides controlled access to some properties and to a content action mechanism suitable
        /// for advanced formattings. See also: <see cref="ITelvimexStructuredContentBoxAccess"/>.
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided. This
        /// instance is allowed to manipulate its child's objects, e.g. removing elements, inject
        /// styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult"/> class
        /// as a <see cref="RscbStyleMapperResultBase"/>. The result's control contains a
        /// <see cref="RscbContentControl"/> object.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            RscbStyleMapperResultBase result = base.DoCreateContent(node, contextStack, structuredContentBox, container);
            // The cast requires the base mapping to produce a ContentControl; any other control
            // type throws here.
            RscbListStyleMapperResult listStyleMapperResult = new RscbListStyleMapperResult((ContentControl)result.Control);

            // A fresh list context per list restarts numbering at 1, and nested lists keep their
            // own counters because each pushes its own context.
            contextStack.Push(new RscbListContext(ItemPrefixTemplate, ItemStyle));

            listStyleMapperResult.LineSpacing = LineSpacing;

            return listStyleMapperResult;
        }

        /// <summary>
        /// Removes the list context from the context stack.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="contextStack">The context stack.</param>
        /// <param name="structuredContentBox">The structured content box.</param>
        /// <param name="container">The container.</param>
        public override void FinishContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // This pops the context pushed in DoCreateContent, so every list must be finished
            // exactly once and in nesting order or the stack goes out of step.
            contextStack.Pop();

            base.FinishContent(node, contextStack, structuredContentBox, container); 
        }
        #endregion
    }
}
