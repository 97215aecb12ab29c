/*
 * Turns an element that has a data-source attribute into a related link that opens a utility film
 * in fullscreen. The link is added to the related-links context at once, without a command. The
 * film definition is then loaded asynchronously. Only when the load yields data does the callback
 * attach a command, which builds a view model and shows the fullscreen player. The element itself
 * is never rendered inline.
 */
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.StyleMapperResults;
using Telvimex.LabCore.UI.Controls.Controls.UtilityFilm;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
	public class RscbHyperlinkUtilityFilmStyleMapper : RscbUtilityFilmBaseStyleMapper
	{
		public RscbHyperlinkUtilityFilmStyleMapper( string styleName )
			: base( styleName )
		{
		}

		protected override StyleMapperResults.RscbStyleMapperResultBase DoCreateContent( System.Xml.Linq.XNode node, TelvimexStructuredContentBoxContextStack contextStack, ITelvimexStructuredContentBoxAccess structuredContentBox, StyleMapperResults.RscbStyleMapperResultBase container )
		{
			Guard.ArgumentIsNotNull( structuredContentBox, () => structuredContentBox );
			Guard.ArgumentIsNotNull( contextStack, () => contextStack );

			// The base result is not used; this method returns an ignore result in every case.
			base.DoCreateContent( node, contextStack, structuredContentBox, container );

			var element = node as XElement;
			if( element != null )
			{
				string dataSource = element.AttributeValue( "data-source" );
				if( !string.IsNullOrWhiteSpace( dataSource ) )
				{
					var relatedLinks = contextStack.DeepPeek<RscbRelatedLinksPermanentContext>();
					if( relatedLinks != null )
					{
						var relatedLinkContext = new RscbRelatedLinkContext
						{
							Caption = element.Value,
							Path = dataSource,
							IconStyle = MarkupExtensions.IconExtension.ProvideValue( CuiIcon.IconMediaPresentation )
						};

						// Paths inside the film definition are resolved against dataSource,
						// because the resolver passes both values to ResolveResource.
						LoadUtilityFilmModelAsync( structuredContentBox, dataSource, ( string path ) => structuredContentBox.ResolveResource( dataSource, path ),
							( result ) =>
							{
								// If the definition cannot be loaded or parsed, the link keeps a
								// null ActionCommand.
								if( result != null && result.Data != null )
								{
									var viewModel = new UtilityFilmViewModel( result.Data.InteractionNodes, result.Data.Name );
									// The cast assumes the access interface is implemented by
									// TelvimexStructuredContentBox; any other implementation
									// throws here.
									viewModel.ContentActionCommand = ( (TelvimexStructuredContentBox)structuredContentBox ).ContentActionCommand;

									relatedLinkContext.ActionCommand = new DelegateCommand( () =>
									{
										ShowFullScreenUtilityPlayer( result.Data.Name, viewModel, inlinePlayer: null, structuredContentBox:structuredContentBox );
									} );
								}
							} );

						// The link is added before the load completes; the callback later sets the
						// command on this same object.
						relatedLinks.Links.Add( relatedLinkContext );
					}
				}
			}

			return new RscbIgnoreElementStyleMapperResult();
		}
	}
}
