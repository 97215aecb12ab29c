using System.Collections.Generic;
using Telvimex.LC120.Analysis.Hrm.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service interface for managing groups.
    /// </summary>
    public interface IHrmGroupManagementService
    {
        /// <summary>
        /// Updates the groups.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="group">The group to which the data sources should be assigned. If <code>null</code> the data sources will be removed from all groups.</param>
        /// <param name="dataModel">Data model to work on.</param>
        void UpdateGroups(IEnumerable<HrmDataSource> dataSources, HrmGroup group, HrmDataModel dataModel);

        /// <summary>
        /// Assigns the datasource to a new group.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <param name="dataModel">Data model to work on.</param>
        void AssignNewGroup(IEnumerable<HrmDataSource> dataSources, HrmDataModel dataModel);

        /// <summary>
        /// Determines whether groups for data sources are changeable.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <returns><c>true</c> if group are changeable, otherwise <c>false</c>.</returns>
        bool AreGroupsChangeable(IEnumerable<HrmDataSource> dataSources);

        /// <summary>
        /// Renames the groups to the specified name.
        /// </summary>
        /// <param name="groupsToRename">Groups which shall be renamed.</param>
        /// <param name="newName">The new name.</param>
        /// <param name="dataModel">Data model to work on.</param>
        void RenameGroups(IEnumerable<HrmGroup> groupsToRename, string newName, HrmDataModel dataModel);

        /// <summary>
        /// Determines whether a group to be set is valid.
        /// </summary>
        /// <returns><c>true</c> if the group is valid</returns>
        bool ValidateGroupToBeSet(HrmGroup group);
    }
}
