/*
 * Controls for structured content: an image loaded from a URI that reports success or failure, an
 * enlarged image view, a table with its cell grid, a list item, and controls that raise content
 * actions. Every action control builds its button commands in its constructor on
 * RaiseContentAction. Each command passes an action-context identifier from
 * TelvimexTroubleshooterContentBox and, for Next, the chosen path. The action is run through
 * ContentActionOccurredCommand only when that command is set and can execute. The troubleshooter
 * choices enable Next only while a choice path is set, and changing the path asks WPF's command
 * manager to requery.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>A control that can be prepared for printing (e.g. by hiding its buttons).</summary>
    public interface IPrintableControl
    {
        void PrepareForPrinting();
    }

    /// <summary>
    /// An image shown from a URI (<see cref="UriSource"/>) that tells when the image is loaded or
    /// could not be loaded.
    /// </summary>
    public class TelvimexImage : Image
    {
        public static readonly DependencyProperty UriSourceProperty =
            DependencyProperty.Register("UriSource", typeof(Uri), typeof(TelvimexImage), new PropertyMetadata(null, (d, e) => ((TelvimexImage)d).LoadImage((Uri)e.NewValue)));

        /// <summary>
        /// Raised either during the property set, when the image is ready at once, or later when a
        /// download completes.
        /// </summary>
        public event EventHandler ImageLoaded;

        public event EventHandler ImageLoadFailed;

        public Uri UriSource
        {
            get { return (Uri)GetValue(UriSourceProperty); }
            set { SetValue(UriSourceProperty, value); }
        }

        private void LoadImage(Uri uri)
        {
            // A null URI clears the image and raises neither event.
            if (uri == null)
            {
                Source = null;
                return;
            }
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = uri;
                // OnLoad reads the whole image into memory when it is loaded.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                // A remote image may still be downloading after EndInit. The outcome is then
                // reported by the download events, and a decode failure also counts as a load
                // failure.
                if (bitmap.IsDownloading)
                {
                    bitmap.DownloadCompleted += (s, e) => Raise(ImageLoaded);
                    bitmap.DownloadFailed += (s, e) => Raise(ImageLoadFailed);
                    bitmap.DecodeFailed += (s, e) => Raise(ImageLoadFailed);
                    Source = bitmap;
                }
                else
                {
                    // The image is ready at once, so ImageLoaded fires while UriSource is being
                    // set. Handlers attached after setting UriSource miss it.
                    Source = bitmap;
                    Raise(ImageLoaded);
                }
            }
            catch (Exception)
            {
                // Any exception while creating the bitmap clears the image and raises
                // ImageLoadFailed instead of passing the exception on.
                Source = null;
                Raise(ImageLoadFailed);
            }
        }

        private void Raise(EventHandler handler)
        {
            // With no subscribers the handler is null, and nothing is raised.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The enlarged view of an image of structured content, shown in a callout.</summary>
    public class RscbImageView : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(RscbImageView), new PropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(RscbImageView), new PropertyMetadata(null));

        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(RscbImageView), new PropertyMetadata(null));

        static RscbImageView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbImageView), new FrameworkPropertyMetadata(typeof(RscbImageView)));
        }

        /// <summary>
        /// Takes the image's source, title and URI once, and does not follow later changes to the
        /// image.
        /// </summary>
        public RscbImageView(RscbImage image)
        {
            Guard.ArgumentIsNotNull(image, () => image);
            Source = image.Source;
            Title = image.Title;
            UriSource = image.UriSource;
        }

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Uri UriSource { get; private set; }

        /// <summary>Resolves the names of resources the view loads (a <see cref="ResolveResourceEventArgs"/> is passed).</summary>
        public ICommand ResolveResourceCommand { get; set; }

        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }
    }

    /// <summary>A table of structured content: its cells are laid out in <see cref="Grid"/>.</summary>
    public class RscbTableControl : ContentControl
    {
        public static readonly DependencyProperty CellMaxWidthProperty =
            DependencyProperty.Register("CellMaxWidth", typeof(double), typeof(RscbTableControl), new PropertyMetadata(double.PositiveInfinity));

        static RscbTableControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbTableControl), new FrameworkPropertyMetadata(typeof(RscbTableControl)));
        }

        /// <summary>
        /// The grid is created once and set as Content. Cells are added through Grid, and replacing
        /// Content would take that grid off screen while Grid still refers to it.
        /// </summary>
        public RscbTableControl()
        {
            Grid = new Grid();
            Content = Grid;
        }

        /// <summary>The grid the cells are placed in.</summary>
        public Grid Grid { get; private set; }

        /// <summary>The widest a cell may be.</summary>
        public double CellMaxWidth
        {
            get { return (double)GetValue(CellMaxWidthProperty); }
            set { SetValue(CellMaxWidthProperty, value); }
        }
    }

    /// <summary>An item of a list of structured content: its prefix (number or bullet) and its content.</summary>
    public class RscbListItemControl : ContentControl
    {
        /// <summary>
        /// Typed as object, so the prefix can be text or any other content.
        /// </summary>
        public static readonly DependencyProperty ItemPrefixProperty =
            DependencyProperty.Register("ItemPrefix", typeof(object), typeof(RscbListItemControl), new PropertyMetadata(null));

        static RscbListItemControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbListItemControl), new FrameworkPropertyMetadata(typeof(RscbListItemControl)));
        }

        public object ItemPrefix
        {
            get { return GetValue(ItemPrefixProperty); }
            set { SetValue(ItemPrefixProperty, value); }
        }
    }

    /// <summary>Base of the controls of structured content that raise content actions (troubleshooter buttons).</summary>
    public abstract class RscbActionControlBase : ContentControl
    {
        public static readonly DependencyProperty ContentActionOccurredCommandProperty =
            DependencyProperty.Register("ContentActionOccurredCommand", typeof(ICommand), typeof(RscbActionControlBase), new PropertyMetadata(null));

        public static readonly DependencyProperty IsPreviousButtonEnabledProperty =
            DependencyProperty.Register("IsPreviousButtonEnabled", typeof(bool), typeof(RscbActionControlBase), new PropertyMetadata(true));

        /// <summary>The command a content action is raised with (a <see cref="ContentActionEventArgs"/> is passed).</summary>
        public ICommand ContentActionOccurredCommand
        {
            get { return (ICommand)GetValue(ContentActionOccurredCommandProperty); }
            set { SetValue(ContentActionOccurredCommandProperty, value); }
        }

        public bool IsPreviousButtonEnabled
        {
            get { return (bool)GetValue(IsPreviousButtonEnabledProperty); }
            set { SetValue(IsPreviousButtonEnabledProperty, value); }
        }

        /// <summary>
        /// The same argument object is passed to CanExecute and Execute. If no command is set, or
        /// it cannot execute, the action is silently dropped.
        /// </summary>
        protected void RaiseContentAction(string actionContext, string actionPath)
        {
            var command = ContentActionOccurredCommand;
            var args = new ContentActionEventArgs(actionContext, actionPath);
            if (command != null && command.CanExecute(args))
            {
                command.Execute(args);
            }
        }
    }

    /// <summary>The start of a troubleshooter or tool: a button that starts it.</summary>
    public class RscbToolStart : RscbActionControlBase
    {
        static RscbToolStart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbToolStart), new FrameworkPropertyMetadata(typeof(RscbToolStart)));
        }

        public RscbToolStart()
        {
            // Starting a tool carries no path.
            StartCommand = new DelegateCommand(() => RaiseContentAction(TelvimexTroubleshooterContentBox.ToolStartActionContextIdentifier, null));
        }

        public ICommand StartCommand { get; private set; }
    }

    /// <summary>
    /// The choices of a troubleshooter step: the choice made (<see cref="CurrentChoicePath"/>) and
    /// the buttons to go on to it, back, or to cancel the troubleshooter.
    /// </summary>
    public class RscbTroubleshooterChoices : RscbActionControlBase
    {
        public static readonly DependencyProperty CurrentChoicePathProperty =
            DependencyProperty.Register("CurrentChoicePath", typeof(string), typeof(RscbTroubleshooterChoices), new PropertyMetadata(null, (d, e) => CommandManager.InvalidateRequerySuggested()));

        static RscbTroubleshooterChoices()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbTroubleshooterChoices), new FrameworkPropertyMetadata(typeof(RscbTroubleshooterChoices)));
        }

        public RscbTroubleshooterChoices()
        {
            // Next passes the chosen path and is enabled only for a non-empty one: null or ""
            // disables it.
            NextCommand = new DelegateCommand(
                () => RaiseContentAction(TelvimexTroubleshooterContentBox.TroubleshooterNextActionContextIdentifier, CurrentChoicePath),
                () => !string.IsNullOrEmpty(CurrentChoicePath));
            // Previous and Cancel carry no path and are always enabled.
            PreviousCommand = new DelegateCommand(() => RaiseContentAction(TelvimexTroubleshooterContentBox.TroubleshooterPreviousActionContextIdentifier, null));
            CancelCommand = new DelegateCommand(() => RaiseContentAction(TelvimexTroubleshooterContentBox.TroubleshooterCancelActionContextIdentifier, null));
        }

        /// <summary>The path (link) of the choice made; null while none is made.</summary>
        public string CurrentChoicePath
        {
            get { return (string)GetValue(CurrentChoicePathProperty); }
            set { SetValue(CurrentChoicePathProperty, value); }
        }

        public ICommand NextCommand { get; private set; }

        public ICommand PreviousCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }
    }

    /// <summary>The end of a troubleshooter: the buttons to finish it or go back.</summary>
    public class RscbTroubleshooterFinishedChoices : RscbActionControlBase
    {
        static RscbTroubleshooterFinishedChoices()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbTroubleshooterFinishedChoices), new FrameworkPropertyMetadata(typeof(RscbTroubleshooterFinishedChoices)));
        }

        public RscbTroubleshooterFinishedChoices()
        {
            // Finish and Previous carry no path; only the action context tells them apart.
            FinishCommand = new DelegateCommand(() => RaiseContentAction(TelvimexTroubleshooterContentBox.TroubleshooterFinishActionContextIdentifier, null));
            PreviousCommand = new DelegateCommand(() => RaiseContentAction(TelvimexTroubleshooterContentBox.TroubleshooterPreviousActionContextIdentifier, null));
        }

        public ICommand FinishCommand { get; private set; }

        public ICommand PreviousCommand { get; private set; }
    }
}
