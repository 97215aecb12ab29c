/*
 * Opens callouts for the ICalloutService requests. Every public overload fills in defaults and
 * calls Open, which turns a hotspot id into a target element, builds a Callout from services taken
 * from the locator and opens it at once. Error callouts wrap a title and body in CalloutContent,
 * and validation callouts hide the close button. Message boxes build a TelvimexMessageBoxViewModel
 * whose visible buttons follow the requested button set and place the box inside the callout. The
 * box's result then goes either to the caller's callback or to closing the callout.
 */
using System;
using Telvimex.LabCore.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.Security;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Controls.Hotspots;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.UI.Shortcuts;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>
    /// Shows callouts: small windows pointing at a target element (given directly or by the id
    /// of a hotspot), for messages, errors, validation errors, message boxes and any content.
    /// </summary>
    public interface ICalloutService
    {
        ICallout ShowCallout(object content, bool isModal);

        /// <summary>Shows a text as callout content (the form <see cref="ShowCallout(object, bool)"/> takes for a string).</summary>
        ICallout ShowCallout(string content, bool isModal);

        ICallout ShowCallout(string annotatedTarget, object content);

        ICallout ShowCallout(string annotatedTarget, object content, bool isModal);

        ICallout ShowCallout(object owner, object content, bool isModal);

        ICallout ShowCallout(string annotatedTarget, object content, CalloutConfiguration configuration);

        ICallout ShowCallout(FrameworkElement target, object content, CalloutConfiguration configuration);

        ICallout ShowErrorCallout(string annotatedTarget, string title, object content);

        ICallout ShowErrorCallout(FrameworkElement target, string title, object content);

        /// <summary>Shows the validation error of an input element; the element's validation strategy shows and hides it.</summary>
        ICallout ShowValidationCallout(FrameworkElement element, object errorContent, bool isModal);

        ICallout ShowMessageBox(object content, string title, TelvimexMessageBoxButton button, EventHandler<TelvimexMessageBoxEventArgs> callback, string annotatedTarget, bool isModal);

        ICallout ShowMessageBox(object content, string title, TelvimexMessageBoxButton button, EventHandler<TelvimexMessageBoxEventArgs> callback, FrameworkElement target, bool isModal);
    }

    /// <summary>The callout service: opens a <see cref="Callout"/> for each request.</summary>
    public class CalloutManager : ICalloutService
    {
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// The locator is kept for every later Open call, which resolves the callout's services
        /// from it on each request rather than here at construction.
        /// </summary>
        public CalloutManager(IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            this.serviceLocator = serviceLocator;
        }

        public ICallout ShowCallout(string content, bool isModal)
        {
            // The cast picks the object overload; without it, overload resolution would choose
            // this same string method and recurse without end.
            return ShowCallout((object)content, isModal);
        }

        public ICallout ShowCallout(object content, bool isModal)
        {
            return Open(null, null, content, new CalloutConfiguration { IsModal = isModal });
        }

        public ICallout ShowCallout(string annotatedTarget, object content)
        {
            return Open(annotatedTarget, null, content, new CalloutConfiguration());
        }

        public ICallout ShowCallout(string annotatedTarget, object content, bool isModal)
        {
            return Open(annotatedTarget, null, content, new CalloutConfiguration { IsModal = isModal });
        }

        public ICallout ShowCallout(object owner, object content, bool isModal)
        {
            // An owner that is not a FrameworkElement becomes a null target, so the callout opens
            // without an element to point at.
            return Open(null, owner as FrameworkElement, content, new CalloutConfiguration { IsModal = isModal });
        }

        public ICallout ShowCallout(string annotatedTarget, object content, CalloutConfiguration configuration)
        {
            // A null configuration is replaced by a default one; a configuration that is given is
            // used as is, and Open later writes its HotspotId.
            return Open(annotatedTarget, null, content, configuration ?? new CalloutConfiguration());
        }

        public ICallout ShowCallout(FrameworkElement target, object content, CalloutConfiguration configuration)
        {
            return Open(null, target, content, configuration ?? new CalloutConfiguration());
        }

        public ICallout ShowErrorCallout(string annotatedTarget, string title, object content)
        {
            return Open(annotatedTarget, null, new CalloutContent { Header = title, Body = content }, new CalloutConfiguration());
        }

        public ICallout ShowErrorCallout(FrameworkElement target, string title, object content)
        {
            return Open(null, target, new CalloutContent { Header = title, Body = content }, new CalloutConfiguration());
        }

        public ICallout ShowValidationCallout(FrameworkElement element, object errorContent, bool isModal)
        {
            // A null error becomes an empty string, so the callout always gets content; the close
            // button is hidden.
            return Open(null, element, errorContent ?? string.Empty, new CalloutConfiguration { IsModal = isModal, IsCloseButtonVisible = false });
        }

        public ICallout ShowMessageBox(object content, string title, TelvimexMessageBoxButton button, EventHandler<TelvimexMessageBoxEventArgs> callback, string annotatedTarget, bool isModal)
        {
            return ShowMessageBox(content, title, button, callback, annotatedTarget, null, isModal);
        }

        public ICallout ShowMessageBox(object content, string title, TelvimexMessageBoxButton button, EventHandler<TelvimexMessageBoxEventArgs> callback, FrameworkElement target, bool isModal)
        {
            return ShowMessageBox(content, title, button, callback, null, target, isModal);
        }

        /// <summary>
        /// Shared by both public message box overloads, each of which passes only one of
        /// annotatedTarget and target, with the other null.
        /// </summary>
        private ICallout ShowMessageBox(object content, string title, TelvimexMessageBoxButton button, EventHandler<TelvimexMessageBoxEventArgs> callback, string annotatedTarget, FrameworkElement target, bool isModal)
        {
            Guard.ArgumentIsNotNull(content, () => content);
            var viewModel = new TelvimexMessageBoxViewModel { Content = content };
            // OKCancel and YesNo both show the confirm/cancel pair, YesNoCancel shows the
            // commit/rollback/cancel set and SaveDiscardCancel its own set. Any other value falls
            // back to the single confirm button.
            switch (button)
            {
                case TelvimexMessageBoxButton.OKCancel:
                case TelvimexMessageBoxButton.YesNo:
                    viewModel.ConfirmCancelButtonVisible = true;
                    break;
                case TelvimexMessageBoxButton.YesNoCancel:
                    viewModel.CommitRollbackCancelButtonVisible = true;
                    break;
                case TelvimexMessageBoxButton.SaveDiscardCancel:
                    viewModel.SaveDiscardCancelButtonVisible = true;
                    break;
                default:
                    viewModel.ConfirmButtonVisible = true;
                    break;
            }
            var box = new TelvimexMessageBox { DataContext = viewModel };
            // The close button is hidden, so the callout is left through the box's own buttons;
            // the title becomes the callout header and the box its body.
            var callout = Open(annotatedTarget, target, new CalloutContent { Header = title, Body = box }, new CalloutConfiguration { IsModal = isModal, IsCloseButtonVisible = false });
            if (callback != null)
            {
                // Yes and No are the confirm and cancel buttons of the two-button box.
                EventHandler<TelvimexMessageBoxEventArgs> handler = callback;
                // For YesNo the callback is wrapped so that it sees Yes and No. A Confirm or Ok
                // result is rewritten to Yes, and Cancel to No, before the callback runs; for
                // example, pressing the confirm button delivers Yes. Any other result passes
                // through unchanged, and the event args object itself is modified.
                if (button == TelvimexMessageBoxButton.YesNo)
                {
                    handler = (sender, e) =>
                    {
                        if (e.Result == TelvimexMessageBoxReturnValue.Confirm || e.Result == TelvimexMessageBoxReturnValue.Ok)
                        {
                            e.Result = TelvimexMessageBoxReturnValue.Yes;
                        }
                        else if (e.Result == TelvimexMessageBoxReturnValue.Cancel)
                        {
                            e.Result = TelvimexMessageBoxReturnValue.No;
                        }
                        callback(sender, e);
                    };
                }
                // The view model, the callout and the chosen handler are handed together to a
                // CalloutCallbackHandler; the new object is not stored here.
                new CalloutCallbackHandler(viewModel, callout, handler);
            }
            else
            {
                // Without a callback, a close request from the box's view model simply closes the
                // callout.
                viewModel.CloseRequest += (sender, e) => callout.Close();
            }
            return callout;
        }

        private ICallout Open(string annotatedTarget, FrameworkElement target, object content, CalloutConfiguration configuration)
        {
            // A null or empty hotspot id skips the lookup. Otherwise the id is written into the
            // configuration, and an explicitly passed target takes priority over the hotspot found
            // by that id.
            if (!string.IsNullOrEmpty(annotatedTarget))
            {
                configuration.HotspotId = annotatedTarget;
                target = target ?? HotspotManager.TryGet(annotatedTarget);
            }
            // The busy service and the callout registration are fetched with TryResolve and may be
            // missing. The blocking service, the principal container and the shortcut manager are
            // fetched with Resolve.
            var callout = new Callout(
                serviceLocator,
                serviceLocator.Resolve<IUIBlockingService>(),
                serviceLocator.TryResolve<IBusyService>(),
                serviceLocator.Resolve<IPrincipalContainer>(),
                serviceLocator.TryResolve<ICalloutRegistration>(),
                serviceLocator.Resolve<IGlobalShortcutManager>(),
                configuration);
            // The callout is opened before it is returned, so callers receive a callout already
            // opened at its target.
            callout.Open(target, content);
            return callout;
        }
    }
}
