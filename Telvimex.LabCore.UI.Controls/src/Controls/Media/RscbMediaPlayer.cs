/*
 * A video player control that takes its media element from its template and puts it under manual
 * playback control, so the video plays only through PlayCommand, which also hides the poster.
 * CopyConfiguration pauses another player and takes its source, poster state and position. The
 * position is applied at once if this player already has its media element, and is also kept until
 * this player's media opens. The maximized player copies the original in its constructor, before
 * its template exists, so there the position is applied only when the media opens. The extension
 * method pauses only elements in manual mode that can pause.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.Media
{
    /// <summary>
    /// A video player shown in structured content: the video (template part "PART_MediaElement"),
    /// a poster until it is played, and a button that maximizes it (<see cref="MaximizeButtonCommand"/>).
    /// </summary>
    public class RscbMediaPlayerBase : Control
    {
        /// <summary>
        /// Has no change callback, so setting a new source does not start playback from this class.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(RscbMediaPlayerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(RscbMediaPlayerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty VideoPosterSourceProperty =
            DependencyProperty.Register("VideoPosterSource", typeof(ImageSource), typeof(RscbMediaPlayerBase), new PropertyMetadata(null));

        /// <summary>
        /// Visible until Play collapses it. CopyConfiguration copies it, so a copy of a video that
        /// was already started shows no poster.
        /// </summary>
        public static readonly DependencyProperty VideoPosterVisibilityProperty =
            DependencyProperty.Register("VideoPosterVisibility", typeof(Visibility), typeof(RscbMediaPlayerBase), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty VideoVisibilityProperty =
            DependencyProperty.Register("VideoVisibility", typeof(Visibility), typeof(RscbMediaPlayerBase), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty MaximizeButtonCommandProperty =
            DependencyProperty.Register("MaximizeButtonCommand", typeof(ICommand), typeof(RscbMediaPlayerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty PlayCommandProperty =
            DependencyProperty.Register("PlayCommand", typeof(ICommand), typeof(RscbMediaPlayerBase), new PropertyMetadata(null));

        /// <summary>
        /// A position taken from another player. It waits for this player's media to open and is
        /// then cleared, so a later open does not jump back to it.
        /// </summary>
        private TimeSpan? positionToRestore;

        static RscbMediaPlayerBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbMediaPlayerBase), new FrameworkPropertyMetadata(typeof(RscbMediaPlayerBase)));
        }

        public RscbMediaPlayerBase()
        {
            // Created once per instance. The setter is private, so the command cannot be replaced.
            PlayCommand = new DelegateCommand(Play);
        }

        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource VideoPosterSource
        {
            get { return (ImageSource)GetValue(VideoPosterSourceProperty); }
            set { SetValue(VideoPosterSourceProperty, value); }
        }

        public Visibility VideoPosterVisibility
        {
            get { return (Visibility)GetValue(VideoPosterVisibilityProperty); }
            set { SetValue(VideoPosterVisibilityProperty, value); }
        }

        public Visibility VideoVisibility
        {
            get { return (Visibility)GetValue(VideoVisibilityProperty); }
            set { SetValue(VideoVisibilityProperty, value); }
        }

        public ICommand MaximizeButtonCommand
        {
            get { return (ICommand)GetValue(MaximizeButtonCommandProperty); }
            set { SetValue(MaximizeButtonCommandProperty, value); }
        }

        /// <summary>Hides the poster and starts the video.</summary>
        public ICommand PlayCommand
        {
            get { return (ICommand)GetValue(PlayCommandProperty); }
            private set { SetValue(PlayCommandProperty, value); }
        }

        /// <summary>The element playing the video; null until the template is applied.</summary>
        public MediaElement MediaElement { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no such part, MediaElement stays null: Play then only hides the
            // poster and no stored position is ever applied.
            MediaElement = GetTemplateChild("PART_MediaElement") as MediaElement;
            if (MediaElement != null)
            {
                // Manual behavior stops the element from starting or stopping on its own when it
                // is loaded or unloaded. MediaElementPause also works only in this mode.
                MediaElement.LoadedBehavior = MediaState.Manual;
                MediaElement.UnloadedBehavior = MediaState.Manual;
                MediaElement.MediaOpened += (s, e) =>
                {
                    // Applies a position stored by CopyConfiguration and clears it, so only the
                    // first open after a copy moves the video.
                    if (positionToRestore.HasValue)
                    {
                        MediaElement.Position = positionToRestore.Value;
                        positionToRestore = null;
                    }
                };
            }
        }

        /// <summary>Takes over the state of another player: what it shows, the poster and where its video stands.</summary>
        public void CopyConfiguration(RscbMediaPlayerBase other)
        {
            Guard.ArgumentIsNotNull(other, () => other);
            Source = other.Source;
            VideoPosterSource = other.VideoPosterSource;
            VideoPosterVisibility = other.VideoPosterVisibility;
            // Without the other player's media element only the source and poster are copied, and
            // playback position is left alone.
            if (other.MediaElement != null)
            {
                // Pauses the original first, so it stops playing and its position no longer moves
                // while it is read.
                other.MediaElement.MediaElementPause();
                // Stored even when it is applied right away, so the position is set again once the
                // media opens.
                positionToRestore = other.MediaElement.Position;
                if (MediaElement != null)
                {
                    MediaElement.Position = positionToRestore.Value;
                }
            }
        }

        private void Play()
        {
            // The poster is hidden even when there is no media element to play.
            VideoPosterVisibility = Visibility.Collapsed;
            if (MediaElement != null)
            {
                MediaElement.Play();
            }
        }
    }

    /// <summary>The maximized player of a video: starts where the embedded player stands.</summary>
    public class RscbMediaPlayerFullScreen : RscbMediaPlayerBase
    {
        static RscbMediaPlayerFullScreen()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbMediaPlayerFullScreen), new FrameworkPropertyMetadata(typeof(RscbMediaPlayerFullScreen)));
        }

        /// <summary>
        /// The title comes as an argument because CopyConfiguration does not copy Title.
        /// MediaElement is still null in the constructor, so the copied position waits for
        /// MediaOpened.
        /// </summary>
        public RscbMediaPlayerFullScreen(RscbMediaPlayerBase original, string title)
        {
            Guard.ArgumentIsNotNull(original, () => original);
            Title = title;
            CopyConfiguration(original);
        }
    }

}

namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Telvimex.LabCore.UI.Controls.Controls.Media;

    /// <summary>A video player embedded in structured content.</summary>
    public class RscbMediaPlayer : RscbMediaPlayerBase
    {
        static RscbMediaPlayer()
        {
            // Gives this subclass its own default style key, separate from the base player's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbMediaPlayer), new FrameworkPropertyMetadata(typeof(RscbMediaPlayer)));
        }
    }

    /// <summary>Pauses a media element that plays under manual control.</summary>
    public static class MediaElementExtensions
    {
        /// <summary>
        /// Does nothing unless the element is in manual mode and can pause, so calling it on any
        /// media element leaves automatic playback alone.
        /// </summary>
        public static void MediaElementPause(this MediaElement mediaElement)
        {
            Guard.ArgumentIsNotNull(mediaElement, () => mediaElement);
            if (mediaElement.LoadedBehavior == MediaState.Manual && mediaElement.CanPause)
            {
                mediaElement.Pause();
            }
        }
    }
}
