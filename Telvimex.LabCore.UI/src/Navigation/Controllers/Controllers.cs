/*
 * Action results carry a controller's answer to a navigation request, and the controller factory
 * picks which controller serves a route. A caller builds an ActionContext from a navigation
 * context and an optional service locator, runs a controller action, and calls ExecuteResult on
 * the returned result. That call sets context.Response, and a view result also sets
 * context.PresentationData. ControllerFactory keeps two case-insensitive tables keyed by route
 * segment: delegates that report a match with a priority, and controller types named by
 * ControllerAttribute. A type is used when no delegate matched with priority 1.0 or more.
 * ActivityResult blocks until an activity finishes and then executes the action result that
 * activity produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Parameterization;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>Names the route segment a controller serves.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ControllerAttribute : Attribute
    {
        /// <summary>
        /// The name becomes the key of ControllerFactory's type table and is matched against route
        /// segments ignoring case, so it must not be null when the type is registered.
        /// </summary>
        public ControllerAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Marks an action parameter that is resolved from the container instead of the request parameters.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ResolveAttribute : Attribute
    {
        public ResolveAttribute()
        {
        }

        /// <summary>
        /// With the parameterless constructor Name stays null.
        /// </summary>
        public ResolveAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Where a view named by string is looked up.</summary>
    public enum LookupScope
    {
        /// <summary>
        /// Controller.View(string) uses this scope when none is given.
        /// </summary>
        Controller = 0,
        Action = 1,
        Global = 2
    }

    /// <summary>Everything an action result needs to produce the response.</summary>
    public class ActionContext
    {
        /// <summary>
        /// The service locator may be null; ViewResult then makes no view factory by type and
        /// attaches no behavior peers.
        /// </summary>
        public ActionContext(NavigationContext navigationContext, IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(navigationContext, () => navigationContext);
            NavigationContext = navigationContext;
            ServiceLocator = serviceLocator;
            // Response starts as Successful, so the response stays a success unless a result
            // replaces it.
            Response = new ResponseData(ResponseStatus.Successful);
        }

        public NavigationContext NavigationContext { get; private set; }

        public RequestData Request
        {
            get { return NavigationContext.Request; }
        }

        public IServiceLocator ServiceLocator { get; private set; }

        public ResponseData Response { get; set; }

        /// <summary>
        /// Only ViewResult sets this; the other results leave it null.
        /// </summary>
        public IPresentationData PresentationData { get; set; }
    }

    /// <summary>What a controller action returns; executing it produces the response.</summary>
    public interface IActionResult
    {
        void ExecuteResult(ActionContext context);
    }

    /// <summary>Shows a view, optionally with a view model that receives the request parameters.</summary>
    public class ViewResult : IActionResult
    {
        /// <summary>
        /// Passing typeof(object) means "no view": ExecuteResult then gives a view factory that
        /// returns null instead of resolving object from the container.
        /// </summary>
        public ViewResult(Type viewType)
        {
            Guard.ArgumentIsNotNull(viewType, () => viewType);
            ViewType = viewType;
        }

        public ViewResult(string viewName, LookupScope scope)
        {
            Guard.ArgumentIsNotNull(viewName, () => viewName);
            ViewName = viewName;
            Scope = scope;
        }

        public Type ViewType { get; private set; }

        public string ViewName { get; private set; }

        public LookupScope Scope { get; private set; }

        public object ViewModel { get; private set; }

        /// <summary>
        /// Changes this instance and returns it so it can be chained after View(...); null lets
        /// ExecuteResult look the view model up by view name.
        /// </summary>
        public ViewResult WithViewModel(object viewModel)
        {
            ViewModel = viewModel;
            return this;
        }

        /// <summary>
        /// Makes the presentation: the view model (the one given, else the one of the view's name),
        /// which gets the request parameters; the view, made on first use (by type through the
        /// service locator, by name through the lookup service); the behavior peers the registry
        /// names for the view model. A view model class marked <see cref="CachedAttribute"/> is kept.
        /// </summary>
        public void ExecuteResult(ActionContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            var locator = context.ServiceLocator;
            var lookupService = locator == null ? null : locator.TryResolve<Services.IMvvmLookupService>();
            var viewModel = ViewModel;
            // The lookup runs only when no view model was given, a view name is set and the lookup
            // service resolved. The view returned here is not kept; the view is made later through
            // the view factory.
            if (viewModel == null && ViewName != null && lookupService != null)
            {
                object view;
                object lookedUpViewModel;
                if (lookupService.TryResolveViewAndViewModel(ViewName, GetType(), out view, out lookedUpViewModel))
                {
                    viewModel = lookedUpViewModel;
                }
            }
            // Request parameters are copied onto the view model before the presentation data is
            // built and before any view is made.
            ParameterMapper.MapToTarget(context.Request.Parameters, viewModel);
            Func<object> viewFactory = null;
            // typeof(object) is checked first so the empty-content case never reaches the
            // container. A type wins over a name. With neither a usable locator nor a lookup
            // service, the factory stays null.
            if (ViewType == typeof(object))
            {
                viewFactory = () => null;
            }
            else if (ViewType != null && locator != null)
            {
                viewFactory = () => locator.Resolve(ViewType);
            }
            else if (ViewName != null && lookupService != null)
            {
                viewFactory = () => lookupService.TryResolveView(ViewName);
            }
            var presentationData = new PresentationData(ViewType, ViewName, viewModel, viewFactory);
            // The attribute is looked up with inheritance, so a subclass of a cached view model
            // class is cached as well; without a view model nothing is cached.
            presentationData.IsCached = viewModel != null && Attribute.IsDefined(viewModel.GetType(), typeof(CachedAttribute), true);
            var aware = viewModel as IPresentationDataAware;
            if (aware != null)
            {
                // The view model receives its presentation data before the behavior peers are
                // attached.
                aware.PresentationData = presentationData;
            }
            if (locator != null)
            {
                ViewModelInteraction.ViewModelBehaviorPeers.Attach(presentationData, locator.TryResolve<ViewModelInteraction.IViewModelBehaviorPeerTypeMappingRegistry>(), locator);
            }
            context.PresentationData = presentationData;
            // Resets the response to Successful even if it was set before this result ran.
            context.Response = new ResponseData(ResponseStatus.Successful);
        }
    }

    /// <summary>A failed request.</summary>
    public class ErrorResult : IActionResult
    {
        public string ErrorMessage { get; set; }

        public Exception Error { get; set; }

        public static ErrorResult Create(string errorMessage)
        {
            // Error stays null; set it afterwards to report an exception too.
            return new ErrorResult { ErrorMessage = errorMessage };
        }

        /// <summary>
        /// Virtual so derived results can shape the failed response differently.
        /// </summary>
        public virtual void ExecuteResult(ActionContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            context.Response = new ResponseData(ResponseStatus.Failed) { ErrorMessage = ErrorMessage, Exception = Error };
        }
    }

    /// <summary>A request for something that does not exist.</summary>
    public class NotFoundResult : IActionResult
    {
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Stays 0 unless set.
        /// </summary>
        public int StatusReasonCode { get; set; }

        public void ExecuteResult(ActionContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            context.Response = new ResponseData(ResponseStatus.NotFound) { ErrorMessage = ErrorMessage, StatusReasonCode = StatusReasonCode };
        }
    }

    /// <summary>A request the user or the controller canceled.</summary>
    public class CancelResult : IActionResult
    {
        public void ExecuteResult(ActionContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            context.Response = new ResponseData(ResponseStatus.Canceled);
        }
    }

    /// <summary>Runs an activity whose result is the action result to execute.</summary>
    public class ActivityResult : IActionResult
    {
        public ActivityResult(IActivity activity)
        {
            Guard.ArgumentIsNotNull(activity, () => activity);
            Activity = activity;
        }

        public IActivity Activity { get; private set; }

        public void ExecuteResult(ActionContext context)
        {
            Guard.ArgumentIsNotNull(context, () => context);
            // The calling thread waits until the runner's callback fires. The event is
            // manual-reset, so a callback that runs before WaitOne still releases it. The callback
            // must be able to run while this thread is blocked.
            using (var done = new System.Threading.ManualResetEvent(false))
            {
                ActivityContext finished = null;
                ActivityRunner.Execute(Activity, c =>
                {
                    finished = c;
                    done.Set();
                });
                done.WaitOne();
                // Failure is checked before cancellation, so an activity that both failed and was
                // canceled is reported as failed.
                if (finished.HasFailed)
                {
                    context.Response = ResponseData.CreateError(finished.Error);
                    return;
                }
                if (finished.IsExecutionCanceled)
                {
                    context.Response = new ResponseData(ResponseStatus.Canceled);
                    return;
                }
            }
            // Read after the wait, once the activity has finished; the event is already disposed
            // here.
            var result = ResultOf(Activity);
            if (result == null)
            {
                // An activity that succeeded without producing an action result gives a Failed
                // response with this message rather than a success.
                context.Response = new ResponseData(ResponseStatus.Failed) { ErrorMessage = "The activity gave no action result." };
                return;
            }
            result.ExecuteResult(context);
        }

        /// <summary>
        /// A typed activity gives its Result. A composite gives the result of its sub-context when
        /// that context is typed for action results. Anything else gives null.
        /// </summary>
        private static IActionResult ResultOf(IActivity activity)
        {
            var typed = activity as IActivity<IActionResult>;
            if (typed != null)
            {
                return typed.Result;
            }
            var composite = activity as CompositeActivity;
            if (composite != null)
            {
                var typedContext = composite.SubContext as ActivityContext<IActionResult>;
                return typedContext == null ? null : typedContext.Result;
            }
            return null;
        }
    }
}

namespace Telvimex.LabCore.UI.Navigation.Controllers
{
    /// <summary>
    /// Base of controllers. The navigation service sets <see cref="Context"/> and runs an action:
    /// a public method returning <see cref="IActionResult"/>.
    /// </summary>
    public abstract class Controller
    {
        public NavigationContext Context { get; set; }

        public RequestData Request
        {
            // Null until the navigation service has set Context.
            get { return Context == null ? null : Context.Request; }
        }

        protected ViewResult View(Type viewType)
        {
            return new ViewResult(viewType);
        }

        protected ViewResult View(string viewName)
        {
            return new ViewResult(viewName, LookupScope.Controller);
        }

        /// <summary>
        /// Also reachable from the same assembly, so other code there can build views with an
        /// explicit scope.
        /// </summary>
        protected internal ViewResult View(string viewName, LookupScope scope)
        {
            return new ViewResult(viewName, scope);
        }

        protected ErrorResult Error(string message)
        {
            return ErrorResult.Create(message);
        }

        protected NotFoundResult NotFound()
        {
            return new NotFoundResult();
        }
    }

    /// <summary>A controller that serves a route without content of its own.</summary>
    public class EmptyContentController : Controller
    {
        public IActionResult GetView()
        {
            // The typeof(object) view type yields a view factory that returns null. With no view
            // model, nothing is mapped or cached.
            return new ViewResult(typeof(object)).WithViewModel(null);
        }
    }

    /// <summary>How well a controller fits a route segment; the highest priority wins.</summary>
    public sealed class MatchResult
    {
        /// <summary>
        /// Instances are immutable; Match() has priority 1.0 and NoMatch() has 0.0.
        /// </summary>
        private MatchResult(bool isMatch, double priority)
        {
            IsMatch = isMatch;
            Priority = priority;
        }

        public bool IsMatch { get; private set; }

        public double Priority { get; private set; }

        public static MatchResult Match()
        {
            return new MatchResult(true, 1.0);
        }

        public static MatchResult NoMatch()
        {
            return new MatchResult(false, 0.0);
        }

        /// <summary>
        /// Keeps IsMatch, so NoMatch().WithPriority(5) is still not a match and CreateController
        /// skips it.
        /// </summary>
        public MatchResult WithPriority(double priority)
        {
            return new MatchResult(IsMatch, priority);
        }
    }

    /// <summary>Creates the controller that serves a route.</summary>
    public interface IControllerFactory
    {
        /// <summary>The best matching controller for the route's target segment, or null.</summary>
        Pair<MatchResult, object> CreateController(IRoute route);
    }

    /// <summary>
    /// Controller factory of registered delegates per segment; segments without a delegate are served
    /// by the types marked with <see cref="ControllerAttribute"/> of that name, built by the service locator.
    /// </summary>
    public class ControllerFactory : IControllerFactory
    {
        /// <summary>
        /// Several delegates may share a segment; keys ignore case, so "Orders" and "orders" share
        /// one list.
        /// </summary>
        private readonly Dictionary<string, List<Func<Pair<MatchResult, object>>>> registrations =
            new Dictionary<string, List<Func<Pair<MatchResult, object>>>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// One controller type per name; a later registration under the same name replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<string, Type> controllerTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly IServiceLocator serviceLocator;

        public ControllerFactory()
            : this(null)
        {
        }

        /// <summary>
        /// Without a locator, controllers are made by Activator.CreateInstance, which needs a
        /// public parameterless constructor.
        /// </summary>
        public ControllerFactory(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Duplicates are kept; every delegate in the list is called on each CreateController for
        /// that segment.
        /// </summary>
        public void Register(string segment, Func<Pair<MatchResult, object>> factory)
        {
            Guard.ArgumentIsNotNull(segment, () => segment);
            Guard.ArgumentIsNotNull(factory, () => factory);
            List<Func<Pair<MatchResult, object>>> list;
            if (!registrations.TryGetValue(segment, out list))
            {
                list = new List<Func<Pair<MatchResult, object>>>();
                registrations.Add(segment, list);
            }
            list.Add(factory);
        }

        /// <summary>Registers a controller type under the name of its <see cref="ControllerAttribute"/>.</summary>
        public void RegisterController(Type controllerType)
        {
            Guard.ArgumentIsNotNull(controllerType, () => controllerType);
            var attribute = (ControllerAttribute)Attribute.GetCustomAttribute(controllerType, typeof(ControllerAttribute), false);
            if (attribute == null)
            {
                // A type without its own ControllerAttribute is rejected; inherited attributes are
                // not considered.
                throw new ArgumentException(string.Format("{0} has no Controller attribute.", controllerType), "controllerType");
            }
            controllerTypes[attribute.Name] = controllerType;
        }

        /// <summary>Registers every non-abstract controller type of the assembly.</summary>
        public void RegisterControllers(Assembly assembly)
        {
            Guard.ArgumentIsNotNull(assembly, () => assembly);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types that cannot be loaded (e.g. views whose framework assemblies are missing)
                // are left out; the others are still registered.
                types = ex.Types.Where(t => t != null).ToArray();
            }
            // Abstract types and types without their own attribute are skipped, so
            // RegisterController never throws for them here.
            foreach (var type in types.Where(t => !t.IsAbstract && Attribute.IsDefined(t, typeof(ControllerAttribute), false)))
            {
                RegisterController(type);
            }
        }

        public Pair<MatchResult, object> CreateController(IRoute route)
        {
            Guard.ArgumentIsNotNull(route, () => route);
            string segment = route.TargetNode.Segment;
            List<Func<Pair<MatchResult, object>>> list;
            Pair<MatchResult, object> best = null;
            if (registrations.TryGetValue(segment, out list))
            {
                // Every delegate is called on each lookup. Null results and non-matches are
                // dropped. The strict comparison keeps the first of equal priorities: with
                // priorities 0.5, 2.0 and 2.0, the first 2.0 wins.
                foreach (var candidate in list.Select(f => f()).Where(p => p != null && p.First.IsMatch))
                {
                    if (best == null || candidate.First.Priority > best.First.Priority)
                    {
                        best = candidate;
                    }
                }
            }
            Type type;
            // The attributed type replaces a weak delegate match. A delegate at 0.8 loses to the
            // type, which counts as 1.0, while a delegate at 1.0 or more is kept. The controller
            // is created anew on every call.
            if (controllerTypes.TryGetValue(segment, out type) && (best == null || best.First.Priority < 1.0))
            {
                object controller = serviceLocator != null ? serviceLocator.Resolve(type) : Activator.CreateInstance(type);
                best = new Pair<MatchResult, object>(MatchResult.Match(), controller);
            }
            // Null when neither a delegate matched nor a type is registered for the segment.
            return best;
        }
    }
}
