using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Dialogs;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Analysis.Hrm.Interop;
using log4net;
using Telvimex.LC120.Analysis.Hrm.Properties;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Service for management of groups in HRM module.
    /// </summary>
    public class HrmGroupManagementService : IHrmGroupManagementService
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (HrmGroupManagementService));

        private const int MaxGroupsCount = 12;
        private readonly IWindowsProviderService windowsProvider;
        private readonly IHrmDialogsService dialogsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HrmGroupManagementService"/> class.
        /// </summary>
        /// <param name="windowsProvider">The windows provider.</param>
        /// <param name="dialogsService">The dialogs services.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="windowsProvider"/> or <paramref name="dialogsService"/> are <c>null</c>.</exception>
        public HrmGroupManagementService([ServiceDependency]IWindowsProviderService windowsProvider, [ServiceDependency]IHrmDialogsService dialogsService)
        {
            if (windowsProvider == null)
                throw new ArgumentNullException("windowsProvider");
            if (dialogsService == null)
                throw new ArgumentNullException("dialogsService");
            this.windowsProvider = windowsProvider;
            this.dialogsService = dialogsService;
        }

        /// <summary>
        /// Updates the groups.
        /// </summary>
        /// <param name="dataSources">The result rows.</param>
        /// <param name="group">The group.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSources"/>, <paramref name="group"/> or <paramref name="dataModel"/> are <c>null</c>.</exception>
        public void UpdateGroups(IEnumerable<HrmDataSource> dataSources, HrmGroup group, HrmDataModel dataModel)
        {
            if(dataSources == null)
                throw new ArgumentNullException("dataSources");
            if(group == null)
                throw new ArgumentNullException("group");
            if(dataModel == null)
                throw new ArgumentNullException("dataModel");
            // Rows already in the target group and rows in the negative group are skipped. The
            // negative group is never reassigned here.
            HrmDataSource[] changedDataSources = dataSources.Where(d => d.Group != group && d.Group.GroupType != GroupingEnum.Negative).ToArray();
            if (changedDataSources.Length > 0)
            {
                // Bulk changes turn off list notifications so that each row does not trigger its
                // own refresh. A single change keeps notifications so the one row updates itself.
                if(changedDataSources.Length > 1)
                    dataModel.DataSource.RaiseListChangedEvents = false;
                foreach (HrmDataSource source in changedDataSources)
                {
                    // The colour is reset only when the group type changes. A rename keeps the
                    // type, so the row keeps its current colour.
                    if (source.Group.GroupType != group.GroupType)
                        source.Color = HrmDataModel.GetGroupColor(group.GroupType);
                    source.Group = group;
                }
                // Reassigning rows can leave a group empty. Renumbering closes the gap so the
                // numbered groups stay contiguous from Group1.
                bool groupsArrangementChanged = UpdateGroupPositions(dataModel);
                // A single-row change without renumbering has already been reported by its own
                // events. Otherwise notifications are turned back on and one full reset refreshes
                // the bound views.
                if (changedDataSources.Length > 1 || groupsArrangementChanged)
                {
                    dataModel.DataSource.RaiseListChangedEvents = true;
                    dataModel.DataSource.ResetBindings();
                }
            }
        }

        /// <summary>
        /// Assigns the new group.
        /// </summary>
        /// <param name="dataSources">The result rows.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSources"/> or <paramref name="dataModel"/> are <c>null</c>.</exception>
        public void AssignNewGroup(IEnumerable<HrmDataSource> dataSources, HrmDataModel dataModel)
        {
            if(dataSources == null)
                throw new ArgumentNullException("dataSources");
            if(dataModel == null)
                throw new ArgumentNullException("dataModel");
            // Only Group1 through Group12 count towards the limit. Negative, positive and other
            // standard groups do not.
            int groupsCount = dataModel.GroupsUsed.Count(g => g.GroupType >= GroupingEnum.Group1 && g.GroupType <= GroupingEnum.Group12);
            if (groupsCount >= MaxGroupsCount)
            {
                // check max. group count
                windowsProvider.ShowErrorMessage(Resources.TooManyGroupsErrorMessage, Resources.NewGroupErrorCaption);
                return;
            }
            IEnumerable<string> usedGroupNames = this.GetInvalidGroupNames(dataModel);
            // The suggested name uses the next ordinal. For example, with 3 numbered groups the
            // default is formatted with 4.
            string newGroupName = dialogsService.ShowGroupNameSelector(string.Format(CultureInfo.CurrentCulture, Resources.NewGroupNameFormat, groupsCount + 1),
                                                                    true, usedGroupNames);
            if (newGroupName != null)
            {
                // The new type follows the highest numbered group in use. Because groups are kept
                // gap-free, this equals groupsCount + 1, and the limit check keeps it at or below
                // Group12.
                HrmGroup lastUsedGroup = dataModel.GroupsUsed.Where(g => g.GroupType >= GroupingEnum.Group1 && g.GroupType <= GroupingEnum.Group12).OrderByDescending(g => g.GroupType).FirstOrDefault();
                GroupingEnum newGroupType = GroupingEnum.Group1;
                // When no numbered group exists, the first new group is Group1.
                if (lastUsedGroup != null)
                    newGroupType = lastUsedGroup.GroupType + 1;
                HrmGroup newGroup = new HrmGroup(newGroupType, newGroupName);
                UpdateGroups(dataSources, newGroup, dataModel);
                log.DebugFormat(CultureInfo.CurrentCulture, "Group '{0}' added and assigned.", newGroupName);
            }
        }

        /// <summary>
        /// Renames the groups.
        /// </summary>
        /// <param name="groupsToRename">The groups to rename.</param>
        /// <param name="newName">The new name.</param>
        /// <param name="dataModel">The data model.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="groupsToRename"/> or <paramref name="newName"/> are <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException">
        /// Thrown when <paramref name="groupsToRename"/> is empty.
        /// or
        /// Thrown when <paramref name="newName"/> is empty.
        /// </exception>
        public void RenameGroups(IEnumerable<HrmGroup> groupsToRename, string newName, HrmDataModel dataModel)
        {
            if(groupsToRename == null)
                throw new ArgumentNullException("groupsToRename");
            if(newName == null)
                throw new ArgumentNullException("newName");
            // Count() enumerates the sequence. Later Contains and OrderBy calls enumerate it
            // again, so a lazily built sequence is evaluated several times.
            if(groupsToRename.Count() == 0)
                throw new ArgumentException("There have to be any groups to rename.", "groupsToRename");
            if (string.IsNullOrEmpty(newName))
                throw new ArgumentException("New group name cannot be empty.", "newName");
            // Groups with no rows are ignored. If no row uses any of the groups, nothing happens
            // and nothing is logged.
            HrmDataSource[] dataSources = dataModel.DataSource.Where(d => groupsToRename.Contains(d.Group)).ToArray();
            if (dataSources.Length > 0)
            {
                // Renaming several groups merges them into the lowest type among them. The emptied
                // higher types are then closed up by renumbering inside UpdateGroups.
                HrmGroup newGroup = new HrmGroup(groupsToRename.OrderBy(g => g.GroupType).First().GroupType, newName);
                UpdateGroups(dataSources, newGroup, dataModel);
                log.DebugFormat(CultureInfo.CurrentCulture, "Group/s '{0}' renamed to {1}.", string.Join(", ", groupsToRename.Select(g => g.GroupName)), newName);
            }
        }

        /// <summary>
        /// Determines whether groups are changeable on the specified data sources.
        /// </summary>
        /// <param name="dataSources">The result rows to be inspected.</param>
        /// <returns>
        /// <c>true</c> if groups are changeable; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSources"/> is <c>null</c>.</exception>
        public bool AreGroupsChangeable(IEnumerable<HrmDataSource> dataSources)
        {
            bool retVal = true;
            // All() is true on an empty sequence, so an empty selection shows the negative-group
            // error and returns false.
            if (dataSources.All(d => d.Group.GroupType == GroupingEnum.Negative))
            {
                // check count of result rows for negative group
                windowsProvider.ShowErrorMessage(Resources.NegativeGroupChangeError, Resources.HrmGroupManagementCaption);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Validates the group of of results to be set.
        /// </summary>
        /// <param name="group">The group to be set.</param>
        /// <returns><c>true</c> if group is valid; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="group"/> is <c>null</c>.</exception>
        public bool ValidateGroupToBeSet(HrmGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            bool retVal = true;
            // Rows may not be moved into the negative group. The user gets an error and the
            // request is refused.
            if (group.GroupType == GroupingEnum.Negative)
            {
                // check if negative group is new group
                retVal = false;
                windowsProvider.ShowErrorMessage(Resources.ChangeGroupToNegativeError, Resources.HrmGroupManagementCaption);
            }
            return retVal;
        }



        /// <summary>
        /// Renumbers Group1 through Group12 so that no type is skipped. It returns true when any
        /// row was moved. Example: groups 1, 3 and 5 become 1, 2 and 3.
        /// </summary>
        private bool UpdateGroupPositions(HrmDataModel dataModel)
        {
            bool retVal = false;
            // The caller's notification state is restored at the end, because UpdateGroups may
            // already have turned notifications off.
            bool raiseEvents = dataModel.DataSource.RaiseListChangedEvents;
            dataModel.DataSource.RaiseListChangedEvents = false;
            // The rows are bucketed by group type. This assumes each type in use maps to one group
            // key, because ToDictionary throws on a duplicate key.
            Dictionary<GroupingEnum, List<HrmDataSource>> groups = dataModel.DataSource.GroupBy(d => d.Group).Where(g => g.Key.GroupType >= GroupingEnum.Group1 && g.Key.GroupType <= GroupingEnum.Group12).OrderBy(g => g.Key.GroupType).ToDictionary(g => g.Key.GroupType, g => g.ToList());
            for (int groupIndex = (int)GroupingEnum.Group1; groupIndex <= (int)GroupingEnum.Group12; groupIndex++)
            {
                // A missing type is a gap. Every higher group moves down one place, keeping its
                // name.
                if (!groups.ContainsKey((GroupingEnum)groupIndex))
                {
                    // move all other groups one position down
                    bool nothingToMove = true;
                    for (int moveIndex = groupIndex + 1; moveIndex <= (int)GroupingEnum.Group12; moveIndex++)
                    {
                        if (groups.ContainsKey((GroupingEnum)moveIndex))
                        {
                            nothingToMove = false;
                            List<HrmDataSource> itemsToMove = groups[(GroupingEnum)moveIndex];
                            // All rows in a bucket share one name, so the first row's GroupName is
                            // used for the whole bucket.
                            HrmGroup newGroup = new HrmGroup((GroupingEnum)(moveIndex - 1), itemsToMove.First().GroupName);
                            foreach (HrmDataSource source in itemsToMove)
                            {
                                source.Group = newGroup;
                                // The colour follows the new type, so a row's colour stays tied to
                                // its position.
                                source.Color = HrmDataModel.GetGroupColor(source.Group.GroupType);
                            }
                            groups.Remove((GroupingEnum)moveIndex);
                            groups.Add(newGroup.GroupType, itemsToMove);
                            retVal = true;
                        }
                    }
                    // When nothing lies above the gap, every remaining higher slot is empty too,
                    // so the loop stops. Otherwise the same index is checked again, because
                    // another gap can now sit there.
                    if (nothingToMove)
                        break;
                    else
                        groupIndex--;
                }
            }
            dataModel.DataSource.RaiseListChangedEvents = raiseEvents;
            return retVal;
        }

        private IEnumerable<string> GetInvalidGroupNames(HrmDataModel dataModel)
        {
            List<string> invalidNames = dataModel.GroupsUsed.Select(g => g.GroupName).ToList();
            // The names of the negative and positive standard groups are reserved even when those
            // groups are not in use, so a new group cannot take them.
            if (!dataModel.GroupsUsed.Any(g => g.GroupType == GroupingEnum.Negative))
                invalidNames.Add(HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.Negative).GroupName);
            if (!dataModel.GroupsUsed.Any(g => g.GroupType == GroupingEnum.Positive))
                invalidNames.Add(HrmDataModel.StandardGroups.Single(g => g.GroupType == GroupingEnum.Positive).GroupName);
            return invalidNames;
        }
    }
}
