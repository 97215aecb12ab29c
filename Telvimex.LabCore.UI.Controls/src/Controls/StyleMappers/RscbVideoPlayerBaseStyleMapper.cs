/*
 * Base for video mappers: it opens a video in a modal fullscreen callout and sets poster images.
 * ShowFullScreenVideoPlayer pauses the inline player and builds a fullscreen player with the
 * fullscreen style and the inline player's source and poster. It sizes the callout from
 * application resources. While the callout is closing, it passes the fullscreen player to
 * CopyConfiguration on the inline player. SetVideoPosterSource sets a bitmap poster from a URI.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;
using Telvimex.LabCore.UI.Controls.Controls.Media;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
	public class RscbVideoPlayerBaseStyleMapper : RscbNamedStyleMapperBase
	{
		protected const string CustomVideoPosterSourcePath = "/videos/video_poster.jpg";

		#region Construction
		public RscbVideoPlayerBaseStyleMapper( string styleName, string fullScreenStyleName )
			: base( styleName )
		{
			FullScreenStyleName = fullScreenStyleName;
			// The service is resolved once at construction and reused by every fullscreen callout.
			CalloutService = ServiceLocator.Current.Resolve<ICalloutService>();
		}
		#endregion

		#region Methods
		protected void ShowFullScreenVideoPlayer( RscbMediaPlayerBase rscbMediaPlayer, string title )
		{
			Guard.ArgumentIsNotNull( rscbMediaPlayer, () => rscbMediaPlayer );

			// An inline player that has no media element is opened in fullscreen without being
			// paused.
			if( rscbMediaPlayer.MediaElement != null )
			{
				rscbMediaPlayer.MediaElement.MediaElementPause();
			}

			var fullscreenPlayer = new RscbMediaPlayerFullScreen( rscbMediaPlayer, title )
			{
				Style = ResourceTools.GetStyleResource( FullScreenStyleName ),
				Source = rscbMediaPlayer.Source,
				VideoPosterSource = rscbMediaPlayer.VideoPosterSource,
				VideoPosterVisibility = rscbMediaPlayer.VideoPosterVisibility
			};

			// Both sizes come from application-wide resources, so every fullscreen video gets the
			// same preferred size.
			double videoWidth = ResourceTools.GetApplicationResource<double>( "RscbImageViewWidth" );
			double videoHeight = ResourceTools.GetApplicationResource<double>( "RscbImageViewHeight" );

			var view = new TelvimexCalloutContentControl
			{
				Header = title,
				Content = fullscreenPlayer,
				PreferredWidth = videoWidth,
				PreferredHeight = videoHeight,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
				VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
			};

			var callout = CalloutService.ShowCallout( owner: null, content: view, isModal: true );
			// The configuration is handed over in the Closing handler, where the fullscreen player
			// is still the callout's content.
			callout.Closing += ( sender, args ) =>
			{
				rscbMediaPlayer.CopyConfiguration( fullscreenPlayer );
			};
		}

		/// <summary>
		/// Sets a custom image source for the video player
		/// </summary>
		protected static void SetVideoPosterSource( RscbMediaPlayerBase player, Uri sourceUri )
		{
			Guard.ArgumentIsNotNull( player, () => player );
			Guard.ArgumentIsNotNull( sourceUri, () => sourceUri );

			try
			{
				// If the bitmap cannot be created, the exception is dropped and the previous
				// poster stays in place.
				player.VideoPosterSource = new BitmapImage( sourceUri );
			}
			catch( Exception )
			{
			}
		}
		#endregion

		#region Properties
		private ICalloutService CalloutService { get; set; }
		private string FullScreenStyleName { get; set; }
		#endregion
	}
}
