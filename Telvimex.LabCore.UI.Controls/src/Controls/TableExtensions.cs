namespace Telvimex.LabCore.UI.Controls.Controls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Media;
  using Tools;

  /// <summary>
  /// Provides extension methods for <see cref="GroupItem"/>.
  /// </summary>
  internal static class TableExtensions
  {
    /// <summary>
    /// Checks if the group item has only one group
    /// </summary>
    /// <param name="item">The group item.</param>
    /// <returns>
    ///   <c>true</c> if item has only one group; otherwise, <c>false</c>.
    /// </returns>
    internal static bool HasOnlyOneGroup(this GroupItem item)
    {
      var anyActualGroupRows = item.GetVisualDescendants<GroupItem>().Any();

      var groupItemParent = VisualTreeHelper.GetParent(item);
      // Starts from the visual parent, because FindParent from the item itself could return the
      // item.
      var hasParentGroupHeader = groupItemParent != null && groupItemParent.FindParent<GroupItem>() != null;

      var groupingForRow = item.Content as CollectionViewGroup;
      // A group that holds subgroups is never treated as a single group.
      if (groupingForRow != null && !groupingForRow.IsBottomLevel)
      {
        return false;
      }
      else if (hasParentGroupHeader)
      {
        return anyActualGroupRows;
      }

      return true;
    }

    /// <summary>
    /// Gets the group level of a group item
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="table">The table.</param>
    /// <returns>
    /// If the item is actually a group, returns the level of the group. 0 means its a root, 1 means its a subgroup and so on...
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="item" /> is <see langword="null" />.</exception>
    internal static int GetGroupLevel(this GroupItem item, TelvimexTable table = null)
    {
      // Searches the visual tree only when no table is given; a null table then throws inside
      // GetLevel.
      table = table ?? item.FindParent<TelvimexTable>();

      return GetLevel(table, item);
    }

    /// <summary>
    /// Determines whether [is top header in group] [the specified row].
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns>
    ///   <c>true</c> if [is top header in group] [the specified row]; otherwise, <c>false</c>.
    /// </returns>
    internal static bool IsTopRowInGroup(this TelvimexTableRow row)
    {
      var groupItem = row.FindParent<GroupItem>();
      var firstRow = groupItem.GetDescendants<TelvimexTableRow>().FirstOrDefault();
      // Gives true for the first row in visual tree order inside the enclosing group.
      return firstRow == row;
    }

    /// <summary>
    /// Gets the previous group item
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// The previous group item, or the top row cell in the previous group
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="item" /> is <see langword="null" />.</exception>
    internal static FrameworkElement GetPreviousGroupItem(this GroupItem item)
    {
      var table = item.FindParent<TelvimexTable>();
      if (table != null)
      {
        var siblings = GetGroupSiblings(table, item);
        // Siblings is null when the items source is not a collection view, so IndexOf throws in
        // that case.
        var index = siblings.IndexOf(item.DataContext);

        var groupDescendants = table.GetDescendants<GroupItem>();

        if (index > 0)
        {
          var previousGroupItem = groupDescendants.FirstOrDefault(x => x.DataContext == siblings[index - 1]);
          if (previousGroupItem != null)
          {
            // Walks down the last expanded child at each level to reach the visually nearest group
            // above this one.
            while (previousGroupItem.HasGroupItems() && previousGroupItem.IsExpanded())
            {
              previousGroupItem = previousGroupItem.GetDirectGroupChildren().Last();
            }

            if (previousGroupItem.IsExpanded() && previousGroupItem.GetDescendants<TelvimexTableRow>().Any())
            {
              // If the deepest group is expanded and has rows, its last row's cell is returned in
              // place of the group.
              return TelvimexVisualTreeWalker.FindControlType<DataGridCell>(previousGroupItem.GetDescendants<TelvimexTableRow>().Last());
            }
            else
            {
              return previousGroupItem;
            }
          }
        }
        else
        {
          // No previous sibling - take parent
          var parent = GetGroupParent(table, item);
          // The first group of a level falls back to its parent group, which is null at the root
          // level.
          return groupDescendants.FirstOrDefault(x => x.DataContext == parent);
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the group for an item.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="item">The item.</param>
    /// <returns>The group of the item</returns>
    public static CollectionViewGroup GetGroupFromItem(this TelvimexTable table, object item)
    {
      if (table != null && table.ItemsSource is ICollectionView && ((ICollectionView)table.ItemsSource).Groups != null)
      {
        var level0Groups = ((ICollectionView)table.ItemsSource).Groups;
        // Checks the top level groups in order and returns the bottom level group that directly
        // holds the item, or null if none holds it.
        foreach (CollectionViewGroup group in level0Groups)
        {
          var foundItem = GetSubGroupFromItem(group, item);
          if (foundItem != null)
          {
            return foundItem;
          }
        }
      }

      return null;
    }

    private static CollectionViewGroup GetSubGroupFromItem(CollectionViewGroup group, object item)
    {
      foreach (var subItem in group.Items)
      {
        var subGroup = subItem as CollectionViewGroup;
        if (subGroup != null)
        {
          var foundItem = GetSubGroupFromItem(subGroup, item);
          if (foundItem != null)
          {
            return foundItem;
          }
        }
        else if (subItem == item)
        {
          return group;
        }
      }

      return null;
    }

    /// <summary>
    /// Check if the group item contains another group specific child group item
    /// </summary>
    /// <param name="groupItem">The group item.</param>
    /// <returns>
    ///   <c>true</c> if group item contains another group specific child group item; otherwise, <c>false</c>.
    /// </returns>
    private static bool HasGroupItems(this GroupItem groupItem)
    {
      // Counts nested groups at any depth, not only direct children.
      return groupItem.GetDescendants<GroupItem>().Any();
    }

    /// <summary>
    /// Gets the direct group children.
    /// </summary>
    /// <param name="groupItem">The group item.</param>
    /// <returns>All direct group child</returns>
    private static IEnumerable<GroupItem> GetDirectGroupChildren(this GroupItem groupItem)
    {
      var childGroups = groupItem.GetDescendants<GroupItem>();
      if (childGroups != null && childGroups.Any())
      {
        var firstChildGroup = childGroups.First();
        // The first descendant is taken as one direct child, so its siblings give the full set of
        // direct children in order.
        var siblings = GetGroupSiblings(groupItem.FindParent<TelvimexTable>(), firstChildGroup);
        var children = new List<GroupItem>();
        foreach (var sibling in siblings)
        {
          // Children that are not realized in the visual tree are skipped.
          var childItem = childGroups.FirstOrDefault(x => x.DataContext == sibling);
          if (childItem != null)
          {
            children.Add(childItem);
          }
        }

        return children;
      }

      return Enumerable.Empty<GroupItem>();
    }

    /// <summary>
    /// Determines whether the item contains fully expanded rows
    /// </summary>
    /// <param name="groupItem">The group item.</param>
    /// <returns>
    ///   <c>true</c> if [is expanded] [the specified group item]; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsExpanded(this GroupItem groupItem)
    {
      var expander = TelvimexVisualTreeWalker.FindControlType<Expander>(groupItem);
      return expander != null && expander.IsExpanded;
    }

    /// <summary>
    /// Gets the optional parent of a group item
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="item">The group item.</param>
    /// <returns>The parent of the groupitem, or <c>null</c> if the item has no parent</returns>
    private static CollectionViewGroup GetGroupParent(TelvimexTable table, GroupItem item)
    {
      if (table.ItemsSource is ICollectionView)
      {
        var groupItem = item.DataContext as CollectionViewGroup;
        var groups = ((ICollectionView)table.ItemsSource).Groups;

        return GetGroupParentFor(groupItem, groups, null);
      }

      return null;
    }

    /// <summary>
    /// Gets the group parent for a group
    /// </summary>
    /// <param name="groupToFind">The group to find.</param>
    /// <param name="groups">The groups.</param>
    /// <param name="parent">The parent.</param>
    /// <returns>The parent</returns>
    private static CollectionViewGroup GetGroupParentFor(CollectionViewGroup groupToFind, ReadOnlyObservableCollection<object> groups, CollectionViewGroup parent)
    {
      if (groupToFind != null && groups != null)
      {
        // The parent argument is null at the top level, so a root group yields null, the same as a
        // group that was not found.
        if (groups.Any(group => group == groupToFind))
        {
          return parent;
        }

        foreach (var group in groups)
        {
          var subGroup = group as CollectionViewGroup;
          // Bottom level groups hold items, not groups, so the search does not go into them.
          if (subGroup != null && !subGroup.IsBottomLevel)
          {
            var parentGroup = GetGroupParentFor(groupToFind, subGroup.Items, subGroup);
            if (parentGroup != null)
            {
              return parentGroup;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the group siblings for a certain collection view group level.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="item">The item.</param>
    /// <returns>The group siblings</returns>
    private static ReadOnlyObservableCollection<object> GetGroupSiblings(TelvimexTable table, GroupItem item)
    {
      if (table.ItemsSource is ICollectionView)
      {
        var groupItem = item.DataContext as CollectionViewGroup;
        var groups = ((ICollectionView)table.ItemsSource).Groups;
        return GetGroupSiblingsFor(groupItem, groups);
      }

      return null;
    }

    private static ReadOnlyObservableCollection<object> GetGroupSiblingsFor(CollectionViewGroup groupToFind, ReadOnlyObservableCollection<object> groups)
    {
      if (groupToFind != null && groups != null)
      {
        if (groups.Any(group => group == groupToFind))
        {
          return groups;
        }

        foreach (var group in groups)
        {
          var subGroup = group as CollectionViewGroup;
          if (subGroup != null && !subGroup.IsBottomLevel)
          {
            var siblings = GetGroupSiblingsFor(groupToFind, subGroup.Items);
            if (siblings != null)
            {
              return siblings;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the group level.
    /// </summary>
    private static int GetLevel(TelvimexTable table, GroupItem item)
    {
      if (table.ItemsSource is ICollectionView)
      {
        var groupItem = item.DataContext as CollectionViewGroup;
        var groups = ((ICollectionView)table.ItemsSource).Groups;

        // The recursion gives -1 when the group is not found; this is clamped to 0, so a missing
        // group and a root group both report 0.
        return Math.Max(0, GetGroupLevelFor(groupItem, groups, 0));
      }

      return 0;
    }

    /// <summary>
    /// Gets the group level for a group
    /// </summary>
    /// <param name="groupToFind">The group to find.</param>
    /// <param name="groups">The groups.</param>
    /// <param name="currentLevel">The current level.</param>
    /// <returns>The level</returns>
    private static int GetGroupLevelFor(CollectionViewGroup groupToFind, ReadOnlyObservableCollection<object> groups, int currentLevel)
    {
      if (groupToFind != null && groups != null)
      {
        if (groups.Any(group => group == groupToFind))
        {
          return currentLevel;
        }

        foreach (var group in groups)
        {
          var subGroup = group as CollectionViewGroup;
          if (subGroup != null && !subGroup.IsBottomLevel)
          {
            // Example: a group found inside a top level group's Items returns 1, and one level
            // further down returns 2.
            var levelResult = GetGroupLevelFor(groupToFind, subGroup.Items, currentLevel + 1);
            if (levelResult >= 0)
            {
              return levelResult;
            }
          }
        }
      }

      return -1;
    }
  }
}
