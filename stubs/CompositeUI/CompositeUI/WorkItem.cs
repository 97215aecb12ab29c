// Stand-in for Microsoft.Practices.CompositeUI.WorkItem (Composite UI Application Block), written
// for this project: a container of objects, services, smart parts, workspaces, child work items,
// commands and state, with activation and disposal.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public class WorkItem : IBuilderAware, IDisposable
    {
        private static readonly ConditionalWeakTable<object, ISmartPartInfo> smartPartInfos = new ConditionalWeakTable<object, ISmartPartInfo>();

        private readonly ObjectRegistry registry = new ObjectRegistry();
        private readonly HashSet<object> explicitSmartParts = new HashSet<object>();
        private readonly List<object> builtObjects = new List<object>();
        private readonly ServiceCollection services;
        private readonly State state = new State();
        private readonly ManagedObjectCollection<object> items;
        private readonly ManagedObjectCollection<object> smartParts;
        private readonly ManagedObjectCollection<IWorkspace> workspaces;
        private readonly ManagedObjectCollection<WorkItem> workItems;
        private readonly ManagedObjectCollection<Command> commands;
        private ManagedObjectCollection<EventTopic> eventTopics;
        private WorkItem parent;
        private WorkItem activeDescendant;
        private bool active;
        private bool disposed;

        public WorkItem()
        {
            services = new ServiceCollection(this);
            items = new ManagedObjectCollection<object>(this, registry, o => true);
            smartParts = new ManagedObjectCollection<object>(this, registry, IsSmartPart, o => explicitSmartParts.Add(o));
            workspaces = new ManagedObjectCollection<IWorkspace>(this, registry, o => o is IWorkspace);
            workItems = new ManagedObjectCollection<WorkItem>(this, registry, o => o is WorkItem);
            commands = new ManagedObjectCollection<Command>(this, registry, o => o is Command, null, CreateCommand);
        }

        public event EventHandler Activated;

        public event EventHandler Deactivated;

        public event EventHandler Disposed;

        public string ID { get; set; }

        public WorkItem Parent
        {
            get { return parent; }
        }

        public WorkItem RootWorkItem
        {
            get { return parent == null ? this : parent.RootWorkItem; }
        }

        public ManagedObjectCollection<object> Items
        {
            get { return items; }
        }

        public ServiceCollection Services
        {
            get { return services; }
        }

        public ManagedObjectCollection<object> SmartParts
        {
            get { return smartParts; }
        }

        public ManagedObjectCollection<IWorkspace> Workspaces
        {
            get { return workspaces; }
        }

        public ManagedObjectCollection<WorkItem> WorkItems
        {
            get { return workItems; }
        }

        /// <summary>
        /// Commands by name; a name not found here or in a parent is created in this work item.
        /// </summary>
        public ManagedObjectCollection<Command> Commands
        {
            get { return commands; }
        }

        /// <summary>Event topics by name; one set shared by the whole tree (held by the root).</summary>
        public ManagedObjectCollection<EventTopic> EventTopics
        {
            get
            {
                WorkItem root = RootWorkItem;
                if (root.eventTopics == null)
                {
                    root.eventTopics = new ManagedObjectCollection<EventTopic>(root, new ObjectRegistry(), o => o is EventTopic, null, name => new EventTopic(name));
                }
                return root.eventTopics;
            }
        }

        public State State
        {
            get { return state; }
        }

        internal void SetParent(WorkItem newParent)
        {
            parent = newParent;
        }

        public virtual void OnBuiltUp(string id)
        {
            ID = id;
        }

        public virtual void OnTearingDown()
        {
        }

        /// <summary>
        /// Makes this the active work item; the one active before is deactivated first.
        /// </summary>
        public void Activate()
        {
            WorkItem root = RootWorkItem;
            if (root.activeDescendant == this && active)
            {
                return;
            }
            WorkItem previous = root.activeDescendant;
            root.activeDescendant = this;
            if (previous != null)
            {
                previous.Deactivate();
            }
            active = true;
            if (Activated != null)
            {
                Activated(this, EventArgs.Empty);
            }
        }

        internal void Deactivate()
        {
            if (!active)
            {
                return;
            }
            active = false;
            WorkItem root = RootWorkItem;
            if (root.activeDescendant == this)
            {
                root.activeDescendant = null;
            }
            if (Deactivated != null)
            {
                Deactivated(this, EventArgs.Empty);
            }
        }

        /// <summary>Ends the work item: its children, objects and subscriptions go with it.</summary>
        public void Terminate()
        {
            Dispose();
        }

        /// <summary>
        /// Gives the smart part the information a workspace uses when it shows it.
        /// </summary>
        public void RegisterSmartPartInfo(object smartPart, ISmartPartInfo info)
        {
            if (smartPart == null)
            {
                throw new ArgumentNullException("smartPart");
            }
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            lock (smartPartInfos)
            {
                smartPartInfos.Remove(smartPart);
                smartPartInfos.Add(smartPart, info);
            }
        }

        internal static ISmartPartInfo GetRegisteredSmartPartInfo(object smartPart)
        {
            ISmartPartInfo info;
            lock (smartPartInfos)
            {
                return smartPartInfos.TryGetValue(smartPart, out info) ? info : null;
            }
        }

        internal void TrackBuilt(object item)
        {
            builtObjects.Add(item);
        }

        internal void ForgetBuilt(object item)
        {
            builtObjects.Remove(item);
        }

        internal bool IsDescendantOf(WorkItem ancestor)
        {
            for (WorkItem current = this; current != null; current = current.parent)
            {
                if (current == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsSmartPart(object item)
        {
            return explicitSmartParts.Contains(item) || item.GetType().IsDefined(typeof(SmartPartAttribute), true);
        }

        internal void OnRemoved(object item)
        {
            explicitSmartParts.Remove(item);
        }

        private Command CreateCommand(string name)
        {
            return new Command { Name = name, WorkItem = this };
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed || !disposing)
            {
                return;
            }
            disposed = true;
            Deactivate();

            foreach (WorkItem child in registry.Objects.OfType<WorkItem>().ToList())
            {
                child.Dispose();
            }

            List<object> owned = registry.Objects.Reverse().ToList();
            registry.Clear();
            explicitSmartParts.Clear();
            foreach (object item in builtObjects.Where(o => o != this).Reverse().ToList())
            {
                Builder.TearDown(item);
            }
            foreach (IDisposable item in owned.Concat(services.CreatedServices.Reverse()).OfType<IDisposable>().Where(o => o != this).Distinct())
            {
                item.Dispose();
            }
            if (parent != null)
            {
                foreach (KeyValuePair<string, EventTopic> topic in EventTopics)
                {
                    topic.Value.RemoveSubscriptionsOf(this);
                }
            }

            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
            Builder.TearDown(this);
            if (parent != null)
            {
                parent.registry.Remove(this);
            }
        }
    }
}
