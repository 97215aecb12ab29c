/*
 * Extends the generic analysis data model with a gene name, a calculation library version and a
 * calibrator flag. It also keeps two bound lists of sample groups in step with the data source.
 * The constructor hooks the model's own PropertyChanged, so a DataSource notification moves the
 * ListChanged subscription from the old list to the new one. Resets, additions, deletions and
 * group edits then rebuild GroupsAvailable and GroupsUsed. Each rebuild takes one group per
 * distinct name from the samples, sorts with GroupsComparer and refills the same BindingList
 * instance. Static tables give the standard groups and a display color for each group type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Telvimex.LC120.Analysis.Hrm.Interop;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmDataModel : AnalysisDataModel<HrmDataSource, HrmSettings, GeneSettings, SampleSettings>
    {
        #region created

        public HrmDataModel()
        {
            // Listening to its own PropertyChanged is how the model learns that DataSource was
            // swapped, which is when it must move its ListChanged subscription.
            PropertyChanged += OnDataModelPropertyChanged;
        }

        #endregion

        #region added

        /// <summary>
        /// Acts only on "DataSource" notifications. It detaches from the list held in
        /// lastDataSource, stores the new list and attaches to it when it is not null. Without the
        /// detach, a replaced list would keep rebuilding this model's groups.
        /// </summary>
        private void OnDataModelPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName != "DataSource")
            {
                return;
            }
            if (lastDataSource != null)
            {
                lastDataSource.ListChanged -= DataSourceListChanged;
            }
            lastDataSource = DataSource;
            if (DataSource != null)
            {
                DataSource.ListChanged += DataSourceListChanged;
            }
        }

        /// <summary>
        /// Resets, additions and deletions rebuild both group lists. Change types not listed, such
        /// as ItemMoved, leave them as they are.
        /// </summary>
        private void DataSourceListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            switch (listChangedEventArgs.ListChangedType)
            {
                case ListChangedType.Reset:
                    UpdateGroupsAvailable();
                    UpdateGroupsUsed();
                    break;
                case ListChangedType.ItemAdded:
                    UpdateGroupsAvailable();
                    UpdateGroupsUsed();
                    break;
                case ListChangedType.ItemDeleted:
                    UpdateGroupsAvailable();
                    UpdateGroupsUsed();
                    break;
                case ListChangedType.ItemChanged:
                    // Only a change to a sample's Group property, or a whole-item change with no
                    // property named, can alter the group lists; other property edits are ignored here.
                    if (listChangedEventArgs.PropertyDescriptor == null || listChangedEventArgs.PropertyDescriptor.Name == "Group")
                    {
                        UpdateGroupsAvailable();
                        UpdateGroupsUsed();
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps one group per distinct GroupName; when several samples share a name, the first
        /// sample's instance wins. The result is then sorted with groupsComparer. Example: samples
        /// in Group2, Negative, Group2 give [Group2, Negative], because User2 sits at index 1 and
        /// Negative at index 12 in desiredOrder.
        /// </summary>
        private void UpdateGroupsUsed()
        {
            var groups = DataSource
                .Select(d => d.Group)
                .GroupBy(g => g.GroupName)
                .Select(g => g.First())
                .OrderBy(g => g, groupsComparer);
            // Events are muted while the list is cleared and refilled, so bound controls get one
            // Reset from ResetBindings instead of one notice per item. The list instance never
            // changes, so existing bindings stay attached.
            groupsUsed.RaiseListChangedEvents = false;
            groupsUsed.Clear();
            foreach (var group in groups)
            {
                groupsUsed.Add(group);
            }
            groupsUsed.RaiseListChangedEvents = true;
            groupsUsed.ResetBindings();
        }

        private void UpdateGroupsAvailable()
        {
            var groups = DataSource
                .Select(d => d.Group)
                .GroupBy(g => g.GroupName)
                .Select(g => g.First())
                .ToList();
            // The check is by GroupType, not by name. The standard Unknown entry is added only
            // when no sample group has type Unknown, so the available list always holds at least
            // one Unknown entry, even with no samples.
            if (!groups.Any(g => g.GroupType == GroupingEnum.Unknown))
            {
                // Single needs exactly one Unknown group in StandardGroups and throws otherwise;
                // the table below holds exactly one.
                groups.Add(StandardGroups.Single(g => g.GroupType == GroupingEnum.Unknown));
            }
            var sortedGroups = groups.OrderBy(g => g, groupsComparer);
            groupsAvailable.RaiseListChangedEvents = false;
            groupsAvailable.Clear();
            foreach (var group in sortedGroups)
            {
                groupsAvailable.Add(group);
            }
            groupsAvailable.RaiseListChangedEvents = true;
            groupsAvailable.ResetBindings();
        }

        #endregion

        #region additional interface

        /// <summary>
        /// Indexes groupColors directly, so a GroupingEnum value missing from the table throws
        /// KeyNotFoundException instead of returning a default color.
        /// </summary>
        public static Color GetGroupColor(GroupingEnum groupType)
        {
            return groupColors[groupType];
        }

        /// <summary>
        /// Fourteen groups: Unknown, Negative and User1 to User12, each with its display name.
        /// UpdateGroupsAvailable takes its fallback Unknown entry from here.
        /// </summary>
        public static readonly IEnumerable<HrmGroup> StandardGroups = new[]
        {
            new HrmGroup(GroupingEnum.Unknown, "Unknown"),
            new HrmGroup(GroupingEnum.Negative, "Negative"),
            new HrmGroup(GroupingEnum.User1, "Group1"),
            new HrmGroup(GroupingEnum.User2, "Group2"),
            new HrmGroup(GroupingEnum.User3, "Group3"),
            new HrmGroup(GroupingEnum.User4, "Group4"),
            new HrmGroup(GroupingEnum.User5, "Group5"),
            new HrmGroup(GroupingEnum.User6, "Group6"),
            new HrmGroup(GroupingEnum.User7, "Group7"),
            new HrmGroup(GroupingEnum.User8, "Group8"),
            new HrmGroup(GroupingEnum.User9, "Group9"),
            new HrmGroup(GroupingEnum.User10, "Group10"),
            new HrmGroup(GroupingEnum.User11, "Group11"),
            new HrmGroup(GroupingEnum.User12, "Group12")
        };

        /// <summary>
        /// Covers the same fourteen group types as StandardGroups. Some colors are fixed values
        /// built with Color.FromArgb, and the rest come from DefaultColorProvider positions.
        /// </summary>
        private static readonly Dictionary<GroupingEnum, Color> groupColors = new Dictionary<GroupingEnum, Color>
        {
            {
                GroupingEnum.Unknown, 
                Color.FromArgb(255, 128, 128, 128)
            },
            {
                GroupingEnum.Negative, 
                Color.FromArgb(254, 103, 103)
            },
            {
                GroupingEnum.User1, 
                DefaultColorProvider.GetDefaultColorForPosition(7)
            },
            {
                GroupingEnum.User2, 
                DefaultColorProvider.GetDefaultColorForPosition(8)
            },
            {
                GroupingEnum.User3, 
                DefaultColorProvider.GetDefaultColorForPosition(3)
            },
            {
                GroupingEnum.User4, 
                DefaultColorProvider.GetDefaultColorForPosition(9)
            },
            {
                GroupingEnum.User5, 
                Color.FromArgb(52, 249, 254)
            },
            {
                GroupingEnum.User6, 
                Color.FromArgb(151, 71, 6)
            },
            {
                GroupingEnum.User7, 
                DefaultColorProvider.GetDefaultColorForPosition(12)
            },
            {
                GroupingEnum.User8, 
                DefaultColorProvider.GetDefaultColorForPosition(4)
            },
            {
                GroupingEnum.User9, 
                DefaultColorProvider.GetDefaultColorForPosition(6)
            },
            {
                GroupingEnum.User10, 
                DefaultColorProvider.GetDefaultColorForPosition(1)
            },
            {
                GroupingEnum.User11, 
                DefaultColorProvider.GetDefaultColorForPosition(5)
            },
            {
                GroupingEnum.User12, 
                DefaultColorProvider.GetDefaultColorForPosition(10)
            }
        };

        #endregion

        #region internals

        private string calculationLibraryVersion;
        private string geneName;
        private readonly BindingList<HrmGroup> groupsAvailable = new BindingList<HrmGroup>();
        /// <summary>
        /// One comparer shared by both rebuilds, so GroupsUsed and GroupsAvailable sort the same
        /// way.
        /// </summary>
        private readonly HrmDataModel.GroupsComparer groupsComparer = new HrmDataModel.GroupsComparer();
        private readonly BindingList<HrmGroup> groupsUsed = new BindingList<HrmGroup>();
        private bool hasCalibrator;
        /// <summary>
        /// The list whose ListChanged is currently subscribed, kept so it can be unsubscribed when
        /// DataSource changes. It stays null until the first DataSource notification.
        /// </summary>
        private BindingList<HrmDataSource> lastDataSource;

        #region accessors

        /// <summary>
        /// These setters raise PropertyChanged only when the new value differs, so assigning the
        /// current value again sends no notification.
        /// </summary>
        public string CalculationLibraryVersion
        {
            get { return calculationLibraryVersion; }
            set
            {
                if (calculationLibraryVersion != value)
                {
                    calculationLibraryVersion = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CalculationLibraryVersion"));
                }
            }
        }

        public string GeneName
        {
            get { return geneName; }
            set
            {
                if (geneName != value)
                {
                    geneName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("GeneName"));
                }
            }
        }

        /// <summary>
        /// HasCalibrator and both group lists are left out of XML serialization; the group lists
        /// are rebuilt from DataSource instead of being stored.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool HasCalibrator
        {
            get { return hasCalibrator; }
            set
            {
                if (hasCalibrator != value)
                {
                    hasCalibrator = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("HasCalibrator"));
                }
            }
        }

        /// <summary>
        /// Returns the same readonly instance for the model's whole life; UpdateGroupsUsed replaces
        /// its contents in place.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BindingList<HrmGroup> GroupsUsed
        {
            get { return groupsUsed; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public BindingList<HrmGroup> GroupsAvailable
        {
            get { return groupsAvailable; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Orders groups by the position of their type in desiredOrder: User1 to User12, then
        /// Negative, then Unknown. Example: User3 (index 2) against Negative (index 12) gives a
        /// negative result, so User3 sorts first.
        /// </summary>
        private class GroupsComparer : IComparer<HrmGroup>
        {
            public int Compare(HrmGroup x, HrmGroup y)
            {
                var index1 = desiredOrder.IndexOf(x.GroupType);
                var index2 = desiredOrder.IndexOf(y.GroupType);
                var result = 0;

                // If either type is absent from desiredOrder, the pair counts as equal (0). Groups
                // that share a type also compare equal, and because OrderBy is stable they keep
                // their source order.
                if (index1 != -1 && index2 != -1)
                {
                    return index1.CompareTo(index2);
                }

                return result;
            }

            private IList<GroupingEnum> desiredOrder = new[]
            {
                GroupingEnum.User1,
                GroupingEnum.User2,
                GroupingEnum.User3,
                GroupingEnum.User4,
                GroupingEnum.User5,
                GroupingEnum.User6,
                GroupingEnum.User7,
                GroupingEnum.User8,
                GroupingEnum.User9,
                GroupingEnum.User10,
                GroupingEnum.User11,
                GroupingEnum.User12,
                GroupingEnum.Negative,
                GroupingEnum.Unknown
            };
        }
    }
}
