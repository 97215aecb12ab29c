using System;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.ViewModelInteraction;

namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers {
	/// <summary>
	/// Provides a common base class for view model peers, allowing access to the <see cref="IPanelContext"/>.
	/// </summary>
	public class PanelEnvironmentViewModelPeer : 
		IViewModelPeer, 
		IPanelContext,
		IPanelHosted,
		INavigationListener
	{        
        /// <summary>
        /// Values set before a panel is attached are buffered here and pushed to the breadcrumb on
        /// the first OnNavigatedTo.
        /// </summary>
        private string breadcrumbHeaderText;
        private string breadcrumbAdditionalHeaderText;

        /// <summary>
        /// Separate flags let an explicit null assignment be replayed, which a null check on the
        /// text alone could not tell from "never set".
        /// </summary>
        private bool breadcrumbHeaderTextInitialized;
        private bool breadcrumbAdditionalHeaderTextInitialized;

		#region IPanelContext members

		/// <summary>
		/// Gets or sets the breadcrumb header text of the panel.
		/// </summary>
		/// <value>The breadcrumb header text of the panel.</value>
		public string BreadcrumbHeaderText
		{
			get
			{
				// With a panel attached the breadcrumb is the source of truth; the buffered field
				// is read only while unbound.
				if (Panel != null)
				{
					return Panel.Breadcrumb.HeaderText;
				}
				else
				{
					return breadcrumbHeaderText;
				}
			}
			set
			{
				// Writing through and buffering together means the value survives even if the
				// panel is replaced before navigation completes.
				if (Panel != null) {
					Panel.Breadcrumb.HeaderText = value;
				}

                // Set on every assignment, so the buffered value is pushed again on the next
                // OnNavigatedTo even when a panel was already present.
                breadcrumbHeaderTextInitialized = true;
                breadcrumbHeaderText = value;
			}
		}

		/// <summary>
		/// Gets or sets the breadcrumb additional header text of the panel.
		/// </summary>
		/// <value>The breadcrumb additional header text of the panel.</value>
		public string BreadcrumbAdditionalHeaderText
		{
			get
			{
				if (Panel != null)
				{
					return Panel.Breadcrumb.AdditionalHeaderText;
				}
				else
				{
					return breadcrumbAdditionalHeaderText;
				}
			}
			set
			{
				if (Panel != null) 
				{
					Panel.Breadcrumb.AdditionalHeaderText = value;
				}

                // Same buffering rule as the header text: the flag marks a pending value to apply
                // on arrival.
                breadcrumbAdditionalHeaderTextInitialized = true;
                breadcrumbAdditionalHeaderText = value;
			}
		}

		/// <summary>
		/// Gets the view model of the child panel.
		/// </summary>
		/// <value>The view model of the child panel.</value>
		public object ChildViewModel
		{
			get
			{
				if (Panel != null)
				{
					return Panel.ChildViewModel;
				}

				// An unbound peer reports no child rather than throwing; every state getter below
				// likewise falls back to null or false.
				return null;
			}
		}

		/// <summary>
		/// Gets the view model of the parent panel.
		/// </summary>
		/// <value>The view model of the parent panel.</value>
		public object ParentViewModel
		{
			get
			{
				if (Panel != null)
				{
					return Panel.ParentViewModel;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the steplist of the child panel.
		/// </summary>
		/// <value>The steplist of the child panel.</value>
		public PanelSlotContents ChildContents
		{
			get
			{
				if (Panel != null)
				{
					return Panel.ChildContents;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the steplist of the parent panel.
		/// </summary>
		/// <value>The steplist of the parent panel.</value>
		public PanelSlotContents ParentContents
		{
			get
			{
				if (Panel != null)
				{
					return Panel.ParentContents;
				}

				return null;
			}
		}
        
		/// <summary>
		/// Gets the steplist of the current panel.
		/// </summary>
		/// <value>The steplist of the current panel.</value>
		public PanelSlotContents Contents
		{
			get
			{
				if (Panel != null)
				{
					return Panel.Contents;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the panel has a open child panel.
		/// </summary>
		/// <value>A value indicating whether the panel has a open child panel.</value>
		public bool HasChild
		{
			get
			{
				if (Panel != null)
				{
					return Panel.HasChild;
				}

				return false;
			}
		}
        
		/// <summary>
		/// Gets a value indicating whether the panel has a parent panel.
		/// </summary>
		/// <value>A value indicating whether the panel has a parent panel.</value>
		public bool HasParent
		{
			get
			{
				if (Panel != null)
				{
					return Panel.HasParent;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the panel is currently processing a navigating.
		/// </summary>
		/// <value>A value indicating whether the panel is currently processing a navigating.</value>
		public bool IsProcessingChanges
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsProcessingChanges;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the panel is currently being closed.
		/// </summary>
		/// <value>A value indicating whether the panel is currently being closed.</value>
		public bool IsClosing
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsClosing;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the panel is member of the
		/// active panel stack.
		/// </summary>
		/// <value>A value indicating whether the panel is member of the
		/// active panel stack.</value>
		public bool IsMember
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsMember;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this is the current active panel.
		/// </summary>
		/// <value>A value indicating whether this is the current active panel.</value>
		public bool IsActive
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsActive;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this is the parent panel of the current active panel.
		/// </summary>
		/// <value>A value indicating whether this is the parent panel of the current active panel.</value>
		public bool IsParentActive
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsParentActive;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this is the child panel of the current active panel.
		/// </summary>
		/// <value>A value indicating whether this is the child panel of the current active panel.</value>
		public bool IsChildActive
		{
			get
			{
				if (Panel != null)
				{
					return Panel.IsChildActive;
				}

				return false;
			}
		}

        /// <summary>
        /// Tries to write a value to the channel of the child slot.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="value">The value to write.</param>
        /// <param name="channelKey">The identifier of the channel to which to write the value.</param>
        /// <returns>true, iff the value could be written</returns>
		public bool TryWriteChildChannel<T>(T value, string channelKey = "")
		{
			// Returns false without a panel, so callers cannot tell "no panel" from "channel
			// refused the value".
			return Panel != null ? Panel.TryWriteChildChannel(value, channelKey) : false;
		}

        /// <summary>
        /// Tries the read a value from the channel of the child slot.
        /// </summary>
        /// <typeparam name="T">The type expected of the returned value.</typeparam>
        /// <param name="value">The value read from the channel.</param>
        /// <param name="channelKey">The identifier of the channel which to read the value from.</param>
        /// <returns>true, iff the value could be read</returns>
		public bool TryReadChildChannel<T>(out T value, string channelKey = "")
		{
			if (Panel == null)
			{
				// The out parameter must be assigned on every path, so default(T) is returned
				// alongside false.
				value = default(T);
				return false;
			}

			return Panel.TryReadChildChannel(out value, channelKey);
		}

        /// <summary>
        /// Tries to write a value to the channel of the parent slot.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="value">The value to write.</param>
        /// <param name="channelKey">The identifier of the channel to which to write the value.</param>
        /// <returns>true, iff the value could be written</returns>
		public bool TryWriteParentChannel<T>(T value, string channelKey = "")
		{
			return Panel != null ? Panel.TryWriteParentChannel(value, channelKey) : false;
		}

        /// <summary>
        /// Tries the read a value from the channel of the parent slot.
        /// </summary>
        /// <typeparam name="T">The type expected of the returned value.</typeparam>
        /// <param name="value">The value read from the channel.</param>
        /// <param name="channelKey">The identifier of the channel which to read the value from.</param>
        /// <returns>true, iff the value could be read</returns>
		public bool TryReadParentChannel<T>(out T value, string channelKey = "")
		{
			if (Panel == null)
			{
				value = default(T);
				return false;
			}

			return Panel.TryReadParentChannel(out value, channelKey);
		}

		/// <summary>
		/// Tries the begin the process of navigating to the child panel.
		/// </summary>
		/// <param name="callback">The callback method to be invoked after the navigation finished.</param>
		/// <returns>true, if navigating to the child panel is possible.</returns>
		public bool TryBeginShowChildSlot(AsyncOperationCallback callback = null)
		{
			// The Try variant reports false for a missing panel, whereas BeginShowChildSlot throws
			// through EnsurePanel.
			return Panel != null ? Panel.TryBeginShowChildSlot(callback) : false;
		}

		/// <summary>
		/// Starts the process of closing the slot.
		/// </summary>
		/// <param name="doMoveUp">true, if after closing the parent shall by activated; otherwise, false.</param>
		/// <param name="isJournaled">true, if the operation shall be recorded in the history; otherwise, false.</param>
		/// <param name="callback">The callback method to be invoked after the operation finished.</param>
		public void BeginCloseSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null)
		{
			// Slot commands have no meaningful fallback, so an unbound peer throws instead of
			// silently ignoring the request.
			EnsurePanel();
			Panel.BeginCloseSlot(doMoveUp, isJournaled, callback);
		}

		/// <summary>
		/// Starts the process of closing the child slot.
		/// </summary>
		/// <param name="doMoveUp">true, if after closing the child the parent shall be activated; otherwise, false.</param>
		/// <param name="isJournaled">true, if the operation shall be recorded in the history; otherwise, false.</param>
		/// <param name="callback">The callback method to be invoked after the operation finished.</param>
		public void BeginCloseChildSlot(bool doMoveUp, bool isJournaled = true, AsyncOperationCallback callback = null)
		{
			EnsurePanel();
			Panel.BeginCloseChildSlot(doMoveUp, isJournaled, callback);
		}

		/// <summary>
		/// Collapse the slot.
		/// </summary>
		public void CollapseSlot()
		{
			EnsurePanel();
			Panel.CollapseSlot();
		}

		/// <summary>
		/// Expand the slot.
		/// </summary>
		public void ExpandSlot()
		{
			EnsurePanel();
			Panel.ExpandSlot();
		}

		/// <summary>
		/// Called when the slot start maximize.
		/// </summary>
		public void MaximizeSlot()
		{
			EnsurePanel();
			Panel.MaximizeSlot();
		}

		/// <summary>
		/// Starts the process of navigating to the parent panel.
		/// </summary>
		/// <param name="callback">The callback method to be invoked after the navigation finished.</param>
		public void BeginShowParentSlot(AsyncOperationCallback callback = null)
		{
			EnsurePanel();
			Panel.BeginShowParentSlot(callback);
		}

		/// <summary>
		/// Starts the process of showing the child slot.
		/// </summary>
		/// <param name="callback">The callback method to be invoked after the slot show shows.</param>
		public void BeginShowChildSlot(AsyncOperationCallback callback = null)
		{
			EnsurePanel();
			Panel.BeginShowChildSlot(callback);
		}

		/// <summary>
		/// Starts the process of showing the slot.
		/// </summary>
		/// <param name="callback">The callback method to be invoked after the slot show finished.</param>
		public void BeginShowSlot(AsyncOperationCallback callback = null)
		{
			EnsurePanel();
			Panel.BeginShowSlot(callback);
		}

		#endregion

		#region IPanelHosted interface implementation

		/// <summary>
		/// Gets or sets the <see cref="IPanelEnvironment"/> in which the resource has been got activated.
		/// </summary>
		/// <value>The <see cref="IPanelEnvironment"/> in which the resource runs.</value>
		public IPanelEnvironment Panel
		{
			get;
			set;
		}

		private void EnsurePanel()
		{
			if (Panel == null)
			{
				throw new InvalidOperationException("The panel cannot be accessed.");
			}
		}

		#endregion
        
		#region INavigationListener interface implementation
		
		/// <summary>
		/// Invoked when the resource got drilled through.
		/// </summary>
		public void OnNavigatedTo()
        {
            // Applies any breadcrumb text set while unbound, then clears the buffer so it is
            // pushed only once; this assumes Panel has been set by now.
            if (this.breadcrumbHeaderTextInitialized)
            {
                this.Panel.Breadcrumb.HeaderText = this.breadcrumbHeaderText;
                // Clearing both field and flag lets later getters read straight from the panel
                // without a stale fallback.
                this.breadcrumbHeaderText = null;
                this.breadcrumbHeaderTextInitialized = false;
            }

            if (this.breadcrumbAdditionalHeaderTextInitialized)
            {
                this.Panel.Breadcrumb.AdditionalHeaderText = this.breadcrumbAdditionalHeaderText;
                this.breadcrumbAdditionalHeaderText = null;
                this.breadcrumbAdditionalHeaderTextInitialized = false;
            }
        }

		/// <summary>
		/// Invoked when the resource got drilled away.
		/// </summary>
		public void OnNavigatedFrom()
		{
		}

		/// <summary>
		/// Invoked when the <see cref="IPanelEnvironment"/> is navigating to this resource.
		/// </summary>
		public void OnNavigatingTo()
		{
		}

		#endregion

		#region INavigationListener Members

		/// <summary>
		/// Invoked when something in the surrounding (structure, environment, etc.) changed.
		/// </summary>
		public void OnSurroundingChanged()
		{
		}

		/// <summary>
		/// Invoked when the instance is navigating away
		/// </summary>
		public IActivity GetOnNavigatingFromActivity()
		{
			// No exit work by default, matching the navigation peer's behaviour.
			return Activity.DoNothing();
		}

		#endregion
	}
}
