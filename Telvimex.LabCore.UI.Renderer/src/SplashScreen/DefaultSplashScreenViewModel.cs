/*
 * Feeds the splash screen with branding content and startup progress. The constructor loads the
 * header and footer images and the main text from a .resources manifest resource, subscribes to
 * startup progress events, and starts a 300 ms DispatcherTimer that animates up to three dots
 * after the progress text. Each progress event replaces the text and restarts the dot count. A
 * Failed or Completed status disposes the view model, which stops the timer and unsubscribes, so
 * later events are ignored. Notifications that may be raised off the UI thread are marshalled
 * through OnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Tracing;

using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using Int32Rect = System.Windows.Int32Rect;


namespace Telvimex.LabCore.UI.Renderer.SplashScreen
{
    /// <summary>
    /// View model of the default application <see cref="DefaultSplashScreen" />.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    // Instantiated via DI
    public sealed class DefaultSplashScreenViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// The Resource Key (aka Name) of a Resource containing 
        /// the rich-text content of a customized Splash Screen header.
        /// </summary>
        private const string BrandedHeaderResourceKey = "SplashScreenHeader";

        /// <summary>
        /// The Resource Key (aka Name) of a Resource containing 
        /// the image of a customized Splash Screen footer.
        /// </summary>
        private const string BrandedFooterResourceKey = "SplashScreenFooter";

        /// <summary>
        /// The Resource Key (aka Name) of a Resource containing 
        /// the plain-text content of a customized Splash Screen content.
        /// </summary>
        private const string BrandedContentResourceKey = "SplashScreenContent";

        /// <summary>
        /// This is the dot animation step. Four ticks make one full cycle, so the cycle lasts 1.2
        /// seconds.
        /// </summary>
        private const double ProgressIntervalMilliseconds = 300;

        private static readonly ITracer tracer = Tracer.Create<DefaultSplashScreenViewModel>();

        private readonly INotifyStartupProgress notifyProgress;

        /// <summary>
        /// Holds the current progress text followed by zero to three animated dots, and backs
        /// ProgressMessage.
        /// </summary>
        private readonly StringBuilder messageBuilder;
        private ImageSource brandedHeader;
        private ImageSource brandedFooter;
        private ResourceManager resourceManager;
        private string mainContent;
        private string brandingResourceName;

        private DispatcherTimer timer;
        private bool disposed;
        /// <summary>
        /// This counts timer ticks since the last SetContent, and decides whether the next tick
        /// adds a dot or strips them.
        /// </summary>
        private int numTicks;
        private string errorMessage;


        /// <summary>
        /// Main Content displayed in the Splash Screen
        /// </summary>
        public string MainContent
        {
            get { return mainContent; }
            set
            {
                mainContent = value;
                OnPropertyChanged(() => MainContent);
            }
        }

        /// <summary>
        /// The current Progress Message 
        /// </summary>
        public string ProgressMessage
        {
            get { return messageBuilder.ToString(); }
        }

        /// <summary>
        /// The current Error Message
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                // DisplayError can run from a progress event, so the notification is raised on the
                // UI thread.
                OnUiThread(() => OnPropertyChanged(() => ErrorMessage));
            }
        }

        /// <summary>
        /// Customized header image of Splash Screen. (Assumes resource with <see cref="BrandedHeaderResourceKey"/> exists)
        /// </summary>
        public ImageSource BrandedHeader
        {
            get { return brandedHeader; }
            set
            {
                brandedHeader = value;
                OnPropertyChanged(() => BrandedHeader);
            }
        }

        /// <summary>
        /// Customized footer image of Splash Screen. (Assumes Resource with <see cref="BrandedFooterResourceKey"/> to exist)
        /// </summary>
        public ImageSource BrandedFooter
        {
            get { return brandedFooter; }
            set
            {
                brandedFooter = value;
                OnPropertyChanged(() => BrandedFooter);
            }
        }

        /// <summary>
        /// The Branding Resource Name - defaults to 'Branding'
        /// </summary>
        public string BrandingResourceName
        {
            get
            {
                return brandingResourceName;
            }
            set
            {
                brandingResourceName = value;
            }
        }

        /// <summary>
        /// The assembly that contains the <see cref="BrandingResourceName"/>
        /// </summary>
        public Assembly BrandingResourceAssembly { get; set; }

        /// <summary>
        /// The namespace within the <see cref="BrandingResourceAssembly"/> 
        /// containing the <see cref="BrandingResourceName"/>
        /// </summary>
        public string BrandingResourceNamespace { get; set; }


        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="notifyProgress">
        /// An instance of <see cref="INotifyStartupProgress"/>, used for
        /// displaying progress determined by the Application loading process.
        /// </param>
        public DefaultSplashScreenViewModel(INotifyStartupProgress notifyProgress)
        {
            Guard.ArgumentIsNotNull(notifyProgress, () => notifyProgress);

            // Some defaults
            brandingResourceName = "Branding";

            this.notifyProgress = notifyProgress;
            messageBuilder = new StringBuilder(UIStrings.SplashScreenProgressMessage);

            // LoadContent runs inside the constructor, before any caller can set the branding
            // properties. It therefore sees the "Branding" default name and null assembly and
            // namespace, which fall back to UIApplication.Current.
            LoadContent();

            // The subscription is removed again in Dispose.
            this.notifyProgress.StartupProgressUpdated += NotifyProgressOnStartupProgressUpdated;

            SetupTimer();
        }


        private static BitmapSource GetBrandedImageFromObject(object resourceObject, string imageName)
        {
            Bitmap brandedImage = ConvertToBitmap(resourceObject);

            return CreateBitmapSourceFromBitmap(brandedImage);
        }

        private void LoadContent()
        {
            try
            {
                // Fields are assigned directly rather than through properties, so no
                // PropertyChanged is raised while the instance is still being constructed.
                resourceManager = TryCreateBrandingResourceManager();
                if (resourceManager != null)
                {
                    brandedHeader = LoadBrandedImage(BrandedHeaderResourceKey);
                    brandedFooter = LoadBrandedImage(BrandedFooterResourceKey);
                    mainContent = LoadBrandedText(BrandedContentResourceKey);
                }
                else
                {
                    string message = "The resource 'Branding' containing branding information could not be found.";
                    tracer.Error(message);
                }
            }
            catch (MissingManifestResourceException exception)
            {
                string message = "The resource 'Branding' containing branding information could not be found.";
                tracer.Exception(exception, message);
            }
        }

        private void SetupTimer()
        {
            numTicks = 0;
            timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(ProgressIntervalMilliseconds)
            };
            timer.Tick += TimerOnTick;

            timer.Start();
        }

        private void NotifyProgressOnStartupProgressUpdated(object sender, StartupProgressEventArgs progressEventArgs)
        {
            // The text is localized once, using the UI culture of the thread that raised the
            // event.
            string message = progressEventArgs.ProgressMessage.GetMessage(Thread.CurrentThread.CurrentUICulture);

            switch (progressEventArgs.Status)
            {
                // On failure the progress text is left unchanged, and only ErrorMessage is updated
                // before the instance is disposed.
                case StartupStatus.Failed:
                    DisplayError(progressEventArgs.ProgressMessage);
                    Dispose();
                    break;
                case StartupStatus.Completed:
                    SetContent(message);
                    Dispose();
                    break;
                default:
                    SetContent(message);
                    break;
            }
        }

        private void DisplayError(IProgressMessage progressMessage)
        {
            ErrorMessage = progressMessage.GetMessage(Thread.CurrentThread.CurrentUICulture);
        }

        internal void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // After SetContent resets the count, ticks 1 to 3 turn "Loading" into "Loading." then
            // "Loading.." then "Loading...". Tick 4 removes those three dots again, and the cycle
            // repeats.
            if ((numTicks = numTicks + 1) % 4 == 0)
            {
                messageBuilder.Remove(messageBuilder.Length - 3, 3);
            }
            else
            {
                messageBuilder.Append(".");
            }
            // The notification is raised directly, because a DispatcherTimer raises Tick on the
            // dispatcher thread that created it.
            OnPropertyChanged(() => ProgressMessage);
        }

        private void SetContent(string message)
        {
            // Resetting the counter together with the text keeps the tick-4 removal aligned with
            // the three dots added after this message.
            numTicks = 0;
            messageBuilder.Clear();
            messageBuilder.Append(message);
            OnUiThread(() => OnPropertyChanged(() => ProgressMessage));
        }

        private ResourceManager TryCreateBrandingResourceManager()
        {
            // For example, a namespace of "My.App" gives the resource name "My.App.Branding",
            // which is looked up in the manifest as "My.App.Branding.resources".
            string resourceNamespace = BrandingResourceNamespace ?? UIApplication.Current.AssemblyNamespace;
            string resourceName = resourceNamespace + "." + BrandingResourceName;
            Assembly assembly = BrandingResourceAssembly ?? UIApplication.Current.Assembly;

            var assemblyResourceName = resourceName + ".resources";

            // The manifest name is compared case-insensitively. Returning null instead of a
            // ResourceManager lets LoadContent log the missing resource without an exception.
            if (assembly.GetManifestResourceNames().Any(s =>
                string.Equals(s, assemblyResourceName, StringComparison.OrdinalIgnoreCase)))
            {
                return new ResourceManager(resourceName, assembly);
            }
            
            return null;
        }

        private string LoadBrandedText(string resourceKey)
        {
            var resourceObject = GetResourceObject(resourceKey);

            // A resource that exists but is not a string yields null.
            return resourceObject as string;
        }

        private BitmapSource LoadBrandedImage(string imageName)
        {
            var resourceObject = GetResourceObject(imageName);

            // A missing image leaves the header or footer null after logging. The lookup itself
            // already logged once, so this adds a second entry.
            if (resourceObject == null)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Unknown resource object for key '{0}'",
                    imageName);
                tracer.Error(message);

                return null;
            }

            BitmapSource brandedImage = GetBrandedImageFromObject(resourceObject, imageName);

            // Validation only logs. An image with zero width and height is still returned and
            // displayed.
            ValidateImage(brandedImage);

            return brandedImage;
        }

        private object GetResourceObject(string resourceKey)
        {
            object resourceObject = null;

            try
            {
                // A null result means the key is absent. It is logged and passed on as null.
                resourceObject = resourceManager.GetObject(resourceKey);
                if (resourceObject == null)
                {
                    string message = string.Format(CultureInfo.InvariantCulture,
                        "No resource could be found in '{0}' for the given name '{1}'.",
                        brandingResourceName, resourceKey);
                    tracer.Error(message);
                }
            }
            catch (NotSupportedException exception)
            {
                string message =
                    string.Format(CultureInfo.InvariantCulture, 
                        "Not supported resource format of resource '{0}'. Branding image must be added as a resource of type byte[] or MemoryStream.'", resourceKey);
                tracer.Exception(exception, message);
            }
            return resourceObject;
        }

        private static void ValidateImage(BitmapSource bitmapImage)
        {
            if (bitmapImage.PixelWidth == 0 && bitmapImage.PixelHeight == 0)
            {
                tracer.Error("Configured image is not a PNG or has a wrong format.");
            }
        }

        private static void OnUiThread(Action onUiAction)
        {
            // The action runs inline when already on the UI dispatcher thread, and otherwise is
            // handed to UIDispatcher.Instance.Invoke.
            if (UIDispatcher.Instance.CheckAccess())
            {
                onUiAction();
            }
            else
            {
                UIDispatcher.Instance.Invoke(onUiAction);
            }
        }

        #region IDisposable members

        public void Dispose()
        {
            // The flag makes repeated calls harmless. This matters because Dispose is reached from
            // the progress handler on Completed or Failed, and can also be called from outside.
            if (!disposed)
            {
                if (timer != null)
                {
                    // The timer is stopped through the UI dispatcher, which owns it, since Dispose
                    // may be called from the progress event's thread.
                    OnUiThread(() => timer.Stop());
                }
                if (notifyProgress != null)
                {
                    notifyProgress.StartupProgressUpdated -= NotifyProgressOnStartupProgressUpdated;
                }
                disposed = true;
            }
        }
        #endregion

        #region Conversion Methods

        /// <summary>
        /// A byte[] or a Stream is decoded through Image.FromStream. Any other object is cast to
        /// Bitmap, which throws InvalidCastException for other types.
        /// </summary>
        private static Bitmap ConvertToBitmap(object resourceObject)
        {
            var asByteArray = resourceObject as byte[];

            if (asByteArray != null)
            {
                // Image.FromStream needs its stream to stay open while the Image is in use, so the
                // pixels are copied into a new Bitmap before both are disposed.
                using (var stream = new MemoryStream(asByteArray))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }

            var asStream = resourceObject as Stream;

            if (asStream != null)
            {
                // Only the decoded Image is disposed here. The resource stream itself is left
                // open.
                using (var image = Image.FromStream(asStream))
                {
                    return new Bitmap(image);
                }
            }

            return (Bitmap)resourceObject;
        }

        private static BitmapSource CreateBitmapSourceFromBitmap(Bitmap bitmap)
        {
            // IntPtr.Zero passes no palette, and Int32Rect.Empty takes the whole image. The
            // resulting BitmapSource is sized to the bitmap's own width and height.
            System.IntPtr handle = bitmap.GetHbitmap();

            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                handle,
                System.IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromWidthAndHeight(bitmap.Width, bitmap.Height));
        }

        #endregion
    }
}
