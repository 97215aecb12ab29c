/*
 * Immutable named group with a grouping type; HrmDataSource.Group holds one, and
 * GetValidReferenceDataSources reads its type. Only the constructors set the values, and the copy
 * constructor duplicates another group's fields.
 */
using System;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Infrastructure.Common.DataModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmGroup
        : NotificationObject
    {
         #region Fields

        private GroupingEnum groupType;
        private string groupName;
        
        #endregion

        #region Properties

        public GroupingEnum GroupType
        {
            get
            {
                return this.groupType;
            }
        }

        public string GroupName
        {
            get
            {
                return this.groupName;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the name null and the type at its default, so ToString returns null for such a
        /// group.
        /// </summary>
        public HrmGroup()
        { }

        public HrmGroup(GroupingEnum groupType, string groupName)
        {
            // Rejects null and "" but accepts a name made only of spaces.
            if(String.IsNullOrEmpty(groupName))
            {
                throw new ArgumentException("Group name cannot be null or empty.");
            }
            this.groupType = groupType;
            this.groupName = groupName;
        }

        /// <summary>
        /// Creates a separate instance with the same name and type; a reference comparison with the
        /// source group sees them as different.
        /// </summary>
        public HrmGroup(HrmGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            groupName = group.groupName;
            groupType = group.groupType;
        }
        #endregion

        public override string ToString()
        {
            return groupName;
        }
    }
}
