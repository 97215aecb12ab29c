using System.Collections.Generic;
using System.ComponentModel;
using Telvimex.LC120.Analysis.Hrm.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service that provides hrm dialogs and handles user interaction.
    /// </summary>
    public interface IHrmDialogsService
    {
        /// <summary>
        /// Shows the settings.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <param name="focusPositions">If <c>true</c> focus is set to datasource settings when dialog appears.</param>
        void ShowSettings(HrmDataModel dataModel, bool focusPositions);

        /// <summary>
        /// Shows the group name selector.
        /// </summary>
        /// <param name="initialGroupName">Initial name of the group.</param>
        /// <param name="isNew">if set to <c>true</c> the selector opens in "create new group" mode.</param>
        /// <param name="invalidGroupNames">Names of the invalid groups (must not be given to this one).</param>
        /// <returns>Name for group or <c>null</c> if aborted</returns>
        string ShowGroupNameSelector(string initialGroupName, bool isNew, IEnumerable<string> invalidGroupNames);

        /// <summary>
        /// Shows the reference samples selector.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>The selected reference samples.</returns>
        IEnumerable<string> ShowReferenceSamplesSelector(HrmDataModel dataModel);

        /// <summary>
        /// Shows the group selector.
        /// </summary>
        /// <param name="groupsAvailable">The groups available.</param>
        /// <param name="currentGroup">The current group.</param>
        /// <param name="selectedGroup">The selected group.</param>
        /// <returns><c>true</c> if selection was performed.</returns>
        bool ShowGroupSelector(
            BindingList<HrmGroup> groupsAvailable,
            HrmGroup currentGroup,
            out HrmGroup selectedGroup);
    }
}
