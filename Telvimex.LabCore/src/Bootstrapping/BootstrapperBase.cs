/*
 * Runs an application's startup and shutdown as a fixed sequence over one Unity container. Startup
 * builds the container, loads configuration through the abstract CollectConfiguration, sets
 * environment variables, and wires tracing, filter, security, IO, an exception handler and
 * modularity. It then posts module startup and the abstract Run onto synchronization contexts.
 * Subclasses plug in through abstract and virtual hooks, each called at a set point in that
 * sequence. Shutdown closes, shuts the active modules down and disposes the container, and errors
 * on both paths go through HandleBootstrappingException.
 */
namespace Telvimex.LabCore.Bootstrapping
{
    using System;
    using System.ComponentModel.Composition.Primitives;
    using System.Threading;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;
    using Telvimex.LabCore.Configuration;
    using Telvimex.LabCore.Configuration.Sources;
    using Telvimex.LabCore.Configuration.Unity;
    using Telvimex.LabCore.Diagnostics;
    using Telvimex.LabCore.Filter.Unity;
    using Telvimex.LabCore.IO.Unity;
    using Telvimex.LabCore.IoC;
    using Telvimex.LabCore.Modularity;
    using Telvimex.LabCore.Modularity.Unity;
    using Telvimex.LabCore.Security.Unity;
    using Telvimex.LabCore.Threading;
    using Telvimex.LabCore.Tracing;
    using Telvimex.LabCore.Tracing.Unity;
    using Telvimex.LabCore.Unity;
    using Telvimex.LabCore.Util;

    /// <summary>
    ///   Provides application-wide startup and shutdown logic.
    /// </summary>
    public abstract class BootstrapperBase : IBootstrapper
    {
        // Constants
        const string UnityConfigurationSectionName = "unity";

        // Fields
        readonly SetupEnvironmentVariables setupEnvironmentVariables = new SetupEnvironmentVariables();
        /// <summary>
        /// A single instance backs both NotifyStartupProgress and StartupProgress; the two
        /// properties are two interface views of the same progress object.
        /// </summary>
        readonly StartupProgress startupProgress;

        protected BootstrapperBase()
        {
            this.startupProgress = new StartupProgress();
        }

        // Properties
        protected IServiceContainer Container { get; private set; }

        protected IUnityContainer UnityContainer { get; private set; }

        protected IServiceLocator ServiceLocator { get; private set; }

        protected INotifyStartupProgress NotifyStartupProgress
        {
            get { return this.startupProgress; }
        }

        protected IStartupProgress StartupProgress
        {
            get { return this.startupProgress; }
        }

        protected abstract IConfigurationSource CollectConfiguration();

        protected abstract IModuleCatalog CollectModules();

        protected abstract void Run();

        // IBootstrapper implementation
        public void Startup()
        {
            // StartingUp runs before any container exists, so an override cannot use Container,
            // UnityContainer or ServiceLocator yet.
            this.StartingUp();

            // The catalog may be null, which is what the base CreateComposablePartCatalog returns;
            // it is handed to UnityServiceContainer as is.
            ComposablePartCatalog composablePartCatalog = this.CreateComposablePartCatalog();
            IUnityContainer unityContainer = new UnityContainer().RegisterDefaultExtensions();

            this.UnityContainer = unityContainer;
            this.Container = new UnityServiceContainer(unityContainer, composablePartCatalog);
            this.ServiceLocator = this.Container;

            IConfigurationSource configuration = this.CollectConfiguration();
            unityContainer.ConfigureConfiguration(configuration);
            // Environment variables are set from the configuration resolved back out of the
            // container after registration, not directly from the instance CollectConfiguration
            // returned.
            IConfigurationSource resolvedConfiguration = unityContainer.Resolve<IConfigurationSource>();

            // Defaults go first so a configured variable of the same name replaces them; both
            // calls write into one trace buffer that SetEnvironmentVariables flushes as a single
            // entry.
            this.SetDefaultEnvironmentVariables();
            this.SetEnvironmentVariables(resolvedConfiguration);

            unityContainer.ConfigureTracing();
            unityContainer.ConfigureFilter();

            this.ConfigureSecurity();
            this.ConfigureIO();

            // A null handler, the base default, is replaced with RethrowExceptionHandler, so
            // HandleBootstrappingException always finds an IExceptionHandler in the container
            // during startup.
            IExceptionHandler exceptionHandler = this.CreateExceptionHandler();

            if (exceptionHandler == null)
            {
                exceptionHandler = new RethrowExceptionHandler();
            }

            this.Container.RegisterInstance(exceptionHandler);

            unityContainer.ConfigureApplicationInfoSupplier();
            // Modularity is registered before ApplyUnityConfiguration and ConfigureContainer, so
            // the 'unity' section and then a subclass override can still replace its
            // registrations.
            IModuleCatalog modules = this.CollectModules();
            unityContainer.ConfigureModularity(modules);
            this.ApplyUnityConfiguration();
            this.ConfigureContainer(unityContainer);

            this.ConfigureForPlatform();

            // Only a ModularityException is wrapped here; any other exception leaves Startup
            // unchanged, and nothing thrown so far in Startup is passed to
            // HandleBootstrappingException.
            try
            {
                this.ConfigureModules(unityContainer);
            }
            catch (ModularityException ex)
            {
                throw new BootstrappingException("Any of the modules could not be loaded, configured or validated.", ex);
            }
            
            this.StartupActiveModulesAndRun();
        }

        protected virtual void StartingUp()
        {
        }

        /// <summary>
        /// Both context properties are read here on the caller's thread, so the run context is
        /// chosen now and carried as the post state rather than looked up later inside the startup
        /// callback.
        /// </summary>
        protected virtual void StartupActiveModulesAndRun()
        {
            this.StartupSynchronizationContext.Post(this.InvokeStartupActiveModules, this.RunSynchronizationContext);
        }

        void InvokeStartupActiveModules(object state)
        {
            var runSynchronizationContext = (SynchronizationContext)state;

            // Set only when HandleBootstrappingException swallowed an exception; it stops Run from
            // being posted after a failed module startup.
            var handled = false;

            try
            {
                IModuleManager manager = GetModuleManagerOrThrow(this.UnityContainer);

                try
                {
                    this.StartupActiveModules(manager);
                }
                catch (ModularityException ex)
                {
                    throw new BootstrappingException("Any of the active modules could not be started.", ex);
                }
            }
            catch (Exception ex)
            {
                if (!this.HandleBootstrappingException(ex, true))
                {
                    throw;
                }

                handled = true;
            }

            if (!handled)
            {
                // Run is posted, not called, so it executes on the run context after this callback
                // returns.
                runSynchronizationContext.Post(this.InvokeRun, null);
            }
        }

        protected virtual void StartupActiveModules(IModuleManager manager)
        {
            Guard.ArgumentIsNotNull(manager,() =>  manager);

            // The lambdas defer the resource lookup to whatever culture is passed when the message
            // is read. If manager.StartupActiveModules throws, the ServiceStartupCompleted report
            // is never made.
            this.StartupProgress.Report(new DelegateProgressMessage(culture => Strings.ResourceManager.GetString("StartupActiveModulesStarted", culture)), StartupStatus.StartingUp);
            manager.StartupActiveModules(this.StartupProgress);
            this.StartupProgress.Report(new DelegateProgressMessage(culture => Strings.ResourceManager.GetString("StartupActiveModulesFinished", culture)), StartupStatus.ServiceStartupCompleted);
        }

        void InvokeRun(object state)
        {
            try
            {
                this.Run();
            }
            catch (Exception ex)
            {
                if (!this.HandleBootstrappingException(ex, true))
                {
                    throw;
                }
            }
        }

        static IModuleManager GetModuleManagerOrThrow(IUnityContainer container)
        {
            // TryResolve returning null is turned into a BootstrappingException so the callers'
            // catch blocks treat it like any other bootstrapping failure.
            var manager = container.TryResolve<IModuleManager>();

            if (manager == null)
            {
                throw new BootstrappingException("The Module Manager could not be resolved.");
            }

            return manager;
        }

        protected virtual Boolean HandleBootstrappingException(
            Exception ex,
            Boolean startup)
        {
            // The handler is resolved on every call. When none is registered or it returns false,
            // the exception is traced, StartupFailed is reported only during startup, and the
            // caller rethrows.
            var exceptionHandler = this.UnityContainer.TryResolve<IExceptionHandler>();
            var handled = exceptionHandler != null && exceptionHandler.HandleException(ex);

            if (!handled)
            {
                var tracer = Tracer.Create<BootstrapperBase>();

                if (startup)
                {
                    tracer.Exception(ex, "An unhandled exception occurred while starting the application.");
                    this.StartupProgress.Report(new DelegateProgressMessage(culture => "An unhandled exception occurred while starting the application."), StartupStatus.StartupFailed);
                }
                else
                {
                    tracer.Exception(ex, "An unhandled exception occurred while shutting down the application.");
                }
            }

            return handled;
        }

        protected virtual SynchronizationContext StartupSynchronizationContext
        {
            get { return SynchronizationContext.Current ?? new DirectSynchronizationContext(); }
        }

        protected virtual SynchronizationContext RunSynchronizationContext
        {
            get { return SynchronizationContext.Current ?? new DirectSynchronizationContext(); }
        }

        // IBootstrapper implementation
        public void Shutdown()
        {
            // Close runs before module shutdown, and the container is disposed only after both, so
            // the module manager can still be resolved while modules shut down.
            this.Close();
            this.InvokeShutdownActiveModules();

            if (!ReferenceEquals(this.UnityContainer, null))
            {
                this.UnityContainer.Dispose();
                this.UnityContainer = null;
            }
        }

        void InvokeShutdownActiveModules()
        {
            try
            {
                IModuleManager manager = GetModuleManagerOrThrow(this.UnityContainer);

                try
                {
                    this.ShutdownActiveModules(manager);
                }
                catch (ModularityException ex)
                {
                    throw new BootstrappingException("Any of the active modules could not be shut down.", ex);
                }
            }
            catch (Exception ex)
            {
                // Passing false means a shutdown failure is traced but makes no progress report.
                if (!this.HandleBootstrappingException(ex, false))
                {
                    throw;
                }
            }
        }

        protected virtual void ShutdownActiveModules(IModuleManager manager)
        {
            Guard.ArgumentIsNotNull(manager, " manager");

            manager.ShutdownActiveModules();
        }

        protected virtual IExceptionHandler CreateExceptionHandler()
        {
            return null;
        }

        protected virtual void ConfigureContainer(IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");
        }

        protected virtual void ConfigureModules(IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, "container");

            // A ModularityException thrown by manager.Run becomes a BootstrappingException in
            // Startup.
            var manager = container.TryResolve<IModuleManager>();

            if (manager == null)
            {
                throw new BootstrappingException("The Module Manager could not be created.");
            }

            manager.Run();
        }

        protected virtual void Close()
        {
        }

        protected virtual void ConfigureForPlatform()
        {
            this.UnityContainer.RegisterType<IDateTimeSupplier, DateTimeSupplier>();
        }

        protected virtual ComposablePartCatalog CreateComposablePartCatalog()
        {
            return null;
        }

        protected virtual void ApplyUnityConfiguration()
        {
            // Container wraps the same Unity container the section is applied to; an absent
            // 'unity' section is skipped without error.
            IConfigurationSource configuration = this.Container.Resolve<IConfigurationSource>();
            UnityConfigurationSection section = configuration.GetSection<UnityConfigurationSection>(UnityConfigurationSectionName);

            if (section != null)
            {
                section.Configure(this.UnityContainer);
            }
        }

        protected virtual void SetEnvironmentVariables(IConfigurationSource configuration)
        {
            this.setupEnvironmentVariables.SetEnvironmentVariables(configuration);
        }

        public virtual void SetDefaultEnvironmentVariables()
        {
            this.setupEnvironmentVariables.SetDefaultEnvironmentVariables();
        }

        protected virtual void ConfigureSecurity()
        {
            this.UnityContainer.ConfigureSecurityBackEnd();
        }

        protected virtual void ConfigureIO()
        {
            this.UnityContainer.ConfigureFileSystemAdapter();
            this.UnityContainer.ConfigurePackageManager();
        }
    }
}
