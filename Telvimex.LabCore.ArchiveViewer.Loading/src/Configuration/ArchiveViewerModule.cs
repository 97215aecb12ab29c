/*
 * Registers the archive viewer's services with the Unity container and, at startup, falls back to
 * a default language when the current UI culture is not supported. Configure maps each contract to
 * its implementation: IArchiveLoader and IArchiveReport are both bound to ArchiveLoader under
 * LifetimeManagers.ContainerControlled, and the rest are registered without a lifetime argument.
 * Startup checks CultureInfo.CurrentUICulture against the ISupportedUICultures service, if one is
 * registered. If the culture is not supported, it writes ArchiveViewerAboutInfo's default culture
 * into its Language and Region. StartupOrder places the module at major position 20, minor 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess;
using Telvimex.LabCore.ArchiveViewer.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.ArchiveViewer.Contracts.Readers;
using Telvimex.LabCore.ArchiveViewer.Loading;
using Telvimex.LabCore.ArchiveViewer.Reporting;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Unity;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.UI;

namespace Telvimex.LabCore.ArchiveViewer.Configuration { 
    /// <summary>
    /// Defines the Archive Viewer as a COMIT module.
    /// </summary>
    [ModuleName(ModuleName)]
    [ProvidedInterface(typeof(IArchiveLoader))]
    [ProvidedInterface(typeof(IArchiveReport))]
    [ProvidedInterface(typeof(IArchivePackageRepository))]
    [ProvidedInterface(typeof(IArchivePackageManager))]
    [ProvidedInterface(typeof(IArchiveFileSearcher))]
    [ProvidedInterface(typeof(IArchiveValidator))]
    [ProvidedInterface(typeof(IArchiveReportProvider))]
    [ProvidedInterface(typeof(IGenericDeserialization<ArchiveMetadataXml>))]
    [ProvidedInterface(typeof(IArchiveViewerSettingsProvider))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Warning will be dropped due to inheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1061:DoNotHideBaseClassMethods", Justification = "Final implementation - no further inheritance")]
    public class ArchiveViewerModule : ConfigurableModuleBase<ArchiveViewerSection>, IActiveModule {
        #region Constructors, Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveViewerModule"/> class.
        /// </summary>
        /// <param name="container">The unity container.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Dispose method is not implemented in ConfigurableModuleBase class")]
        public ArchiveViewerModule(IUnityContainer container)
            : base(container) {
            // This check runs only after base(container) has already been called with the
            // argument.
            Guard.ArgumentIsNotNull(container, () => container);
        }

        #endregion Constructors, Destructors

        #region IActiveModule Members

        /// <summary>
        /// Configures the module adding services and dependencies.
        /// </summary>
        public override void Configure() {
            // Both loader contracts map to the same ArchiveLoader type with the same lifetime
            // manager, while the registrations below pass no lifetime argument and so take the
            // container's default lifetime.
            Container.RegisterType<IArchiveLoader, ArchiveLoader>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IArchiveReport, ArchiveLoader>(LifetimeManagers.ContainerControlled);
            Container.RegisterType<IArchivePackageRepository, ArchivePackageRepository>();
            Container.RegisterType<IArchivePackageManager, ArchivePackageManager>();
            Container.RegisterType<IArchiveFileSearcher, ArchiveFileSearcher>();
            Container.RegisterType<IArchiveValidator, ArchiveValidator>();
            Container.RegisterType<IArchiveReportProvider, ReportProvider>();
            Container.RegisterType<IGenericDeserialization<ArchiveMetadataXml>, GenericDeserialization<ArchiveMetadataXml>>();
            // IArchiveFileAdapter is registered here although no ProvidedInterface attribute on
            // the class names it.
            Container.RegisterType<IArchiveFileAdapter, ArchiveFileAdapter>();
            Container.RegisterType<IArchiveViewerSettingsProvider, ArchiveViewerSettingsProvider>();
        }

        /// <summary>
        /// Called during startup so the module can start running.
        /// </summary>
        /// <param name="progress">The progress object to report progress to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The parameters is checked using guard")]
        public void Startup(IStartupProgress progress) {
            // Progress is only checked and never reported to; the culture fallback runs whenever
            // IsSupportedCulture returns false.
            Guard.ArgumentIsNotNull(progress, () => progress);
            if (!IsSupportedCulture()) {
                SetDefaultCulture();
            }
        }
        #endregion

        /// <summary>
        /// Returns false when no ISupportedUICultures is registered, so a missing service also
        /// leads to the default culture. Otherwise culture names must match exactly and
        /// case-sensitively. With current UI culture "de-DE" and supported cultures "en-US" and
        /// "de", no name equals "de-DE", so the result is false.
        /// </summary>
        private bool IsSupportedCulture() {
            var isSupportedCulture = false;
            if (Container.IsRegistered<ISupportedUICultures>()) {
                var uiCultures = Container.Resolve<ISupportedUICultures>();
                var currentCultureName = CultureInfo.CurrentUICulture.Name;
                if (uiCultures.Cultures.Any(c => c.Name.Equals(currentCultureName))) {
                    isSupportedCulture = true;
                }
            }
            return isSupportedCulture;
        }

        /// <summary>
        /// Language and Region both receive the same DefaultCulture value; the thread's
        /// CurrentUICulture itself is not changed here.
        /// </summary>
        private static void SetDefaultCulture() {
            ArchiveViewerAboutInfo.Language = ArchiveViewerAboutInfo.DefaultCulture;
            ArchiveViewerAboutInfo.Region = ArchiveViewerAboutInfo.DefaultCulture;
        }

        /// <summary>
        /// Called when the COMIT Loop shuts down so the module can clean resources.
        /// </summary>
        public void Shutdown() {
        }

        #region IModule Members

        /// <summary>
        /// Gets the order the module needs to be started during COMIT startup.
        /// </summary>
        public StartupOrder StartupOrder {
            get {
                // A new StartupOrder is built on every read, always with major 20 and minor 0.
                return new StartupOrder(ArchiveViewerMajorStartupOrder, 0);
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Used by the ModuleName attribute on the class, so it must stay a compile-time constant.
        /// </summary>
        private const string ModuleName = "COMIT Archive Viewer Module";
        private const int ArchiveViewerMajorStartupOrder = 20;


        #endregion Private Fields
    }
}
