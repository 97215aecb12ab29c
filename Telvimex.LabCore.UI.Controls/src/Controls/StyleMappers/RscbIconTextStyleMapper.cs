namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Telvimex.LabCore.UI.MarkupExtensions;
    using Telvimex.LabCore.UI.Parameterization;

    /// <summary>
    /// Represents a <see cref="RscbStyleMapperBase"/> object used to map XML elements
    /// to a <see cref="RscbIconTextControl"/> object.
    /// </summary>
    public class RscbIconTextStyleMapper : RscbNamedStyleMapperBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbIconTextStyleMapper" /> class.
        /// </summary>
        /// <param name="iconStyleName">
        /// The name of a style resource that is used for this style mapper's icons. May be null or empty.
        /// If null or empty, no style is assigned.
        /// </param>
        /// <param name="styleName">Name of the associated style resource. May be null or empty.</param>
        /// <param name="iconExtentResourceName">
        /// The name of a double resource that defines the extent (height and width)
        /// of this functional label's icon. Must neither be null nor empty.
        /// </param>
        /// <param name="titleTextForeground">The color used for the title's text.</param>
        /// <param name="titleBackground">The background color mapping of the title. Must neither be null nor empty.</param>
        /// <param name="titleBorderBrush">The border brush mapping color of the title. May be null.</param>
        /// <exception cref="KeyNotFoundException">
        /// Occurs when a style mapper with the specified iconStyleName, styleName, or iconExtentResourceName does not exist.
        /// </exception>
        public RscbIconTextStyleMapper(
            string iconStyleName,
            string styleName,
            string iconExtentResourceName,
            Vsg2015Color titleTextForeground,
            Vsg2015Color? titleBackground,
            Vsg2015Color? titleBorderBrush)
            : base(styleName)
        {
            // An empty or null icon style name leaves IconStyle null, so the control keeps its
            // default icon look.
            if (!string.IsNullOrEmpty(iconStyleName))
            {
                IconStyle = ResourceTools.GetStyleResource(iconStyleName);
            }

            // The extent resource has no such guard; a missing name makes the lookup fail here, so
            // the mapper cannot be built without it.
            IconExtent = ResourceTools.GetApplicationResource<double>(iconExtentResourceName);

            TitleTextForeground = titleTextForeground.ProvideValue<Brush>();

            // Without a background mapping the title gets a transparent brush rather than null, so
            // the border fallback below always has a brush to reuse.
            TitleBackground = titleBackground.HasValue ? titleBackground.Value.ProvideValue<Brush>() : new SolidColorBrush(Colors.Transparent);

            // The border falls back to the background brush, so a title without its own border
            // mapping shows no visible outline against its fill.
            TitleBorderBrush = titleBorderBrush.HasValue ? titleBorderBrush.Value.ProvideValue<Brush>() : TitleBackground;
        }

        /// <summary>
        /// Gets the icon style.
        /// </summary>
        /// <value>The icon style.</value>
        public Style IconStyle { get; private set; }

        /// <summary>
        /// Gets or sets the icon text.
        /// </summary>
        /// <value>The icon text.</value>
        public string IconText { get; set; }

        /// <summary>
        /// Gets the extent (width and height) of the functional label's icon.
        /// </summary>
        /// <value>The extent (width and height) of the functional label's icon.</value>
        public double IconExtent { get; private set; }

        /// <summary>
        /// Gets the title's text color.
        /// </summary>
        /// <value>The title's text color.</value>
        public Brush TitleTextForeground { get; private set; }

        /// <summary>
        /// Gets the border color used for the functional label's title.
        /// </summary>
        /// <value>The border color used for the functional label's title.</value>
        public Brush TitleBorderBrush { get; private set; }

        /// <summary>
        /// Gets the background color used for the functional label's title.
        /// </summary>
        /// <value>The background color used for the functional label's title.</value>
        public Brush TitleBackground { get; private set; }

        /// <summary>
        /// Creates a <see cref="RscbIconTextControl"/> object.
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
        /// For all other nodes, the corresponding parent node's instance is provided.
        /// This instance is allowed to manipulate its child's objects, e.g. removing elements, inject styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult"/> class as a
        /// <see cref="RscbStyleMapperResultBase"/>. The result's control contains a <see cref="RscbIconTextControl"/>
        /// object.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // The base call runs before the control is built so the named style is in place when
            // Style is copied into the initializer.
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            // IconText is copied from the property first; a matching icon div below overrides it
            // for this node only, leaving the shared property untouched.
            RscbIconTextControl iconTextControl = new RscbIconTextControl
                                                      {
                                                          Style = Style,
                                                          IconStyle = IconStyle,
                                                          IconText = IconText,
                                                          IconExtent = IconExtent,
                                                          TitleForeground = TitleTextForeground,
                                                          TitleBackground = TitleBackground,
                                                          BorderBrush = TitleBorderBrush
                                                      };

            // We expect a 'div' element with the class 'icon' inside the control.
            // We remove it from the XML node and remember the value it contains.
            XElement element = node as XElement;
            // Non-element nodes (text, comments) still get a control, just without icon text taken
            // from the markup.
            if (element != null)
            {
                // Only direct XHTML-namespace div children are searched, and only the first with
                // class exactly "icon" is used; further matches stay in the content.
                XElement iconTextElement = element.Elements(XName.Get("div", "http://www.w3.org/1999/xhtml")).FirstOrDefault(e => e.AttributeValue("class") == "icon");
                if (iconTextElement != null)
                {
                    // The icon text is upper-cased with the invariant culture so the result does
                    // not change with the user's locale, e.g. "ml" becomes "ML".
                    iconTextControl.IconText = iconTextElement.Value.ToUpper(CultureInfo.InvariantCulture);
                    // The icon div is removed from the XML so that child mapping, which runs
                    // afterwards on this node, does not render the icon text a second time.
                    iconTextElement.Remove();
                }
            }

            return new RscbContentControlStyleMapperResult(iconTextControl);
        }
    }
}
