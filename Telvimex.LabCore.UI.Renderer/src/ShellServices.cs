using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Favorites;

namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>Takes pictures of the application window, with sensitive content hidden.</summary>
    public interface IScreenCaptureService
    {
        /// <summary>A picture of the main window's content; null while there is none.</summary>
        BitmapSource CaptureScreen();
    }

    /// <summary>
    /// Renders the content of the main window into a bitmap. Sensitive content is masked while the
    /// picture is taken; where the masking service says the visible part still is sensitive, no
    /// picture is taken (null).
    /// </summary>
    public class ScreenCaptureService : IScreenCaptureService
    {
        private readonly ISensitiveInformationMaskingService maskingService;

        public ScreenCaptureService(ISensitiveInformationMaskingService maskingService)
        {
            Guard.ArgumentIsNotNull(maskingService, () => maskingService);
            this.maskingService = maskingService;
        }

        public BitmapSource CaptureScreen()
        {
            var application = UIApplication.Current;
            var root = application == null ? null : application.RootVisual;
            if (root == null || root.ActualWidth <= 0 || root.ActualHeight <= 0)
            {
                return null;
            }
            var stillSensitive = maskingService.MaskSensitiveInformation();
            try
            {
                if (stillSensitive)
                {
                    return null;
                }
                root.UpdateLayout();
                var dpi = VisualTreeHelper.GetDpi(root);
                var bitmap = new RenderTargetBitmap(
                    (int)Math.Ceiling(root.ActualWidth * dpi.DpiScaleX),
                    (int)Math.Ceiling(root.ActualHeight * dpi.DpiScaleY),
                    dpi.PixelsPerInchX,
                    dpi.PixelsPerInchY,
                    PixelFormats.Pbgra32);
                bitmap.Render(root);
                bitmap.Freeze();
                return bitmap;
            }
            finally
            {
                maskingService.UnmaskSensitiveInformation();
            }
        }
    }

    /// <summary>Keeps the callouts the shell shows, with their targets, so that they can be found and closed with the shell.</summary>
    public class ShellCalloutRegistration : ICalloutRegistration, IDisposable
    {
        private readonly List<CalloutInfo> callouts = new List<CalloutInfo>();

        public IEnumerable<CalloutInfo> Callouts
        {
            get
            {
                lock (callouts)
                {
                    return callouts.ToList();
                }
            }
        }

        public void Register(ICallout callout, object target)
        {
            Guard.ArgumentIsNotNull(callout, () => callout);
            lock (callouts)
            {
                callouts.RemoveAll(c => ReferenceEquals(c.Callout, callout));
                callouts.Add(new CalloutInfo(callout, target));
            }
        }

        public void Unregister(ICallout callout)
        {
            lock (callouts)
            {
                callouts.RemoveAll(c => ReferenceEquals(c.Callout, callout));
            }
        }

        /// <summary>Closes the callouts still open when the shell goes.</summary>
        public void Dispose()
        {
            foreach (var info in Callouts)
            {
                info.Callout.Close();
            }
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.NavigationMenu
{
    /// <summary>The items of the navigation menu (one root item per work area tab) and the item chosen.</summary>
    public interface INavigationMenuContent : INotifyPropertyChanged
    {
        NavigationMenuItem SelectedMenuItem { get; }

        Collection<NavigationMenuRootItem> MenuItems { get; }
    }

    /// <summary>Opens and closes the navigation menu callout.</summary>
    public interface INavigationMenuModel
    {
        bool IsOpen { get; set; }
    }
}

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace
{
    /// <summary>How a favorite opened from the personal workplace is shown.</summary>
    public enum MyWorkplaceNavigationStrategy
    {
        /// <summary>The favorite's target replaces the content of its work area (a link).</summary>
        Link,
        /// <summary>The favorite's target opens beside the personal workplace.</summary>
        Append
    }
}

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using Telvimex.LabCore.UI.Renderer.MyWorkplace;

    /// <summary>Makes the request that opens a favorite, as the configured <see cref="MyWorkplaceNavigationStrategy"/> says.</summary>
    public class MyWorkplaceNavigationRequestFactory : IFavoriteNavigationRequestFactory
    {
        private readonly MyWorkplaceNavigationStrategy strategy;

        public MyWorkplaceNavigationRequestFactory(MyWorkplaceNavigationStrategy strategy)
        {
            this.strategy = strategy;
        }

        public RequestData CreateRequest(FavoriteTarget target)
        {
            Guard.ArgumentIsNotNull(target, () => target);
            var request = Request.For(target.ResourceName)
                .WithParameters(target.Parameters.Select(p => (IParameter)new SimpleParameter(p.Name, p.Value, p.ParameterType)));
            return strategy == MyWorkplaceNavigationStrategy.Append
                ? request.WhichAppendsResourceToExistingContent()
                : request.WhichReplacesExistingContent();
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.PositiveFeedbackIndicator
{
    using System.Windows.Threading;
    using Telvimex.LabCore.ComponentModel;

    /// <summary>
    /// A positive feedback message shown to the user; a repeated message counts up. Closing it
    /// starts its fading (<see cref="IsCollapsing"/>), after which the list removes it.
    /// </summary>
    public class PositiveFeedbackItem : ObservableObject, IPositiveFeedbackItem
    {
        private string text;
        private string additionalText;
        private int count = 1;
        private bool isCollapsing;

        public PositiveFeedbackItem()
            : this(null)
        {
        }

        public PositiveFeedbackItem(string messageId)
        {
            MessageId = messageId;
        }

        public event EventHandler Closed;

        public string MessageId { get; private set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged(() => Text);
            }
        }

        public string AdditionalText
        {
            get { return additionalText; }
            set
            {
                additionalText = value;
                OnPropertyChanged(() => AdditionalText);
            }
        }

        /// <summary>How many times the message was given.</summary>
        public int Count
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged(() => Count);
            }
        }

        public bool IsCollapsing
        {
            get { return isCollapsing; }
            private set
            {
                isCollapsing = value;
                OnPropertyChanged(() => IsCollapsing);
            }
        }

        public void Close()
        {
            if (IsCollapsing)
            {
                return;
            }
            IsCollapsing = true;
            var handler = Closed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The positive feedback items shown: each closes after <see cref="DisplayTime"/>, and a closed
    /// item leaves the list once it has faded (<see cref="FadeTime"/>).
    /// </summary>
    public class PositiveFeedbackListModel : IPositiveFeedbackListModel
    {
        public static readonly TimeSpan DisplayTime = TimeSpan.FromSeconds(5);
        public static readonly TimeSpan FadeTime = TimeSpan.FromMilliseconds(500);

        public PositiveFeedbackListModel()
        {
            Items = new ObservableCollection<PositiveFeedbackItem>();
            Items.CollectionChanged += OnItemsChanged;
        }

        public ObservableCollection<PositiveFeedbackItem> Items { get; private set; }

        private void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (PositiveFeedbackItem item in e.NewItems)
            {
                item.Closed += OnItemClosed;
                var closingItem = item;
                RunLater(DisplayTime, () => closingItem.Close());
            }
        }

        private void OnItemClosed(object sender, EventArgs e)
        {
            var item = (PositiveFeedbackItem)sender;
            item.Closed -= OnItemClosed;
            RunLater(FadeTime, () => Items.Remove(item));
        }

        private static void RunLater(TimeSpan delay, Action action)
        {
            var timer = new DispatcherTimer { Interval = delay };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
    using Telvimex.LabCore.UI.Shortcuts;

    /// <summary>The global Escape and Enter handlers, invoked by the shortcut key manager.</summary>
    public interface IInvokingGlobalShortcutManager : IGlobalShortcutManager, IShortcutInvoker
    {
    }
}
