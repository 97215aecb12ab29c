namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System;
    using System.Linq.Expressions;
    using System.Xml.Linq;

    using Telvimex.LabCore.UI.Controls.CalloutService;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// Represents a <see cref="RscbStyleMapperBase"/> object used to map XML elements onto layout elements
    /// of the RscbContentControl library.
    /// </summary>
    public class RscbImageStyleMapper : RscbNamedStyleMapperBase
    {
        private readonly ICalloutService calloutService;

        /// <summary>
        /// Initializes a new instance of the <see cref="RscbImageStyleMapper" /> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's controls. May be null or empty.
        /// If null or empty, no style is assigned.
        /// </param>
        public RscbImageStyleMapper(string styleName)
            : base(styleName)
        {
            // The callout service is resolved once per mapper instance and shared by every image
            // this mapper creates.
            calloutService = ServiceLocator.Current.Resolve<ICalloutService>();
        }

        #region Implementation of RscbStyleMapperBase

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
        /// <see cref="RscbImageStyleMapper"/> instance that contains an image or null, if the
        /// XML element is incomplete.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // The box is needed both to resolve the source and, later, inside the maximize
            // callback, so a null box is rejected up front.
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);
            
            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            XElement element = node as XElement;
            // Non-element nodes yield a null result rather than an empty image.
            if (element != null)
            {
                // The image control is returned even when src is missing or unresolved, so the
                // layout keeps a placeholder with no source, title or maximize command.
                RscbImage image = new RscbImage { Style = Style };

                string src = element.AttributeValue("src");
                if (!string.IsNullOrEmpty(src))
                {
                    // A source that cannot be resolved leaves the image without a URI; the title
                    // and maximize command are only set for resolvable images.
                    Uri uri = structuredContentBox.ResolveResource(src);
                    if (uri != null)
                    {
                        image.UriSource = uri;

                        // Get image title / alt text
                        string title = element.AttributeValue("alt");
                        // A missing or empty alt text is replaced with a fixed resource text so
                        // the callout header is never blank.
                        image.Title = string.IsNullOrEmpty(title) ? Resources.ImageNoTitleText : title;

                        // The lambda captures this image and box, so each image opens its own
                        // callout with its own title.
                        image.MaximizeButtonCommand = new DelegateCommand(() => MaximizeButtonCommand(image, image.Title, structuredContentBox));
                    }
                }

                return new RscbLeafControlStyleMapperResult(image);
            }

            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Callback method for maximize button actions.
        /// </summary>
        /// <param name="rscbImage">The rscb image.</param>
        /// <param name="title">The title.</param>
        /// <param name="structuredContentBox">The structured content box.</param>
        private void MaximizeButtonCommand(RscbImage rscbImage, string title, ITelvimexStructuredContentBoxAccess structuredContentBox)
        {
            // Create image view
            RscbImageView view = new RscbImageView(rscbImage);

            // Add an URI resolver to be always able to load the image from a resource container,
            // e.g. a ZIP file.
            view.ResolveResourceCommand = new DelegateCommand<ResolveResourceEventArgs>(
                args =>
                {
                    // The image view resolves names through the same box as the inline image, so
                    // relative sources inside a resource container still load in the enlarged
                    // view.
                    args.ResolvedUri = structuredContentBox.ResolveResource(args.ResourceName);
                });

            // Create ICallOut content
            TelvimexCalloutContentControl content = new TelvimexCalloutContentControl
                                                     {
                                                         Header = title,
                                                         Content = view,
                                                         PreferredWidth = ResourceTools.GetApplicationResource<double>("RscbImageViewWidth"),
                                                         PreferredHeight = ResourceTools.GetApplicationResource<double>("RscbImageViewHeight"),
                                                         HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled,
                                                         VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled
                                                     };

            // Show ICallOut
            ICallout callout = calloutService.ShowCallout(null, content, true);

            // The close command is assigned only after the callout exists, because it needs the
            // callout's Close method; the view cannot close itself before this line runs.
            view.CloseCommand = new DelegateCommand(callout.Close);
        }

        #endregion
    }
}
