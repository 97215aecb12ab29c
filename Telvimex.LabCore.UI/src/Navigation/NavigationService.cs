/*
 * Describes how navigation targets are displayed and serves navigation requests from start to
 * finish. GetResource fills in the request's route from the sitemap if it has none, asks the
 * controller factory for a controller, and picks an action by name or else the first one. It binds
 * the action's arguments, runs it, and executes its result into an ActionContext whose
 * presentation and response become the IResourceResponse. Navigate passes only successful
 * responses to a snapshot of the registered targets. The Begin methods run on the UI dispatcher
 * when the service locator supplies one. NavigateActivity wraps BeginNavigate and maps the
 * response status onto activity completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>How a navigation target is shown to the user (title, icon, state).</summary>
    public interface INavigationDisplayInfo : System.ComponentModel.INotifyPropertyChanged
    {
        string ResourceDisplayText { get; }

        string AdditionalDisplayText { get; }

        string FullDisplayText { get; }

        object Icon { get; }

        bool IsVisible { get; }

        bool IsEnabled { get; }

        bool IsRestricted { get; }

        string RestrictedMessage { get; }
    }

    /// <summary>Display info that is told when the control showing it is loaded and unloaded.</summary>
    public interface INavigationDisplayLifetimeAware
    {
        void NotifyLoaded();

        void NotifyUnloaded();
    }

    /// <summary>
    /// Each setter raises its change notification without comparing the old and new values, so
    /// assigning the same value still notifies.
    /// </summary>
    public class NavigationDisplayInfo : ObservableObject, INavigationDisplayInfo
    {
        private string resourceDisplayText;
        private string additionalDisplayText;
        private object icon;
        /// <summary>
        /// Visible and enabled start true and restricted starts false, so a freshly made info shows
        /// an active, unrestricted item.
        /// </summary>
        private bool isVisible = true;
        private bool isEnabled = true;
        private bool isRestricted;
        private string restrictedMessage;

        public string ResourceDisplayText
        {
            get { return resourceDisplayText; }
            set
            {
                resourceDisplayText = value;
                // FullDisplayText is computed from this value and has no backing field, so it must
                // be announced here or bindings to it would show stale text.
                OnPropertyChanged("ResourceDisplayText", "FullDisplayText");
            }
        }

        public string AdditionalDisplayText
        {
            get { return additionalDisplayText; }
            set
            {
                additionalDisplayText = value;
                // Raised for the same reason as the resource text: the full text depends on this
                // value too.
                OnPropertyChanged("AdditionalDisplayText", "FullDisplayText");
            }
        }

        /// <summary>The resource text followed by the additional text, if any ("Samples: Open").</summary>
        public string FullDisplayText
        {
            get
            {
                // Examples: "Samples" and "Open" give "Samples: Open"; "Samples" and empty give
                // "Samples"; empty and "Open" give "Open"; with both empty, the resource text
                // (possibly null) is returned.
                return string.IsNullOrEmpty(AdditionalDisplayText)
                    ? ResourceDisplayText
                    : string.IsNullOrEmpty(ResourceDisplayText) ? AdditionalDisplayText : ResourceDisplayText + ": " + AdditionalDisplayText;
            }
        }

        public object Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool IsRestricted
        {
            get { return isRestricted; }
            set
            {
                isRestricted = value;
                OnPropertyChanged("IsRestricted");
            }
        }

        public string RestrictedMessage
        {
            get { return restrictedMessage; }
            set
            {
                restrictedMessage = value;
                OnPropertyChanged("RestrictedMessage");
            }
        }
    }

    /// <summary>The parts of the navigation service that hosts use directly.</summary>
    public class NavigationSubservices
    {
        /// <summary>
        /// The journal is required, and Targets starts empty; hosts add the targets that are to
        /// receive content.
        /// </summary>
        public NavigationSubservices(INavigationJournal navigationJournal)
        {
            Guard.ArgumentIsNotNull(navigationJournal, () => navigationJournal);
            NavigationJournal = navigationJournal;
            Targets = new List<INavigationTarget>();
        }

        public INavigationJournal NavigationJournal { get; private set; }

        /// <summary>The targets that show what requests produce.</summary>
        public IList<INavigationTarget> Targets { get; private set; }
    }

    /// <summary>Serves navigation requests: routes them, runs the controller and hands the result to the targets.</summary>
    public interface INavigationService
    {
        NavigationSubservices NavigationSubservices { get; }

        bool CanGoBack { get; }

        bool CanGoForward { get; }

        /// <summary>The route shown first: the default child of the sitemap's root.</summary>
        IRoute InitialRoute { get; }

        event EventHandler JournalChanged;

        /// <summary>Serves the request without showing anything.</summary>
        IResourceResponse GetResource(RequestData request);

        /// <summary>Serves the request and shows the result in the targets.</summary>
        IResourceResponse Navigate(RequestData request);

        void BeginNavigate(RequestData request, ResponseListener listener = null);

        void BeginGoBack(Action<IJournalExecutionResult> completed = null);

        void BeginGoForward(Action<IJournalExecutionResult> completed = null);

        void ResetJournal();

        INavigationDisplayInfo GetNavigationDisplayInfo(RequestData request);
    }

    /// <summary>
    /// The navigation service. A request is resolved to a route (through the sitemap, if one is
    /// registered), the controller of the route's target segment is created, its action is run with
    /// the request parameters (and <see cref="ResolveAttribute"/> parameters from the container), and
    /// the action result gives the presentation that the targets show.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Looked up with an exact, case-sensitive name match on the controller, unlike actions,
        /// which match names case-insensitively.
        /// </summary>
        private const string DisplayInfoAction = "GetNavigationDisplayInfo";

        private readonly IControllerFactory controllerFactory;
        /// <summary>
        /// Not guarded, so it may be null; then there is no sitemap or dispatcher, and
        /// ResolveAttribute parameters fall back to their defaults.
        /// </summary>
        private readonly IServiceLocator serviceLocator;

        public NavigationService(IControllerFactory controllerFactory, IServiceLocator serviceLocator, INavigationJournal journal)
        {
            Guard.ArgumentIsNotNull(controllerFactory, () => controllerFactory);
            Guard.ArgumentIsNotNull(journal, () => journal);
            this.controllerFactory = controllerFactory;
            this.serviceLocator = serviceLocator;
            NavigationSubservices = new NavigationSubservices(journal);
            // The journal's event is re-raised as this service's JournalChanged, with the service
            // as sender.
            journal.JournalChanged += (s, e) => OnJournalChanged();
        }

        public NavigationSubservices NavigationSubservices { get; private set; }

        public event EventHandler JournalChanged;

        public bool CanGoBack
        {
            get { return NavigationSubservices.NavigationJournal.CanGoBack; }
        }

        public bool CanGoForward
        {
            get { return NavigationSubservices.NavigationJournal.CanGoForward; }
        }

        public IRoute InitialRoute
        {
            get
            {
                var sitemap = Sitemap;
                // Takes the root's default child, else its first child; with no sitemap or no
                // children, the initial route is null.
                var first = sitemap == null ? null : sitemap.RootNode.GetDefaultChildNode() ?? sitemap.RootNode.ChildNodes.FirstOrDefault();
                return first == null ? null : RouteBuilder.GetDefaultRoute(first);
            }
        }

        private ISitemap Sitemap
        {
            // Resolved on each access rather than cached, so a sitemap registered later is picked
            // up.
            get { return serviceLocator == null ? null : serviceLocator.TryResolve<ISitemap>(); }
        }

        public IResourceResponse GetResource(RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            // The context is created before the try block so that every response, including error
            // and cancel responses, carries the request.
            var context = new NavigationContext(request);
            try
            {
                object controller = CreateController(request);
                if (controller == null)
                {
                    // Reached when no route could be parsed or the factory produced no controller;
                    // this is a NotFound response, not an exception.
                    return Respond(context, null, null, new ResponseData(ResponseStatus.NotFound) { ErrorMessage = "No controller serves " + request.ResourcePath });
                }
                context.Controller = controller;
                var method = FindAction(controller.GetType(), request.Action);
                if (method == null)
                {
                    return Respond(context, null, null, new ResponseData(ResponseStatus.NotFound) { ErrorMessage = "The controller has no action for " + request.ResourcePath });
                }
                // FindAction only returns methods whose return type is an IActionResult, so the
                // cast holds; a null return becomes NotFound.
                var result = (IActionResult)Invoke(controller, method, context);
                if (result == null)
                {
                    return Respond(context, null, null, new ResponseData(ResponseStatus.NotFound));
                }
                var actionContext = new ActionContext(context, serviceLocator);
                // ExecuteResult fills the action context's PresentationData and Response, so the
                // status that Navigate checks comes from the result.
                result.ExecuteResult(actionContext);
                return Respond(context, result, actionContext.PresentationData, actionContext.Response);
            }
            catch (NavigationCanceledException)
            {
                // A cancel thrown outside the action call itself, for example by ExecuteResult,
                // becomes a Canceled response carrying a CancelResult.
                return Respond(context, new CancelResult(), null, new ResponseData(ResponseStatus.Canceled));
            }
            catch (TargetInvocationException ex)
            {
                // MethodInfo.Invoke wraps anything the action throws in TargetInvocationException,
                // so a cancel inside the action is recognized here by unwrapping it.
                if (ex.InnerException is NavigationCanceledException)
                {
                    return Respond(context, new CancelResult(), null, new ResponseData(ResponseStatus.Canceled));
                }
                // The error response records the action's own exception rather than the reflection
                // wrapper.
                return Respond(context, null, null, ResponseData.CreateError(ex.InnerException ?? ex));
            }
            catch (Exception ex)
            {
                // Any other failure also becomes an error response; only the null-request guard,
                // which sits outside the try, makes GetResource throw.
                return Respond(context, null, null, ResponseData.CreateError(ex));
            }
        }

        public IResourceResponse Navigate(RequestData request)
        {
            var response = GetResource(request);
            // Failed, not-found and canceled responses are returned untouched, and the targets are
            // not called.
            if (response.MetaData.Status != ResponseStatus.Successful)
            {
                return response;
            }
            try
            {
                // Iterates over a copy of Targets, so a target may change the list during
                // SetContent. If a target cancels, the targets before it keep the content they
                // were given and the later ones are not called.
                foreach (var target in NavigationSubservices.Targets.ToList())
                {
                    target.SetContent(response.PresentationData, response.Context);
                }
            }
            catch (NavigationCanceledException)
            {
                // The canceled response keeps the original context but carries no presentation.
                return Respond(response.Context, new CancelResult(), null, new ResponseData(ResponseStatus.Canceled));
            }
            return response;
        }

        public void BeginNavigate(RequestData request, ResponseListener listener = null)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            // Exceptions from Navigate are caught inside the dispatched action, so the listener
            // always receives a response, with a fresh context in the error case.
            Dispatch(() =>
            {
                IResourceResponse response;
                try
                {
                    response = Navigate(request);
                }
                catch (Exception ex)
                {
                    response = new ResourceResponse { Context = new NavigationContext(request), MetaData = ResponseData.CreateError(ex) };
                }
                if (listener != null)
                {
                    listener(response);
                }
            });
        }

        public void BeginGoBack(Action<IJournalExecutionResult> completed = null)
        {
            // The journal's result is handed to the callback, which is optional.
            Dispatch(() => Complete(NavigationSubservices.NavigationJournal.GoBack(), completed));
        }

        public void BeginGoForward(Action<IJournalExecutionResult> completed = null)
        {
            Dispatch(() => Complete(NavigationSubservices.NavigationJournal.GoForward(), completed));
        }

        public void ResetJournal()
        {
            NavigationSubservices.NavigationJournal.Clear();
        }

        public INavigationDisplayInfo GetNavigationDisplayInfo(RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            object controller;
            try
            {
                // Failures to parse a route or create a controller yield no display info instead
                // of an exception.
                controller = CreateController(request);
            }
            catch (Exception)
            {
                return null;
            }
            if (controller == null)
            {
                return null;
            }
            var context = new NavigationContext(request) { Controller = controller };
            // The display-info method must be public and instance, and return
            // INavigationDisplayInfo or a derived type. Its arguments are bound exactly as an
            // action's are.
            var method = controller.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == DisplayInfoAction && typeof(INavigationDisplayInfo).IsAssignableFrom(m.ReturnType));
            if (method != null)
            {
                return (INavigationDisplayInfo)Invoke(controller, method, context);
            }
            // A controller was created, so CreateController has set request.Route. The fallback
            // text is the node's display name, or else its segment.
            var node = request.Route.TargetNode.SitemapNode;
            return new NavigationDisplayInfo { ResourceDisplayText = node.DisplayName ?? node.Segment };
        }

        private object CreateController(RequestData request)
        {
            if (request.Route == null)
            {
                // The parsed route is stored on the request itself, so later calls with the same
                // request reuse it.
                request.Route = RouteBuilder.Parse(Sitemap, request.ResourcePath);
            }
            if (request.Route == null)
            {
                return null;
            }
            var match = controllerFactory.CreateController(request.Route);
            // The factory returns a pair; only its Second part, the controller, is used here.
            if (match == null || match.Second == null)
            {
                return null;
            }
            return match.Second;
        }

        /// <summary>The action named by the request, or else the first public action of the controller's own types.</summary>
        private static MethodInfo FindAction(Type controllerType, string actionName)
        {
            // Keeps methods that return IActionResult, are not declared on the Controller base
            // class and are not property accessors. They are ordered by metadata token because
            // GetMethods returns methods in no fixed order, so the chosen action stays the same
            // from call to call.
            var actions = controllerType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => typeof(IActionResult).IsAssignableFrom(m.ReturnType) && m.DeclaringType != typeof(Controller) && !m.IsSpecialName)
                .OrderBy(m => m.MetadataToken)
                .ToList();
            if (!string.IsNullOrEmpty(actionName))
            {
                // Matching ignores case, so "open" finds Open. When a name is given but matches
                // nothing, the result is null and there is no fallback to the first action.
                return actions.FirstOrDefault(m => string.Equals(m.Name, actionName, StringComparison.OrdinalIgnoreCase));
            }
            return actions.FirstOrDefault();
        }

        /// <summary>
        /// Runs an action: <see cref="ResolveAttribute"/> parameters come from the service locator, the
        /// others from the request parameters of their name, the request and context by type, else their default.
        /// </summary>
        private object Invoke(object controller, MethodInfo method, NavigationContext context)
        {
            var asController = controller as Controller;
            if (asController != null)
            {
                // The context is set before the arguments are bound and the method is invoked, so
                // the action can already use Context.
                asController.Context = context;
            }
            var parameters = method.GetParameters();
            var arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                arguments[i] = Bind(parameters[i], context);
            }
            return method.Invoke(controller, arguments);
        }

        private object Bind(ParameterInfo parameter, NavigationContext context)
        {
            // Binding order is: ResolveAttribute, then a request parameter with the same name,
            // then the RequestData or NavigationContext type, then the parameter's default.
            var resolve = (ResolveAttribute)Attribute.GetCustomAttribute(parameter, typeof(ResolveAttribute));
            if (resolve != null)
            {
                object resolved = null;
                if (serviceLocator != null)
                {
                    // A name on the attribute selects a named registration; without one, the
                    // service is resolved by type alone.
                    resolved = resolve.Name == null ? serviceLocator.TryResolve(parameter.ParameterType) : serviceLocator.TryResolve(parameter.ParameterType, resolve.Name);
                }
                // A service that cannot be resolved gives the parameter's default rather than an
                // error.
                return resolved ?? DefaultOf(parameter);
            }
            var requestParameter = context.Request.Parameters[parameter.Name];
            if (requestParameter != null)
            {
                // A request parameter wins over the type checks below, so a RequestData parameter
                // named like a request parameter gets that parameter's converted value.
                return ParameterMapper.Convert(requestParameter.Value, parameter.ParameterType);
            }
            if (parameter.ParameterType == typeof(RequestData))
            {
                return context.Request;
            }
            if (parameter.ParameterType == typeof(NavigationContext))
            {
                return context;
            }
            return DefaultOf(parameter);
        }

        private static object DefaultOf(ParameterInfo parameter)
        {
            // DBNull.Value marks an optional parameter without a declared default. For example,
            // "int count = 10" gives 10, a plain int gives 0, and a string gives null.
            if (parameter.IsOptional && parameter.DefaultValue != DBNull.Value)
            {
                return parameter.DefaultValue;
            }
            return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
        }

        private static IResourceResponse Respond(NavigationContext context, IActionResult result, IPresentationData presentation, ResponseData metaData)
        {
            return new ResourceResponse { Context = context, Result = result, PresentationData = presentation, MetaData = metaData };
        }

        private static void Complete(IJournalExecutionResult result, Action<IJournalExecutionResult> completed)
        {
            if (completed != null)
            {
                completed(result);
            }
        }

        /// <summary>Runs on the UI dispatcher when one is registered, else at once.</summary>
        private void Dispatch(Action action)
        {
            // The dispatcher is resolved on each call. Without one the action runs synchronously,
            // so BeginNavigate and the listener complete before the call returns.
            var dispatcher = serviceLocator == null ? null : serviceLocator.TryResolve<IUIDispatcher>();
            if (dispatcher == null)
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        protected virtual void OnJournalChanged()
        {
            // The handler is copied to a local first, so an unsubscribe between the check and the
            // call cannot leave a null to invoke.
            var handler = JournalChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

namespace Telvimex.LabCore.UI.Navigation
{
    using Telvimex.LabCore.Activities;

    /// <summary>A navigation that failed.</summary>
    [Serializable]
    public class NavigationException : Exception
    {
        public NavigationException()
        {
        }

        public NavigationException(string message)
            : base(message)
        {
        }

        public NavigationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor required by the Serializable attribute.
        /// </summary>
        protected NavigationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Navigates to a request; completes when the navigation service answered: canceled when the
    /// navigation was canceled, with a <see cref="NavigationException"/> when it failed.
    /// </summary>
    public class NavigateActivity : ActivityBase
    {
        private readonly INavigationService navigationService;
        private readonly RequestData request;

        public NavigateActivity(INavigationService navigationService, RequestData request)
        {
            Guard.ArgumentIsNotNull(navigationService, () => navigationService);
            Guard.ArgumentIsNotNull(request, () => request);
            this.navigationService = navigationService;
            this.request = request;
        }

        public override void Execute(ActivityContext context)
        {
            navigationService.BeginNavigate(request, response =>
            {
                // A null response or null metadata is treated as success.
                var status = response == null || response.MetaData == null ? ResponseStatus.Successful : response.MetaData.Status;
                if (status == ResponseStatus.Successful)
                {
                    RaiseCompletedEvent();
                }
                else if (status == ResponseStatus.Canceled)
                {
                    // The second argument is true here, which marks the completion as canceled
                    // rather than failed.
                    RaiseCompletedEvent(new ActivityCompletedEventArgs(this, true));
                }
                else
                {
                    // The message names the failing status, such as NotFound, and the response's
                    // exception, if any, becomes the inner exception.
                    RaiseCompletedEvent(new NavigationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "The navigation failed: {0}", status), response.MetaData.Exception));
                }
            });
        }
    }
}
