/*
 * Resolves views and view models by a shared name and builds them. Each lookup goes through Find,
 * which rescans the supplied types into two name-keyed tables under a lock whenever a name is
 * missing. Create then builds an instance, either through the service locator or through a
 * constructor marked ImportingConstructor whose arguments come one by one from ResolveArgument.
 * The four-argument overload hands a disposable view model to a lifetime manager resolved from the
 * locator. The five-argument overload instead returns a context that disposes what was made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;

namespace Telvimex.LabCore.UI.Services
{
    /// <summary>
    /// Keeps the lifetime of view models the lookup service made: a manager that takes an export
    /// disposes it when its lifetime (e.g. the shell) ends.
    /// </summary>
    public interface IMvvmLookupServiceExportLifetimeManager
    {
        /// <summary>True when the manager took the export and will dispose it.</summary>
        bool Register(ExportLifetimeContext<object> context);
    }

    /// <summary>
    /// Finds views and view models by name: a view class carries <see cref="ViewAttribute"/>, its
    /// view model <see cref="ViewModelAttribute"/> with the same name. Both are made through the
    /// service locator; a constructor marked <see cref="ImportingConstructor"/> gets its arguments
    /// from the service locator, by the contract name of an <see cref="ImportAttribute"/> where one
    /// is given. View models that implement <see cref="IDisposable"/> are handed to the
    /// registered <see cref="IMvvmLookupServiceExportLifetimeManager"/>.
    /// </summary>
    public class MvvmLookupService : IMvvmLookupService
    {
        private readonly IServiceLocator serviceLocator;
        /// <summary>
        /// Called again on every rescan, so with LoadedTypes the assembly walk repeats each time.
        /// </summary>
        private readonly Func<IEnumerable<Type>> typeSource;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Null until the first Find and replaced whole by each Scan; read and written only under
        /// syncRoot.
        /// </summary>
        private Dictionary<string, Type> views;
        private Dictionary<string, Type> viewModels;

        /// <summary>
        /// Searches the loaded assemblies that can hold views, as chosen by LoadedTypes.
        /// </summary>
        public MvvmLookupService(IServiceLocator serviceLocator)
            : this(serviceLocator, LoadedTypes)
        {
        }

        /// <param name="typeSource">The types to look the views and view models up in.</param>
        public MvvmLookupService(IServiceLocator serviceLocator, Func<IEnumerable<Type>> typeSource)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            Guard.ArgumentIsNotNull(typeSource, () => typeSource);
            this.serviceLocator = serviceLocator;
            this.typeSource = typeSource;
        }

        public object TryResolveView(string name)
        {
            Guard.ArgumentIsNotNull(name, () => name);
            var viewType = Find(name, true);
            return viewType == null ? null : Create(viewType);
        }

        public bool TryResolveViewAndViewModel(string name, Type requestingType, out object view, out object viewModel)
        {
            // The view model goes through CreateViewModel, so a disposable one is handed to the
            // lifetime manager when one is registered.
            return TryResolve(name, out view, out viewModel, true);
        }

        public bool TryResolveViewAndViewModel(string name, Type requestingType, out object view, out object viewModel, out IDisposable lifetimeContext)
        {
            // Passing false skips the lifetime manager, so the returned context is the only thing
            // that ends these objects.
            var found = TryResolve(name, out view, out viewModel, false);
            var madeView = view as IDisposable;
            var madeViewModel = viewModel as IDisposable;
            // A context is returned even when nothing was found; disposing it then does nothing,
            // since both captured values are null.
            lifetimeContext = new LifetimeContext(() =>
            {
                // The view model is disposed before the view.
                if (madeViewModel != null)
                {
                    madeViewModel.Dispose();
                }
                if (madeView != null)
                {
                    madeView.Dispose();
                }
            });
            return found;
        }

        private bool TryResolve(string name, out object view, out object viewModel, bool registerLifetime)
        {
            Guard.ArgumentIsNotNull(name, () => name);
            view = null;
            viewModel = null;
            var viewType = Find(name, true);
            var viewModelType = Find(name, false);
            // Either part alone is enough to succeed; the missing one stays null.
            if (viewType == null && viewModelType == null)
            {
                return false;
            }
            if (viewModelType != null)
            {
                viewModel = registerLifetime ? CreateViewModel(viewModelType) : Create(viewModelType);
            }
            if (viewType != null)
            {
                view = Create(viewType);
            }
            return true;
        }

        /// <summary>The view model type of that name, or null.</summary>
        public Type FindViewModelType(string name)
        {
            return Find(name, false);
        }

        /// <summary>The view type of that name, or null.</summary>
        public Type FindViewType(string name)
        {
            return Find(name, true);
        }

        /// <summary>Makes an object of the type, with the arguments its importing constructor asks for.</summary>
        public object Create(Type type)
        {
            Guard.ArgumentIsNotNull(type, () => type);
            // Only public constructors are checked, and the first marked one is used.
            var constructor = type.GetConstructors().FirstOrDefault(c => c.IsDefined(typeof(ImportingConstructorAttribute), false));
            if (constructor == null)
            {
                // Without a marked constructor the service locator builds the whole object.
                return serviceLocator.Resolve(type);
            }
            // Arguments are resolved in parameter order; a Lazy<T> parameter is not resolved until
            // its Value is read.
            var arguments = constructor.GetParameters().Select(ResolveArgument).ToArray();
            return constructor.Invoke(arguments);
        }

        private object CreateViewModel(Type viewModelType)
        {
            var viewModel = Create(viewModelType);
            // Non-disposable view models are returned without touching the lifetime manager.
            var disposable = viewModel as IDisposable;
            if (disposable != null)
            {
                var manager = serviceLocator.TryResolve<IMvvmLookupServiceExportLifetimeManager>();
                if (manager != null)
                {
                    // The return value is ignored: if the manager declines, nothing else disposes
                    // this view model.
                    manager.Register(new ExportLifetimeContext<object>(viewModel, disposable.Dispose));
                }
            }
            return viewModel;
        }

        /// <summary>
        /// Runs its action at most once; later Dispose calls find the action cleared.
        /// </summary>
        private sealed class LifetimeContext : IDisposable
        {
            private Action end;

            public LifetimeContext(Action end)
            {
                this.end = end;
            }

            public void Dispose()
            {
                var action = end;
                // The action is cleared before it runs, so a Dispose made from inside it does
                // nothing.
                end = null;
                if (action != null)
                {
                    action();
                }
            }
        }

        private object ResolveArgument(ParameterInfo parameter)
        {
            var import = (ImportAttribute)Attribute.GetCustomAttribute(parameter, typeof(ImportAttribute));
            // With no ImportAttribute the contract name is null, and the lookup goes by type
            // alone.
            var contractName = import == null ? null : import.ContractName;
            var type = parameter.ParameterType;
            // Lazy<T> needs a Func<T>, not a Func<object>, so the factory is converted through
            // CastFactory before the Lazy is built.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Lazy<>))
            {
                var valueType = type.GetGenericArguments()[0];
                Func<object> factory = () => serviceLocator.Resolve(valueType, contractName);
                return Activator.CreateInstance(type, CastFactory(factory, valueType));
            }
            return serviceLocator.Resolve(type, contractName);
        }

        private static object CastFactory(Func<object> factory, Type valueType)
        {
            // TypedFactory is looked up by its name as a string, so renaming that method breaks
            // every Lazy argument.
            var method = typeof(MvvmLookupService).GetMethod("TypedFactory", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(valueType);
            return method.Invoke(null, new object[] { factory });
        }

        private static Func<T> TypedFactory<T>(Func<object> factory)
        {
            // The cast throws if the locator returns an object that is not a T.
            return () => (T)factory();
        }

        private Type Find(string name, bool view)
        {
            Type type;
            lock (syncRoot)
            {
                // A name that no type declares misses every time, so each such lookup rescans all
                // types. Example: looking up an unregistered name twice scans twice.
                if (views == null || !(view ? views : viewModels).ContainsKey(name))
                {
                    Scan();
                }
                (view ? views : viewModels).TryGetValue(name, out type);
            }
            return type;
        }

        private void Scan()
        {
            // Ordinal comparison makes names case-sensitive: "Orders" and "orders" are different
            // keys.
            views = new Dictionary<string, Type>(StringComparer.Ordinal);
            viewModels = new Dictionary<string, Type>(StringComparer.Ordinal);
            foreach (var type in typeSource())
            {
                // Attributes inherited from a base class are not seen here, since inherit is
                // false.
                var viewAttribute = (ViewAttribute)Attribute.GetCustomAttribute(type, typeof(ViewAttribute), false);
                // When several types share a name, the first one the type source yields is kept.
                if (viewAttribute != null && viewAttribute.Name != null && !views.ContainsKey(viewAttribute.Name))
                {
                    views.Add(viewAttribute.Name, type);
                }
                var viewModelAttribute = (ViewModelAttribute)Attribute.GetCustomAttribute(type, typeof(ViewModelAttribute), false);
                if (viewModelAttribute != null && viewModelAttribute.Name != null && !viewModels.ContainsKey(viewModelAttribute.Name))
                {
                    viewModels.Add(viewModelAttribute.Name, type);
                }
            }
        }

        /// <summary>The classes of the loaded assemblies that can hold views and view models (those that reference this one).</summary>
        private static IEnumerable<Type> LoadedTypes()
        {
            var self = typeof(MvvmLookupService).Assembly;
            var selfName = self.GetName().Name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // An assembly is kept only if it is this one or references it by simple name.
                // Dynamic assemblies are skipped.
                if (assembly.IsDynamic || (assembly != self && !assembly.GetReferencedAssemblies().Any(a => a.Name == selfName)))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, the ones that did load are still used; the
                    // failed entries come back as null and are dropped.
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                // Only concrete classes are returned, since abstract ones cannot be created.
                foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract))
                {
                    yield return type;
                }
            }
        }
    }
}
