using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI
{
    /// <summary>Tells whether code runs inside a visual designer rather than the application.</summary>
    public static class Designer
    {
        private static bool? isDesignMode;

        public static bool IsDesignMode
        {
            get
            {
                if (!isDesignMode.HasValue)
                {
                    isDesignMode = (bool)DependencyPropertyDescriptor
                        .FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement))
                        .Metadata.DefaultValue;
                }
                return isDesignMode.Value;
            }
        }
    }

    /// <summary>Remembers the root element that had the focus last, so the focus can go back to it (e.g. after a busy phase).</summary>
    public interface IFocusListener
    {
        Control LastFocusedRootElement { get; set; }
    }

    /// <summary>Keeps the last focused root element.</summary>
    public class FocusListener : IFocusListener
    {
        public Control LastFocusedRootElement { get; set; }
    }

    /// <summary>The version of the operating system the program runs on.</summary>
    public static class OperatingSystemVersion
    {
        /// <summary>Windows 10 (version 10.0) or later.</summary>
        public static bool IsWindows10OrHigher
        {
            get
            {
                var os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version.Major >= 10;
            }
        }
    }

    /// <summary>The keys the on-screen keyboard offers for an input control.</summary>
    public enum VirtualKeyboardMode
    {
        Text,
        Numeric
    }

    /// <summary>Attached options an input control gives the on-screen keyboard.</summary>
    public static class VirtualKeyboardOptions
    {
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.RegisterAttached("Mode", typeof(VirtualKeyboardMode), typeof(VirtualKeyboardOptions), new FrameworkPropertyMetadata(VirtualKeyboardMode.Text, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty DisableModeSwitchingByUserProperty =
            DependencyProperty.RegisterAttached("DisableModeSwitchingByUser", typeof(bool), typeof(VirtualKeyboardOptions), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static VirtualKeyboardMode GetMode(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (VirtualKeyboardMode)element.GetValue(ModeProperty);
        }

        public static void SetMode(DependencyObject element, VirtualKeyboardMode value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(ModeProperty, value);
        }

        public static bool GetDisableModeSwitchingByUser(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (bool)element.GetValue(DisableModeSwitchingByUserProperty);
        }

        public static void SetDisableModeSwitchingByUser(DependencyObject element, bool value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(DisableModeSwitchingByUserProperty, value);
        }
    }
}

namespace Telvimex.LabCore.UI
{
    /// <summary>Attached identity of a view: a unique id (e.g. to store its settings under) and a version.</summary>
    public static class ViewId
    {
        public static readonly DependencyProperty UniqueIdProperty =
            DependencyProperty.RegisterAttached("UniqueId", typeof(string), typeof(ViewId), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnUniqueIdChanged));

        public static readonly DependencyProperty VersionProperty =
            DependencyProperty.RegisterAttached("Version", typeof(string), typeof(ViewId), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetUniqueId(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (string)element.GetValue(UniqueIdProperty);
        }

        public static void SetUniqueId(DependencyObject element, string value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(UniqueIdProperty, value);
        }

        /// <summary>The view the id is set on (not the ones that inherit it) holds the id in the <see cref="ViewIdManager"/>.</summary>
        private static void OnUniqueIdChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (DependencyPropertyHelper.GetValueSource(element, UniqueIdProperty).BaseValueSource != BaseValueSource.Local)
            {
                return;
            }
            if (e.OldValue != null)
            {
                ViewIdManager.Instance.Unregister((string)e.OldValue);
            }
            if (e.NewValue != null)
            {
                ViewIdManager.Instance.Register((string)e.NewValue, element);
            }
        }

        public static string GetVersion(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            return (string)element.GetValue(VersionProperty);
        }

        public static void SetVersion(DependencyObject element, string value)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            element.SetValue(VersionProperty, value);
        }
    }
}
