using System;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    /// <summary>
    ///     Handles events in the instrument list.
    /// </summary>
    public class InstrumentListChangedEventArgs : EventArgs
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="InstrumentListChangedEventArgs" /> class.
        /// </summary>
        public InstrumentListChangedEventArgs()
        {
            // A null ChangedProperty means the list itself changed, as opposed to one named
            // property of an item.
            this.ChangedProperty = null;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="InstrumentListChangedEventArgs" /> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public InstrumentListChangedEventArgs(string propertyName)
        {
            // This is set to "IsDefault" when the default choice moves between instruments.
            this.ChangedProperty = propertyName;
        }

        /// <summary>
        ///     Gets or sets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string ChangedProperty { get; set; }
    }
}
