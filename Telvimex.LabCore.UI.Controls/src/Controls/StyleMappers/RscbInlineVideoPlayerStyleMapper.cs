/*
 * Turns one XML content node into an inline media player control. The video source and title come
 * from a "p" element's "url" param plus its title attribute, or from a "div" element's data-source
 * attribute plus its text. The source and poster paths are resolved through the content box. A
 * maximize command opens the full-screen player.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbInlineVideoPlayerStyleMapper: RscbVideoPlayerBaseStyleMapper
    {
        public RscbInlineVideoPlayerStyleMapper(string styleName, string fullScreenStyleName) : base(styleName, fullScreenStyleName) { }

        protected override RscbStyleMapperResultBase DoCreateContent(XNode node, TelvimexStructuredContentBoxContextStack contextStack, 
			ITelvimexStructuredContentBoxAccess structuredContentBox, RscbStyleMapperResultBase container)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);

            // The base result is discarded; only the player built below is returned.
            base.DoCreateContent(node, contextStack, structuredContentBox, container);
            
            var player = new RscbMediaPlayer { Style = Style };
            var element = node as XElement;
			// A node that is not an element, such as text, still yields a player with only its
			// style set.
			if (element == null) return new RscbLeafControlStyleMapperResult(player);
			
        	var source = string.Empty;
            var videoTitle = string.Empty;
        	
        	// Any element other than "p" or "div" leaves the source empty, so the player gets no
        	// title, source or command.
        	if (element.Name.LocalName == "p")
			{
				// authoring view case: p -> param -> value
				var videoSource = element.Descendants(XName.Get("param", "http://www.w3.org/1999/xhtml"))
					.FirstOrDefault(e => string.Equals(e.AttributeValue("name"), "url", StringComparison.OrdinalIgnoreCase));
				if (videoSource != null)
				{
					source = videoSource.GetAttribute("value");
					videoTitle = element.AttributeValue("title");
				}
        	}
			else if (element.Name.LocalName == "div")
			{
				source = element.GetAttribute("data-source");
				videoTitle = element.Value;
			}

        	if (!string.IsNullOrEmpty(source))
        	{
				// An empty title falls back to the resource text, and the same value also goes to
				// the full-screen player.
				videoTitle = string.IsNullOrEmpty(videoTitle) ? Resources.MediaNoTitleText : videoTitle;
				player.Title = videoTitle;
        		player.Source = structuredContentBox.ResolveResource(source);
				SetVideoPosterSource(player, structuredContentBox.ResolveResource(CustomVideoPosterSourcePath));
				// The command reuses this player instance and its final title.
				player.MaximizeButtonCommand = new DelegateCommand(() => ShowFullScreenVideoPlayer(player, videoTitle));
			}

			return new RscbLeafControlStyleMapperResult(player);
        }
    }
}
