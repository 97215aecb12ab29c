using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Telvimex.LabCore.IoC
{
    /// <summary>
    /// Provides abstract implementation of <see cref="IServiceContainer"/> interface.
    /// </summary>
    public abstract class ServiceContainerBase : IServiceContainer
    {
        /// <summary>
        /// Holds exact exception types treated as obscure. This class only ever adds to it and
        /// never removes entries.
        /// </summary>
        private readonly Collection<Type> obscureExceptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceContainerBase"/> class.
        /// </summary>
        /// <remarks>
        /// <see cref="ResolutionException"/> is registered as an obscure exception type by default.
        /// </remarks>
        protected ServiceContainerBase()
        {
            // Must exist before the next line, because RegisterObscureException adds to it.
            obscureExceptions = new Collection<Type>();
            // Resolve wraps every failure in a ResolutionException, so a nested resolve that fails
            // inside OnResolve arrives already wrapped. Registering that type as obscure lets
            // IdentifyCausingException look through each such wrapper to the exception that
            // actually broke the resolve.
            RegisterObscureException(typeof(ResolutionException));
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ServiceContainerBase"/>.
        /// </summary>
        ~ServiceContainerBase()
        {
            // Runs on the finalizer thread with disposing set to false. Overrides must then
            // release only unmanaged state and leave other managed objects alone, because they may
            // already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Performs clean up operations and releases the unmanaged resources used by the <see cref="ServiceContainerBase"/>.
        /// </summary>
        /// <param name="disposing">
        /// Indicated who called dispose operation - either user by public method (from <see cref="System.IDisposable"/> interface)
        /// or garbage collector.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // NOP
        }

        #region IServiceRegistry methods

        /// <summary>
        /// Registers a component type with the specified lifetime and an optional name.
        /// </summary>
        /// <typeparam name="T">Type of component to register in service container.</typeparam>
        /// <param name="name">Name of the specific component registration entry.</param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public IServiceRegistry RegisterType<T>(string name = null, ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
        {
            // Routed through the virtual RegisterType(Type, ...), so overrides of it also see
            // generic registrations and its null check applies.
            RegisterType(typeof(T), name, lifetime);
            return this;
        }

        /// <summary>
        /// Registers a component type with the specified lifetime and an optional name.
        /// </summary>
        /// <param name="type">Type of component to register in service container.</param>
        /// <param name="name">Name of the specific component registration entry.</param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public virtual IServiceRegistry RegisterType(Type type, string name = null, ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
        {
            Guard.ArgumentIsNotNull(type, "type");

            // The hook takes lifetime before name, the reverse of the public method's parameter
            // order.
            OnRegisterType(type, lifetime, name);

            return this;
        }

        /// <summary>
        /// Registers a component type so that the specified type is returned when resolving the requested type and optionally
        /// giving the registration an explicit name.
        /// </summary>
        /// <typeparam name="TRequested">The type that is requested in calls to Resolve that this type will return.</typeparam>
        /// <typeparam name="TReturned">
        /// Type of component to register in unity container. Must be a type that is assignable to the requested type, i.e. through having
        /// inherited from or implemented the type.
        /// </typeparam>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple registrations for the
        /// same built type or the same base type. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterType method that does not include a name.
        /// </param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public IServiceRegistry RegisterType<TRequested, TReturned>(string name, ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
            where TReturned : TRequested
        {
            RegisterType(typeof(TRequested), typeof(TReturned), name, lifetime);
            return this;
        }

        /// <summary>
        /// Registers a component type so that the specified type is returned when resolving the requested type.
        /// </summary>
        /// <typeparam name="TRequested">The type that is requested in calls to Resolve that this type will return.</typeparam>
        /// <typeparam name="TReturned">
        /// Type of component to register in service container. Must be a type that is assignable to the requested type, i.e. through having
        /// inherited from or implemented the type.
        /// </typeparam>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public IServiceRegistry RegisterType<TRequested, TReturned>(ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
            where TReturned: TRequested
        {
            // The null literal binds to the overload with a string name and registers the default,
            // nameless entry.
            return RegisterType<TRequested, TReturned>(null, lifetime);
        }

        /// <summary>
        /// Registers a component type so that a given <see cref="System.Type"/> is returned when resolving a requested <see cref="System.Type"/>.
        /// </summary>
        /// <param name="requestedType">The type that is requested in calls to Resolve that this type will return.</param>
        /// <param name="returnedType">Type of component to register in service container. Must be a type that is assignable to the requested type.</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple registrations for the
        /// same built type or the same base type. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterType method that does not include a name.
        /// </param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public IServiceRegistry RegisterType(Type requestedType, Type returnedType, string name = null, ComponentLifetime lifetime = ComponentLifetime.PerResolveInstance)
        {
            Guard.ArgumentIsNotNull(requestedType, "requestedType");
            Guard.ArgumentIsNotNull(returnedType, "returnedType");
            // The TReturned : TRequested constraint already enforces this at compile time for the
            // generic overloads. This check covers callers that pass Type objects directly.
            Guard.ArgumentTypeIsAssignable(requestedType, returnedType, "returnedType");

            OnRegisterType(requestedType, returnedType, lifetime, name);

            return this;
        }

        /// <summary>
        /// Registers an existing instance as a singleton component with an optional name.
        /// </summary>
        /// <typeparam name="T">Type identifying this instance.</typeparam>
        /// <param name="instance">An already built object</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple instances of the
        /// same type in the service container. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterInstance method that does not include a name.
        /// </param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public virtual IServiceRegistry RegisterInstance<T>(T instance, string name)
        {
            // This overload calls OnRegisterInstance directly. It skips the null and assignability
            // checks of the non-generic overload and registers under the static type T rather than
            // the instance's runtime type. An override of the non-generic overload does not see
            // these registrations.
            OnRegisterInstance(typeof(T), instance, name);

            return this;
        }

        /// <summary>
        /// Registers an existing instance as a singleton component with an optional name.
        /// </summary>
        /// <param name="requestedType">Type identifying this instance.</param>
        /// <param name="instance">An already built object</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple instances of the
        /// same type in the service container. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterInstance method that does not include a name.
        /// </param>
        /// <returns>
        /// A <see cref="IServiceRegistry"/> instance to support declarative chaining of new registrations.
        /// </returns>
        public virtual IServiceRegistry RegisterInstance(Type requestedType, object instance, string name)
        {
            Guard.ArgumentIsNotNull(requestedType, "requestedType");
            Guard.ArgumentIsNotNull(instance, "instance");
            // Assignability is checked against the instance's runtime type. An instance passes as
            // long as its actual class fits requestedType.
            Guard.ArgumentTypeIsAssignable(requestedType, instance.GetType(), "instance");

            OnRegisterInstance(requestedType, instance, name);

            return this;
        }

        /// <summary>
        /// Called when request for registering a specified type arrives.
        /// </summary>
        /// <param name="type">Type of component to register.</param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple registrations for the
        /// same built type or the same base type. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterType method that does not include a name.
        /// </param>
        public abstract void OnRegisterType(Type type, ComponentLifetime lifetime, string name);

        /// <summary>
        /// Called when request for registering a specified type arrives.
        /// </summary>
        /// <param name="requestedType">The type that is requested in calls to Resolve that this type will return.</param>
        /// <param name="returnedType">The type that is retured.</param>
        /// <param name="lifetime">Life time of instances to be created.</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple registrations for the
        /// same built type or the same base type. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterType method that does not include a name.
        /// </param>
        public abstract void OnRegisterType(Type requestedType, Type returnedType, ComponentLifetime lifetime, string name);

        /// <summary>
        /// Called when request for registering a specified instance arrives.
        /// </summary>
        /// <param name="requestedType">Instance type.</param>
        /// <param name="instance">Instance itself.</param>
        /// <param name="name">
        /// Name of the specific component registration entry. This parameter allows the use of multiple instances of the
        /// same type in the service container. For the default (nameless) entry, set this to null or use the alternative
        /// RegisterInstance method that does not include a name.
        /// </param>
        protected abstract void OnRegisterInstance(Type requestedType, object instance, string name);

        #endregion

        #region IServiceLocator implementation

        /// <summary>
        /// Tries to retrieve the instance of the service of the specified type.
        /// </summary>
        /// <remarks>
        /// Method tries to resolve service within service container using <see cref="IServiceLocator.TryResolve(System.Type,string)"/> method.
        /// If <see cref="ResolutionException"/> is thrown null is returned. Other exceptions are propagated to the caller.
        /// </remarks>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <returns>The instance of the service of the specified type; <c>null</c> if no service of the specified type is registered.</returns>
        public T TryResolve<T>() where T : class
        {
            // The cast runs outside the catch in TryResolve(Type, string). An instance that is not
            // a T raises InvalidCastException instead of yielding null.
            return (T)TryResolve(typeof(T));
        }

        /// <summary>
        /// Tries to retrieve the instance of the service of the specified type by name.
        /// </summary>
        /// <remarks>
        /// Method tries to resolve service within service container using <see cref="IServiceLocator.TryResolve(System.Type,string)"/> method.
        /// If <see cref="ResolutionException"/> is thrown null is returned. Other exceptions are propagated to the caller.
        /// </remarks>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <param name="name">The registered name.</param>
        /// <returns>The instance of the service of the specified type; <c>null</c> if no service of the specified type and name is registered.</returns>
        public T TryResolve<T>(string name) where T : class
        {
            return (T)TryResolve(typeof(T), name);
        }

        /// <summary>
        /// Tries to retrieve the instance of the service of the specified type.
        /// </summary>
        /// <remarks>
        /// Method tries to resolve service within service container using <see cref="IServiceLocator.TryResolve(System.Type,string)"/> method.
        /// If <see cref="ResolutionException"/> is thrown null is returned. Other exceptions are propagated to the caller.
        /// </remarks>
        /// <param name="type">The type of service.</param>
        /// <returns>The instance of the service of the specified type; <c>null</c> if no service of the specified type is registered.</returns>
        public object TryResolve(Type type)
        {
            return TryResolve(type, null);
        }

        /// <summary>
        /// Tries to retrieve the instance of the service of the specified type by name.
        /// </summary>
        /// <remarks>
        /// Method tries to resolve service within service container using <see cref="IServiceLocator.Resolve(System.Type,string)"/> method.
        /// If <see cref="ResolutionException"/> is thrown null is returned. Other exceptions are propagated to the caller.
        /// </remarks>
        /// <param name="type">The type of service.</param>
        /// <param name="name">The registered name.</param>
        /// <returns>The instance of the service of the specified type; <c>null</c> if no service of the specified type and name is registered.</returns>
        public object TryResolve(Type type, string name)
        {
            Guard.ArgumentIsNotNull(type, "type");

            object result = null;

            try
            {
                // Resolve turns any exception from OnResolve into a ResolutionException. This
                // catch therefore swallows every resolution failure, including exceptions thrown
                // while building a registered component, not only missing registrations. A null
                // returned by OnResolve is passed on unchanged, so a null result does not prove
                // that nothing is registered.
                result = Resolve(type, name);
            }
            catch (ResolutionException)
            {
                // NOP -> if service cannot be resolved then null is returned
            }

            return result;
        }

        /// <summary>
        /// Retrieves the instance of the service of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <returns>The instance of the service of the specified type.</returns>
        /// <exception cref="ResolutionException">The specified service was not found.</exception>
        public T Resolve<T>() where T : class
        {
            // The cast runs after Resolve has returned. A type mismatch escapes as
            // InvalidCastException and is not wrapped in a ResolutionException.
            return (T)Resolve(typeof(T));
        }

        /// <summary>
        /// Retrieves the instance of the service of the specified type by name.
        /// </summary>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <param name="name">The registered name.</param>
        /// <returns>The instance of the service of the specified type.</returns>
        /// <exception cref="ResolutionException">The specified service was not found.</exception>
        public T Resolve<T>(string name) where T : class
        {
            return (T)Resolve(typeof(T), name);
        }

        /// <summary>
        /// Retrieves the instance of the service of the specified type.
        /// </summary>
        /// <remarks>
        /// Method resolves service within service container using <see cref="IServiceLocator.Resolve(System.Type,string)"/> method.
        /// All exception but <see cref="ResolutionException"/> are propagated to the caller.
        /// </remarks>
        /// <param name="type">The type of service.</param>
        /// <returns>The instance of the service of the specified type.</returns>
        /// <exception cref="ResolutionException">The specified service was not found.</exception>
        public object Resolve(Type type)
        {
            return Resolve(type, null);
        }

        /// <summary>
        /// Retrieves the instance of the service of the specified type by name.
        /// </summary>
        /// <remarks>
        /// Base implementation tries to resolve service within service container using <see cref="OnResolve"/> method.
        /// If exception of obscure type was thrown (see <see cref="RegisterObscureException"/>) it tries to extract
        /// underlying causing exception in order to provide more detailed information. Regardless on the outcome
        /// of causing exception identification all exceptions are transformed to be instance of <see cref="ResolutionException"/> type.
        /// </remarks>
        /// <param name="type">The type of service.</param>
        /// <param name="name">The registered name.</param>
        /// <returns>The instance of the service of the specified type.</returns>
        /// <exception cref="ResolutionException">The specified service was not found.</exception>
        public object Resolve(Type type, string name)
        {
            // The guard sits outside the try, so a null type raises the guard's exception directly
            // rather than a ResolutionException.
            Guard.ArgumentIsNotNull(type, "type");

            try
            {
                return OnResolve(type, name);
            }
            catch (Exception e)
            {
                // The cause is e itself when e has no inner exception or is not obscure. Both e
                // and the cause are handed to the new exception.
                Exception causingException = IdentifyCausingException(e);
                // Invariant culture keeps the message text the same under every locale. A null
                // name, which is the default registration, is formatted as an empty key between
                // the quotes.
                string errorDescription = string.Format(CultureInfo.InvariantCulture,
                    "Resolving error occurred while trying to get instance of type {0}, key '{1}'",
                    type.FullName, name);

                throw new ResolutionException(errorDescription, e, causingException);
            }
        }

        /// <summary>
        /// Retrieves all instances of the service of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <returns>The instances of the service of the specified type.</returns>
        public IEnumerable<T> ResolveAll<T>() where T : class
        {
            // Cast is deferred, so an element that is not a T throws InvalidCastException only
            // when the sequence is enumerated.
            return ResolveAll(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Retrieves all instances of the service of the specified type.
        /// </summary>
        /// <remarks>
        /// Base implementation tries to resolve service within service container using <see cref="OnResolveAll"/> method.
        /// If exception of obscure type was thrown (see <see cref="RegisterObscureException"/>) it tries to extract
        /// underlying causing exception in order to provide more detailed information. Regardless on the outcome
        /// of causing exception identification all exceptions are transformed to be instance of <see cref="ResolutionException"/> type.
        /// </remarks>
        /// <param name="type">The type of service.</param>
        /// <returns>The instances of the service of the specified type.</returns>
        public IEnumerable<object> ResolveAll(Type type)
        {
            Guard.ArgumentIsNotNull(type, "type");

            try
            {
                // Only exceptions thrown while OnResolveAll runs are wrapped. If it returns a
                // lazily evaluated sequence, failures during later enumeration reach the caller
                // unwrapped.
                return OnResolveAll(type);
            }
            catch (Exception e)
            {
                Exception causingException = IdentifyCausingException(e);
                string errorDescription = string.Format(CultureInfo.InvariantCulture,
                    "Resolving error occurred while trying to get all instances of type {0}",
                    type.FullName);

                throw new ResolutionException(errorDescription, e, causingException);
            }
        }

        /// <summary>
        /// Called when request for resolving instance with specific type and optional name arrives.
        /// </summary>
        /// <param name="type">The type of service.</param>
        /// <param name="name">The registered name.</param>
        /// <returns>The instance of the service of the specified type.</returns>
        protected abstract object OnResolve(Type type, string name);

        /// <summary>
        /// Called when request for resolving all instance with specific type arrives.
        /// </summary>
        /// <param name="type">The type of service.</param>
        /// <returns>The instances of the service of the specified type.</returns>
        protected abstract IEnumerable<object> OnResolveAll(Type type);

        #endregion

        #region IServicyProvider implementation

        object IServiceProvider.GetService(Type serviceType)
        {
            // Delegates to Resolve. An unresolvable service therefore surfaces as
            // ResolutionException rather than a null result, and a null serviceType fails the
            // guard in Resolve.
            return GetService(serviceType);
        }

        /// <summary>
        /// Retrieves service of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of the service.</param>
        /// <returns>The implementation of the specified service type.</returns>
        protected object GetService(Type serviceType)
        {
            return Resolve(serviceType);
        }

        #endregion

        #region Exception handling

        /// <summary>
        /// Registers certain exception to be an obscure type. Obscure type means that (usually implementation-specific)
        /// thrown exception does not give any hints about causing exception and that additional steps need to be taken
        /// in order to get more detailed information.
        /// </summary>
        /// <param name="exceptionType">Excpetion type (must be derived from <see cref="Exception"/> type).</param>
        protected void RegisterObscureException(Type exceptionType)
        {
            // exceptionType must be Exception or a type derived from it.
            Guard.ArgumentTypeIsAssignable(typeof(Exception), exceptionType, "exceptionType");

            // Duplicates are ignored, so repeated calls leave a single entry. Re-registering
            // ResolutionException in a derived class has no effect because the constructor already
            // added it.
            if (!obscureExceptions.Contains(exceptionType))
            {
                obscureExceptions.Add(exceptionType);
            }
        }

        /// <summary>
        /// Checks whether specific exception type is registered as an obscure type.
        /// </summary>
        /// <param name="exceptionType">Exception type to check.</param>
        /// <returns>
        /// Value which indicates whether specific exception type is registered as an obscure type: <c>true</c> if it is obscure type and <c>false</c> otherwise.
        /// </returns>
        protected bool IsExceptionObscure(Type exceptionType)
        {
            Guard.ArgumentTypeIsAssignable(typeof(Exception), exceptionType, "exceptionType");

            // Matching is by exact type. A subclass of a registered exception type is not obscure
            // unless it is registered itself.
            return obscureExceptions.Contains(exceptionType);
        }

        /// <summary>
        /// Checks whether an exception instance type is registered as an obscure type.
        /// </summary>
        /// <remarks>
        /// Method checks whether actual exception type or it's inner exception type is registered as an obscure type.
        /// </remarks>
        /// <param name="exception">Exception instance to be checked.</param>
        /// <returns>Value which indicates whether exception instance type is registered as an obscure type.</returns>
        protected bool IsExceptionObscure(Exception exception)
        {
            Guard.ArgumentIsNotNull(exception, "exception");

            bool result = IsExceptionObscure(exception.GetType());

            // Only one level of inner exception is inspected. An obscure exception two or more
            // levels down is not seen if the levels above it are not obscure.
            if (!result && exception.InnerException != null)
            {
                result = IsExceptionObscure(exception.InnerException.GetType());
            }

            return result;
        }

        /// <summary>
        /// Transforms instance of any exception to its root case by recursively iterating through underlying inner exceptions.
        /// </summary>
        /// <remarks>
        /// Exception is transformed to its root cause if it is detected that exception type is registered as an obscure type (see <see cref="RegisterObscureException"/> method).
        /// </remarks>
        /// <param name="exception">Exception to transform.</param>
        /// <returns>Instance of exception which caused initial exception or an initial exception itself if no further meaningful information is provided.</returns>
        protected Exception IdentifyCausingException(Exception exception)
        {
            Guard.ArgumentIsNotNull(exception, "exception");

            Exception result = exception;

            if (exception.InnerException != null && IsExceptionObscure(exception))
            {
                // Recursion continues while the current exception has an inner exception and
                // either it or its direct inner type is registered. Example: an ArgumentException
                // wrapping a ResolutionException wrapping an IOException with no inner exception.
                // The ArgumentException qualifies through its inner type, the ResolutionException
                // qualifies itself, and the IOException is returned. The chain stops at the first
                // exception that has no inner exception, or that is not obscure and whose inner
                // exception is not obscure either.
                result = IdentifyCausingException(exception.InnerException);
            }

            return result;
        }

        #endregion
    }
}
