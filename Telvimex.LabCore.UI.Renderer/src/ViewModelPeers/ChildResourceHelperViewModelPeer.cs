/*
 * Exposes a ChildResourceHelper, created with this peer as its context, and forwards child name,
 * open state, restore requests and slot notifications to it. The helper is refreshed when the
 * surrounding changes and when a member panel is assigned. Slot helpers are wrapped and cached per
 * resource name. Opened and Closed subscribe to the helper only while someone listens, and
 * re-raise its events with this peer as sender.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

using Telvimex.LabCore.Activities;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Modeling;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.ViewModelPeers.Internal;
using Telvimex.LabCore.UI.Renderer.ViewModels;
using Telvimex.LabCore.UI.ViewModelInteraction;

namespace Telvimex.LabCore.UI.Renderer.ViewModelPeers
{
    /// <summary> The view model peer of the <see cref="ChildResourceHelper"/> class. </summary>
    public class ChildResourceHelperViewModelPeer : ObservableObject, INavigationListener, IChildResourceBindingHelper,
                                                    IPanelHosted, IChildResourceHelperContext, IViewModelPeer
    {
        private IPanelEnvironment panel;
        /// <summary>
        /// Keeps the null check together with the delegate combine or remove for Opened and Closed,
        /// so the helper is subscribed at most once.
        /// </summary>
        private readonly object syncObj = new object();
        /// <summary>
        /// Slot helper wrappers keyed by resource name, created lazily on the first indexer read.
        /// </summary>
        private Dictionary<string, ISlotHelper> cache;

        /// <summary> Initializes a new instance of the <see cref="ChildResourceHelperViewModelPeer"/> class. </summary>
        public ChildResourceHelperViewModelPeer()
        {
            // Created here so every member that delegates to ChildResourceHelper finds it set.
            ChildResourceHelper = new ChildResourceHelper(this);
        }

        #region ChildResourceHelper

        /// <summary> Provides helper methods and properties for opening child drilldown. The behavior uses
        ///   <see cref="Panel.ChildResourceName"/> as the model name or <see cref="ChildResourceName"/>
        ///   as the child name if the associated <see cref="Panel"/> is a detached panel. </summary>
        /// <value> The child-resource helper. </value>
        public ChildResourceHelper ChildResourceHelper { get; private set; }

        #endregion

        #region INavigationListener

        /// <summary>
        /// Navigation notifications other than OnSurroundingChanged do nothing; the helper is
        /// refreshed only there and in the Panel setter.
        /// </summary>
        public void OnNavigatedTo()
        {
        }

        public void OnNavigatedFrom()
        {
        }

        public void OnNavigatingTo()
        {
        }

        public void OnSurroundingChanged()
        {
            this.ChildResourceHelper.Update();
        }

        public IActivity GetOnNavigatingFromActivity()
        {
            return Activity.DoNothing();
        }

        #endregion

        #region IChildResourceBindingHelper

        /// <summary> Gets the drilldown selection binding. </summary>
        /// <param name="resourceName"> Thename of the child resource. </param>
        /// <returns> A <see cref="Binding"/> object representing the drilldown selection that can be
        ///   using for navigation. </returns>
        public virtual Binding GetDrilldownSelectionBinding(string resourceName)
        {
            // Uses WPF indexer path syntax into the helper, so resourceName "Orders" gives
            // ChildResourceHelper[Orders].IsOpen.
            var result = new Binding(string.Format(CultureInfo.InvariantCulture, "ChildResourceHelper[{0}].IsOpen", resourceName));
            // With this peer as Source, the path resolves against its ChildResourceHelper property
            // and not against the target's DataContext.
            result.Source = this;
            return result;
        }

        #endregion

        #region IPanelHosted Members

        public IPanelEnvironment Panel
        {
            get { return this.panel; }
            set
            {
                this.panel = value;
                // The helper is updated only for panels whose IsMember is true; any other panel is
                // stored without an update.
                if (this.Panel.IsMember)
                {
                    this.ChildResourceHelper.Update();
                }
            }
        }

        #endregion

        #region IChildResourceHelperContext members

        public ISlotHelper this[string resourceName]
        {
            get
            {
                this.cache = this.cache ?? new Dictionary<string, ISlotHelper>();
                ISlotHelper entry;
                if (this.cache.TryGetValue(resourceName, out entry))
                {
                    return entry;
                }

                // On a miss, the helper's own slot for that name is wrapped once and stored, so
                // later reads return the same wrapper instance.
                var helper = new SlotHelperWrapper(this.ChildResourceHelper[resourceName]);
                this.cache.Add(resourceName, helper);
                return helper;
            }
        }

        public string ChildResourceName
        {
            get { return this.ChildResourceHelper.ChildResourceName; }
            set { this.ChildResourceHelper.ChildResourceName = value; }
        }

        /// <summary> Gets a value indicating whether the detached child panel slot open. </summary>
        /// <value> <c>true</c> if open, <c>false</c> if not. </value>
        public bool IsOpen
        {
            get { return this.ChildResourceHelper.IsOpen; }
        }

        public bool TryBeginRestoreChild(string name, AsyncOperationCallback callback = null)
        {
            return this.ChildResourceHelper.TryBeginRestoreChild(name, callback);
        }

        /// <summary>
        /// Outside subscribers to Opened; while it is null this peer is not subscribed to the
        /// helper's Opened event.
        /// </summary>
        private EventHandler<SlotChangedEventArgs> opened;

        public event EventHandler<SlotChangedEventArgs> Opened
        {
            add
            {
                lock (this.syncObj)
                {
                    // On the first subscriber, hook the helper before combining, so its event is
                    // forwarded only while there are listeners.
                    if (this.opened == null)
                    {
                        this.ChildResourceHelper.Opened += this.OnOpened;
                    }

                    this.opened += value;
                }
            }
            remove
            {
                lock (this.syncObj)
                {
                    this.opened -= value;
                    // When the last subscriber is removed, detach from the helper so it no longer
                    // holds a reference to this peer through OnOpened.
                    if (this.opened == null)
                    {
                        this.ChildResourceHelper.Opened -= this.OnOpened;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lazy subscription scheme as Opened, applied to the helper's Closed event.
        /// </summary>
        private EventHandler<SlotChangedEventArgs> closed;

        public event EventHandler<SlotChangedEventArgs> Closed
        {
            add
            {
                lock (this.syncObj)
                {
                    if (this.closed == null)
                    {
                        this.ChildResourceHelper.Closed += this.OnClosed;
                    }

                    this.closed += value;
                }
            }
            remove
            {
                lock (this.syncObj)
                {
                    this.closed -= value;
                    if (this.closed == null)
                    {
                        this.ChildResourceHelper.Closed -= this.OnClosed;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the delegate before the null check, then re-raises the event with this peer as
        /// sender and the slot's ResourceName.
        /// </summary>
        private void OnOpened(object sender, SlotEventArgs e)
        {
            var handler = this.opened;
            if (handler != null)
            {
                handler(this, new SlotChangedEventArgs(e.ResourceName));
            }
        }

        private void OnClosed(object sender, SlotEventArgs e)
        {
            var handler = this.closed;
            if (handler != null)
            {
                handler(this, new SlotChangedEventArgs(e.ResourceName));
            }
        }

        #endregion
    }
}
