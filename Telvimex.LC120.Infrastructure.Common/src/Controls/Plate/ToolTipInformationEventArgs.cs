using System;
using System.Collections.Generic;
using DevExpress.Utils;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>
    /// Provides data for Plate's ToolTipInformationHandler event.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ToolTipInformationEventArgs<T> : EventArgs
    {
        private IEnumerable<T> items;
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipInformationEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        public ToolTipInformationEventArgs(IEnumerable<T> items)
        {
            // Items must never be null, so handlers can enumerate it without a check; an empty
            // sequence is accepted.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            
            this.items = items;
        }

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>The information.</value>
        public ToolTipControlInfo Info { get; set; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IEnumerable<T> Items { get { return items; }}
    }
}
