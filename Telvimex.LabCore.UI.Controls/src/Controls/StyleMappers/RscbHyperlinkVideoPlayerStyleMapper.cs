/*
 * Turns an element with a data-source attribute into an entry in a related-links list instead of
 * inline content. When the context stack yields an RscbRelatedLinksPermanentContext, it builds a
 * styled media player from the resolved source and poster. It then adds a link whose command opens
 * that player full screen. The method returns an ignore-element result on every path.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    using System.IO;
    using System.Windows;
    using Telvimex.LabCore.UI.Controls.Controls.Contexts;
    using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
    using Telvimex.LabCore.UI.Controls.Tools;
    using Telvimex.LabCore.UI;
    using Telvimex.LabCore.UI.MarkupExtensions;
    using System.Xml.Linq;

    public class RscbHyperlinkVideoPlayerStyleMapper : RscbVideoPlayerBaseStyleMapper
    {
        public RscbHyperlinkVideoPlayerStyleMapper(string styleName, string fullScreenStyleName)
            : base(styleName, fullScreenStyleName)
        {
        }

        protected override RscbStyleMapperResultBase DoCreateContent(
            XNode node,
            TelvimexStructuredContentBoxContextStack contextStack,
            ITelvimexStructuredContentBoxAccess structuredContentBox,
            RscbStyleMapperResultBase container)
        {
            Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);
            Guard.ArgumentIsNotNull(contextStack, () => contextStack);

            base.DoCreateContent(node, contextStack, structuredContentBox, container);

            // Non-element nodes, such as text, skip all of this and are simply ignored.
            var element = node as XElement;

            if (element != null)
            {
                var source = XmlTools.AttributeValue(element, "data-source");

                if (!string.IsNullOrWhiteSpace(source))
                {
                    // A link is recorded only if this context is found. Otherwise the source is
                    // dropped without an error.
                    var context = contextStack.DeepPeek<RscbRelatedLinksPermanentContext>();

                    if (context != null)
                    {
                        var player = new RscbMediaPlayer { Style = this.Style, Source = structuredContentBox.ResolveResource(source) };
                        SetVideoPosterSource(player, structuredContentBox.ResolveResource(CustomVideoPosterSourcePath));
                        // The player is built here but shown only when the link's command runs.
                        // The lambda keeps the player and the element's raw text until then.
                        var command = new DelegateCommand(() => this.ShowFullScreenVideoPlayer(player, element.Value));
                        
                        // An empty element text falls back to the no-title resource for the
                        // caption, but the full-screen call still gets the raw text.
                        var caption = string.IsNullOrEmpty(element.Value) ? Resources.MediaNoTitleText : element.Value;
                        context.Links.Add(new RscbRelatedLinkContext
                                                  {
                                                      Caption = caption,
                                                      Path = source,
                                                      ActionCommand = command,
                                                      IconStyle = IconExtension.ProvideValue(CuiIcon.FlmIconVideoOnline)
                                                  });
                    }
                }
            }

            return new RscbIgnoreElementStyleMapperResult();
        }
    }
}
