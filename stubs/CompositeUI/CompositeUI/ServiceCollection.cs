// Stand-in for Microsoft.Practices.CompositeUI.ServiceCollection (Composite UI Application
// Block), written for this project: services by type, looked up in the work item and then in its
// parents; each work item is itself its own "WorkItem" service.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly List<object> createdServices = new List<object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        internal IEnumerable<object> CreatedServices
        {
            get { return createdServices.ToArray(); }
        }

        public void Add<TService>(TService serviceInstance)
        {
            Add(typeof(TService), serviceInstance);
        }

        public void Add(Type serviceType, object serviceInstance)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }
            if (serviceInstance == null)
            {
                throw new ArgumentNullException("serviceInstance");
            }
            EnsureFree(serviceType);
            Builder.BuildUp(owner, serviceInstance, null);
            services.Add(serviceType, serviceInstance);
        }

        public TService AddNew<TService>()
        {
            return (TService)AddNew(typeof(TService), typeof(TService));
        }

        public TRegisterAs AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            return (TRegisterAs)AddNew(typeof(TService), typeof(TRegisterAs));
        }

        public object AddNew(Type serviceType, Type registerAs)
        {
            EnsureFree(registerAs);
            object service = Builder.Create(owner, serviceType);
            Builder.BuildUp(owner, service, null);
            services.Add(registerAs, service);
            createdServices.Add(service);
            return service;
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        public object Get(Type serviceType)
        {
            return Get(serviceType, false);
        }

        /// <summary>
        /// The service registered as this type here or in the nearest parent; null when there is
        /// none, or ServiceMissingException when ensureExists is set.
        /// </summary>
        public object Get(Type serviceType, bool ensureExists)
        {
            object service;
            for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
            {
                if (workItem.Services.services.TryGetValue(serviceType, out service))
                {
                    return service;
                }
                if (serviceType == typeof(WorkItem))
                {
                    return workItem;
                }
            }
            if (ensureExists)
            {
                throw new ServiceMissingException(serviceType);
            }
            return null;
        }

        /// <summary>Whether a service of this type is registered here or in a parent.</summary>
        public bool Contains(Type serviceType)
        {
            return Get(serviceType, false) != null;
        }

        /// <summary>Whether a service of this type is registered in this work item itself.</summary>
        public bool ContainsLocal(Type serviceType)
        {
            return services.ContainsKey(serviceType);
        }

        /// <summary>Unregisters a service of this work item (e.g. to replace a required one).</summary>
        public void Remove<TService>()
        {
            Remove(typeof(TService));
        }

        public void Remove(Type serviceType)
        {
            object service;
            if (services.TryGetValue(serviceType, out service))
            {
                services.Remove(serviceType);
                if (!services.ContainsValue(service))
                {
                    createdServices.Remove(service);
                    Builder.TearDown(service);
                }
            }
        }

        private void EnsureFree(Type serviceType)
        {
            if (services.ContainsKey(serviceType))
            {
                throw new ArgumentException("A service of type " + serviceType.FullName + " already exists in this work item.", "serviceType");
            }
        }
    }

    /// <summary>Thrown when a required service is not registered.</summary>
    [Serializable]
    public class ServiceMissingException : Exception
    {
        public ServiceMissingException(Type serviceType)
            : base("The required service " + serviceType.FullName + " is not registered.")
        {
        }
    }
}
