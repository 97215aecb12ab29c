namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Renderer.PanelManagement;

    #endregion

    /// <summary>
    /// Provides a helper for managing an IPanelHosted instance using resource ID keys as a proxy for
    /// navigation.
    /// </summary>
    public class ChildResourceHelper : ObservableObject
    {
        /// <summary>
        /// The hosted view model.
        /// </summary>
        private readonly IPanelHosted viewModel;

        /// <summary>
        /// The resource name of the child navigation item shown in the hosted panel, or null if nothing is shown.
        /// </summary>
        private string childResourceName;

        /// <summary>
        /// Storage for actions.
        /// </summary>
        private Dictionary<string, SlotHelper> slotActions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildResourceHelper"/> class.
        /// </summary>
        /// <param name="viewModel">
        /// The view model.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="viewModel"/> is null.
        /// </exception>
        public ChildResourceHelper(IPanelHosted viewModel)
        {
            // The initial state is read from the panel, so IsOpen starts true when the panel
            // already shows a child.
            Guard.ArgumentIsNotNull(viewModel, () => viewModel);
            slotActions = new Dictionary<string, SlotHelper>();
            this.viewModel = viewModel;
            this.childResourceName = this.ReadCurrentSection();
            this.isOpen = this.childResourceName != null;
        }

        /// <summary>
        /// <see cref="String.ToUpperInvariant"/> the input string, unless it is null (in which case just pass it through).
        /// </summary>
        /// <param name="s">The string.</param>
        /// <returns>The uppercased string, or null if the input was null.</returns>
        private static string UpperAnyInvariant(string s)
        {
            if (s != null)
            {
                s = s.ToUpperInvariant();
            }

            return s;
        }

        internal bool TryGet(string name, out SlotHelper result)
        {
            // Keys are stored upper-cased with the invariant culture, so lookups ignore case, for
            // example "Results" and "RESULTS" find the same slot.
            return slotActions.TryGetValue(UpperAnyInvariant(name), out result);
        }

        public SlotHelper this[string resourceName]
        {
            get
            {
                // The indexer creates a slot on first access, and that slot starts open only if it
                // names the child that is currently shown.
                Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
                SlotHelper dummy;
                if (!slotActions.TryGetValue(UpperAnyInvariant(resourceName), out dummy))
                {
                    dummy = new SlotHelper(UpperAnyInvariant(ChildResourceName) == UpperAnyInvariant(resourceName));
                    slotActions.Add(UpperAnyInvariant(resourceName), dummy);
                }

                return dummy;
            }
        }

        /// <summary>
        /// Asynchronously attempts to re-open the pane in the nominated resource name (which is typically
        /// removed when the management mode changes).
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="callback">Callback.</param>
        /// <returns>False if the resource could not be opened, and no action was taken.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the resournce name is null.</exception>
        public bool TryBeginRestoreChild(string name, AsyncOperationCallback callback = null)
        {
            // Opening the slot is asynchronous; a return of true only means it was asked for, and
            // callback reports when it finishes.
            Guard.ArgumentIsNotNull(name, () => name);
            SlotHelper actions = this[name];
            if (actions.IsOpen)
            {
                viewModel.Panel.BeginShowChildSlot(callback);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the resource name of the child navigation item shown in the hosted panel.
        /// </summary>
        public string ChildResourceName
        {
            get
            {
                return this.childResourceName;
            }

            set
            {
                if (this.childResourceName != value)
                {
                    var oldValue = this.childResourceName;
                    this.childResourceName = value;
                    OnPropertyChanged(() => this.ChildResourceName);

                    // IsOpen is set before the rules run, so Opened and Closed handlers already
                    // see the new state.
                    this.IsOpen = value != null;

                    // When one child replaces another, Closed is raised for the old child before
                    // Opened is raised for the new one.
                    this.ExecuteRules(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Executes the rules for going from <paramref name="oldValue"/> to <paramref name="newValue"/>.
        /// </summary>
        /// <param name="oldValue">
        /// The old value.
        /// </param>
        /// <param name="newValue">
        /// The new value.
        /// </param>
        private void ExecuteRules(string oldValue, string newValue)
        {
            if (oldValue != null)
            {
                var args = new SlotEventArgs(oldValue);
                SlotHelper actions;
                // A slot that was never requested through the indexer gets no per-slot event, but
                // the helper-level event is still raised.
                if (this.TryGet(oldValue, out actions))
                {
                    actions.IsOpen = false;
                    actions.RaiseClosed(this, args);
                }
                this.RaiseClosed(this, args);
            }

            if (newValue != null)
            {
                var args = new SlotEventArgs(newValue);
                SlotHelper actions;
                if (this.TryGet(newValue, out actions))
                {
                    actions.IsOpen = true;
                    actions.RaiseOpened(this, args);
                }
                this.RaiseOpened(this, args);
            }
        }

        /// <summary>
        /// Updates the ChildResourceName and raises property changed notifications.
        /// </summary>
        public void Update()
        {
            // The name is compared case-sensitively here, so a change only in letter case still
            // raises Closed and then Opened for the same slot.
            this.ChildResourceName = this.ReadCurrentSection();
        }

        /// <summary>
        /// Private method to read the current section.
        /// </summary>
        private string ReadCurrentSection()
        {
            string result = null;
            if (this.viewModel.Panel != null)
            {
                PanelSlotContents contents = this.viewModel.Panel.ChildContents;
                if (contents != null && contents.Breadcrumb != null)
                {
                    // The route segment of the breadcrumb is used as the resource name.
                    result = contents.Breadcrumb.RouteNode.Segment;
                }
            }

            return result;
        }

        #region Opened/Closed

        /// <summary>
        /// Fires after one of the reasource panes is opened.
        /// </summary>
        public event EventHandler<SlotEventArgs> Opened;
        /// <summary>
        /// Fires after one of the reasource panes is closed.
        /// </summary>
        public event EventHandler<SlotEventArgs> Closed;

        private void RaiseOpened(object sender, SlotEventArgs args)
        {
            var handler = Opened;
            if (handler != null)
                handler(sender, args);
        }

        private void RaiseClosed(object sender, SlotEventArgs args)
        {
            var handler = Closed;
            if (handler != null)
                handler(sender, args);
        }

        private bool isOpen;
        /// <summary>
        /// Gets a value indicating that the current slot is open (that is, the slot is actually visible).
        /// </summary>
        public bool IsOpen {
            get { return isOpen; }
            private set {
                if (isOpen != value) {
                    isOpen = value;
                    OnPropertyChanged(() => IsOpen);
                }
            }
        }
        #endregion
    }

    public class SlotEventArgs : EventArgs
    {
        internal SlotEventArgs(string resourceName)
        {
            // An empty name throws here, which is why ExecuteRules only builds these arguments for
            // names that are not null.
            Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            this.ResourceName = resourceName;
        }

        /// <summary>
        /// Gets the resource name that uniquely identifies this navigation pane.
        /// </summary>
        public string ResourceName { get; private set; }
    }

    /// <summary>
    /// Provides a class that enapsulates the actions that may be taken when a resource is opened or closed in a resource helper.
    /// </summary>
    public class SlotHelper : ObservableObject 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SlotHelper"/> class.
        /// </summary>
        /// <param name="initialState">The initial state.</param>
        internal SlotHelper(bool initialState)
        {
            // The field is set directly, so no change notification is raised during construction.
            isOpen = initialState;
        }

        /// <summary>
        /// Fires after this navigation item is opened.
        /// </summary>
        public event EventHandler<SlotEventArgs> Opened;
        /// <summary>
        /// Fires after this navigation pane is closed.
        /// </summary>
        public event EventHandler<SlotEventArgs> Closed;

        internal void RaiseOpened(object sender, SlotEventArgs args)
        {
            var handler = Opened;
            if (handler != null)
                handler(sender, args);
        }

        internal void RaiseClosed(object sender, SlotEventArgs args)
        {
            var handler = Closed;
            if (handler != null)
                handler(sender, args);
        }

        private bool isOpen;

        /// <summary>
        /// Gets a value indicating that the current slot is open (that is, the slot is actually visible).
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            internal set
            {
                if (isOpen != value)
                {
                    isOpen = value;
                    OnPropertyChanged(() => IsOpen);
                }
            }
        }
    }
}
