/*
 * Maps hyperlink elements: an href becomes either an entry in the related-links context or a click
 * handler on the inline control, and a name attribute registers an anchor. DoCreateContent builds
 * the base content first and then reads the href. If a related-links context is on the stack, the
 * link is collected there and an ignore result replaces the content. Otherwise the base control
 * raises the hyperlink action when clicked. DoCreatePermanentContext registers an
 * RscbAnchorPermanentContext for each named element under the "Anchor" identifier set in the
 * constructor.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Tools;
using System.Windows;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
	public class RscbHyperlinkStyleMapper : RscbContentControlStyleMapper
	{
		public RscbHyperlinkStyleMapper(string styleName)
			: base(styleName)
		{
			// DoCreatePermanentContext registers anchors only while this identifier is non-empty.
			PermanentContextIdentifier = "Anchor";
		}

		public RscbHyperlinkStyleMapper( string styleName, RscbTextPropertiesContext textProperties )
			: this( styleName )
		{
			// This runs after the chained constructor, so the anchor identifier is set here as
			// well.
			TextProperties = textProperties;
		}

		protected override StyleMapperResults.RscbStyleMapperResultBase DoCreateContent( XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
		{
			Guard.ArgumentIsNotNull( contextStack, () => contextStack );

			var baseContent = base.DoCreateContent( node, contextStack, structuredContentBox, container );

			var element = node as XElement;
			if( element != null )
			{
				string hrefAttributeValue = element.AttributeValue( "href" );
				if (!string.IsNullOrEmpty(hrefAttributeValue))
				{
					var relatedLinks = contextStack.DeepPeek<RscbRelatedLinksPermanentContext>();
					if( relatedLinks != null )
					{
						var actionCommand = new DelegateCommand( () => structuredContentBox.TriggerContentActionOccurredCommand( new ContentActionEventArgs
																	 (
																		actionType: TelvimexStructuredContentBox.HyperlinkActionContextIdentifier,
																		actionParameter: hrefAttributeValue
																	 ) ) );

						// The caption is the element text as it is, with no fallback for empty
						// text.
						relatedLinks.Links.Add( new Contexts.RscbRelatedLinkContext
						{
							Caption       = element.Value,
							Path          = hrefAttributeValue,
							ActionCommand = actionCommand
						} );

						// The link is shown only in the related-links list, so the inline content
						// is replaced by an ignore result.
						baseContent = new RscbIgnoreElementStyleMapperResult();
					}
					else
					{
						// just make the content clickable:
						baseContent.Control.MouseLeftButtonDown += (sender, args) =>
						{
							structuredContentBox.TriggerContentActionOccurredCommand( new ContentActionEventArgs
							(
								actionType: TelvimexStructuredContentBox.HyperlinkActionContextIdentifier,
								actionParameter: hrefAttributeValue
							) );

							// Marking the routed event handled stops the click from bubbling up to
							// the handlers of parent elements.
							args.Handled = true;
						};
					}
				}
			}

			return baseContent;
		}

		protected override void DoCreatePermanentContext(XNode node, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase mapperResult )
		{
			Guard.ArgumentIsNotNull( structuredContentBox, () => structuredContentBox );
			Guard.ArgumentIsNotNull( mapperResult, () => mapperResult );

			if( !string.IsNullOrEmpty( PermanentContextIdentifier ) )
			{
				var element = node as XElement;
				if( element != null )
				{
					string name = element.AttributeValue( "name" );
					if( !string.IsNullOrEmpty( name ) )
					{
						// Ties the control built for this node to its name attribute; for example,
						// name="intro" gives Anchor "intro" with Identifier "Anchor".
						structuredContentBox.AddPermanentContext( new RscbAnchorPermanentContext
						{
							AssociatedControl = mapperResult.Control,
							Identifier        = PermanentContextIdentifier,
							Anchor            = name
						} );
					}
				}
			}
		}
	}

	/// <summary>
	/// Permanent context that carries the anchor name of a named hyperlink element along with its
	/// control.
	/// </summary>
	public class RscbAnchorPermanentContext : RscbPermanentContext
	{
		public string Anchor { get; set; }
	}
}
