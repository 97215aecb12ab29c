/*
 * Exposes the on-screen keyboard to the view: the current layout descriptor, the key view models
 * built for it, a label object for special keys, commands for closing and for switching to the
 * numeric keypad, and a few display flags. The key view models and the KeyboardStateManager are
 * created together from the factory and disposed together. A layout change reported by the key
 * models disposes the old pair and builds a new one for the new descriptor. The special key label
 * culture is a static setting on KeyLabels, so it is set before the keys are rebuilt. Dispose
 * stops listening for layout changes, releases sticky keys and disposes the current pair.
 */
namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels
{
    using System;
    using System.Windows.Input;
    using Telvimex.LabCore.ComponentModel;
    using Telvimex.LabCore.UI.Configuration;
    using Telvimex.LabCore.UI.Parameterization.Mapping;
    using Telvimex.LabCore.UI.Services.VirtualKeyboard;

    /// <summary>
    /// Represents a keyboard ViewModel.
    /// </summary>
    public class KeyboardViewModel : ObservableObject, IKeyboardViewModel, IDisposable
    {
        private readonly IKeyboardDependencyFactory factory;

        private readonly IVirtualKeyboardService virtualKeyboardService;

        /// <summary>
        /// One KeyLabels instance is created on the first read of SpecialKeyLabels and never
        /// replaced, so after a culture change only the property notification makes bindings read
        /// it again.
        /// </summary>
        private readonly Lazy<KeyLabels> specialKeyLabels = new Lazy<KeyLabels>(() => new KeyLabels());

        private readonly IKeyModels keyModels;

        /// <summary>
        /// Not readonly, because it is replaced through the KeyboardDescriptor setter when the key
        /// models report a new layout.
        /// </summary>
        private IKeyboardLayoutDescriptor keyboardDescriptor;

        private bool disposed;

        private IKeyboardStateManager keyboardStateManager;

        private bool isNumericKeypadShown;

        private bool isKeyboardSwitchAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardViewModel" /> class.
        /// </summary>
        /// <param name="factory">The factory for creating the dependencies of the view model.</param>
        /// <param name="virtualKeyboardService">Service to access the virtual keyboard.</param>
        /// <param name="keyModels">The virtual keyboard model.</param>
        public KeyboardViewModel(IKeyboardDependencyFactory factory, IVirtualKeyboardService virtualKeyboardService, IKeyModels keyModels)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull(factory, () => factory);
            Telvimex.LabCore.Guard.ArgumentIsNotNull(virtualKeyboardService, () => virtualKeyboardService);
            Telvimex.LabCore.Guard.ArgumentIsNotNull(keyModels, () => keyModels);
            // The layout is required because InitializeKeys passes it straight to the state
            // manager.
            Telvimex.LabCore.Guard.ArgumentIsNotNull(keyModels.KeyboardLayout, "keyModels.KeyboardLayoutDescriptor");

            this.factory = factory;
            this.virtualKeyboardService = virtualKeyboardService;
            this.keyboardDescriptor = keyModels.KeyboardLayout;
            this.keyModels = keyModels;

            this.keyModels.LayoutChanged += KeyModelsLayoutChanged;
            // KeyLabels.Culture is static, so this setting applies to every reader of KeyLabels.
            KeyLabels.Culture = this.keyboardDescriptor.SpecialKeyLabelCulture;

            InitializeKeys();
        }

        /// <summary>
        /// The culture is set before the descriptor so that the labels announced by the setter
        /// already use the new culture.
        /// </summary>
        private void KeyModelsLayoutChanged(object sender, KeyboardLayoutChangedEventArgs args)
        {
            KeyLabels.Culture = args.KeyboardLayout.SpecialKeyLabelCulture;
            KeyboardDescriptor = args.KeyboardLayout;
        }

        /// <summary>
        /// The view models must exist before the state manager, which reads their state and
        /// attaches handlers to them when it is created.
        /// </summary>
        private void InitializeKeys()
        {
            KeyViewModels = this.factory.CreateKeyViewModels();
            this.keyboardStateManager = this.factory.CreateKeyboardStateManager(this.keyboardDescriptor, KeyViewModels);
        }

        /// <summary>
        /// The manager is disposed first so it removes its handlers and links while the view models
        /// are still alive.
        /// </summary>
        private void CleanupKeys()
        {
            this.keyboardStateManager.Dispose();
            KeyViewModels.Dispose();
        }

        /// <inheritdoc/>
        public IKeyViewModels KeyViewModels { get; private set; }

        /// <inheritdoc/>
        public virtual object SpecialKeyLabels
        {
            get { return this.specialKeyLabels.Value; }
        }

        /// <inheritdoc/>
        public IKeyboardLayoutDescriptor KeyboardDescriptor
        {
            get
            {
                return this.keyboardDescriptor;
            }

            private set
            {
                Telvimex.LabCore.Guard.ArgumentIsNotNull(value, "value");
                // This is a reference comparison, so assigning the same descriptor instance
                // rebuilds nothing and raises no notification.
                if (this.keyboardDescriptor != value)
                {
                    CleanupKeys();
                    this.keyboardDescriptor = value;
                    InitializeKeys();
                    // SpecialKeyLabels is announced because its culture may have changed with the
                    // layout.
                    OnPropertyChanged(() => SpecialKeyLabels);
                    OnPropertyChanged(() => KeyViewModels);
                    OnPropertyChanged(() => KeyboardDescriptor);
                }
            }
        }

        /// <inheritdoc/>
        public ICommand CloseCommand
        {
            get
            {
                // A new DelegateCommand is created on each read.
                return new DelegateCommand(() => this.virtualKeyboardService.HideVirtualKeyboardIfNeeded());
            }
        }

        /// <inheritdoc/>
        public ICommand ToggleKeyboardCommand
        {
            get
            {
                // Flips IsNumericKeypadShown, which raises a change notification whenever the flip
                // takes effect.
                return new DelegateCommand(() => IsNumericKeypadShown = !IsNumericKeypadShown);
            }
        }

        /// <inheritdoc/>
        public bool IsNumericKeypadShown
        {
            get
            {
                return this.isNumericKeypadShown;
            }

            set
            {
                if (this.isNumericKeypadShown != value)
                {
                    this.isNumericKeypadShown = value;
                    OnPropertyChanged(() => IsNumericKeypadShown);
                }
            }
        }

        /// <inheritdoc/>
        public bool IsKeyboardSwitchAvailable
        {
            get
            {
                return this.isKeyboardSwitchAvailable;
            }

            set
            {
                // Unlike IsNumericKeypadShown, this raises PropertyChanged on every assignment,
                // even when the value is unchanged.
                this.isKeyboardSwitchAvailable = value;
                OnPropertyChanged(() => IsKeyboardSwitchAvailable);
            }
        }

        /// <inheritdoc/>
        public static bool IsVirtualKeyboardToggleButtonVisible
        {
            get
            {
                // The global interaction mode is read on each access, and no change notification
                // is raised for this property.
                return InteractionModeMapping.Instance.InteractionMode == InteractionModeKind.Virtual;
            }
        }

        /// <inheritdoc/>
        public void ReleaseStickyKeys()
        {
            // InvokePress is called on each sticky key that is currently pressed, and keys not
            // pressed are skipped.
            foreach (var key in KeyViewModels.StickyKeys)
            {
                if (key.IsPressed)
                {
                    key.InvokePress();
                }
            }
        }

        /// <summary>
        /// Releases all the resources used by this <see cref="KeyboardViewModel" /> instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An object is being disposed, so the unmanaged resources are released (finalizer).
        /// </summary>
        ~KeyboardViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The layout handler is removed first so that a layout change cannot rebuild
                    // the keys during teardown. Sticky keys are released before the view models
                    // are disposed.
                    this.keyModels.LayoutChanged -= KeyModelsLayoutChanged;
                    ReleaseStickyKeys();
                    CleanupKeys();
                }

                this.disposed = true;
            }
        }
    }
}
