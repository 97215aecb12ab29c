namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    using ComponentModel;
    using Telvimex.LabCore.UI.Renderer.Branding;
    using Telvimex.LabCore.UI.Renderer.UserAssistance;

    /// <summary>
    /// The view model for the ToolBarAreaControl.
    /// </summary>
    [Export("Telvimex.LabCore.UI.Renderer.Internal")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ToolBarAreaControlViewModel : ObservableObject, IDisposable
    {
        #region Fields

        /// <summary>
        /// The active tool bar item.
        /// </summary>
        private IToolBarItem activeToolBarItem;

        /// <summary>
        /// The is tool bar locked.
        /// </summary>
        private bool isToolBarLocked;

        #endregion

        #region Fields

        /// <summary>
        /// The updater of the tool bar model
        /// </summary>
        private readonly ToolBarModelUpdater updater;

        /// <summary>
        /// The model.
        /// </summary>
        private readonly IToolBarModel toolBarModel;

        /// <summary>
        /// The model that is responsible for locking the tool bar area
        /// </summary>
        private readonly IToolBarLockModel toolBarLockModel;

        /// <summary>
        /// The context visual
        /// </summary>
        private readonly ContextVisual contextVisual;

        /// <summary>
        /// The disposed.
        /// </summary>
        private bool disposed;

        #endregion 

        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarAreaControlViewModel"/> class.
        /// </summary>
        /// <param name="updater">
        /// The updater.
        /// </param>
        /// <param name="toolBarModel">
        /// The model.
        /// </param>
        /// <param name="toolBarLockModel">
        /// The tool bar lock model.
        /// </param>
        /// <param name="contextVisual">
        /// The context visual.
        /// </param>
        /// <param name="brandingToolBarItem">
        /// The branding tool bar item.
        /// </param>
        /// <param name="shellService">
        /// The shell service.
        /// </param>
        [ImportingConstructor]
        public ToolBarAreaControlViewModel(
            [Import("Telvimex.LabCore.UI.Renderer.Internal")] ToolBarModelUpdater updater,
            IToolBarModel toolBarModel,
            [Import("Telvimex.LabCore.UI.Renderer.Internal")] IToolBarLockModel toolBarLockModel,
            ContextVisual contextVisual,
            Lazy<BrandingToolBarItem> brandingToolBarItem,
            IShellService shellService)
        {
            // The updater is stored without a null check, unlike the other arguments.
            Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);
            Guard.ArgumentIsNotNull(toolBarLockModel, () => toolBarLockModel);
            Guard.ArgumentIsNotNull(contextVisual, () => contextVisual);
            Guard.ArgumentIsNotNull(brandingToolBarItem, () => brandingToolBarItem);
            Guard.ArgumentIsNotNull(shellService, () => shellService);

            this.updater = updater;
            // ToList copies the items, so adding the branding item below leaves toolBarModel.Items
            // unchanged.
            this.ToolBarItems = toolBarModel.Items.ToList();
            // The branding item is added only outside multi-workspace mode. Because it is lazy, it
            // is created only in that case.
            if (shellService.InteractionMode != UI.Configuration.InteractionModeKind.MultiWorkspace)
            {
                this.ToolBarItems.Add(brandingToolBarItem.Value);
            }

            this.toolBarModel = toolBarModel;
            this.toolBarLockModel = toolBarLockModel;
            this.contextVisual = contextVisual;

            // Takes the current lock state through the field, so no PropertyChanged is raised
            // during construction.
            this.isToolBarLocked = this.toolBarLockModel.IsLocked;

            // These handlers stay attached until Dispose, so the models keep this instance alive
            // until it is disposed.
            this.toolBarModel.ToolBarStateChanged += this.ToolBarStateChanged;
            this.toolBarLockModel.IsLockedChanged += this.UpdateIsLocked;

            // Picks the first expanded item, then the first item, or null when the model has no
            // items. The search uses the model's items, so the branding item is never picked here.
            // Setting the field directly means the model is not told to expand anything.
            this.activeToolBarItem = this.toolBarModel.Items.FirstOrDefault(s => s.IsExpanded) ?? this.toolBarModel.Items.FirstOrDefault();

            // With a collapsed tool bar, the global area stays empty even if an active item was
            // found.
            this.UpdateActiveGlobalAreaVisual();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tool bar locked.
        /// </summary>
        /// <value>True if the tool bar is locked, otherwise false.</value>
        public bool IsToolBarLocked
        {
            get
            {
                return this.isToolBarLocked;
            }

            private set
            {
                // Raises PropertyChanged only on a real change.
                if (this.isToolBarLocked != value)
                {
                    this.isToolBarLocked = value;
                    this.OnPropertyChanged(() => this.IsToolBarLocked);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public IToolBarItem SelectedItem
        {
            get
            {
                return this.activeToolBarItem;
            }

            set
            {
                // Reference comparison. If SetExpanded raises ToolBarStateChanged, the handler
                // assigns the same item again, and this check stops the cycle.
                if (this.activeToolBarItem != value)
                {
                    this.activeToolBarItem = value;
                    this.OnPropertyChanged(() => this.SelectedItem);
                    // Runs after PropertyChanged, so bindings see the new selection before the
                    // model reacts.
                    this.NotifyToolBarModel(value);
                }
            }
        }

        /// <summary>
        /// Gets the collection of items that are displayed in the tool bar.
        /// </summary>
        /// <value>The collection of items.</value>
        public IList<IToolBarItem> ToolBarItems { get; private set; }

        #endregion

        #region Public Methods and Operators 

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">
        /// If set to <c>true</c> [disposing].
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (!this.disposed)
            {
                // The handlers are removed only on an explicit Dispose call.
                if (disposing)
                {
                    this.toolBarModel.ToolBarStateChanged -= this.ToolBarStateChanged;
                    this.toolBarLockModel.IsLockedChanged -= this.UpdateIsLocked;
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Notifies the tool bar model.
        /// </summary>
        /// <param name="value">The tool bar item to set to the model.</param>
        private void NotifyToolBarModel(IToolBarItem value)
        {
            // A null selection collapses the whole tool bar instead of expanding an item.
            if (value != null)
            {
                this.toolBarModel.SetExpanded(value, true);
            }
            else
            {
                this.toolBarModel.IsToolBarExpanded = false;
            }
        }

        /// <summary>
        /// Updates the visual shown in the global area from the active tool bar item.
        /// </summary>
        private void UpdateActiveGlobalAreaVisual()
        {
            // Content is shown only when an item is active and the tool bar is expanded. Otherwise
            // the area is cleared.
            if (this.activeToolBarItem != null && this.toolBarModel.IsToolBarExpanded)
            {
                this.contextVisual.ActiveGlobalAreaVisual = this.activeToolBarItem.ItemContent;
            }
            else
            {
                this.contextVisual.ActiveGlobalAreaVisual = null;
            }
        }

        /// <summary>
        /// Updates the is locked property for this instance
        /// </summary>
        /// <param name="sender">
        /// The object that triggered the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="IsLockedChangedEventArgs"/> instance containing the event data.
        /// </param>
        private void UpdateIsLocked(object sender, IsLockedChangedEventArgs e)
        {
            this.IsToolBarLocked = e.IsLocked;
        }

        /// <summary>
        /// Called when the model changes the state
        /// </summary>
        /// <param name="sender">
        /// The object that triggered the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="ToolBarStateChangedEventArgs"/> instance containing the event data.
        /// </param>
        private void ToolBarStateChanged(object sender, ToolBarStateChangedEventArgs e)
        {
            // A state with no item leaves the current selection in place. A collapse therefore
            // keeps the last item selected.
            if (e.NewState.ToolBarItem != null)
            {
                this.SelectedItem = e.NewState.ToolBarItem;
            }

            // Runs even when the selection did not change, so expanding or collapsing the same
            // item still refreshes the global area.
            this.UpdateActiveGlobalAreaVisual();
        }

        #endregion

    }
}
