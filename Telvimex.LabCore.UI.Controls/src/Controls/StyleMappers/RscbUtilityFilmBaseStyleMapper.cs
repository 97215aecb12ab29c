/*
 * Shared base for utility film mappers: it loads and parses film definitions and opens a modal
 * fullscreen player in a callout. LoadUtilityFilmModelAsync fetches the definition through the
 * content box, reads it as XML and parses it with the given resolver. It then reports the model,
 * or null data, to the callback. ShowFullScreenUtilityPlayer prepares the view model and shows it
 * in a callout from the service resolved at construction. It calls two virtual hooks, one before
 * the callout opens and one after it closes; both are empty here and can be overridden by
 * subclasses.
 */
using System;
using System.Windows.Controls;
using System.Xml.Linq;
using Telvimex.LabCore.UI.Controls;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls.UtilityFilm;
using Telvimex.LabCore.Tracing;
using System.IO;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
	public abstract class RscbUtilityFilmBaseStyleMapper : RscbNamedStyleMapperBase
	{
		protected RscbUtilityFilmBaseStyleMapper( string styleName )
			: base( styleName )
		{
			// The service is resolved once per mapper instance and used for every callout this
			// mapper opens.
			calloutService = ServiceLocator.Current.Resolve<ICalloutService>();
		}

		protected static void LoadUtilityFilmModelAsync( ITelvimexStructuredContentBoxAccess structuredContentBox, string relativePath, Func<string, Uri> resourceResolver, AsyncQueryCallback<UtilityFilmModel> callback )
		{
			Guard.ArgumentIsNotNull( structuredContentBox, () => structuredContentBox );
			Guard.ArgumentIsNotNull( relativePath, () => relativePath );
			Guard.ArgumentIsNotNull( resourceResolver, () => resourceResolver );
			Guard.ArgumentIsNotNull( callback, () => callback );

			structuredContentBox.GetResourceAsync( relativePath, ( result ) =>
			{
				if( result != null && result.Data != null )
				{
					try
					{
						var doc = XDocument.Load( result.Data );
						// The stream is closed as soon as the XML has been read, before parsing
						// starts.
						result.Data.Close();

						var data = UtilityFilmParser.Parse( doc, resourceResolver );
						callback( new AsyncQueryResult<UtilityFilmModel>( data ) );
					}
					catch( Exception ex )
					{
						// The size is used only for the trace; -1 marks a stream that cannot
						// report its length.
						long size = result.Data.CanSeek ? result.Data.Length : -1;
						Tracer.Create<RscbUtilityFilmBaseStyleMapper>().Exception( ex, "Exception while parsing utility film definition file <{0}> with size <{1}>.", relativePath, size );
						// A failure is reported as a result with null data, which the callers
						// check for before using the model.
						callback( new AsyncQueryResult<UtilityFilmModel>( null ) );
					}
				}
				else
				{
					Tracer.Create<RscbUtilityFilmBaseStyleMapper>().Error( "Could not load utility film definition file <{0}>.", relativePath );
					callback( new AsyncQueryResult<UtilityFilmModel>( null ) );
				}
			} );
		}

		protected void ShowFullScreenUtilityPlayer( object title, UtilityFilmViewModel calloutViewModel, UtilityFilmInlineView inlinePlayer, ITelvimexStructuredContentBoxAccess structuredContentBox )
		{
			Guard.ArgumentIsNotNull( calloutViewModel, () => calloutViewModel );

			calloutViewModel.AutoPlayWhenActiveNodeChanges = false;
			// Resource names that the player asks for are resolved through the content box
			// captured by this command.
			calloutViewModel.ResolveResourceCommand = new DelegateCommand<ResolveResourceEventArgs>( ( args ) =>
			{
				args.ResolvedUri = structuredContentBox.ResolveResource( args.ResourceName );
			} );

			var view = new UtilityFilmView { DataContext = calloutViewModel };
			var content = new TelvimexCalloutContentControl
			{
				Header = title,
				Content = view,
				VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled,
				HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled,
			};

			var config = new CalloutConfiguration
			{
				IsModal = true,
				CloseOnEscape = true,
			};

			// The before hook runs ahead of ShowCallout, and the after hook runs from the
			// callout's Closed event; inlinePlayer may be null, which is what the hyperlink mapper
			// passes.
			BeforeFullScreenUtilityPlayerOpens( calloutViewModel, inlinePlayer );

			var callout = calloutService.ShowCallout( string.Empty, content, config );
			callout.Closed += ( sender, args ) =>
			{
				AfterFullScreenUtilityPlayerIsClosed( calloutViewModel, inlinePlayer );
			};
		}

		protected virtual void BeforeFullScreenUtilityPlayerOpens( UtilityFilmViewModel calloutViewModel, UtilityFilmInlineView inlinePlayer )
		{
		}

		protected virtual void AfterFullScreenUtilityPlayerIsClosed( UtilityFilmViewModel calloutViewModel, UtilityFilmInlineView inlinePlayer )
		{
		}

		private readonly ICalloutService calloutService;
	}
}
