/*
 * Keeps a table's view settings across a source change, and picks group header templates by
 * nesting depth. Set(...).AndReapplySettingsFrom(view) copies the old view's sorts, groups and
 * filter, runs the setter, then puts them on the table's new view where that view supports each.
 * GroupItemTemplateSelector takes a template from the owning table's GroupHeaderTemplates and
 * shows either the template presenter or the default name and count text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Telvimex.LabCore.UI;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Controls.Controls {
  public static class CollectionViewExtensions {
    public static Result Set(this TelvimexTable table, Action setterAction) {
      return new Result(table, setterAction);
    }

    public class Result {
      private readonly TelvimexTable table;
      private readonly Action setterAction;

      public Result(TelvimexTable table, Action setterAction) {
        this.table = table;
        this.setterAction = setterAction;
      }

      public void AndReapplySettingsFrom(ICollectionView previousSource) {
        // With no previous view there is nothing to restore, so only the setter runs.
        if (previousSource == null) {
          setterAction();
          return;
        }
        // Copied to arrays before the setter runs, so the values stay even if the setter changes
        // the old view.
        var previousSortDesctiptions = previousSource.SortDescriptions.ToArray();
        var previousGroupDescriptions = previousSource.GroupDescriptions.ToArray();
        var filter = previousSource.Filter;

        setterAction();

        if (table.ItemsSource == null)
          return;
        // A source that is already a view is used as is; otherwise the default view WPF keeps for
        // that collection.
        ICollectionView collectionView = table.ItemsSource as ICollectionView
          ?? CollectionViewSource.GetDefaultView(table.ItemsSource);

        // Clear before AddRange so the old descriptions replace any the new view already has
        // rather than adding to them.
        if (collectionView.CanSort) {
          collectionView.SortDescriptions.Clear();
          collectionView.SortDescriptions.AddRange(previousSortDesctiptions);
        }
        if (collectionView.CanGroup) {
          collectionView.GroupDescriptions.Clear();
          collectionView.GroupDescriptions.AddRange(previousGroupDescriptions);
        }
        if (collectionView.CanFilter)
          collectionView.Filter = filter;
      }
    }
  }

  public class GroupItemTemplateSelector:DataTemplateSelector {
    public override DataTemplate SelectTemplate(object item, DependencyObject container) {
      var groupItem = container.FindParent<GroupItem>();

      if (groupItem != null) {
        TelvimexTable table = groupItem.FindParent<TelvimexTable>();
        var textBlocks = groupItem.GetVisualDescendants<TextBlock>();
        var contentPresenter = groupItem.GetVisualDescendants<ContentPresenter>().FirstOrDefault(x => x.Name == "GroupHeaderTemplatePresenter");

        // With templates present, the presenter is shown and the default name and count text
        // hidden.
        if (table.GroupHeaderTemplates.Count > 0) {
          int level = TableExtensions.GetGroupLevel(groupItem, null);
          if (contentPresenter != null)
            contentPresenter.Visibility = Visibility.Visible;
          foreach (TextBlock tb in textBlocks) {
            if (tb.Name == "GroupName" || tb.Name == "ItemCountElement")
              tb.Visibility = Visibility.Collapsed;
          }
          // Deeper levels reuse the last template: with two templates, level 0 gets [0], level 1
          // gets [1], level 3 gets [1].
          if (level >= table.GroupHeaderTemplates.Count)
            return table.GroupHeaderTemplates[table.GroupHeaderTemplates.Count - 1];
          return table.GroupHeaderTemplates[level];
        }

        // With no templates, the default text is shown again and the presenter hidden.
        foreach (TextBlock tb in textBlocks) {
          if (tb.Name == "GroupName" || tb.Name == "ItemCountElement")
            tb.Visibility = Visibility.Visible;
        }
        if (contentPresenter != null)
          contentPresenter.Visibility = Visibility.Collapsed;
      }
      // Reached outside a GroupItem or with no templates; the base selector returns null.
      return base.SelectTemplate(item, container);
    }
  }
}
