/*
 * Runs a bootstrapper subclass whose catalog holds exactly the module types passed in, with an
 * empty configuration source and a DirectSynchronizationContext for both startup and run. Modules
 * write their Configure, Startup and Shutdown calls to the static Log, and the bootstrapper
 * collects startup progress messages, so tests can check call order and final status. The failing
 * cases use an interface no module provides and two modules that require each other. Each must
 * fail inside Startup with a ModularityException wrapped in a BootstrappingException, before any
 * module is configured.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Bootstrapping;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.Modularity;
using Telvimex.LabCore.Threading;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// The bootstrapper loads the modules its catalog names, configures them and starts the
    /// active ones in start order; a module whose required interface no module provides stops it.
    /// </summary>
    public class ModularityTests
    {
        public interface IStorage
        {
        }

        public interface IMissing
        {
        }

        /// <summary>
        /// Shared by all tests of the class; each test locks it and clears it first so entries from
        /// another run don't mix in.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        [ProvidedInterface(typeof(IStorage))]
        public class StorageModule : ModuleBase, IActiveModule
        {
            public StorageModule(IUnityContainer container)
                : base(container)
            {
            }

            public StartupOrder StartupOrder
            {
                // Storage starts before the viewer, as the log shows, even though the catalog
                // lists the viewer first.
                get { return new StartupOrder(StartupOrder.PrerequisiteCheckMajorStartupOrder, 0); }
            }

            public override void Configure()
            {
                Log.Add("configure storage");
            }

            public void Startup(IStartupProgress progress)
            {
                Log.Add("start storage");
            }

            public void Shutdown()
            {
                Log.Add("stop storage");
            }
        }

        [RequiredInterface(typeof(IStorage))]
        public class ViewerModule : ModuleBase, IActiveModule
        {
            public ViewerModule(IUnityContainer container)
                : base(container)
            {
            }

            public StartupOrder StartupOrder
            {
                get { return new StartupOrder(StartupOrder.LabCoreInCoreMajorStartupOrder, 1); }
            }

            public override void Configure()
            {
                Log.Add("configure viewer");
            }

            public void Startup(IStartupProgress progress)
            {
                Log.Add("start viewer");
            }

            public void Shutdown()
            {
                Log.Add("stop viewer");
            }
        }

        /// <summary>
        /// No module here provides IMissing, so a catalog containing this module is refused.
        /// </summary>
        [RequiredInterface(typeof(IMissing))]
        public class OrphanModule : ModuleBase
        {
            public OrphanModule(IUnityContainer container)
                : base(container)
            {
            }

            public override void Configure()
            {
                Log.Add("configure orphan");
            }
        }

        /// <summary>
        /// Together with EggModule's attribute this forms a two-module cycle; the cycle test lists
        /// only HenModule and still expects a cyclic error.
        /// </summary>
        [RequiredModuleDependency(typeof(EggModule))]
        public class HenModule : ModuleBase
        {
            public HenModule(IUnityContainer container)
                : base(container)
            {
            }

            public override void Configure()
            {
                Log.Add("configure hen");
            }
        }

        [RequiredModuleDependency(typeof(HenModule))]
        public class EggModule : ModuleBase
        {
            public EggModule(IUnityContainer container)
                : base(container)
            {
            }

            public override void Configure()
            {
                Log.Add("configure egg");
            }
        }

        private sealed class TestBootstrapper : BootstrapperBase
        {
            private readonly StaticModuleCatalog catalog;

            public TestBootstrapper(params Type[] modules)
            {
                catalog = new StaticModuleCatalog();
                foreach (var module in modules)
                {
                    // One catalog item per given type, in the given order.
                    catalog.Add(new ModuleCatalogItem(module));
                }

                // The handler is attached before Startup so every progress update is kept as
                // "status: message". The message is formatted in the invariant culture so the
                // expected text doesn't depend on the machine's culture.
                NotifyStartupProgress.StartupProgressUpdated += (sender, e) =>
                    Progress.Add(e.Status + ": " + e.ProgressMessage.GetMessage(System.Globalization.CultureInfo.InvariantCulture));
            }

            public List<string> Progress { get; } = new List<string>();

            public bool HasRun { get; private set; }

            protected override IConfigurationSource CollectConfiguration()
            {
                // The modules here read nothing from configuration, so an empty source is enough.
                return new StaticConfigurationSource();
            }

            protected override IModuleCatalog CollectModules()
            {
                return catalog;
            }

            protected override void Run()
            {
                // Lets a test check that Startup went on to call Run.
                HasRun = true;
            }

            protected override System.Threading.SynchronizationContext StartupSynchronizationContext
            {
                get { return new DirectSynchronizationContext(); }
            }

            protected override System.Threading.SynchronizationContext RunSynchronizationContext
            {
                get { return new DirectSynchronizationContext(); }
            }
        }

        [Fact]
        public void ModulesOfTheCatalogAreConfiguredAndStartedInStartOrder()
        {
            lock (Log)
            {
                Log.Clear();
                var bootstrapper = new TestBootstrapper(typeof(ViewerModule), typeof(StorageModule));

                bootstrapper.Startup();
                bootstrapper.Shutdown();

                Assert.True(bootstrapper.HasRun);
                // The last progress entry reports completion of the active-module startup step;
                // the trailing space is part of the message.
                Assert.Equal(StartupStatus.Completed + ": StartupActiveModule Finished ", bootstrapper.Progress[bootstrapper.Progress.Count - 1]);
                // All modules are configured before any starts, active modules start in start
                // order, and shutdown runs in reverse.
                Assert.Equal(
                    new[] { "configure storage", "configure viewer", "start storage", "start viewer", "stop viewer", "stop storage" },
                    Log);
            }
        }

        [Fact]
        public void ModuleWithoutProviderOfItsRequiredInterfaceIsRefused()
        {
            lock (Log)
            {
                Log.Clear();
                var bootstrapper = new TestBootstrapper(typeof(StorageModule), typeof(OrphanModule));

                // The inner message names the missing interface by its full type name.
                var error = Assert.Throws<BootstrappingException>(() => bootstrapper.Startup());

                Assert.IsType<ModularityException>(error.InnerException);
                Assert.Contains(typeof(IMissing).FullName, error.InnerException.Message);
                // The empty log shows the check comes before any Configure, even StorageModule's,
                // which would be valid on its own.
                Assert.Empty(Log);
            }
        }

        [Fact]
        public void ModulesThatRequireEachOtherAreRefusedAsCycle()
        {
            lock (Log)
            {
                Log.Clear();
                var bootstrapper = new TestBootstrapper(typeof(HenModule));

                var error = Assert.Throws<BootstrappingException>(() => bootstrapper.Startup());

                Assert.IsType<ModularityException>(error.InnerException);
                Assert.Contains("cyclic", error.InnerException.Message);
                Assert.Empty(Log);
            }
        }
    }
}
