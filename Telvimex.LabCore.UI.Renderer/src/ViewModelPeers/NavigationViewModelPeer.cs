using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.ViewModelInteraction;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
	/// <summary>
	/// <see cref="NavigationViewModelPeer"/> that provides default implementations
	/// for <see cref="INavigationContext"/> and <see cref="IPanelHosted"/>.
	/// </summary>
	public class NavigationViewModelPeer : ObservableObject, 
		IViewModelPeer, 
		INavigationAware,
		INavigationListener,
		INavigationDataAware,
		IPanelHosted,
		INavigationContext,
		INavigationSource
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationViewModelPeer"/> class.
		/// </summary>
		/// <param name="dispatcher">The <see cref="IDispatcher"/> resolved for the instance.</param>
		/// <param name="navigationService">The <see cref="INavigationService"/> resolved for the instance.</param>
		public NavigationViewModelPeer(IDispatcher dispatcher, INavigationService navigationService)
		{
			// Both dependencies are checked before any assignment, so a peer never exists with a
			// null dispatcher or navigation service.
			Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);
			Guard.ArgumentIsNotNull(navigationService, () => navigationService);

			Dispatcher = dispatcher;
			NavigationService = navigationService;
		}

		#region IViewModelPeer Members

		/// <summary>
		/// Gets the <see cref="IDispatcher"/> resolved for the instance.
		/// </summary>
		/// <value>The <see cref="IDispatcher"/> resolved for the instance.</value>
		public IDispatcher Dispatcher { get; private set; }

		/// <summary>
		/// Gets the <see cref="INavigationService"/> resolved for the instance.
		/// </summary>
		/// <value>The <see cref="INavigationService"/> resolved for the instance.</value>
		public INavigationService NavigationService { get; private set; }

		#endregion

		#region INavigationContext members

		/// <summary>
		/// Gets or sets information about the source of navigation.
		/// </summary>
		/// <value>Information about the source of navigation.</value>
		public NavigationData NavigationData { get; set; }

		#endregion

		#region INavigationListener members

		/// <summary>
		/// Invoked when something in the surrounding (structure, environment, etc.) changed.
		/// </summary>
		public virtual void OnSurroundingChanged()
		{
		}

		/// <summary>
		/// Invoked when the <see cref="IPanelEnvironment"/> is navigating away from this resource.
		/// </summary>
		public virtual IActivity GetOnNavigatingFromActivity()
		{
			// The default exit activity does nothing; derived peers override this to run work
			// before the panel leaves this resource.
			return Activity.DoNothing();
		}

		/// <summary>
		/// Invoked when the <see cref="IPanelEnvironment"/> has navigated away from this resource.
		/// </summary>
		public virtual void OnNavigatedFrom()
		{
		}

		/// <summary>
		/// Invoked when the <see cref="IPanelEnvironment"/> has navigated to this resource.
		/// </summary>
		public virtual void OnNavigatedTo()
		{
		}

		/// <summary>
		/// Invoked when the <see cref="IPanelEnvironment"/> is navigating to this resource.
		/// </summary>
		public virtual void OnNavigatingTo()
		{
		}
		#endregion

		#region INavigationConsumer members

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a drill-through navigation 
		/// to the resource under specified <paramref name="resourceName"/> 
		/// with specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginDrilldownTo(
			String resourceName,
			params IParameter[] parameters)
		{
			// The params array is forwarded as the enumerable overload's parameters argument; a
			// null listener means the caller is never told of completion or failure.
			this.BeginDrilldownTo(resourceName, parameters, null);
		}

		/// <summary>
		/// Forces the history to be overwritten.
		/// </summary>
		public virtual void ForceHistoryOverride()
		{
			// No-op while unbound: without a panel there is no way to tell whether this entry is
			// the current one.
			if (Panel == null || NavigationService == null)
				return;

			// Only the active panel owns the current journal entry, so inactive panels must not
			// overwrite it.
			if (Panel.IsActive == true)
				NavigationService.NavigationSubservices.NavigationJournal.ForceOverwriteCurrentEntry();
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a drill-through navigation 
		/// to the resource under specified <paramref name="resourceName"/> with specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="listener">The listener which is to be informed when the operation completes.</param>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginDrilldownTo(
			String resourceName,
			ResponseListener listener, 
			params IParameter[] parameters)
		{
			this.BeginDrilldownTo(resourceName, parameters, listener);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a drill-through navigation 
		/// to the resource under specified <paramref name="resourceName"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		/// <param name="listener">The listener which is to be informed when the operation completes.</param>
		public virtual void BeginDrilldownTo(string resourceName, IEnumerable<IParameter> parameters = null, ResponseListener listener = null)
		{
			// Guards run synchronously on the caller's thread, so a missing name or unbound peer
			// throws here rather than inside the background operation.
			Guard.ArgumentIsNotNull(resourceName, () => resourceName);
			EnsureNavigationData();

			// The request is built relative to this peer as referrer; an omitted parameter list
			// becomes an empty collection, never null.
			RequestData requestData = Request.From(this).To(resourceName).WithParameters(parameters ?? new ParameterCollection());
			this.BeginSend(requestData, listener);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a replace-everything navigation 
		/// to the resource under specified <paramref name="resourceName"/> with the specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginJumpTo(
			String resourceName,
			params IParameter[] parameters)
		{
			this.BeginJumpTo(resourceName, parameters, null);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a replace-everything navigation 
		/// to the resource under specified <paramref name="resourceName"/> with the specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="listener">The listener which is to be informed when the operation completes.</param> 
		/// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginJumpTo(
			String resourceName,
			ResponseListener listener,
			params IParameter[] parameters)
		{
			this.BeginJumpTo(resourceName,parameters, listener);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a replace-everything navigation 
		/// to the resource under specified <paramref name="resourceName"/> with the specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="resourceName">The name of the target resource.</param>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		/// <param name="listener">The listener which is to be informed when the operation completes.</param> 
		public virtual void BeginJumpTo(string resourceName, IEnumerable<IParameter> parameters = null, ResponseListener listener = null)
		{
			Guard.ArgumentIsNotNull(resourceName, () => resourceName);
			EnsureNavigationData();

			// Unlike drill-down, the request has no referrer and replaces the existing content
			// instead of stacking on it.
			RequestData requestData = Request.For(resourceName).WhichReplacesExistingContent().WithParameters(parameters ?? new ParameterCollection());
			this.BeginSend(requestData, listener);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a move-up navigation
		/// to parent resource with the specified <paramref name="parameters"/>.
		/// </summary>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginMoveUp(params IParameter[] parameters)
		{
			// Passes a null listener explicitly so the call binds to the enumerable overload
			// rather than back to this one.
			BeginMoveUp(parameters,null);
		}

        /// <summary>
        /// Tells the <see cref="NavigationService"/> to initiate a move-up navigation
        /// to parent resource with the specified <paramref name="parameters"/>.
        /// </summary>
        /// <param name="listener">The listener which is to be informed when the operation completes.</param>        
        /// <param name="parameters">The parameters passed to the target resource.</param>
		public virtual void BeginMoveUp(ResponseListener listener = null, params IParameter[] parameters)
        {
            BeginMoveUp(parameters,listener);
        }

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a move-up navigation.
		/// </summary>
		public virtual void BeginMoveUp()
		{
			// This overload neither checks NavigationData nor attaches parameters or a listener,
			// so nothing reports back when it completes.
			RequestData requestData = Request.From(this).ToParent();
			this.BeginSend(requestData);
		}

		/// <summary>
		/// Tells the <see cref="NavigationService"/> to initiate a move-up navigation.
		/// </summary>
		/// <param name="parameters">The parameters passed to the target resource.</param>
		/// <param name="listener">The listener which is to be informed when the operation completes.</param>
		public virtual void BeginMoveUp(IEnumerable<IParameter> parameters = null, ResponseListener listener = null)
		{
			// Request.From(this) reads the navigation context, so an unbound peer fails here, on
			// the caller's thread.
			EnsureNavigationData();

			RequestData requestData = Request.From(this).ToParent().WithParameters(parameters ?? new ParameterCollection());
			this.BeginSend(requestData, listener);
		}

		/// <summary>
		/// Ask to create a new navigaion request from current context.
		/// </summary>
		/// <returns>The navigation request asked to create.</returns>
		public RequestReferrer CreateRequestFromCurrentLocation()
		{
			EnsureNavigationData();

			// The referrer is built from the stored NavigationData snapshot rather than from the
			// peer itself.
			return Request.From(this.NavigationData);
		}

		/// <summary>
		/// Tells <see cref="NavigationService"/> to run the navigation request.
		/// </summary>
		/// <param name="requestData">The request to run.</param>
		/// <param name="listener">The method to be invoked after the navigation finished.</param>
		public virtual void BeginSend(RequestData requestData, ResponseListener listener = null)
		{						
			// Returns at once; the navigation runs later on a background operation and any outcome
			// reaches only the listener.
			this.BeginRunNavigationRequest(requestData, listener);
		}

		#endregion

		#region Internal Implementation
		private void BeginRunNavigationRequest(RequestData requestData, ResponseListener listener = null)
		{
			// Navigate is called off the UI thread; only the listener call is marshalled back
			// through the dispatcher.
			Dispatcher.RunBackgroundOperation(() =>
			{
				RunNavigationRequest(requestData, listener);
			});
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Unrestricted exception handling of asynchronous Task")]
		private void RunNavigationRequest(RequestData requestData, ResponseListener listener = null)
		{
			Guard.ArgumentIsNotNull(requestData, () => requestData);

			// Every exception is caught because nothing above a background operation could observe
			// it; without a listener a failure is dropped silently.
			try
			{
				IResourceResponse response = NavigationService.Navigate(requestData);

				// The listener runs through BeginInvoke, so it is queued on the dispatcher thread
				// and never runs inline with Navigate.
				if (listener != null)
					Dispatcher.BeginInvoke(()=>
					{
						listener(response);
					});
			}
			catch (Exception caught)
			{
				if (listener != null)
				{
					// A failure is reported as a response with no context and error metadata, so
					// listeners check MetaData instead of catching.
					IResourceResponse response = new ResourceResponse()
						{ 
							Context = null,
							MetaData = ResponseData.CreateError(caught)
						};

					Dispatcher.BeginInvoke(()=>
						{
							listener(response); 
						});
				}
			}
		}

		private void EnsureNavigationData()
		{
			// NavigationData is set by the hosting environment when the peer is bound; until then
			// every navigation entry point throws InvalidOperationException.
			if (NavigationData == null)
			{
				String message = String.Format(
					CultureInfo.InvariantCulture,
					"The view model peer for {0} has not been bound to its environment and is not operable.",
					typeof(INavigationContext));

				throw new InvalidOperationException(message);
			}
		}
		#endregion

		#region IPanelContext

		/// <summary>
		/// Gets or sets the panel in which the resource shall be rendered.
		/// </summary>
		/// <value>The panel in which the resource shall be rendered.</value>
		public virtual IPanelEnvironment Panel { get; set; }

		/// <summary>
		/// Gets source route which this resource created by.
		/// </summary>
		public IRoute SourceRoute
		{
			get 
			{
				// Reading SourceRoute on an unbound peer throws rather than returning null.
				EnsureNavigationData();
				return NavigationData.SourceRoute;
			}
		}

		#endregion
	}
}
