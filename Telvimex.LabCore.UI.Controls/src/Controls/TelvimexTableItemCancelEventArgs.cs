/*
 * Cancelable event data for table events: one carries a row item, a derived one adds the column,
 * and a separate one carries a drilldown item.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexTableItemCancelEventArgs : CancelEventArgs
    {
        public TelvimexTableItemCancelEventArgs(object item
            )
        {
            Item = item;
        }

        public object Item { get; private set; }
    }

    /// <summary>
    /// Derives from the item variant, so code that accepts TelvimexTableItemCancelEventArgs also
    /// accepts it and sees the same Item.
    /// </summary>
    public class TelvimexTableColumnItemCancelEventArgs : TelvimexTableItemCancelEventArgs
    {
        public TelvimexTableColumnItemCancelEventArgs(DataGridColumn column, object item)
            : base(item)
        {
            Column = column;
        }

        public DataGridColumn Column { get; private set; }
    }

    /// <summary>
    /// Not derived from the item variant, so its payload is read from DrilldownItem, not Item.
    /// </summary>
    public class TelvimexTableDrilldownCancelEventArgs : CancelEventArgs
    {
        public TelvimexTableDrilldownCancelEventArgs(object drilldownItem)
        {
            DrilldownItem = drilldownItem;
        }

        public object DrilldownItem { get; private set; }
    }
}
