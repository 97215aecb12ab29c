/*
 * Builds the on-screen keyboard control and keeps it in step with whichever input target asks for
 * it. InitializeKeyboardControl checks the execution environment, sets the starting layout, builds
 * a dependency factory and the keyboard view model, creates the view, and subscribes
 * RefreshVirtualKeyboard to the show-keyboard event; if the environment or key models are missing,
 * it returns a null keyboard view instead. A show event weakly remembers the target, syncs the
 * layout, refreshes key states, applies the target's mode and starts listening for layout changes.
 * A hide event writes the current mode back to the target, forgets it, stops listening and
 * releases sticky keys. Dispose undoes the subscriptions.
 */
namespace Telvimex.LabCore.UI.Renderer.VirtualKeyboard
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;

    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard;
    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Models;
    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;
    using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.Views;
    using Telvimex.LabCore.UI.Services.VirtualKeyboard;
    using Telvimex.LabCore.Events;
    using Telvimex.LabCore.Security;
    using Telvimex.LabCore.Tracing;

    /// <summary>
    /// Default implementation of the virtual keyboard wrapper.
    /// </summary>
    public class DefaultVirtualKeyboardWrapper : VirtualKeyboardWrapper, IDisposable
    {
        readonly IExecutionEnvironment executionEnvironment;
        /// <summary>
        /// In this class the value is first read in InitializeKeyboardControl, and only after the
        /// environment reports virtual keyboard support.
        /// </summary>
        readonly Lazy<IKeyboardInputSystem> keyboardInputSystem;
        readonly IPersonalSettingsManager personalSettingsManager;
        /// <summary>
        /// Created once in the constructor and handed to the dependency factory, so every key model
        /// built from it shares this single timer.
        /// </summary>
        readonly IDispatcherTimer keyRepetitionTimer;
        readonly IVirtualKeyboardService virtualKeyboardService;
        readonly ShowVirtualKeyboardEvent showVirtualKeyboardEvent;
        /// <summary>
        /// Built here rather than injected; the same instance is passed to the dependency factory
        /// so all keys see one shared modifier state.
        /// </summary>
        readonly IReadWriteModifierStateModel modifierStateModel;
        readonly IInputLanguageMonitor inputLanguageMonitor;

        /// <summary>
        /// Stays null unless InitializeKeyboardControl completed the supported path; Dispose uses
        /// it to tell whether subscriptions were made.
        /// </summary>
        SubscriptionToken subscriptionToken;

        IKeyboardDependencyFactory keyboardDependencyFactory;

        bool disposed;
        /// <summary>
        /// Null while the keyboard is hidden or when the show event carried no target;
        /// SaveCurrentLayoutToTarget also handles a reference whose Target has become null.
        /// </summary>
        private Telvimex.LabCore.WeakReference<DependencyObject> currentTarget;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultVirtualKeyboardWrapper"/> class.
        /// </summary>
        /// <param name="executionEnvironment">The execution environment.</param>
        /// <param name="keyboardInputSystem">The keyboard input system.</param>
        /// <param name="inputLanguageMonitor">The input language monitor.</param>
        /// <param name="personalSettingsManager">The Personal Settings Manager.</param>
        /// <param name="virtualKeyboardService">The virtual keyboard service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="dispatcherTimer">A function that returns a <see cref="IDispatcherTimer"/>.</param>
        public DefaultVirtualKeyboardWrapper(
            IExecutionEnvironment executionEnvironment,
            Lazy<IKeyboardInputSystem> keyboardInputSystem,
            IInputLanguageMonitor inputLanguageMonitor,
            IPersonalSettingsManager personalSettingsManager,
            IVirtualKeyboardService virtualKeyboardService,
            IEventAggregator eventAggregator,
            Func<IDispatcherTimer> dispatcherTimer)
        {
            this.modifierStateModel = new ModifierStateModel();

            Guard.ArgumentIsNotNull(executionEnvironment, () => executionEnvironment);
            Guard.ArgumentIsNotNull(keyboardInputSystem, () => keyboardInputSystem);
            Guard.ArgumentIsNotNull(inputLanguageMonitor, () => inputLanguageMonitor);
            Guard.ArgumentIsNotNull(personalSettingsManager, () => personalSettingsManager);
            Guard.ArgumentIsNotNull(virtualKeyboardService, () => virtualKeyboardService);
            Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
            Guard.ArgumentIsNotNull(dispatcherTimer, () => dispatcherTimer);

            this.executionEnvironment = executionEnvironment;
            this.inputLanguageMonitor = inputLanguageMonitor;
            this.keyboardInputSystem = keyboardInputSystem;
            this.personalSettingsManager = personalSettingsManager;
            this.virtualKeyboardService = virtualKeyboardService;
            // The factory is called only once, so the same timer serves the whole lifetime of the
            // wrapper.
            this.keyRepetitionTimer = dispatcherTimer();

            // Resolved once so that Dispose unsubscribes from the same event instance that
            // InitializeKeyboardControl subscribed to.
            this.showVirtualKeyboardEvent = eventAggregator.GetEvent<ShowVirtualKeyboardEvent>();
        }

        /// <summary>
        /// Gets the keyboard view model.
        /// </summary>
        /// <value>The keyboard view model.</value>
        public IKeyboardViewModel KeyboardViewModel
        {
            // Null until InitializeKeyboardControl takes the supported path;
            // RefreshVirtualKeyboard and SetKeybordMode dereference it, so they must not run
            // before that.
            get;
            set;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DefaultVirtualKeyboardWrapper"/> class.
        /// </summary>
        ~DefaultVirtualKeyboardWrapper()
        {
            // Passes false so that only the disposed flag is set and no other managed objects are
            // touched from the finalizer.
            this.Dispose(false);
        }

        /// <summary>
        /// Attached when the keyboard is shown and detached on hide and in Dispose, so layout
        /// changes are followed only while the keyboard is open.
        /// </summary>
        private void KeyboardInputSystemKeyboardLayoutChanged(object sender, KeyboardLayoutChangedEventArgs e)
        {
            this.UpdateKeyboardLayout(e.KeyboardLayout);
        }
        
        private void UpdateKeyboardLayout(IKeyboardLayoutDescriptor currentKeyboardLayout)
        {
            Tracer.Debug("Switching keyboard layout to '{0}'.", currentKeyboardLayout.Id);
            // Replacing the layout on the shared key models changes what every key shows and
            // sends.
            this.keyboardInputSystem.Value.KeyModels.KeyboardLayout = currentKeyboardLayout;
        }

        /// <summary>
        /// Runs on the publishing thread, as requested when subscribing. Saving the target comes
        /// first so that the later hide can write the mode back to it. RefreshKeyStates runs after
        /// the layout sync, so it acts on the current layout.
        /// </summary>
        internal void RefreshVirtualKeyboard(ShowVirtualKeyboardEventData eventData)
        {
            if (eventData.ShowVirtualKeyboard)
            {
                this.SaveCurrentTarget(eventData.Target);
                this.UpdateKeyboardLayoutToCurrentLayout();
                this.keyboardInputSystem.Value.KeyModels.RefreshKeyStates();
                this.SetKeybordMode(eventData.Target);

                this.inputLanguageMonitor.KeyboardLayoutChanged += this.KeyboardInputSystemKeyboardLayoutChanged;
            }
            else
            {
                // This must happen before currentTarget is cleared; otherwise the mode the user
                // left the keyboard in could not be stored on the target.
                this.SaveCurrentLayoutToTarget();
                this.currentTarget = null;
                this.inputLanguageMonitor.KeyboardLayoutChanged -= this.KeyboardInputSystemKeyboardLayoutChanged;
                // Clearing latched modifiers on hide keeps them from carrying over to the next
                // target.
                this.KeyboardViewModel.ReleaseStickyKeys();
            }
        }

        /// <summary>
        /// A null target, or one with no mode set, leaves the current mode unchanged. A null target
        /// also makes mode switching available, because GetDisableModeSwitchingByUser returns false
        /// for it.
        /// </summary>
        internal void SetKeybordMode(DependencyObject target)
        {
            VirtualKeyboardMode? desiredMode = GetDesiredMode(target);

            if (desiredMode.HasValue)
            {
                SwitchKeyboardMode(desiredMode);
            }

            bool disableModeSwitching = GetDisableModeSwitchingByUser(target);
            // Example: a target with DisableModeSwitchingByUser set to true gives
            // IsKeyboardSwitchAvailable = false, which hides the user's mode switch.
            this.KeyboardViewModel.IsKeyboardSwitchAvailable = !disableModeSwitching;
        }

        private static bool GetDisableModeSwitchingByUser(DependencyObject target)
        {
            return target != null ? VirtualKeyboardOptions.GetDisableModeSwitchingByUser(target) : false;
        }

        private void UpdateKeyboardLayoutToCurrentLayout()
        {
            var currentKeyboardLayout = this.inputLanguageMonitor.CurrentKeyboardLayout;
            // Layouts are compared by PlatformCode only, so the layout is reassigned, and the
            // change logged, only when the platform layout actually differs.
            if (!currentKeyboardLayout.PlatformCode.Equals(this.keyboardInputSystem.Value.KeyModels.KeyboardLayout.PlatformCode))
            {
                this.UpdateKeyboardLayout(currentKeyboardLayout);
            }
        }

        /// <summary>
        /// Only Numeric and Text are accepted; any other value throws ArgumentException. The caller
        /// passes a value only when HasValue is true, so null does not reach here from
        /// SetKeybordMode.
        /// </summary>
        private void SwitchKeyboardMode(VirtualKeyboardMode? virtualKeyboardMode)
        {
            Tracer.Debug("Switching VirtualKeyboardMode to '{0}'.", virtualKeyboardMode);
            switch (virtualKeyboardMode)
            {
                case VirtualKeyboardMode.Numeric:
                    this.KeyboardViewModel.IsNumericKeypadShown = true;
                    break;
                case VirtualKeyboardMode.Text:
                    this.KeyboardViewModel.IsNumericKeypadShown = false;
                    break;
                default:
                    throw new ArgumentException(string.Format("Unknown keyboard of type {0}", virtualKeyboardMode), "virtualKeyboardMode");
            }
        }

        private void SaveCurrentLayoutToTarget()
        {
            // Nothing is written when no target was saved or when the weakly held target is no
            // longer available.
            if (this.currentTarget != null)
            {
                DependencyObject target = this.currentTarget.Target;
                if (target != null)
                {
                    // The keypad state is stored as Numeric or Text in the target's mode property.
                    // GetDesiredMode reads this back through VirtualKeyboardOptions.GetMode on the
                    // next show, so the target reopens in the mode it was left in.
                    if (this.KeyboardViewModel.IsNumericKeypadShown)
                    {
                        target.SetValue(VirtualKeyboardOptions.ModeProperty, VirtualKeyboardMode.Numeric);
                    }
                    else
                    {
                        target.SetValue(VirtualKeyboardOptions.ModeProperty, VirtualKeyboardMode.Text);
                    }
                }
            }
        }

        private static VirtualKeyboardMode? GetDesiredMode(DependencyObject target)
        {
            return target != null ? VirtualKeyboardOptions.GetMode(target) : (VirtualKeyboardMode?)null;
        }

        private void SaveCurrentTarget(DependencyObject target)
        {
            // A null target is stored as null rather than as an empty weak reference, which keeps
            // the null check in SaveCurrentLayoutToTarget meaningful.
            this.currentTarget = target != null
                ? new Telvimex.LabCore.WeakReference<DependencyObject>(target)
                : null;
        }

        private void ApplyKeyboardLayoutOnOperatingSystem()
        {
            // The operating system layout is changed only when the user's personal settings name a
            // layout.
            if (this.personalSettingsManager.KeyboardLayoutId != null)
            {
                this.virtualKeyboardService.SetKeyboardLayout(this.personalSettingsManager.KeyboardLayoutId);
            }
        }

        /// <summary>
        /// Initializes the keyboard control.
        /// </summary>
        /// <returns>Screen keyboard.</returns>
        public override FrameworkElement InitializeKeyboardControl()
        {
            FrameworkElement keyboardVisual;
            // When this returns false, nothing in the keyboard input system is touched and the
            // null view is returned.
            if (this.executionEnvironment.SupportsVirtualKeyboard())
            {
                IKeyModels keyModels = this.keyboardInputSystem.Value.KeyModels;

                // Key models can be null for a platform without a keyboard model; that case falls
                // back to the null view.
                if (keyModels != null)
                {
                    // The personal layout is applied before the input language monitor is asked
                    // for the current layout, so that read comes after any change made here.
                    this.ApplyKeyboardLayoutOnOperatingSystem();

                    IKeyboardLayoutDescriptor currentKeyboardLayout = this.inputLanguageMonitor.CurrentKeyboardLayout;

                    Tracer.Debug("Setting initial keyboard layout to '{0}'.", currentKeyboardLayout.Id);
                    keyModels.KeyboardLayout = currentKeyboardLayout;

                    this.keyboardDependencyFactory = this.CreateKeyboardDependencyFactory(
                        this.keyboardInputSystem.Value,
                        this.modifierStateModel,
                        this.virtualKeyboardService,
                        this.keyRepetitionTimer,
                        keyModels);

                    // The view model must exist before CreateKeyboardView, because the view takes
                    // it as its DataContext.
                    this.KeyboardViewModel = this.keyboardDependencyFactory.CreateKeyboardViewModel();
                    keyboardVisual = this.CreateKeyboardView();

                    // Subscribing happens last, once KeyboardViewModel is set, because
                    // RefreshVirtualKeyboard dereferences it. The returned token is kept for
                    // Dispose.
                    this.subscriptionToken = this.showVirtualKeyboardEvent.Subscribe(
                        this.RefreshVirtualKeyboard,
                        ThreadOption.Publisher,
                        true);
                }
                else
                {
                    Tracer.Warning("A virtual keyboard model is not available for this platform. The virtual keyboard is disabled.");

                    keyboardVisual = this.CreateNullKeyboardView();
                }
            }
            else
            {
                // Only the logged reason differs between these branches; in both cases the null
                // view is returned.
                if (this.executionEnvironment.IsProtectedModeProcess)
                {
                    Tracer.Warning("IE is running in protected mode. The virtual keyboard is disabled.");
                }
                else
                {
                    Tracer.Warning("Elevated permissions are not available. The virtual keyboard is disabled.");
                }

                keyboardVisual = this.CreateNullKeyboardView();
            }

            return keyboardVisual;
        }

        /// <summary>
        /// The expression body calls Tracer.Create on every access instead of caching a tracer.
        /// </summary>
        private static ITracer Tracer => Telvimex.LabCore.Tracing.Tracer.Create<DefaultVirtualKeyboardWrapper>();

        /// <summary>
        /// Gets a visual which represents a null keyboard implementation
        /// </summary>
        /// <returns>Null virtual keyboard</returns>
        protected virtual FrameworkElement CreateNullKeyboardView()
        {
            // Derived classes can override this to supply another fallback visual.
            return new NullVirtualKeyboard();
        }

        /// <summary>
        /// Creates a full virtual keyboard with skin "KeyboardChrome".
        /// </summary>
        /// <returns>KeyboardChrome</returns>
        protected virtual FrameworkElement CreateKeyboardView()
        {
            // Binding happens here through the DataContext, so KeyboardViewModel must already be
            // assigned when this is called.
            return new KeyboardChrome { DataContext = this.KeyboardViewModel };
        }

        /// <summary>
        /// Creates the keyboard dependency factory.
        /// </summary>
        /// <param name="keyboardInputSystemParam">The keyboard input system param.</param>
        /// <param name="modifierStateModelParam">The modifier state model param.</param>
        /// <param name="virtualKeyboardServiceParam">The virtual keyboard service param.</param>
        /// <param name="dispatcherTimerParam">The dispatcher timer param.</param>
        /// <param name="keyModelsParam">The key models param.</param>
        /// <returns>
        /// factory
        /// </returns>
        protected virtual IKeyboardDependencyFactory CreateKeyboardDependencyFactory(
            IKeyboardInputSystem keyboardInputSystemParam,
            IReadWriteModifierStateModel modifierStateModelParam,
            IVirtualKeyboardService virtualKeyboardServiceParam,
            IDispatcherTimer dispatcherTimerParam,
            IKeyModels keyModelsParam)
        {
            // Derived classes can override this to supply a different factory, for example in
            // tests; the arguments come straight from InitializeKeyboardControl.
            return new KeyboardDependencyFactory(
                keyboardInputSystemParam,
                modifierStateModelParam,
                virtualKeyboardServiceParam,
                dispatcherTimerParam,
                keyModelsParam);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Indicator if dispose is called directly.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeated calls into no-ops.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The cast requires the keyboard view model to implement IDisposable;
                    // otherwise it throws InvalidCastException.
                    if (this.KeyboardViewModel != null)
                    {
                        ((IDisposable)this.KeyboardViewModel).Dispose();
                    }

                    // A non-null token means initialization completed, so both the show-event
                    // subscription and any layout handler attached on show are removed here.
                    if (this.subscriptionToken != null)
                    {
                        this.inputLanguageMonitor.KeyboardLayoutChanged -= this.KeyboardInputSystemKeyboardLayoutChanged;
                        this.showVirtualKeyboardEvent.Unsubscribe(this.subscriptionToken);
                    }
                }

                // Set on the finalizer path too, so a later call does nothing.
                this.disposed = true;
            }
        }
    }
}
