namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Navigation;

    #endregion

    /// <summary>
    ///     A cache for a model with support for edit and save semantics.
    ///     <para />
    ///     This is analogous to the <see cref="CachedModel" />, this version can be used when you have an explicit backing
    ///     model to the view model.
    /// </summary>
    /// <remarks>
    /// <para>
    ///     For improved performance the caching mechanism tracks changes done to the <see cref="CachedModel{T}" />.
    ///     When calling the <see cref="SetValue{TPropertyType}(string,TPropertyType)"/> methods, 
    ///     ensure that your object is in the edit mode by calling <see cref="CachedModel{T}.BeginEdit"/> first and commit the changes by calling <see cref="CachedModel{T}.EndEdit"/>.
    /// </para>
    /// <para>
    ///     Use <see cref="GetCachedModelCopy"/> to get a copy of the model with the changes applied before calling <see cref="EndEdit"/>.
    /// </para>
    /// </remarks>
    /// <typeparam name="T">The type of model for the view model.</typeparam>
    public class CachedModel<T> : ObservableObject, IEditableObject, IDataErrorInfo, INotifyDataErrorInfo where T : class
    {
        #region Constants

        /// <summary>
        ///     The property delimiter at the moment just a dot. Used to split property paths.
        ///     <para />
        ///     Eg, obj.sub.prop
        /// </summary>
        private const string PropertyDelimiter = ".";

        /// <summary>
        ///     Raised when the cache is not assigned a model.
        /// </summary>
        private const string CachedModelNotInEditMode =
            "Can only set or get a property when a model has been assigned to the cached model.";

        /// <summary>
        ///     Raised when the model is changed during edit.
        /// </summary>
        private const string CachedModelCannotSetModel = "Cannot set model while editing.";

        /// <summary>
        ///     Raised when you call to begin edit while the cache is in edit mode.
        /// </summary>
        private const string CachedModelCannotEdit = "The cached model cannot be put into edit mode while it is in edit mode.";

        /// <summary>
        ///     Raised when you call to end edit when the cache is not in edit mode.
        /// </summary>
        private const string CachedModelCannotExitEdit = "The cached model release the edit mode while it is not in edit mode.";

        #endregion

        #region Fields

        /// <summary>
        ///     The cache that is used when the model is in edit mode. Entries
        ///     in the cache will take precedence over the value on the model.
        /// </summary>
        private volatile Dictionary<PropertyInfo, object> cache;

        /// <summary>
        /// A dictionary of type full name to the type definition.
        /// </summary>
        private Dictionary<string, Type> implementingInterfacesCache;

        /// <summary>
        ///     The model for this cache.
        /// </summary>
        private T model;
        /// <summary>
        /// Optional source of asynchronous validation errors; its ErrorsChanged events are
        /// re-raised from this cache so bindings see them as coming from the cached model.
        /// </summary>
        private INotifyDataErrorInfo notifyDataErrorValidator;

        #endregion

        /// <summary>
        /// Instances come from outside this class, since the constructor is protected;
        /// CachedViewModelBase obtains one through CachedModel.Create.
        /// </summary>
        protected CachedModel() { }

        #region Public Properties

        /// <summary>
        ///     Gets or sets the model for this cache.
        /// </summary>
        /// <exception cref="InvalidOperationException">Raised when set while in edit mode.</exception>
        public T Model
        {
            get { return model; }
            set
            {
                // Swapping the model while editing would leave cached PropertyInfo entries that
                // could be written onto a different object at EndEdit, so this is refused.
                if (IsInEditMode) throw new InvalidOperationException(CachedModelCannotSetModel);
                model = value;
                // An empty property name tells WPF bindings that every property may have changed,
                // so all bound values are re-read from the new model.
                OnPropertyChanged(String.Empty);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the cached model is read only, that is not in edit mode.
        /// </summary>
        public bool IsReadOnly => !IsInEditMode;

        /// <summary>
        ///     Gets a value indicating whether the cached model has made changes. This is set to true when a value is set
        ///     in edit mode and reset to false when editing starts or ends.
        /// </summary>
        public bool HasChanges { get; private set; }

        /// <summary>
        ///     Gets and sets the validator. The validator is used to return validation errors for a view model.
        /// </summary>
        public IDataErrorInfo Validator { get; set; }

        /// <summary>
        ///  Gets and sets the notify data validator. The validator is used to return validation errors for a view model.
        /// </summary>
        public INotifyDataErrorInfo NotifyDataErrorValidator
        {
            get { return notifyDataErrorValidator; }
            set
            {
                // Detaching from the previous validator first means replacing it never leaves two
                // subscriptions, and a replaced validator can no longer raise errors through this
                // object.
                if (notifyDataErrorValidator != null) notifyDataErrorValidator.ErrorsChanged -= NotifyDataErrorValidatorErrorsChanged;
                notifyDataErrorValidator = value;
                if (notifyDataErrorValidator != null) notifyDataErrorValidator.ErrorsChanged += NotifyDataErrorValidatorErrorsChanged;
            }
        }

        private void NotifyDataErrorValidatorErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // The event is re-raised with this cache as sender, so WPF sees the error change on
            // the object it is bound to rather than on the validator.
            this.RaiseErrorChanged(e.PropertyName);
        }

        #endregion

        /// <summary>
        ///     The index for the given column. Uses the given validators to return validation errors for a view model.
        /// </summary>
        public string this[string columnName] => Validator != null
            ? Validator[columnName] : null;

        /// <summary>
        ///     The validation error message for the view model. Uses the given validator to return validation errors for a view
        ///     model.
        /// </summary>
        public string Error => Validator != null ? Validator.Error : null;


        #region IEditableObject Implementation

        /// <summary>
        ///     Begins editing the model.
        /// </summary>
        /// <exception cref="InvalidOperationException">Raised when already in edit mode.</exception>
        public void BeginEdit()
        {
            // Nested edits are not supported because there is only one cache, and a second
            // BeginEdit would silently discard pending changes.
            if (IsInEditMode) throw new InvalidOperationException(CachedModelCannotEdit);
            IsInEditMode = true;
        }

        /// <summary>
        ///     Ends the edit on the model.
        /// </summary>
        /// <exception cref="InvalidOperationException">Raised when not in edit mode.</exception>
        public void EndEdit()
        {
            if (!IsInEditMode) throw new InvalidOperationException(CachedModelCannotExitEdit);
            // Values must be written to the model before leaving edit mode, because leaving edit
            // mode sets the cache to null and the pending changes would be lost.
            TransferValues();
            IsInEditMode = false;
        }

        /// <summary>
        ///     Cancels the edit on the model.
        /// </summary>
        /// <exception cref="InvalidOperationException">Raised when not in edit mode.</exception>
        public void CancelEdit()
        {
            if (!IsInEditMode) throw new InvalidOperationException(CachedModelCannotExitEdit);
            // The cache is dropped without writing it back, so the model keeps its values from
            // before BeginEdit.
            SetIsInEditModeInternal(false);
            // The property-level notifications from the IsInEditMode setter are bypassed here, so
            // a full refresh makes bindings re-read the model values and the edit-state flags.
            OnPropertyChanged(String.Empty); // reset everything
        }

        #endregion

        /// <summary>
        ///     Get all interfaces implemented by a type, even those that are inherited from its dependencies.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>A list of all interface types.</returns>
        private static IEnumerable<Type> GetInterfacesRecursive(Type type)
        {
            // The same interface can come back more than once when it is inherited along several
            // paths; callers that need unique entries have to remove duplicates themselves.
            foreach (Type implementedInterface in type.GetInterfaces())
            {
                yield return implementedInterface;

                foreach (Type inheritedInterface in GetInterfacesRecursive(implementedInterface))
                {
                    yield return inheritedInterface;
                }
            }
        }

        #region Casting Magic

        /// <summary>
        /// Reflection cannot do casting of generic typed objects, we need to encode the type
        /// into a generic method and call it ourselves
        /// </summary>
        internal TType GetCastedModel<TType>()
        {
            return (TType) (object) model;
        }

        /// <summary>
        /// Calls the <see cref="GetCastedModel{TType}"/> method and returns the result dynamically.
        /// </summary>
        private object GetModelAs(Type type)
        {
            // GetCastedModel is internal, which is why NonPublic is needed; a rename of that
            // method would make GetMethod return null here.
            MethodInfo methodInfo = GetType().GetMethod(
                "GetCastedModel",
                BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(type);
            return methodInfo.Invoke(this, new object[] { });
        }

        /// <summary>
        /// Get a type that's interface name matches the given value.
        /// </summary>
        private Type GetType(string implementingInterfaceName)
        {
            // build the cache
            if (implementingInterfacesCache == null)
            {
                // Distinct matters because the dictionary below throws on a duplicate key, and the
                // recursive walk can repeat an interface.
                var types = GetInterfacesRecursive(typeof(T)).Distinct();
                // GetInterfaces does not list an interface type itself, so when T is an interface
                // it is added by hand.
                if (typeof(T).IsInterface)
                    types = types.Union(new[] { typeof(T) }); // add the current one

                // build the cache
                implementingInterfacesCache = new Dictionary<string, Type>();
                foreach (var type in types)
                {
                    // Generic types that contain open type parameters have a null FullName and
                    // cannot be looked up by name, so they are left out.
                    if (type.FullName != null)
                        implementingInterfacesCache.Add(type.FullName, type);
                }
            }

            // return the value
            return implementingInterfacesCache[implementingInterfaceName];
        }
        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Sets a given value based on a the given reflection method.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value to be set to the property.</param>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <exception cref="InvalidOperationException">Raised when the cached model is in read only mode.</exception>
        public void SetValue<TPropertyType>(string name, TPropertyType value)
        {
            CheckModelExists();
            // The lookup needs both the name and the exact property type; for example,
            // SetValue("Count", 5L) does not match an int Count property.
            PropertyInfo propertyInfo = model.GetType().GetProperty(name, typeof(TPropertyType));
            Guard.ArgumentIsInRange(propertyInfo != null, name);
            SetValue(propertyInfo, value);
        }

        /// <summary>
        /// Sets the given value based on the method call in the given expression.
        /// </summary>
        /// <param name="setAccessorMethod">an expression in the form x => x.Name</param>
        /// <param name="value">The value to set.</param>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <exception cref="InvalidOperationException">Raised when the cached model is in read only mode.</exception>
        public void SetValue<TPropertyType>(MethodInfo setAccessorMethod, TPropertyType value)
        {
            Guard.ArgumentIsNotNull(setAccessorMethod, () => setAccessorMethod);
            CheckModelExists();
            // Building a property expression from the accessor method resolves the PropertyInfo
            // that owns that get or set method; a method that is not an accessor throws here.
            var propertyInfo =
                ((MemberExpression) Expression.Property(Expression.Constant(model, setAccessorMethod.DeclaringType),
                    setAccessorMethod)).Member as PropertyInfo;
            SetValue(propertyInfo, value);
        }

        /// <summary>
        /// Sets the given value defined in <see cref="PropertyInfo"/>.
        /// </summary>
        /// <param name="propertyInfo">The <see cref="PropertyInfo"/> object.</param>
        /// <param name="value">The value to set.</param>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <exception cref="InvalidOperationException">Raised when the cached model is in read only mode.</exception>
        public void SetValue<TPropertyType>(PropertyInfo propertyInfo, TPropertyType value)
        {
            Guard.ArgumentIsNotNull(propertyInfo, () => propertyInfo);
            CheckModelExists();
            if (IsInEditMode)
            {
                // The lock only protects the dictionary itself; the cache field can still be
                // swapped to null by a concurrent EndEdit or CancelEdit.
                lock (cache)
                {
                    cache[propertyInfo] = value;
                    // HasChanges becomes true on every write, even when the new value equals the
                    // current one.
                    HasChanges = true;
                }
                // Both notifications are raised outside the lock, so handlers that read back
                // through GetValue cannot block on it.
                OnPropertyChanged(() => HasChanges);
                OnPropertyChanged(propertyInfo.Name);
                return;
            }

            // Outside edit mode a write is dropped silently unless ThrowOnInvalidWrite is set.
            if (ThrowOnInvalidWrite)
            {
                throw new InvalidOperationException("The cached model is in read-only mode.");
            }
        }

        /// <summary>
        /// Whether or not to throw on invalid writes; that is - calls to <see cref="SetValue{TPropertyType}(System.Reflection.PropertyInfo,TPropertyType)"/> that happen when not
        /// in edit  mode. By default, these writes are ignored, however.
        /// </summary>
        public bool ThrowOnInvalidWrite { get; set; }

        /// <summary>
        /// Gets a value from the cache using the given string. The method uses reflection to figure out the most accurate method
        /// to use to get the value. Use this method if you can't determine what accessor to use at compile time.
        /// </summary>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <returns>The value retrieved.</returns>
        public TPropertyType GetValue<TPropertyType>(string name)
        {
            CheckModelExists();
            PropertyInfo propertyInfo = model.GetType().GetProperty(name, typeof(TPropertyType));
            Guard.ArgumentIsInRange(propertyInfo != null, name);
            return GetValue<TPropertyType>(propertyInfo);
        }

        /// <summary>
        /// Gets a value from the cache using the given method accessor. This should be used if you know what property you want out from the model.
        /// </summary>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <param name="getAccessorMethod">an expression in the format x => x.Name </param>
        /// <returns>The value retrieved.</returns>
        public TPropertyType GetValue<TPropertyType>(MethodInfo getAccessorMethod)
        {
            Guard.ArgumentIsNotNull(getAccessorMethod, () => getAccessorMethod);
            CheckModelExists();

            // how this works the model is cast to the correct value. the getter is then extracted out as its getter. The property infp
            // we use to get the value is then extracted out.
            var propertyInfo = ((MemberExpression)Expression.Property(Expression.Constant(model, getAccessorMethod.DeclaringType), getAccessorMethod)).Member as PropertyInfo;
            return GetValue<TPropertyType>(propertyInfo);
        }

        /// <summary>
        /// Gets a copy of the <see cref="CachedModel{T}"/> including the changes applied 
        /// </summary>
        public T GetCachedModelCopy()
        {
            // T needs a public parameterless constructor; otherwise Activator throws here.
            T cachedModelCopy = (T)Activator.CreateInstance(typeof(T));
            // The copy first gets the model's current values and then the cached edits on top, so
            // it shows the result EndEdit would produce while the model itself stays unchanged.
            CopyProperties(Model, cachedModelCopy);
            TransferValues(cachedModelCopy);
            return cachedModelCopy;
        }

        /// <summary>
        /// Gets a value from the cache using the given PropertyInfo object.
        /// </summary>
        /// <typeparam name="TPropertyType">The type of the property.</typeparam>
        /// <param name="propertyInfo">A PropertyInfo object.</param>
        /// <returns>The value retrieved.</returns>
        public TPropertyType GetValue<TPropertyType>(PropertyInfo propertyInfo)
        {
            Guard.ArgumentIsNotNull(propertyInfo, () => propertyInfo);
            CheckModelExists();
            // Outside edit mode values are read straight from the model.
            if (IsInEditMode == false)
                return (TPropertyType)propertyInfo.GetValue(model, null); ;
            lock (cache)
            {
                // An edited property returns its cached value, including a cached null; a property
                // that was not edited falls through to the model.
                if (cache.ContainsKey(propertyInfo))
                    return (TPropertyType)cache[propertyInfo];
            }
            return (TPropertyType)propertyInfo.GetValue(model, null);
        }
        #endregion

        #region Cast Helpers

        /// <summary>
        ///     Used to cast the cache as an object to it's derived type. Can be used to return the cache instance dynamically
        ///     cast to a different type, useful if you want to go in the UI and cast to a different view model type without
        ///     requring the view to use the same type.
        /// </summary>
        public object AsDynamic()
        {
            return this;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises an error when the model doesn't exist.
        /// </summary>
        private void CheckModelExists()
        {
            if (model == null) throw new InvalidOperationException(CachedModelNotInEditMode);
        }

        /// <summary>
        ///     Sets the edit state internally, and sets the cache to empty if true.
        /// </summary>
        private void SetIsInEditModeInternal(bool value)
        {
            HasChanges = false;
            // A fresh empty dictionary is what marks edit mode, since IsInEditMode is simply cache
            // != null.
            cache = value ? new Dictionary<PropertyInfo, object>() : null;
        }

        /// <summary>
        /// Whether the cache is in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get { return cache != null; }
            private set
            {
                SetIsInEditModeInternal(value);
                // trigger notifications
                this.OnPropertyChanged(() => IsInEditMode);
                this.OnPropertyChanged(() => IsReadOnly);
                this.OnPropertyChanged(() => HasChanges);
            }
        }

        /// <summary>
        /// Transfers the changes to the model.
        /// </summary>
        private void TransferValues()
        {
            TransferValues(model);
        }

        /// <summary>
        /// Transfers the changes to a model.
        /// </summary>
        private void TransferValues(T customModel)
        {
            if (IsInEditMode)
            {
                // Properties are written in dictionary order, so setters that depend on each other
                // may see the other value either before or after it has changed.
                foreach (var cached in cache)
                {
                    var property = cached.Key;
                    property.SetValue(customModel, cached.Value, null);
                }
            }
        }

        /// <summary>
        /// Copy the values from a source model to a destination model.
        /// </summary>
        private static void CopyProperties(T sourceModel, T destinationModel)
        {
            var sourceProperties = sourceModel.GetType().GetProperties();
            for (var i = 0; i < sourceProperties.Length; ++i)
            {
                var propertySource = sourceProperties[i];
                // The destination is matched by name only; if types differ, the setter invoke
                // throws.
                var destinationProperties = destinationModel.GetType().GetProperties();
                var propertyDestination = destinationProperties.FirstOrDefault(p => p.Name == propertySource.Name);

                if (propertyDestination == null) continue;

                var sourceGet = propertySource.GetGetMethod();
                var destinationSet = propertyDestination.GetSetMethod();

                // Read-only and write-only properties are skipped, and values are copied as
                // references, so reference-type properties stay shared between the source and the
                // copy.
                if (sourceGet != null && destinationSet != null)
                {
                    destinationSet.Invoke(destinationModel, new[] { sourceGet.Invoke(sourceModel, null) });
                }
            }
        }

        #endregion
        #region INotifyDataErrorInfo

        public IEnumerable GetErrors(string propertyName)
        {
            // Without a notify validator there are no errors to report, so this returns null
            // rather than an empty sequence.
            if (NotifyDataErrorValidator == null)
                return null;
            return NotifyDataErrorValidator.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get
            {
                if (NotifyDataErrorValidator == null)
                    return false;
                return NotifyDataErrorValidator.HasErrors;
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;


        /// <summary>
        /// The handler is copied to a local first so that an unsubscribe on another thread cannot
        /// null it between the check and the call.
        /// </summary>
        public void RaiseErrorChanged(string propertyName) {
            var handler = ErrorsChanged;
            if(handler != null)
                handler(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion
    }
}
