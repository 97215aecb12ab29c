// Stand-in for CabApplication / CabShellApplication (Composite UI Application Block), written for
// this project: the start sequence of a CAB program.
using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Run: creates the root work item, adds the required services and AddServices, builds the
    /// root, calls OnRootWorkItemInitialized, loads the modules of the IModuleEnumerator service
    /// through the IModuleLoaderService, calls Start and finally disposes the root work item.
    /// </summary>
    public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
    {
        private TWorkItem rootWorkItem;

        public TWorkItem RootWorkItem
        {
            get { return rootWorkItem; }
        }

        public void Run()
        {
            rootWorkItem = new TWorkItem();
            AddRequiredServices();
            AddServices();
            Builder.BuildUp(rootWorkItem, rootWorkItem, Guid.NewGuid().ToString());
            OnRootWorkItemInitialized();
            LoadModules();
            Start();
            rootWorkItem.Dispose();
        }

        /// <summary>Module catalog (ProfileCatalog.xml), module loader, command adapter map, UI adapter catalog.</summary>
        protected virtual void AddRequiredServices()
        {
            RootWorkItem.Services.AddNew<FileCatalogModuleEnumerator, IModuleEnumerator>();
            RootWorkItem.Services.AddNew<ModuleLoaderService, IModuleLoaderService>();
            RootWorkItem.Services.AddNew<CommandAdapterMapService, ICommandAdapterMapService>();
            RootWorkItem.Services.AddNew<UIElementAdapterFactoryCatalog, IUIElementAdapterFactoryCatalog>();
        }

        protected virtual void AddServices()
        {
        }

        protected virtual void OnRootWorkItemInitialized()
        {
        }

        protected virtual void LoadModules()
        {
            IModuleLoaderService loader = RootWorkItem.Services.Get<IModuleLoaderService>(true);
            IModuleEnumerator enumerator = RootWorkItem.Services.Get<IModuleEnumerator>();
            if (enumerator != null)
            {
                loader.Load(RootWorkItem, enumerator.EnumerateModules());
            }
        }

        protected abstract void Start();
    }

    /// <summary>Creates the shell (built in the root work item's Items) before the modules load.</summary>
    public abstract class CabShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
        where TWorkItem : WorkItem, new()
    {
        private TShell shell;

        public TShell Shell
        {
            get { return shell; }
        }

        protected override void OnRootWorkItemInitialized()
        {
            BeforeShellCreated();
            shell = RootWorkItem.Items.AddNew<TShell>();
            AfterShellCreated();
        }

        protected virtual void BeforeShellCreated()
        {
        }

        protected virtual void AfterShellCreated()
        {
        }
    }
}
