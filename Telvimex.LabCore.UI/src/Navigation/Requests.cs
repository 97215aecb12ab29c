using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Parameterization;

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>How the content a request produces is placed beside the content already shown.</summary>
    public enum NavigationDirection
    {
        /// <summary>The resource is shown after the content of the source (drill-down).</summary>
        DeepLink = 0,
        /// <summary>The resource replaces the content shown.</summary>
        Replace = 1,
        /// <summary>The resource is shown after the content of the source, which alone stays beside it.</summary>
        ExclusiveDeepLink = 2
    }

    /// <summary>A navigation request: the resource asked for (as URI), its parameters and how it is journaled.</summary>
    [Serializable]
    public class RequestData
    {
        /// <summary>Scheme of the URIs that name shell resources.</summary>
        public const string UriScheme = "cui";

        public RequestData(Uri requestUri)
            : this(requestUri, null)
        {
        }

        public RequestData(Uri requestUri, ParameterCollection parameters)
        {
            Guard.ArgumentIsNotNull(requestUri, () => requestUri);
            RequestUri = requestUri;
            Parameters = parameters ?? new ParameterCollection();
            IsJournaled = true;
        }

        public Uri RequestUri { get; private set; }

        public ParameterCollection Parameters { get; set; }

        /// <summary>How the content the request produces is placed beside the content shown.</summary>
        public NavigationDirection Direction { get; set; }

        public bool IsJournaled { get; set; }

        /// <summary>The route of the source the request was made from, if any.</summary>
        public IRoute SourceRoute { get; set; }

        /// <summary>The route the request resolved to; set by the navigation service.</summary>
        public IRoute Route { get; set; }

        /// <summary>Name of the controller action to run; null runs the controller's view action.</summary>
        public string Action { get; set; }

        /// <summary>The resource path the URI names ("a/b/c").</summary>
        public string ResourcePath
        {
            get
            {
                string path = RequestUri.IsAbsoluteUri ? RequestUri.AbsolutePath : RequestUri.OriginalString;
                return Uri.UnescapeDataString(path).Trim('/');
            }
        }

        /// <summary>Makes the URI of a resource path.</summary>
        public static Uri CreateUri(string resourcePath)
        {
            Guard.ArgumentIsNotNull(resourcePath, () => resourcePath);
            return new Uri(UriScheme + ":///" + resourcePath.Trim('/'), UriKind.Absolute);
        }

        public override string ToString()
        {
            return RequestUri.OriginalString;
        }
    }

    /// <summary>A source from which requests are made relative to its route.</summary>
    public interface INavigationSource
    {
        IRoute SourceRoute { get; }
    }

    /// <summary>The start of a request made from a source: say where to go with <see cref="To"/>.</summary>
    public class RequestReferrer
    {
        internal RequestReferrer(IRoute sourceRoute)
        {
            SourceRoute = sourceRoute;
        }

        public IRoute SourceRoute { get; private set; }

        /// <summary>A request for a resource below the source.</summary>
        public RequestData To(string resourceName)
        {
            Guard.ArgumentIsNotNull(resourceName, () => resourceName);
            var route = RouteBuilder.Append(SourceRoute, resourceName);
            return new RequestData(RequestData.CreateUri(route.Path)) { SourceRoute = SourceRoute, Direction = NavigationDirection.DeepLink };
        }

        /// <summary>A request for the parent of the source.</summary>
        public RequestData ToParent()
        {
            var parent = RouteBuilder.TryGetParentRoute(SourceRoute);
            if (parent == null)
            {
                throw new InvalidOperationException("The source has no parent route.");
            }
            return new RequestData(RequestData.CreateUri(parent.Path)) { SourceRoute = SourceRoute };
        }
    }

    /// <summary>Builds navigation requests.</summary>
    public static class Request
    {
        public static RequestData For(string resourceName)
        {
            return new RequestData(RequestData.CreateUri(resourceName));
        }

        public static RequestData For(IRoute route)
        {
            Guard.ArgumentIsNotNull(route, () => route);
            return new RequestData(RequestData.CreateUri(route.Path)) { Route = route };
        }

        public static RequestData For(Uri uri)
        {
            return new RequestData(uri);
        }

        public static RequestReferrer From(IRoute sourceRoute)
        {
            return new RequestReferrer(sourceRoute);
        }

        public static RequestReferrer From(INavigationSource source)
        {
            Guard.ArgumentIsNotNull(source, () => source);
            return new RequestReferrer(source.SourceRoute);
        }

        public static RequestData WhichReplacesExistingContent(this RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.Direction = NavigationDirection.Replace;
            return request;
        }

        public static RequestData WhichAppendsResourceToExistingContent(this RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.Direction = NavigationDirection.DeepLink;
            return request;
        }

        public static RequestData WhichAppendsResourceToExistingContentExclusively(this RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.Direction = NavigationDirection.ExclusiveDeepLink;
            return request;
        }

        public static RequestData WithJournalingEnabled(this RequestData request, bool isJournaled)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.IsJournaled = isJournaled;
            return request;
        }

        public static RequestData WithParameters(this RequestData request, IEnumerable<IParameter> parameters)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            if (parameters != null)
            {
                foreach (var parameter in parameters.ToList())
                {
                    request.Parameters.Remove(parameter.Name);
                    request.Parameters.Add(parameter);
                }
            }
            return request;
        }

        public static RequestData WithParameter(this RequestData request, string name, object value)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.Parameters.Remove(name);
            request.Parameters.Add(new SimpleParameter(name, value));
            return request;
        }

        public static RequestData WithAction(this RequestData request, string action)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            request.Action = action;
            return request;
        }
    }

    /// <summary>Outcome of a request.</summary>
    public enum ResponseStatus
    {
        Successful = 0,
        /// <summary>Same as <see cref="Successful"/>; callers name it both ways.</summary>
        Ok = Successful,
        NotFound = 1,
        Forbidden = 2,
        /// <summary>Same as <see cref="Successful"/>; callers name it so too.</summary>
        OK = Successful,
        /// <summary>Same as <see cref="Successful"/>; callers name it so too.</summary>
        Success = Successful,
        /// <summary>Same as <see cref="Successful"/>: the resource was served; callers name it so too.</summary>
        SuccessGotSomething = Successful,
        Failed = 3,
        /// <summary>Same as <see cref="Failed"/>; callers name it so too.</summary>
        InternalError = Failed,
        Canceled = 4,
        /// <summary>No status (no response).</summary>
        None = 5
    }

    /// <summary>Why a request was not served, beyond its status.</summary>
    public static class StatusReasonCodes
    {
        public const int None = 0;
        public const int FilterNotFound = 1;
    }

    /// <summary>Status and error of a response.</summary>
    [Serializable]
    public class ResponseData
    {
        public ResponseData()
        {
        }

        public ResponseData(ResponseStatus status)
        {
            Status = status;
        }

        public ResponseStatus Status { get; set; }

        public int StatusReasonCode { get; set; }

        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }

        public static ResponseData CreateError(Exception error)
        {
            return new ResponseData(ResponseStatus.Failed) { Exception = error, ErrorMessage = error == null ? null : error.Message };
        }
    }

    /// <summary>What a request produced: the context it ran in, its status, and what is to be shown.</summary>
    public interface IResourceResponse
    {
        NavigationContext Context { get; }

        ResponseData MetaData { get; }

        IPresentationData PresentationData { get; }

        IActionResult Result { get; }
    }

    public class ResourceResponse : IResourceResponse
    {
        public NavigationContext Context { get; set; }

        public ResponseData MetaData { get; set; }

        public IPresentationData PresentationData { get; set; }

        public IActionResult Result { get; set; }
    }

    /// <summary>Called once a request has been served.</summary>
    public delegate void ResponseListener(IResourceResponse response);

    /// <summary>The request being served, the controller serving it and the data it keeps.</summary>
    public class NavigationContext
    {
        public NavigationContext(RequestData request)
        {
            Guard.ArgumentIsNotNull(request, () => request);
            Request = request;
            Data = new ParameterCollection(request.Parameters);
        }

        public RequestData Request { get; private set; }

        public IRoute Route
        {
            get { return Request.Route; }
        }

        public object Controller { get; set; }

        /// <summary>The parameters kept with the content.</summary>
        public ParameterCollection Data { get; private set; }

        /// <summary>The view models and peers told about the navigation of the content.</summary>
        public NavigationListenerProxy NavigationListeners { get; set; }
    }

    /// <summary>Shows what requests produce (a frame, a tab, a panel).</summary>
    public interface INavigationTarget
    {
        void SetContent(IPresentationData presentationData, NavigationContext context);
    }

    /// <summary>Thrown when a navigation is canceled (e.g. the user keeps unsaved changes).</summary>
    [Serializable]
    public class NavigationCanceledException : Exception
    {
        public NavigationCanceledException()
            : base("The navigation has been canceled.")
        {
        }

        public NavigationCanceledException(string message)
            : base(message)
        {
        }

        public NavigationCanceledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
