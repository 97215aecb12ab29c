using System.ComponentModel;
using System.Windows;
using Telvimex.LabCore.UI.Controls.Interfaces;

namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    /// <summary>
    /// Representation of a lightweight window with some special settings.
    /// </summary>
    public interface ICallout
    {
        /// <summary>
        /// Occurs when the <see cref="ICallout" /> is closing.
        /// </summary>
        event System.EventHandler<System.ComponentModel.CancelEventArgs> Closing;

        /// <summary>
        /// Occurs when the <see cref="ICallout"/> has closed.
        /// </summary>
        event System.EventHandler Closed;

        /// <summary>
        /// Closes the <see cref="ICallout" />.
        /// </summary>
        void Close();

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ICallout" /> ...
        ///   <para>... is or to be displayed.</para>
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="ICallout" /> hides if the LabCore Workspace drops into lock.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the <see cref="ICallout" /> hides if the LabCore Workspace drops into lock; otherwise, <c>false</c>.
        /// </value>
        bool HideOnLock { get; set; }

        /// <summary>
        /// Gets a value indicating whether <see cref="ICallout" /> is modal.
        /// </summary>
        bool IsModal { get; }

        /// <summary>
        /// Gets the <see cref="UIElement"/> that is going to be passed to <see cref="ICalloutService.Show"/>.
        /// </summary>
        UIElement RootVisual { get; }
    }

    /// <summary>
    /// Indicates the possibility of a <see cref="ICallout"/> be associated with the instance.
    /// </summary>
    public interface ICalloutAware
    {
        /// <summary>
        /// Gets or sets the <see cref="ICallout"/>.
        /// </summary>
        ICallout Callout { get; set; }
    }

    /// <summary>
    /// An explicit <see cref="ICallout"/> container.
    /// <para>
    /// The <see cref="ICallout.Closing"/> is canceled.
    /// </para>
    /// </summary>
    public interface ICalloutContainer : IBoundingRectProvider
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="ICalloutContainer" /> is optional.
        /// </summary>
        bool IsOptional { get; }
    }
}
