using Telvimex.LabCore.Security;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Renderer.Portlets
{
    /// <summary>
    /// ViewModel for <see cref="ToggleVirtualKeyboardView"/>
    /// </summary>
    public class ToggleVirtualKeyboardViewModel
    {
        /// <summary>
        /// The <see cref="IVirtualKeyboardService"/>
        /// </summary>
        private readonly IVirtualKeyboardService virtualKeyboardService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleVirtualKeyboardViewModel"/> class.
        /// </summary>
        /// <param name="virtualKeyboardService">The virtual keyboard service.</param>
        /// <param name="personalSettingsManager">The personal settings manager.</param>
        public ToggleVirtualKeyboardViewModel(IVirtualKeyboardService virtualKeyboardService, IPersonalSettingsManager personalSettingsManager)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNull( virtualKeyboardService, () => virtualKeyboardService);
            Telvimex.LabCore.Guard.ArgumentIsNotNull(personalSettingsManager, () => personalSettingsManager);
            
            this.virtualKeyboardService = virtualKeyboardService;
        }

        /// <summary>
        /// Gets the enabled state of the virtual keyboard service.
        /// </summary>
        public bool VirtualKeyboardPortletIsHidden
        {
            get
            {
                return virtualKeyboardService.IsEnabled;
            }
        }

        /// <summary>
        /// Read from the service on every access. This class raises no change notification, so
        /// bindings see a new value only when they re-evaluate.
        /// </summary>
        public bool IsVirtualKeyboardVisible
        {
            get
            {
                return this.virtualKeyboardService.IsKeyboardVisible;
            }
        }

        /// <summary>
        /// Toggles based on the visibility at call time: a visible keyboard is hidden, otherwise it
        /// is shown.
        /// </summary>
        public void HandleKeyboard()
        {
            if (this.IsVirtualKeyboardVisible)
            {
                this.virtualKeyboardService.HideVirtualKeyboardIndependentOfOptions();
            }
            else
            {
                this.virtualKeyboardService.ShowVirtualKeyboardIndependentOfOptions();
            }
        }

        /// <summary>
        /// Command for the <see cref="ToggleVirtualKeyboardView"/> "Click" Button.
        /// </summary>
        public ICommand ToggleVirtualKeyboardClickCommand
        {
            get
            {
                // A new command is created on every read of this property, so each binding gets
                // its own instance.
                return new DelegateCommand(HandleKeyboard);
            }
        }
    }
}
