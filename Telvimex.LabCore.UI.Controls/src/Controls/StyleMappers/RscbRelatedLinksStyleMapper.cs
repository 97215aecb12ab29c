namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Linq.Expressions;
    using System.Windows.Controls;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// This <see cref="RscbStyleMapperBase"/> instance is a placeholder for TelvimexStructuredContent
    /// related links elements.
    /// </summary>
    public class RscbRelatedLinksStyleMapper : RscbStyleMapperBase
    {
        /// <summary>
        /// This identifier is internal, so it can be shared with code elsewhere in the same
        /// assembly.
        /// </summary>
        internal const string RelatedLinksPermanentContextIdentifier = "RelatedLinks";

        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Create a new instance of <see cref="RscbContentControlStyleMapperResult"/> that
        /// contains the content of its child elements, mapped together with their style
        /// mapper instances.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use
        /// by child nodes. See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element. This object
        /// provides controlled access to some properties and to a content action mechanism suitable for
        /// advanced formattings. See also: <see cref="ITelvimexStructuredContentBoxAccess"/>.
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided. This
        /// instance is allowed to manipulate its child's objects, e.g. removing elements, inject
        /// styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult"/>
        /// class as a <see cref="RscbStyleMapperResultBase"/>. The result's control contains a
        /// <see cref="ContentControl"/> object.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            XElement element = node as XElement;
            if (element != null)
            {
                // The context is registered with the box permanently, so it stays available after
                // the context stack pops it.
                RscbRelatedLinksPermanentContext relatedLinksPermanentContext = new RscbRelatedLinksPermanentContext();
                structuredContentBox.AddPermanentContext(relatedLinksPermanentContext);

                // Pushing the same instance lets child links add to the context that the box
                // keeps.
                contextStack.Push(relatedLinksPermanentContext);
            }

            // An empty ContentControl is returned as the container for the children; it is emptied
            // again in FinishContent.
            ContentControl control = new ContentControl();

            return new RscbContentControlStyleMapperResult(control);
        }

        /// <summary>
        /// Pops the current context from the stack, if available.
        /// Then, this method ensures that the container's control gets cleared in order to remove the related
        /// links control from the GUI, because this style mapper control does not provide
        /// a visual representation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="contextStack">The context stack.</param>
        /// <param name="structuredContentBox">The (rsc) structured content box.</param>
        /// <param name="container">The container</param>
        public override void FinishContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // The pop mirrors the push, which happens only for elements; popping for other nodes
            // would remove a context that belongs to an outer element.
            if (node is XElement)
            {
                contextStack.Pop();
            }

            if (container != null && container.Control is ContentControl)
            {
                ContentControl control = (ContentControl)container.Control;
                // Clearing the content removes the rendered links from the GUI, while the
                // permanent context still holds what the children collected.
                control.Content = null;
            }

            base.FinishContent(node, contextStack, structuredContentBox, container);
        }
        #endregion
    }
}
