/*
 * Multi-binding converter that returns true when every leaf item of a CollectionViewGroup appears
 * in the selected-items list, including items inside nested groups. values needs at least two
 * entries, the group first and the list second. If either has the wrong type the result is false.
 * An empty group yields true because All holds over no items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Controls.Internals
{
    internal class GroupCheckedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            Guard.ArgumentIsNotNull(values, () => values);

            var group = values[0] as CollectionViewGroup;
            var selectedItems = values[1] as IList;

            return group != null
                   && selectedItems != null
                   && GetItemsFromGroup(group).All(x => selectedItems.Contains(x));
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; converting back throws.
            throw new System.NotImplementedException();
        }

        private IEnumerable<object> GetItemsFromGroup(CollectionViewGroup group)
        {
            // Recursion flattens nested groups lazily, so All stops at the first unselected item.
            foreach (var item in group.Items)
            {
                var innerGroup = item as CollectionViewGroup;
                if (innerGroup != null)
                {
                    var innerItems = GetItemsFromGroup(innerGroup);
                    foreach (var innerItem in innerItems)
                    {
                        yield return innerItem;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }
    }
}
