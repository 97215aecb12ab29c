/*
 * Runs panel-manager work on the UI thread pool and reports the outcome through an optional
 * AsyncOperationCallback. RunAsync queues the action, catches any exception it throws and hands
 * that exception, or null, to InvokeCallback. InvokeCallback turns a NavigationCanceledException
 * into a canceled result and anything else into an AsyncOperationResult. NotifyReentrancyError
 * reports a pending transaction the same way.
 */
using System;
using Telvimex.LabCore.UI.Controls.ActionRequesters;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    internal class PanelManagerAsyncHelper
    {
        public static void NotifyReentrancyError(AsyncOperationCallback callback)
        {
            if (callback != null)
            {
                callback(new AsyncOperationResult(new InvalidOperationException("Cannot perform this action because there is a pending GUI panel transaction.")));
            }
        }

        public static void RunAsync(Action action, AsyncOperationCallback callback = null)
        {
            UIThreadPool.QueueUserWorkItem(delegate
                                                  {
                                                      try
                                                      {
                                                          action();
                                                      }
                                                      catch (Exception ex)
                                                      {
                                                          // Returning here keeps the success call below from
                                                          // also running, so each queued action invokes the
                                                          // callback at most once.
                                                          InvokeCallback(callback, ex);
                                                          return;
                                                      }
                                                      InvokeCallback(callback, null);
                                                  });
        }

        internal static void InvokeCallback(AsyncOperationCallback callback, Exception exception)
        {
            if (callback != null)
            {
                // A null exception, meaning success, falls through to the else branch and produces
                // an AsyncOperationResult with no error.
                if (exception is NavigationCanceledException)
                {
                    callback(new AsyncOperationCanceledResult());
                }
                else
                {
                    callback(new AsyncOperationResult(exception));
                }
            }
        }
    }
}
