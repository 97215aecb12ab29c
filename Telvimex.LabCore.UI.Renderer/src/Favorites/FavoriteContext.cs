using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;

using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.NavigationBar;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.ViewModels;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Responsible for the creation and maintenance of the context of a <see cref="Favorite"/> target.
    /// </summary>
    public class FavoriteContextBase : IFavoriteContext
    {
        /// <summary>
        /// Always also castable to INotifyPropertyChanged when the single-argument constructor is
        /// used.
        /// </summary>
        private readonly IPanelHosted panelHosted;
        private readonly object syncObj;
        private readonly INotifyPropertyChanged sourceObject;

        private class FavoritePropertyInfo
        {
            internal string ParameterName { get; set; }
            internal Type ParameterType { get; set; }
            internal Func<object> Value { get; set; }
        }

        private readonly Dictionary<string, FavoritePropertyInfo> properties = new Dictionary<string, FavoritePropertyInfo>();

        private EventHandler eventHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteContextBase"/> class.
        /// </summary>
        /// <param name="panelHosted">The panel hosted.</param>

        public FavoriteContextBase(IPanelHosted panelHosted)
        {
            Guard.ArgumentIsNotNull(panelHosted, () => panelHosted);

            this.panelHosted = panelHosted;

            this.syncObj = new object();

            // The panel itself must raise PropertyChanged, since it also serves as the observed
            // source.
            Guard.ArgumentIsAssignable(typeof(INotifyPropertyChanged), panelHosted, "panelHosted");
            this.sourceObject = (INotifyPropertyChanged)panelHosted;
            // Only an attribute declared on the panel type (or inherited) enables favorite
            // creation; the setter can still override it.
            this.AllowCreatingFavorite = panelHosted.GetType().GetCustomAttribute<AllowCreatingFavoriteAttribute>() != null;

            // Runs after sourceObject is set because it reflects over that object's type.
            CreateObservers();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteContextBase" /> class.
        /// </summary>
        /// <param name="panelHosted">The panel hosted.</param>
        /// <param name="sourceObject">The source object.</param>
        public FavoriteContextBase(IPanelHosted panelHosted, INotifyPropertyChanged sourceObject)
        {
            Guard.ArgumentIsNotNull(panelHosted, () => panelHosted);
            Guard.ArgumentIsNotNull(sourceObject, () => sourceObject);

            this.panelHosted = panelHosted;
            this.sourceObject = sourceObject;

            this.syncObj = new object();

            this.AllowCreatingFavorite = panelHosted.GetType().GetCustomAttribute<AllowCreatingFavoriteAttribute>() != null;

            CreateObservers();
        }

        private void CreateObservers()
        {
            // Only public readable instance properties marked with ParameterAttribute and
            // IncludeInFavorite become favorite parameters.
            foreach (PropertyInfo property in
                    sourceObject.GetType()
                                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Select(p => new { Attribute = p.GetCustomAttribute<ParameterAttribute>(), PropertyInfo = p })
                                .Where(i => i.PropertyInfo.CanRead && i.Attribute != null && i.Attribute.IncludeInFavorite)
                                .Select(i => i.PropertyInfo))
            {
                ParameterAttribute attribute = property.GetCustomAttribute<ParameterAttribute>();
                string key;
                // A non-empty Key overrides the stored parameter name; the dictionary is still
                // keyed by the property name.
                if (attribute != null && !string.IsNullOrEmpty(attribute.Key))
                {
                    key = attribute.Key;
                }
                else
                {
                    key = property.Name;
                }

                // Fails at construction instead of later, when Target would throw while building a
                // FavoriteParameter.
                if (!FavoriteParameter.IsSupportedType(property.PropertyType))
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture,
                        "The property '{0}' on view model '{1}' must be a simple, serializable type.",
                                property.Name,
                                this.sourceObject));
                }

                // Value is read lazily each time Target is built, so it reflects the current
                // property value.
                MethodInfo getMethod = property.GetGetMethod();

                // Keyed by property name so PropertyChanged notifications can be matched directly;
                // hidden properties sharing a name would throw on Add.
                properties.Add(property.Name, new FavoritePropertyInfo
                                                   {
                                                       ParameterName = key,
                                                       ParameterType = property.PropertyType,
                                                       Value = () => getMethod.Invoke(this.sourceObject, null)
                                                   });
            }
        }

        protected string CurrentRouteSegment
        {
            get
            {
                // Any missing link in the panel, breadcrumb and route chain yields null instead of
                // throwing.
                if (this.panelHosted.Panel == null)
                {
                    return null;
                }

                if (this.panelHosted.Panel.Breadcrumb == null)
                {
                    return null;
                }

                if (this.panelHosted.Panel.Breadcrumb.RouteNode == null)
                {
                    return null;
                }

                return this.panelHosted.Panel.Breadcrumb.RouteNode.Segment;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the <see cref="Favorite"/> target can be saved as <see cref="Favorite"/>.
        /// </summary>
        public bool AllowCreatingFavorite { get; set; }

        /// <summary>
        /// Gets the target that can be added as a new <see cref="Favorite"/>.
        /// </summary>
        /// <remarks>You have to make sure that only simple datatypes are used as parameter types, otherwise
        /// a <see cref="ArgumentOutOfRangeException"/> is thrown when accessing this property.</remarks>
        public virtual FavoriteTarget Target
        {
            get
            {
                // A null route segment makes the FavoriteTarget constructor's guard throw.
                return
                    new FavoriteTarget(this.CurrentRouteSegment,
                        this.properties.Values.Select(
                            o => new FavoriteParameter(o.ParameterName, o.Value(), o.ParameterType)));
            }
        }

        /// <summary>
        /// Occurs when <see cref="Target" /> has changed and was updated.
        /// </summary>
        public event EventHandler TargetChanged
        {
            add
            {
                // With no tracked properties, handlers are neither stored nor subscribed, so
                // TargetChanged never fires.
                if (this.properties.Any())
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(this.syncObj, ref lockTaken);
                        // Subscribes to the source only for the first handler, so PropertyChanged
                        // is hooked at most once.
                        if (this.eventHandler == null)
                        {
                            this.sourceObject.PropertyChanged += this.ValueChanged;
                        }

                        this.eventHandler += value;
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(this.syncObj);
                        }
                    }
                }
            }
            remove
            {
                if (this.properties.Any())
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(this.syncObj, ref lockTaken);
                        this.eventHandler -= value;
                        // Unhooks from the source when the last handler is removed, so the source
                        // no longer holds a reference to this context.
                        if (this.eventHandler == null)
                        {
                            this.sourceObject.PropertyChanged -= this.ValueChanged;
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(this.syncObj);
                        }
                    }
                }
            }
        }

        private void ValueChanged(object sender, PropertyChangedEventArgs args)
        {
            // A null or empty property name means all properties changed, so it always raises the
            // event.
            if (string.IsNullOrEmpty(args.PropertyName) || this.properties.ContainsKey(args.PropertyName))
            {
                // Copies the delegate first so a concurrent remove cannot null it between the
                // check and the call.
                EventHandler handler = this.eventHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Executed when the current favorite toggle is switched to: New favorite.
        /// </summary>
        /// <param name="favoriteTogglingContext">The favorite toggling context.</param>
        /// <returns>The activity instance.</returns>
        public virtual IActivity OnCreatingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext)
        {
            // Default does nothing; subclasses override to run work when a favorite is created.
            return Activity.DoNothing();
        }

        /// <summary>
        /// Executed when the current favorite toggle is switched to: delete favorite.
        /// </summary>
        /// <param name="favoriteTogglingContext">The current state.</param>
        /// <returns>The activity instance.</returns>
        public virtual IActivity OnDeletingFavoriteActivity(IFavoriteTogglingContext favoriteTogglingContext)
        {
            return Activity.DoNothing();
        }
    }

    /// <summary>
    /// Responsible for the creation and maintenance of the context of a <see cref="Favorite"/> target for a specific <see cref="ViewModel" />.
    /// </summary>
    public class FavoriteContext : FavoriteContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteContext"/> class.
        /// </summary>
        /// <param name="panelHosted">The panel hosted.</param>
        public FavoriteContext(IPanelHosted panelHosted)
            : base(panelHosted)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteContext"/> class.
        /// </summary>
        /// <param name="panelHosted">The panel hosted.</param>
        /// <param name="sourceObject">The source object.</param>
        public FavoriteContext(IPanelHosted panelHosted, INotifyPropertyChanged sourceObject)
            : base(panelHosted, sourceObject)
        {
        }
    }
}
