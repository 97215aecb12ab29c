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
        /// <summary>Whether the button is the first of the trail (its style has no separator before it).</summary>
        public static readonly DependencyProperty IsFirstProperty =
            DependencyProperty.Register("IsFirst", typeof(bool), typeof(BreadcrumbButton), new FrameworkPropertyMetadata(false));

        /// <summary>Whether the button is the last of the trail (the current position).</summary>
        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.Register("IsLast", typeof(bool), typeof(BreadcrumbButton), new FrameworkPropertyMetadata(false));

        static BreadcrumbButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadcrumbButton), new FrameworkPropertyMetadata(typeof(BreadcrumbButton)));
        }

        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }

        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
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

namespace Telvimex.LabCore.UI.Controls.ShellControls
{
    /// <summary>What a view tells its panel: the caption of the panel header and the header content shown when the view is a portlet.</summary>
    public static class TelvimexView
    {
        public static readonly DependencyProperty HeaderCaptionProperty =
            DependencyProperty.RegisterAttached("HeaderCaption", typeof(string), typeof(TelvimexView), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty PortletHeaderProperty =
            DependencyProperty.RegisterAttached("PortletHeader", typeof(object), typeof(TelvimexView), new FrameworkPropertyMetadata(null));

        public static string GetHeaderCaption(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (string)element.GetValue(HeaderCaptionProperty);
        }

        public static void SetHeaderCaption(DependencyObject element, string value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(HeaderCaptionProperty, value);
        }

        public static object GetPortletHeader(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return element.GetValue(PortletHeaderProperty);
        }

        public static void SetPortletHeader(DependencyObject element, object value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(PortletHeaderProperty, value);
        }
    }
}

namespace Telvimex.LabCore.Reporting.UI
{
    using Telvimex.LabCore.Filter;

    // Stand-in for the report engine's print interaction: no report engine ships with the
    // framework, so saving a report as PDF reports that it is not supported.
    /// <summary>The print interaction used when no report engine registered its own.</summary>
    public class DefaultPrintInteraction : IPrintInteraction
    {
        public void SaveAsPdf(string reportName, FilterCriteria filterCriteria, AsyncOperationCallback callback, string reportDisplayName)
        {
            Guard.ArgumentIsNotNull(callback, () => callback);
            callback(new AsyncOperationResult(new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "The report '{0}' cannot be saved: no report engine is installed.", reportDisplayName ?? reportName))));
        }
    }

    // Stand-in for the report engine's print preview: it keeps the shown state and tells its
    // changes, but renders nothing, as no report engine ships with the framework.
    /// <summary>The print preview interaction used when no report engine registered its own.</summary>
    public class DefaultPrintPreviewInteraction : IPrintPreviewInteraction
    {
        public event EventHandler PrintPreviewChanged;

        public bool IsShown { get; private set; }

        public void Show(string reportName, string reportDisplayName)
        {
            SetShown(true);
        }

        public void Show(string reportName, FilterCriteria filterCriteria, string reportDisplayName)
        {
            SetShown(true);
        }

        public void Show(string reportName, bool collapsePortletOnWorkflowFinished, string reportDisplayName)
        {
            SetShown(true);
        }

        public void Show(string reportName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished, string reportDisplayName)
        {
            SetShown(true);
        }

        public void Show(string reportName, FilterCriteria filterCriteria, bool collapsePortletOnWorkflowFinished, string reportDisplayName, string watermark)
        {
            SetShown(true);
        }

        public void Hide()
        {
            SetShown(false);
        }

        private void SetShown(bool shown)
        {
            if (IsShown == shown)
            {
                return;
            }
            IsShown = shown;
            var handler = PrintPreviewChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
