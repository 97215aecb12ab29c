/*
 * Keeps the application's UI culture and keyboard preferences in static fields, which every
 * instance shares; the interface members forward to the static ones. A culture change requested
 * off the UI dispatcher thread is re-posted there. On the UI thread it stores the keyboard
 * settings. It then either wraps the thread culture switch in a localization helper's changing and
 * changed notifications, or switches immediately when no helper resolves. An attached property
 * lets a designer set a culture that is applied only in design mode.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using Telvimex.LabCore.Dispatching;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Localization;
using System.Collections.Generic;

namespace Telvimex.LabCore.Security
{
    public sealed class PersonalSettingsManager : IPersonalSettingsManager
    {
        /// <summary>
        /// Defaults to an empty string; its change handler acts only while the designer is running.
        /// </summary>
        public static readonly DependencyProperty DesignTimeCultureProperty = DependencyProperty.RegisterAttached(
          "DesignTimeCulture", typeof(string), typeof(PersonalSettingsManager), new PropertyMetadata(string.Empty, OnDesignTimeCultureChanged));
        /// <summary>
        /// Captured from whichever thread first initializes the static fields; afterwards only the
        /// culture change methods update it.
        /// </summary>
        private static CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
        private static string keyboardLayoutId;
        private static bool isVirtualKeyboardHidden;

        CultureInfo IPersonalSettingsManager.CurrentUICulture
        {
            get { return CurrentUICulture; }
        }

        string IPersonalSettingsManager.KeyboardLayoutId => keyboardLayoutId;
        bool IPersonalSettingsManager.IsVirtualKeyboardHidden => isVirtualKeyboardHidden;

        void IPersonalSettingsManager.ChangeUICultureAsync(CultureInfo cultureUI, CultureInfo culture, string keyboardLayoutIdParam, bool isVirtualKeyboardHiddenParam, AsyncOperationCallback callback)
        {
            ChangeUICultureAsync(cultureUI, culture, keyboardLayoutIdParam, isVirtualKeyboardHiddenParam, callback);
        }
                  
        public static CultureInfo CurrentUICulture
        {
            get { return currentUICulture; }
        }

        public static string KeyboardLayoutId => keyboardLayoutId;
        public static bool IsVirtualKeyboardHidden => isVirtualKeyboardHidden;

        public static void ChangeUICultureAsync(CultureInfo cultureUI, CultureInfo culture, string keyboardLayoutIdParam, bool isVirtualKeyboardHiddenParam, AsyncOperationCallback callback)
        {
            Guard.ArgumentIsNotNull(cultureUI, () => cultureUI);
            Guard.ArgumentIsNotNull(culture, () => culture);
            Guard.ArgumentIsNotNull(callback, () => callback);

            var dispatcher = UIDispatcher.Instance;

            // Off the UI thread the same call is queued on the dispatcher and this call returns at
            // once; the callback later runs on the UI thread.
            if (!dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(() => ChangeUICultureAsync(cultureUI, culture, keyboardLayoutIdParam, isVirtualKeyboardHiddenParam, callback));
            }
            else
            {
                var handler = TryResolveLocalizationChangeHelper();

                // Keyboard settings are stored before the culture change starts and stay stored
                // even if the activities report an error.
                ChangeKeyboards(keyboardLayoutIdParam, isVirtualKeyboardHiddenParam);

                if (handler != null)
                {
                    var activity = ChangeUICultureActivities(handler, cultureUI, culture);

                    // The callback gets the unwrapped error from the activity context, or null on
                    // success.
                    ActivityRunner.Execute(activity, context => callback(new AsyncOperationResult(context.Error != null ? context.Error.UnwrapUnderlyingException() : null)));
                }
                else
                {
                    // No IoC Container found to resolve handler to notify about changing ui culture
                    currentUICulture = cultureUI;

                    // Change culture and ui culture
                    Thread.CurrentThread.CurrentUICulture = cultureUI;
                    Thread.CurrentThread.CurrentCulture = culture;

                    // Without a helper the callback runs synchronously, before this method
                    // returns.
                    callback(new AsyncOperationResult());

                }
            }
        }

        private static void ChangeKeyboards(string keyboardLayoutIdParam, bool isVirtualKeyboardHiddenParam)
        {
            keyboardLayoutId = keyboardLayoutIdParam;
            isVirtualKeyboardHidden = isVirtualKeyboardHiddenParam;
        }

        public static void ChangeUICultureAsync(CultureInfo cultureUI, CultureInfo culture, AsyncOperationCallback callback)
        {
            ChangeUICultureAsync(cultureUI, culture, keyboardLayoutId, isVirtualKeyboardHidden, callback);
        }

        private static ILocalizationChangeHelper TryResolveLocalizationChangeHelper()
        {
            var returnValue = default(ILocalizationChangeHelper);
            // Null both when no service locator is set and when none resolves, which selects the
            // immediate path above.
            if (ServiceLocator.Current != null)
            {
                returnValue = ServiceLocator.Current.TryResolve<ILocalizationChangeHelper>();
            }

            return returnValue;
        }

        /// <summary>
        /// As an iterator, the culture assignments between the yields run only when the runner
        /// requests the second activity. So the helper is notified before the switch and again
        /// after it.
        /// </summary>
        private static IEnumerable<IActivity> ChangeUICultureActivities(ILocalizationChangeHelper handler, CultureInfo cultureUI, CultureInfo culture)
        {
            yield return new AsyncOperationCallbackActivity(callback => handler.UICultureChangingAsync(cultureUI, callback));

            // Change culture and ui culture
            Thread.CurrentThread.CurrentUICulture = currentUICulture = cultureUI;
            Thread.CurrentThread.CurrentCulture = culture;

            yield return new AsyncOperationCallbackActivity(callback => handler.UICultureChangedAsync(cultureUI, callback));
        }

        public static string GetDesignTimeCulture(DependencyObject dependency)
        {
            Guard.ArgumentIsNotNull(dependency, () => dependency);

            return (string)dependency.GetValue(DesignTimeCultureProperty);
        }

        public static void SetDesignTimeCulture(DependencyObject dependency, string value)
        {
            Guard.ArgumentIsNotNull(dependency, () => dependency);

            dependency.SetValue(DesignTimeCultureProperty, value);
        }

        private static void OnDesignTimeCultureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A fresh DependencyObject is used only to ask whether the designer is running; at run
            // time, changes to this property do nothing.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // A null value becomes an empty name, which CultureInfo maps to the invariant
                // culture; the keyboard is marked not hidden and the result is ignored.
                PersonalSettingsManager.ChangeUICultureAsync(new CultureInfo((string)e.NewValue ?? string.Empty), new CultureInfo((string)e.NewValue ?? string.Empty), keyboardLayoutId, false, result => { });                
            }
        }

    }
}
