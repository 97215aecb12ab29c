using System;
using System.Windows;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.UI.Configuration;

namespace Telvimex.LabCore.UI.Controls.Vsg2009Legacy
{
    /// <summary>
    /// The vsg2009 legacy module populates the generic ResourceDictionaryLoader service with this apps specific ResourceDictionaries.
    /// </summary>
    [RequiredInterface(typeof(IResourceDictionaryLoader))]
    public class Vsg2009LegacyModule : ModuleBase
    {
        #region constants

        /// <summary>
        /// The assembly name.
        /// </summary>
        private const string AssemblyName = "Telvimex.LabCore.UI.Controls.WPF";

        #endregion constants

        /// <summary>
        /// Initializes a new instance of the <see cref="Vsg2009LegacyModule"/> class.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        public Vsg2009LegacyModule(IUnityContainer container)
            : base(container)
        {
        }

        #region methods

        /// <summary>
        /// The configure.
        /// </summary>
        public override void Configure()
        {
            // The cast needs the concrete ResourceDictionaryLoader. Registering any other
            // implementation of the interface makes this throw an InvalidCastException.
            var loader = (ResourceDictionaryLoader)Container.Resolve<IResourceDictionaryLoader>();
            // Styles are merged at application level first, then the legacy theme is merged at
            // module level. This order matters when both define the same keys.
            loader.MergeResourceDictionary(new ResourceDictionary
                                           {
                                               Source = new Uri(
                                              "/Telvimex.LabCore.UI.Controls.WPF;component/Themes/Vsg2015Styles.xaml",
                                              UriKind.RelativeOrAbsolute)
                                           },
                                       ResourceDictionaryKind.ApplicationLevel);
            loader.MergeResourceDictionary(new Uri("/Telvimex.LabCore.UI.Controls.WPF;component/Vsg2009Legacy/Themes/Vsg2009Legacy.xaml", UriKind.RelativeOrAbsolute), ResourceDictionaryKind.Module);
        }

        #endregion methods
    }
}
