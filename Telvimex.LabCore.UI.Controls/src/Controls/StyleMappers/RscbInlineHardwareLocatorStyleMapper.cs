namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Linq.Expressions;
    using System.Windows;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// Represents a style mapper that creates inline hardware locator buttons.
    /// </summary>
    public class RscbInlineHardwareLocatorStyleMapper : RscbContentControlStyleMapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbInlineHardwareLocatorStyleMapper" /> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's controls.
        /// May be null or empty. If null or empty, no style is assigned.
        /// </param>
        /// <param name="textProperties">
        /// The text properties of the content control. This text provides default values. The fields may be
        /// overwritten by child elements. May be null.
        /// </param>
        public RscbInlineHardwareLocatorStyleMapper(string styleName, RscbTextPropertiesContext textProperties)
            : base(styleName)
        {
            // These text properties become defaults that child elements may override.
            TextProperties = textProperties;
        }

        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Create a new instance of <see cref="RscbContentControlStyleMapperResult" /> that contains
        /// the content of its child elements, mapped together with their style mapper instances.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use by child nodes.
        /// See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element.
        /// This object provides controlled access to some properties and to a content action mechanism suitable
        /// for advanced formattings. See also: <see cref="ITelvimexStructuredContentBoxAccess"/>.
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided.
        /// This instance is allowed to manipulate its child's objects, e.g. removing elements, inject styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult" /> class
        /// as a <see cref="RscbStyleMapperResultBase" />. The result's control contains a
        /// <see cref="RscbContentControl" /> object (root element of the XML).
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // The context stack is passed on to the base mapping, which builds the child content,
            // so a null stack is rejected before that.
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // The base result already holds the mapped child content; this mapper only adds click
            // behaviour to its control.
            RscbStyleMapperResultBase result = base.DoCreateContent(node, contextStack, structuredContentBox, container);

            XElement element = node as XElement;
            if (element != null)
            {
                // Support hardware locator tooltips
                string dataSource = element.GetAttribute("data-source");
                // Without a data-source the element renders as plain content and no click handler
                // is attached.
                if (!string.IsNullOrEmpty(dataSource))
                {
                    // The handler goes on the result's control, so a click anywhere on the mapped
                    // content triggers the action.
                    FrameworkElement leafControl = result.Control;
                    
                    // The lambda captures dataSource and the box; every left-button release raises
                    // the "ActivateHardwareLocator" action with that data-source string as its
                    // argument.
                    leafControl.MouseLeftButtonUp += 
                        (sender, args) =>
                        {
                            // Notify associated structured content box
                            structuredContentBox.TriggerContentActionOccurredCommand(new ContentActionEventArgs(RscbHardwareLocatorBaseStyleMapper.ActivateHardwareLocatorContextIdentifier, dataSource));
                        };
                }
            }

            return result;
        }

        #endregion
    }
}
