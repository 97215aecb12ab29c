/*
 * Builds the breadcrumb trail for the panel slots and turns clicks on breadcrumb nodes back into
 * panel navigation. BreadcrumbManager walks a PanelSlotList, reuses or creates one BreadcrumbNode
 * per slot, and publishes a new BreadcrumbTrail as ActiveBreadcrumbTrail. Each node it creates
 * gets BeginOnBreadcrumbNavigation as its NavigationAction. A click therefore resolves the node's
 * route and asks the panel manager to move to that slot, with CreateRequestFor building the
 * request for each slot.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	using System;
	using System.Globalization;
	using System.Linq;
	using Telvimex.LabCore.ComponentModel;
	using Telvimex.LabCore.Diagnostics;
	using Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb;



	public class BreadcrumbManager : IBreadcrumbManager, IInternalBreadcrumbManager
	{
		public IBreadcrumbTrail ActiveBreadcrumbTrail { get; private set; }

		internal IPanelManager PanelManager { get; set; }



		public BreadcrumbManager(IPanelManager panelManager)
		{
			this.PanelManager = panelManager;
		}



		/// <summary>
		/// Collects nodes from the start of the list up to and including the first slot that is
		/// both active and expanded. Later slots still get a node cached but stay out of the trail,
		/// and if no active slot is expanded every slot is collected. Example: slots root, Home, A,
		/// B (active, expanded), C give root, Home, A, B. The two leading removals then leave A and
		/// B, with A marked first and B last.
		/// </summary>
		public void UpdateBreadcrumbTrail(PanelSlotList slotList)
		{
			Guard.ArgumentIsNotNull(slotList, () => slotList);

			var activeBreadcrumbTrail = new BreadcrumbTrail();
			var isActiveFound = false;

			foreach(PanelSlot panelSlot in slotList)
			{
				// Nodes are cached on the slot contents, so a slot keeps the same node and its
				// display state across updates.
				var node = panelSlot.Contents.Breadcrumb;

				if(node == null)
				{
					node = new BreadcrumbNode(panelSlot.Node)
						   {
							   NavigationAction =
								   this.BeginOnBreadcrumbNavigation
						   };
					panelSlot.Contents.Breadcrumb = node;
				}

				var visibility = panelSlot.Contents.SlotSettings.Visibility;

				if(!isActiveFound)
				{
					activeBreadcrumbTrail.Add(node);
				}

				// If slot is active and the visibility is expanded, we won't touch any other breadcrumb node
				if(panelSlot.IsActive && visibility == PanelSlotVisibility.Expanded)
				{
					isActiveFound = true;
				}
			}

			// Remove the root node
			if(activeBreadcrumbTrail.Count > 0)
			{
				activeBreadcrumbTrail.RemoveAt(0);
			}

			// Remove "Home"
			if(activeBreadcrumbTrail.Count > 0)
			{
				activeBreadcrumbTrail.RemoveAt(0);
			}

			// Both flags are cleared on every node first because cached nodes can still carry
			// IsFirst or IsLast from an earlier trail; a single remaining node ends up both first
			// and last.
			if(activeBreadcrumbTrail.Count > 0)
			{
				activeBreadcrumbTrail.ForEach(item => item.IsFirst = false);
				activeBreadcrumbTrail.ForEach(item => item.IsLast = false);

				activeBreadcrumbTrail.First().IsFirst = true;
				activeBreadcrumbTrail.Last().IsLast = true;
			}

			// Requires at least one active slot in the list; otherwise First throws
			// InvalidOperationException after the trail is built but before it is assigned.
			activeBreadcrumbTrail.MainPresentationData = slotList.First(x => x.IsActive).Contents.PresentationData;

			// Assign trail
			this.ActiveBreadcrumbTrail = activeBreadcrumbTrail;
		}
        


		/// <summary>
		/// While the panel manager is processing changes nothing happens and the callback is not
		/// invoked. Otherwise the node's route node is resolved to a route and passed to
		/// BeginMoveToSlot with CreateRequestFor as the request factory.
		/// </summary>
		private void BeginOnBreadcrumbNavigation(IBreadcrumbNode node, AsyncOperationCallback callback)
		{
			if(!this.PanelManager.IsProcessingChanges)
			{
				var route = UI.Navigation.Routing.RouteBuilder.ResolveRoute(node.RouteNode);

				this.PanelManager.BeginMoveToSlot(route, this.CreateRequestFor, callback);
			}
		}

		/// <summary>
		/// For an uninitialized slot the parameters come from the panel manager's merged successor
		/// parameters; otherwise the slot's current navigation parameters are reused. The request
		/// targets the route resolved from the slot's own node.
		/// </summary>
		private UI.Navigation.RequestData CreateRequestFor(PanelSlot slot)
		{
			var parameters = (slot.Contents.LifecycleState == LifecycleState.Uninitialized
								  ? this.PanelManager.GetMergedSuccessorParameters(slot)
								  : slot.Contents.NavigationData.Parameters);

			var requestData =
				UI.Navigation.Request
						  .WithParameters(

							  UI.Navigation.Request
										.For(UI.Navigation.Routing.RouteBuilder.ResolveRoute(slot.Node)),
							  parameters
							  );

			return requestData;
		}
	}



	[System.Diagnostics.DebuggerDisplay("Breadcrumb [{HeaderTextWithAdditionalHeaderText}]")]
	public class BreadcrumbNode : ObservableObject, IBreadcrumbNode, IBreadcrumbAutomationInfo
	{
		/// <summary>
		/// The tooltip comes from the route node's description and the header text from its display
		/// name, falling back to its segment when the display name is null. Both are read only
		/// here, so assigning RouteNode later does not change them.
		/// </summary>
		public BreadcrumbNode(UI.Navigation.Routing.RouteNode representedRouteNode)
		{
			Guard.ArgumentIsNotNull(representedRouteNode, () => representedRouteNode);

			this.routeNode = representedRouteNode;

			this.isEnabled = true;
			this.toolTip = this.RouteNode.Description;
			this.headerText = this.RouteNode.DisplayName ?? this.RouteNode.Segment;
		}



		public UI.Navigation.Routing.RouteNode RouteNode
		{
			get
			{
				return this.routeNode;
			}

			set
			{
				Guard.ArgumentIsNotNull(value, () => value);

				this.routeNode = value;
				this.OnPropertyChanged(() => this.RouteNode);
			}
		}
		private UI.Navigation.Routing.RouteNode routeNode;


		public string HeaderText
		{
			get
			{
				return this.headerText;
			}
			set
			{
				this.headerText = value;
				this.OnPropertyChanged(() => this.HeaderText);
				this.OnPropertyChanged(() => this.HeaderTextWithAdditionalHeaderText);
			}
		}
		private string headerText;


		public string AdditionalHeaderText
		{
			get
			{
				return this.additionalHeaderText;
			}

			set
			{
				this.additionalHeaderText = value;
				this.OnPropertyChanged(() => this.AdditionalHeaderText);
				this.OnPropertyChanged(() => this.HeaderTextWithAdditionalHeaderText);
			}
		}
		private string additionalHeaderText;


		/// <summary>
		/// Joins the two parts with no separator under invariant culture: header "Samples" with
		/// additional text " (3)" gives "Samples (3)"; null or empty additional text yields the
		/// header alone.
		/// </summary>
		public string HeaderTextWithAdditionalHeaderText
		{
			get
			{
				if(!string.IsNullOrEmpty(this.AdditionalHeaderText))
				{
					return string.Format(CultureInfo.InvariantCulture, "{0}{1}", this.HeaderText, this.AdditionalHeaderText);
				}

				return this.HeaderText;
			}
		}


		public string ToolTip
		{
			get
			{
				return this.toolTip;
			}
			set
			{
				this.toolTip = value;
				this.OnPropertyChanged(() => this.ToolTip);
			}
		}
		private string toolTip;


		public bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}
			set
			{
				this.isEnabled = value;
				this.OnPropertyChanged(() => this.IsEnabled);
			}
		}
		private bool isEnabled;


		public bool IsFirst
		{
			get
			{
				return this.isFirst;
			}
			set
			{
				this.isFirst = value;
				this.OnPropertyChanged(() => this.IsFirst);
			}
		}
		private bool isFirst;


		public bool IsLast
		{
			get
			{
				return this.isLast;
			}
			set
			{
				this.isLast = value;
				this.OnPropertyChanged(() => this.IsLast);
			}
		}
		private bool isLast;


		public Action<IBreadcrumbNode, AsyncOperationCallback> NavigationAction
		{
			get
			{
				return this.navigationAction;
			}
			set
			{
				this.navigationAction = value;
				this.OnPropertyChanged(() => this.NavigationAction);
			}
		}
		private Action<IBreadcrumbNode, AsyncOperationCallback> navigationAction;



		public string BreadcrumbAutomationId
		{
			get
			{
                if (this.RouteNode == null)
                {
                    return null;
                }

				return this.RouteNode.Segment;
			}
		}
	}



	public class BreadcrumbTrail : System.Collections.Generic.List<IBreadcrumbNode>, IBreadcrumbTrail
	{
		/// <summary>
		/// The add and remove accessors are empty, so subscribing has no effect and the trail
		/// raises no change notification.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        protected virtual void OnPropertyChanged(string propertyName) {}

		public Telvimex.LabCore.UI.Navigation.IPresentationData MainPresentationData { get; set; }
	}
}
