/*
 * Specializes the bootstrapper for presentation hosts. It adds a one-shot timer registration to
 * the platform setup and builds the MEF part catalog from the program's directory. It also
 * replaces the security back end with the UI security configuration.
 */
namespace Telvimex.LabCore.Bootstrapping
{
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.IO;
    using System.Reflection;
    using Microsoft.Practices.Unity;
    using Telvimex.LabCore.Filter.Unity;
    using Telvimex.LabCore.Security.Unity;
    using Telvimex.LabCore.Threading;
    using Telvimex.LabCore.Unity;

    public abstract class PresentationBootstrapperBase : BootstrapperBase
    {
        // Methods
        protected override void ConfigureForPlatform()
        {
            base.ConfigureForPlatform();

            this.UnityContainer.RegisterType<IOnetimeTimer, OnetimeTimer>();
        }

        protected override ComposablePartCatalog CreateComposablePartCatalog()
        {
            // GetEntryAssembly returns null when the process was not started from a managed
            // executable, for example when hosted from unmanaged code. The fallback then scans the
            // directory of the assembly containing this code and adds no assembly catalog of its
            // own.
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            var aggregateCatalog = new AggregateCatalog();

            if ( entryAssembly != null )
            {
                string executableDirectory = Path.GetDirectoryName(entryAssembly.Location);
                // Only files matching Telvimex.*.dll are scanned. The entry assembly is added on
                // its own because its name need not match.
                aggregateCatalog.Catalogs.Add(new DirectoryCatalog(executableDirectory, "Telvimex.*.dll"));
                aggregateCatalog.Catalogs.Add(new AssemblyCatalog(entryAssembly));
            }
            else
            {
                string executableDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                aggregateCatalog.Catalogs.Add(new DirectoryCatalog(executableDirectory, "Telvimex.*.dll"));
            }
            
            return aggregateCatalog;
        }

        protected override void ConfigureSecurity()
        {
            // The base is not called, so ConfigureSecurityBackEnd does not run for presentation
            // hosts.
            this.UnityContainer.ConfigureSecurityUI();
        }
    }
}
