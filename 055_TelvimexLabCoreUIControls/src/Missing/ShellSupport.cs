using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;
using Telvimex.LabCore.UI.Controls.Interfaces;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>Marks a view whose scroll bars hide while not in use (on compact touch screens).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AutoHideScrollBarAttribute : Attribute
    {
    }
}

namespace Telvimex.LabCore.UI.Controls.Interfaces
{
    /// <summary>Tells the element that has the keyboard focus.</summary>
    public interface IFocusManager
    {
        object GetFocusedElement();
    }
}

namespace Telvimex.LabCore.UI.Controls.Tools
{
    /// <summary>Hands on to the keyboard focus of WPF.</summary>
    public class FocusManagerForwarder : IFocusManager
    {
        public object GetFocusedElement()
        {
            return Keyboard.FocusedElement;
        }
    }
}

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>The button of one item of a breadcrumb trail.</summary>
    public class BreadcrumbButton : Button
    {
        static BreadcrumbButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadcrumbButton), new FrameworkPropertyMetadata(typeof(BreadcrumbButton)));
        }
    }
}

namespace Telvimex.LabCore.UI.Controls.ShellControls
{
    /// <summary>Presents content as a callout container: callouts of elements inside it stay within its bounds.</summary>
    public class TelvimexCalloutContainerContentPresenter : ContentPresenter, ICalloutContainer
    {
        public Rect BoundingRect
        {
            get { return this.GetBoundingRect(); }
        }

        public bool IsOptional
        {
            get { return false; }
        }
    }
}

namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{
    /// <summary>Follows the input language (keyboard layout) of the system.</summary>
    public interface IInputLanguageMonitor
    {
        /// <summary>The supported layout of the current input language (the first supported one where it has none).</summary>
        IKeyboardLayoutDescriptor CurrentKeyboardLayout { get; }

        event EventHandler<KeyboardLayoutChangedEventArgs> KeyboardLayoutChanged;
    }

    /// <summary>
    /// The input language of WPF (<see cref="InputLanguageManager"/>) as a keyboard layout: the
    /// supported layout whose platform code begins with the language id of the input language.
    /// </summary>
    public class InputLanguageMonitor : IInputLanguageMonitor
    {
        private readonly ISupportedKeyboardLayouts supportedLayouts;
        private EventHandler<KeyboardLayoutChangedEventArgs> keyboardLayoutChanged;

        public InputLanguageMonitor(ISupportedKeyboardLayouts supportedLayouts)
        {
            Guard.ArgumentIsNotNull(supportedLayouts, () => supportedLayouts);
            this.supportedLayouts = supportedLayouts;
        }

        public IKeyboardLayoutDescriptor CurrentKeyboardLayout
        {
            get { return FindLayout(InputLanguageManager.Current.CurrentInputLanguage); }
        }

        public event EventHandler<KeyboardLayoutChangedEventArgs> KeyboardLayoutChanged
        {
            add
            {
                if (keyboardLayoutChanged == null)
                {
                    InputLanguageManager.Current.InputLanguageChanged += OnInputLanguageChanged;
                }
                keyboardLayoutChanged += value;
            }
            remove
            {
                keyboardLayoutChanged -= value;
                if (keyboardLayoutChanged == null)
                {
                    InputLanguageManager.Current.InputLanguageChanged -= OnInputLanguageChanged;
                }
            }
        }

        /// <summary>The layout for the language: matched by the language id (e.g. "0407") the platform code begins with.</summary>
        public IKeyboardLayoutDescriptor FindLayout(CultureInfo inputLanguage)
        {
            var layouts = supportedLayouts.LayoutDescriptors.ToList();
            if (inputLanguage != null)
            {
                var languageId = inputLanguage.KeyboardLayoutId.ToString("x4", CultureInfo.InvariantCulture);
                var match = layouts.FirstOrDefault(l => l.PlatformCode.StartsWith(languageId + ":", StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return match;
                }
            }
            return layouts.FirstOrDefault();
        }

        private void OnInputLanguageChanged(object sender, InputLanguageEventArgs e)
        {
            var layout = FindLayout(e.NewLanguage);
            var handler = keyboardLayoutChanged;
            if (handler != null && layout != null)
            {
                handler(this, new KeyboardLayoutChangedEventArgs(layout));
            }
        }
    }
}
