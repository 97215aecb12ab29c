namespace Telvimex.LabCore.UI.Controls.Tools {
    using System;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Provides design support for users of Telvimex Controls in their designer application.
    /// </summary>
    public class DesignerSupport
    {
        /// <summary>
        /// The theme preload resource file.
        /// </summary>
        private const string ThemePreloadFile =
            "/Telvimex.LabCore.UI.Controls.WPF;component/Themes/Touch/TouchPreload.xaml";

        /// <summary>
        /// The theme resource file.
        /// </summary>
        private const string ThemeFile = "/Telvimex.LabCore.UI.Controls.WPF;component/TouchTheme.xaml";

        /// <summary>
        /// The designer support class instance.
        /// </summary>
        private static DesignerSupport designerSupport;

        /// <summary>
        /// Counts the number of view visuals created.
        /// </summary>
        private int counter;

        /// <summary>
        /// Checks if support is already provided and loads it if not.
        /// </summary>
        private void EnsureDesignerSupportInternal()
        {
            var application = UIApplication.Current;
            if (application != null && application.Resources != null)
            {
                try
                {
                    // The preload dictionary is added only if no merged dictionary already has the
                    // same source string, so repeated calls add it once.
                    if (application.Resources.MergedDictionaries.All(x => x.Source == null || x.Source.OriginalString != ThemePreloadFile))
                    {
                        // The preload file is merged before the theme file so its resources are in
                        // place when the theme loads.
                        application.Resources.MergedDictionaries.Add(new ResourceDictionary
                            {
                                Source = new Uri(ThemePreloadFile, UriKind.RelativeOrAbsolute)
                            });
                    }

                    if (application.Resources.MergedDictionaries.All(x => x.Source == null || x.Source.OriginalString != ThemeFile))
                    {
                        application.Resources.MergedDictionaries.Add(new ResourceDictionary
                            {
                                Source = new Uri(ThemeFile, UriKind.RelativeOrAbsolute)
                            });
                        // The counter grows only when the theme dictionary is actually added, not
                        // on every notification.
                        counter++;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Notifies the designer support that CUI view visuals were created.
        /// </summary>
        /// <param name="element">The element being created.</param>
        internal static void NotifyCuiView(FrameworkElement element)
        {
            // Outside design mode nothing is done, so running applications never gain these
            // dictionaries.
            if (IsDesignMode && element != null)
            {
                Instance.EnsureDesignerSupportInternal();
            }
        }

        /// <summary>
        /// Ensures that all controls get properly rendered within a design-time environment.
        /// </summary>
        /// <remarks>
        /// Call this method once in your WPF application before using any control.
        /// If there is no designer present (this is decided automatically) then the method will not introduce additional resource dictionaries in your application object.
        /// Therefore there is no value in removing this method call from final builds as it will cause no performance overhead.
        /// </remarks>
        public static void EnsureDesignerSupport()
        {
            if (IsDesignMode)
            {
                Instance.EnsureDesignerSupportInternal();
            }
        }

        /// <summary>
        /// Gets the instance of the designer support class.
        /// </summary>
        /// <value>The instance of the designer support class.</value>
        internal static DesignerSupport Instance
        {
            // The instance is created lazily without locking, which relies on it being used from
            // the UI thread.
            get { return designerSupport ?? (designerSupport = new DesignerSupport()); }
        }

        /// <summary>
        /// Gets a value indicating whether we are in design mode.
        /// </summary>
        private static readonly bool IsDesignMode = Designer.IsDesignMode;
    }
}
