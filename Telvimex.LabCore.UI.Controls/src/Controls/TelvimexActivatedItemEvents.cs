using System;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Provides data for the ActivatedItemChanged event. 
    /// </summary>
    public class ActivatedItemChangedEventArgs :
        EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivatedItemChangedEventArgs" /> class.
        /// </summary>
        /// <param name="oldItem">The item that is currently activated.</param>
        /// <param name="newItem">The item that is becoming activated.</param>
        public ActivatedItemChangedEventArgs(object oldItem, object newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the item that is currently activated.
        /// </summary>
        /// <value>The item that is currently activated.</value>
        public object OldItem
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the item that is becoming activated.
        /// </summary>
        /// <value>The item that is becoming activated.</value>
        public object NewItem
        {
            get;
            set;
        }
        #endregion
    }
}

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Provides data for the ActivatedItemChanging event. 
    /// </summary>
    public class ActivatedItemChangingEventArgs :
        ActivatedItemChangedEventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivatedItemChangingEventArgs" /> class.
        /// </summary>
        /// <param name="oldItem">The item that is currently activated.</param>
        /// <param name="newItem">The item that is becoming activated.</param>
        public ActivatedItemChangingEventArgs(object oldItem, object newItem)
            : base(oldItem, newItem)
        {
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether to cancel the operation. 
        /// </summary>
        /// <value>
        /// <c>true</c> if the operation should be cancelled; otherwise, <c>false</c>.
        /// </value>
        public bool Cancel
        {
            // Settable by any handler, so a later handler can clear a cancel set by an earlier
            // one.
            get;
            set;
        }
        #endregion
    }
}
