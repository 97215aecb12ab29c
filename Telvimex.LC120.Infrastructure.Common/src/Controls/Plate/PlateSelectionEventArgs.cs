using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Plate
{
    /// <summary>
    /// This class implements a generic IPlateSelectionEventArgs.
    /// </summary>
    /// <typeparam name="T">Well content type.
    /// The type has to implement <see cref="IPlateItem"/>.</typeparam>
    public class PlateSelectionEventArgs<T> : EventArgs where T : IPlateItem
    {
        private IEnumerable<PlatePosition> selectedPositions;
        private IEnumerable<T> wellContent;

        #region ATTRIBUTE GET ACCESSORS

        /// <summary>
        /// Handed out as given to the constructor with no copy or null check, so it may be null or
        /// lazily evaluated.
        /// </summary>
        public IEnumerable<PlatePosition> SelectedPositions
        {
            get { return selectedPositions; }
        }

        /// <summary>
        /// Holds the content of the selected wells as passed in; it can be null, since the
        /// constructor does not reject it.
        /// </summary>
        public IEnumerable<T> WellContent
        {
            get { return wellContent; }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateSelectionEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="wellContent">Content of the well.</param>
        /// <param name="selectedPositions">The selected Positions.</param>
        public PlateSelectionEventArgs(IEnumerable<T> wellContent, IEnumerable<PlatePosition> selectedPositions)
        {
            // Both sequences are stored by reference, so later changes to the source collections
            // show through these properties.
            this.wellContent = wellContent;
            this.selectedPositions = selectedPositions;
        }
    }
}
