namespace Telvimex.LabCore.UI.Renderer.Notifications
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;

    using Telvimex.LabCore.UI.Renderer.Events;

    /// <summary>Provides basic notification on shell level.</summary>
    public class ShellNotifier : IShellNotifier
    {
        /// <summary>Occurs when the shell is firing its restart action.</summary>
        public event EventHandler ShellRestarting;

        /// <summary>Method to raise ShellRestarting Event.</summary>
        protected internal virtual void OnShellRestarting()
        {
            // Copied to a local so an unsubscribe on another thread between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = this.ShellRestarting;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
