namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.Linq.Expressions;
    using System.Windows;
    using System.Xml.Linq;

    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Controls.UtilityFilm;
    using Telvimex.LabCore.UI.Controls.Tools;

    /// <summary>
    /// Represents a <see cref="RscbStyleMapperBase"/> object used to map XML elements onto layout elements
    /// of the RscbContentControl library.
    /// </summary>
    public class RscbInlineUtilityFilmStyleMapper : RscbUtilityFilmBaseStyleMapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RscbInlineUtilityFilmStyleMapper" /> class.
        /// </summary>
        /// <param name="styleName">
        /// The name of a style resource that is used for this style mapper's controls.
        /// May be null or empty. If null or empty, no style is assigned.
        /// </param>
        public RscbInlineUtilityFilmStyleMapper(string styleName)
            : base(styleName)
        {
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
        /// <see cref="RscbInlineUtilityFilmStyleMapper"/> instance that contains a utility film player
        /// or null, if the
        /// XML element is incomplete.
        /// </returns>
        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            // The box resolves the description file and its paths and supplies the content action
            // command, so a null box is rejected up front.
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);            

            // The player is created before the element check, so even non-element nodes get an
            // empty player rather than a null result.
            UtilityFilmInlineView inlinePlayer = new UtilityFilmInlineView();

            XElement element = node as XElement;
            if (element != null)
            {
                // Get the XML description file (data-source) for the given utility film
                string dataSource = element.AttributeValue("data-source");
                // Whitespace-only data sources are treated as missing, which leaves a player that
                // is never initialised.
                if (!string.IsNullOrWhiteSpace(dataSource))
                {
                    // Try to load the description file from the data source and initializes
                    // the video player
                    LoadUtilityFilmModelAsync(
                        structuredContentBox,
                        dataSource,
                        path => structuredContentBox.ResolveResource(dataSource, path),
                        modelResult =>
                            {
                                // A load result without data means the description file could not
                                // be read; the player is then hidden and the failure traced.
                                if (modelResult.Data != null)
                                {
                                    // The cast assumes the box is the concrete
                                    // TelvimexStructuredContentBox, since the access interface
                                    // does not expose the content action command.
                                    UtilityFilmViewModel viewModel = new UtilityFilmViewModel(modelResult.Data.InteractionNodes, modelResult.Data.Name)
                                                                         {
                                                                             ContentActionCommand = ((TelvimexStructuredContentBox)structuredContentBox).ContentActionCommand
                                                                         };

                                    // The inline view model is the DataContext that the before and
                                    // after callout hooks read the active node from.
                                    inlinePlayer.DataContext = viewModel;

                                    // MaximizeButtonCommand for a full callout mode...
                                    string title = modelResult.Data.Name;
                                    // The callout gets its own view model built from the same
                                    // data, so the maximized player does not share playback state
                                    // with the inline one except through the explicit transfers.
                                    UtilityFilmViewModel calloutViewModel = new UtilityFilmViewModel(modelResult.Data.InteractionNodes, modelResult.Data.Name) { ContentActionCommand = viewModel.ContentActionCommand };

                                    // The maximize command is only wired up after a successful
                                    // load, so a failed film never offers a full-screen mode.
                                    inlinePlayer.RscbUtilityPlayer.MaximizeButtonCommand = new DelegateCommand(() => ShowFullScreenUtilityPlayer(title, calloutViewModel, inlinePlayer, structuredContentBox));
                                }
                                else
                                {
                                    // Hide the player if the player's initialization failed
                                    inlinePlayer.RscbUtilityPlayer.VideoVisibility = Visibility.Collapsed;

                                    Tracer.Create<RscbInlineUtilityFilmStyleMapper>().Error("Cannot load utility film file <{0}>.", dataSource);
                                }
                        });
                }
            }

            return new RscbLeafControlStyleMapperResult(inlinePlayer);
        }

        /// <summary>
        /// This method is called before a video player that is hosted by a callout is opened.
        /// Its purpose is to copy current player's state to the new instance. 
        /// </summary>
        /// <param name="calloutViewModel">The new callout view model instance.</param>
        /// <param name="inlinePlayer">The player's GUI element.</param>
        protected override void BeforeFullScreenUtilityPlayerOpens(UtilityFilmViewModel calloutViewModel, UtilityFilmInlineView inlinePlayer)
        {
            // Transfer active node
            if (calloutViewModel != null && inlinePlayer != null)
            {
                // A player whose model never loaded has no view model here; then only the pause is
                // applied.
                UtilityFilmViewModel viewModel = inlinePlayer.DataContext as UtilityFilmViewModel;
                if (viewModel != null)
                {
                    calloutViewModel.ActiveNode = viewModel.ActiveNode;
                    // Auto-play is switched off so that handing over the active node does not
                    // start playback in the callout on its own.
                    calloutViewModel.AutoPlayWhenActiveNodeChanges = false;
                }

                if (inlinePlayer.RscbUtilityPlayer.MediaElement != null)
                {
                    // The inline video is paused so it does not keep playing behind the callout.
                    inlinePlayer.RscbUtilityPlayer.MediaElement.MediaElementPause();
                }
            }
        }

        /// <summary>
        /// This method is called after a callout that shows a video player has closed. Its purpose is to
        /// copy the player's state back to the inline player GUI element.
        /// </summary>
        /// <param name="calloutViewModel">The view model instance that shows the full screen film player.</param>
        /// <param name="inlinePlayer">The inline player's GUI element.</param>
        protected override void AfterFullScreenUtilityPlayerIsClosed(UtilityFilmViewModel calloutViewModel, UtilityFilmInlineView inlinePlayer)
        {
            // Transfer active node
            if (calloutViewModel != null && inlinePlayer != null)
            {
                UtilityFilmViewModel viewModel = inlinePlayer.DataContext as UtilityFilmViewModel;
                if (viewModel != null)
                {
                    // The node reached in the callout is carried back, so the inline player
                    // continues where the maximized one stopped.
                    viewModel.ActiveNode = calloutViewModel.ActiveNode;
                    // As on opening, taking over the node must not start playback by itself.
                    viewModel.AutoPlayWhenActiveNodeChanges = false;
                }

                if (inlinePlayer.RscbUtilityPlayer.MediaElement != null)
                {
                    // The inline player is paused again after closing so it stays still at the
                    // transferred node.
                    inlinePlayer.RscbUtilityPlayer.MediaElement.MediaElementPause();
                }
            }
        }

        #endregion
    }
}
