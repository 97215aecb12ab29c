namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;

    /// <summary>
    /// This <see cref="RscbStyleMapperBase"/> instance is a placeholder for TelvimexStructuredContent
    /// elements that should be ignored and that never produce a visible WPF result.
    /// </summary>
    public class RscbIgnoreElementStyleMapper : RscbStyleMapperBase
    {
        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Creates an empty content control.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use
        /// by child nodes. See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element.
        /// This object provides controlled access to some properties and to a content action
        /// mechanism suitable for advanced formattings. <paramref name="structuredContentBox"/>. 
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided. This
        /// instance is allowed to manipulate its child's objects, e.g. removing elements, inject
        /// styles, etc.
        /// </param>
        /// <returns>A <see cref="RscbIgnoreElementStyleMapperResult"/>, because no WPF control is created.</returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // This style mapper does not produce a layout result control.
            return new RscbIgnoreElementStyleMapperResult();
        }

        #endregion
    }
}
