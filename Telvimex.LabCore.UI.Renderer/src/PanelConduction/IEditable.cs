using System;
using System.Collections.Generic;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
    /// <summary>
    /// 	Provides an item that can be edited and discarded.
    /// </summary>
    /// <remarks>
    /// 	This interface can typically be implemented by an object's view-model. It is aimed at view-models representing <see
    /// 		cref="IDataRecord" /> implementations, but may be useful in other situations.
    /// </remarks>
    public interface IEditable : IEditAware
    {
        #region Public Methods

        /// <summary>
        /// 	Returns a <see cref="IActivity" /> normally used to rollback edits suitable for providing as an "undo"
        /// 	action in a <see cref="IActivity" />. If this item does not have changes to rollback an empty list may be
        /// 	returned.
        /// </summary>
        /// <returns>
        /// 	A <see cref="IActivity" /> to be executed to rollback edits.
        /// </returns>
        IEnumerable<IActivity> OnDiscardActivities();

        /// <summary>
        /// 	Returns a <see cref="IActivity" /> suitable for executing as an action to save this items state.
        /// </summary>
        /// <returns>
        /// 	A <see cref="IActivity" /> to be executed to save edits.
        /// </returns>
        IEnumerable<IActivity> OnSaveActivities();

        #endregion

        #region Public Properties

        /// <summary>
        /// 	Returns a list of user readable descriptions of what items were added, removed, or changed.
        /// </summary>
        IEnumerable<string> ChangeDescriptions { get; }

        /// <summary>
        /// 	Gets a value indicating if this instance has changes to be edited.
        /// </summary>
        /// <value>
        /// 	<see langword="true" /> if changes were made; otherwise, <see langword="false" />.
        /// </value>
        bool HasChanges { get; }

        /// <summary>
        /// 	Gets a value indicating if this instance is in the Editing state.
        /// </summary>
        /// <value>
        /// 	<see langword="true" /> if edits are currently being made; otherwise, <see langword="false" />.
        /// </value>
        bool IsEditing { get; }

        #endregion

        #region Public Events

        /// <summary>
        /// 	This event occurs when this instance has entered its editing mode.
        /// </summary>
        event EventHandler<EventArgs> EditingChanged;

        #endregion
    }
}
