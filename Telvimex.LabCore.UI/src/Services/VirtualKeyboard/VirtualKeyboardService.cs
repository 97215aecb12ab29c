using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Events;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Services.VirtualKeyboard
{
    /// <summary>What the on-screen keyboard is asked to do: show itself for a target, or hide.</summary>
    public class ShowVirtualKeyboardEventData
    {
        public ShowVirtualKeyboardEventData(bool showVirtualKeyboard, DependencyObject target)
        {
            ShowVirtualKeyboard = showVirtualKeyboard;
            Target = target;
        }

        public bool ShowVirtualKeyboard { get; private set; }

        /// <summary>The input element the keys go to; null where none is given.</summary>
        public DependencyObject Target { get; private set; }
    }

    /// <summary>Asks the on-screen keyboard to show or hide.</summary>
    public class ShowVirtualKeyboardEvent : CompositeEvent<ShowVirtualKeyboardEventData>
    {
        public ShowVirtualKeyboardEvent(IDispatcher dispatcher, IExceptionHandler exceptionHandler)
            : base(dispatcher, exceptionHandler)
        {
        }
    }

    /// <summary>What the process the UI runs in allows.</summary>
    public interface IExecutionEnvironment
    {
        /// <summary>Whether the process runs in a browser's protected mode, where it cannot send keys to other windows.</summary>
        bool IsProtectedModeProcess { get; }

        /// <summary>Whether the on-screen keyboard can send its keys.</summary>
        bool SupportsVirtualKeyboard();
    }

    /// <summary>The environment of a WPF process: browser-hosted applications run in protected mode.</summary>
    public class ExecutionEnvironment : IExecutionEnvironment
    {
        public bool IsProtectedModeProcess
        {
            get { return BrowserInteropHelper.IsBrowserHosted; }
        }

        public bool SupportsVirtualKeyboard()
        {
            return !IsProtectedModeProcess;
        }
    }

    /// <summary>
    /// Shows and hides the on-screen keyboard by publishing <see cref="ShowVirtualKeyboardEvent"/>.
    /// It is enabled by default in the touch interaction modes.
    /// </summary>
    public class VirtualKeyboardService : IVirtualKeyboardService
    {
        private readonly ShowVirtualKeyboardEvent showVirtualKeyboardEvent;

        public VirtualKeyboardService(IEventAggregator eventAggregator)
        {
            Guard.ArgumentIsNotNull(eventAggregator, () => eventAggregator);
            showVirtualKeyboardEvent = eventAggregator.GetEvent<ShowVirtualKeyboardEvent>();
            var mode = InteractionModeMapping.Instance.InteractionMode;
            IsEnabled = mode != InteractionModeKind.Standard && mode != InteractionModeKind.MouseKeyboard;
        }

        public bool IsEnabled { get; set; }

        public bool IsKeyboardVisible { get; private set; }

        public bool KeyboardHidingSelectablePerUser { get; set; }

        public bool KeyboardLayoutSelectablePerUser { get; set; }

        public virtual void ShowVirtualKeyboardIfNeeded(FrameworkElement element)
        {
            if (IsEnabled)
            {
                Show(element);
            }
        }

        public virtual void HideVirtualKeyboardIfNeeded()
        {
            if (IsEnabled && IsKeyboardVisible)
            {
                Hide();
            }
        }

        public void ShowVirtualKeyboardIndependentOfOptions()
        {
            Show(Keyboard.FocusedElement as DependencyObject);
        }

        public void HideVirtualKeyboardIndependentOfOptions()
        {
            Hide();
        }

        /// <summary>
        /// Makes the input language of the layout (the identifier begins with the hexadecimal
        /// language id, e.g. "0407:00000407") the current input language.
        /// </summary>
        public void SetKeyboardLayout(string keyboardLayoutId)
        {
            Guard.ArgumentIsNotNull(keyboardLayoutId, () => keyboardLayoutId);
            var languageId = keyboardLayoutId.Split(':')[0];
            var culture = new CultureInfo(int.Parse(languageId, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            InputLanguageManager.Current.CurrentInputLanguage = culture;
        }

        protected void Show(DependencyObject target)
        {
            IsKeyboardVisible = true;
            showVirtualKeyboardEvent.Publish(new ShowVirtualKeyboardEventData(true, target));
        }

        protected void Hide()
        {
            IsKeyboardVisible = false;
            showVirtualKeyboardEvent.Publish(new ShowVirtualKeyboardEventData(false, null));
        }
    }
}
