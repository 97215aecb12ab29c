namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// This <see cref="RscbStyleMapperBase"/> instance is a placeholder for TelvimexStructuredContent
    /// list items.
    /// </summary>
    public class RscbListItemStyleMapper : RscbNamedStyleMapperBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbListItemStyleMapper" /> class.
        /// </summary>
        public RscbListItemStyleMapper()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RscbListItemStyleMapper" /> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's controls. May be null or empty.
        /// If null or empty, no style is assigned.
        /// </param>
        public RscbListItemStyleMapper(string styleName)
            : base(styleName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RscbListItemStyleMapper" /> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's controls. May be null or empty.
        /// If null or empty, no style is assigned.
        /// </param>
        /// <param name="itemPrefixStyleName">The name of the item prefix style resource.</param>
        public RscbListItemStyleMapper(string styleName, string itemPrefixStyleName)
            : base(styleName)
        {
            // This constructor always looks the prefix style up, unlike the styleName path, so a
            // name must be supplied here.
            ItemPrefixStyle = ResourceTools.GetStyleResource(itemPrefixStyleName);
        }

        /// <summary>
        /// Gets or sets the control that is used for each list item's prefix.
        /// </summary>
        public object ItemPrefix { get; set; }

        /// <summary>
        /// Gets the item prefix style resource.
        /// </summary>
        /// <value>The item prefix style.</value>
        public Style ItemPrefixStyle { get; private set; }

        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Create a new instance of <see cref="RscbContentControlStyleMapperResult" /> that contains the
        /// content of its child elements, mapped together with their style mapper instances.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use by child nodes.
        /// See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element. This object
        /// provides controlled access to some properties and to a content action mechanism suitable
        /// for advanced formattings. See also: <see cref="ITelvimexStructuredContentBoxAccess"/>.
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided.
        /// This instance is allowed to manipulate its child's objects,
        /// e.g. removing elements, inject styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult"/>
        /// class as a <see cref="RscbStyleMapperResultBase"/>. The result's control contains a
        /// <see cref="RscbListItemControl"/> object.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // A null container is rejected, because its type decides whether the item is numbered
            // from the list context.
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);
            Guard.ArgumentIsNotNull(container, () => container);
            
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            RscbListItemControl control = new RscbListItemControl();

            RscbListContext listContext = contextStack.DeepPeek<RscbListContext>();
            // Numbering applies only when the direct parent result is exactly a list result; a
            // list context deeper in the stack alone is not enough, and subclasses of the list
            // result do not count.
            if (listContext != null && container.GetType() == typeof(RscbListStyleMapperResult))
            {
                control.Style = listContext.ItemStyle;

                // The index is incremented before formatting, so the first item gets 1; with a
                // template such as "{0}." items read "1.", "2.", and so on.
                listContext.ItemIndex += 1;
                control.ItemPrefix = string.Format(CultureInfo.InvariantCulture, listContext.ItemPrefixTemplate, listContext.ItemIndex);

                // Merged text properties override the item style only for fields that are set;
                // null fields keep the styled values.
                RscbTextPropertiesContext textPropertiesContext = GetMergedTextProperties(contextStack);
                if (textPropertiesContext != null)
                {
                    if (textPropertiesContext.Foreground != null)
                    {
                        control.Foreground = textPropertiesContext.Foreground;
                    }

                    if (textPropertiesContext.FontFamily != null)
                    {
                        control.FontFamily = textPropertiesContext.FontFamily;
                    }

                    if (textPropertiesContext.FontStyle != null)
                    {
                        control.FontStyle = textPropertiesContext.FontStyle.Value;
                    }

                    if (textPropertiesContext.FontSize != null)
                    {
                        control.FontSize = textPropertiesContext.FontSize.Value;
                    }

                    if (textPropertiesContext.FontWeight != null)
                    {
                        control.FontWeight = textPropertiesContext.FontWeight.Value;
                    }
                }
            }
            else
            {
                // Non-Inline List
                control.Style = Style;

                // Initialize item prefix, if no item prefix object is given and an item prefix style if defined 
                if (ItemPrefix == null && ItemPrefixStyle != null)
                {
                    // A new prefix control is created per item, because one WPF element cannot
                    // appear in two places in the visual tree.
                    ContentControl prefixControl = new ContentControl { Style = ItemPrefixStyle };
                    control.ItemPrefix = prefixControl;
                }
                else
                {
                    control.ItemPrefix = ItemPrefix;
                }
            }

            // Horizontal orientation places the prefix and the item content side by side.
            return new RscbTextContentControlStyleMapperResult(control) { Orientation = Orientation.Horizontal };
        }

        #endregion
    }
}
