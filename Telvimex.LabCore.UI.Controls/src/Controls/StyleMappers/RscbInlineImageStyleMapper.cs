namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// Represents a <see cref="RscbStyleMapperBase"/> object used to map XML elements onto layout elements
    /// of the RscbContentControl library.
    /// </summary>
    public class RscbInlineImageStyleMapper : RscbNamedStyleMapperBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbInlineImageStyleMapper"/> class.
        /// </summary>
        /// <param name="styleName">The name of a style resource that is used for this style
        /// mapper's controls. May be null or empty. If null or empty, no style is assigned.
        /// </param>
        public RscbInlineImageStyleMapper(string styleName)
            : base(styleName)
        {
        }

        #region Overridden Implementation of RscbStyleMapperBase

        /// <summary>
        /// Create a new instance of <see cref="RscbContentControlStyleMapperResult" /> that
        /// contains the content of its child elements, mapped together with their style
        /// mapper instances.
        /// </summary>
        /// <param name="node">The resulting WPF object is created from this node.</param>
        /// <param name="contextStack">
        /// The context stack. You may push some custom context objects onto the stack for later use
        /// by child nodes. See also: <see cref="TelvimexStructuredContentBoxContextStack"/>.
        /// </param>
        /// <param name="structuredContentBox">
        /// The structured content box that is responsible for layouting this element.
        /// This object provides controlled access to some properties and to a content action
        /// mechanism suitable for advanced formattings. See also:
        /// <see cref="ITelvimexStructuredContentBoxAccess"/>.
        /// </param>
        /// <param name="container">
        /// If this instance hosts the root node of the XML content, then, this argument is null.
        /// For all other nodes, the corresponding parent node's instance is provided. This
        /// instance is allowed to manipulate its child's objects, e.g. removing elements, inject
        /// styles, etc.
        /// </param>
        /// <returns>
        /// The method creates a new instance of a <see cref="RscbContentControlStyleMapperResult"/>
        /// class as a <see cref="RscbStyleMapperResultBase"/>. The result's control is a
        /// <see cref="RscbInlineImageStyleMapper"/> instance that contains an image or null, if the
        /// XML element is incomplete.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // The box resolves the image source and the stack is searched for a table context, so
            // both must be present.
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            // The base call applies the named style, which is copied into the image just below.
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            XElement element = node as XElement;
            // Non-element nodes yield a null result.
            if (element != null)
            {
                RscbTableContext tableContext;

                TelvimexImage image = new TelvimexImage { Style = Style };

                // Support for aligning content to the image's baseline and to allow image re-sizing.
                TextWrappingPanel.SetAlignment(image, ElementAlignment.BottomToBaseline);

                // Note: Automatic image resizing may not harmonize with text wrapping. Add the table caption (which should be consist of a sinlge sentence) to the
                // tables caption element or even better to the table footer, in order to avoid text wrapping problems caused by the re-sizing of the inlined images.
                tableContext = contextStack.DeepPeek<RscbTableContext>();
                // Resizing is only set up for images inside a table; outside a table the image
                // keeps the sizing given by its style.
                if (tableContext != null)
                {
                    // Size limits are applied after loading because pixel dimensions are only
                    // known once the bitmap has been decoded.
                    image.ImageLoaded += (sender, args) =>
                        {
                            BitmapImage bitmapImage;

                            bitmapImage = image.Source as BitmapImage;
                            if (bitmapImage != null)
                            {
                                // Capping at the pixel size lets the image shrink to fit the cell
                                // but never enlarge past its native size, e.g. a 120x40 bitmap
                                // tops out at 120 wide and 40 high.
                                image.MaxHeight = bitmapImage.PixelHeight;
                                image.MaxWidth = bitmapImage.PixelWidth;
                            }

                            // Uniform stretch keeps the aspect ratio when the table cell forces
                            // the image smaller.
                            image.Stretch = Stretch.Uniform;
                        };
                }

                string src = element.AttributeValue("src");
                if (!string.IsNullOrEmpty(src))
                {
                    Uri uri = structuredContentBox.ResolveResource(src);
                    if (uri != null)
                    {
                        image.UriSource = uri;
                    }
                }

                // As with enlargeable images, the control is returned even without a resolvable
                // source.
                return new RscbLeafControlStyleMapperResult(image);
            }

            return null;
        }

        #endregion
    }
}
