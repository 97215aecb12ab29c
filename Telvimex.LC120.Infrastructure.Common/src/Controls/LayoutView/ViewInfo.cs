namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Provides information about a view
    /// </summary>
    public class ViewInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id of the view.
        /// </summary>
        /// <value>The id of the view.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether view is a single instance control.
        /// </summary>
        /// <value><c>True</c> if view is a single instance control; otherwise, <c>false</c>.</value>
        public bool IsSingleInstance { get; set; }

        /// <summary>
        /// Gets or sets the view title which may be used for example in an info combobox.
        /// </summary>
        /// <value>The view title.</value>
        public string Title { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>View's title string for now.</returns>
        public override string ToString()
        {
            // The combo box displays items through ToString, so Title is the text shown in the
            // list. A null Title shows as an empty entry.
            return Title;
        }
        #endregion
    }
}
