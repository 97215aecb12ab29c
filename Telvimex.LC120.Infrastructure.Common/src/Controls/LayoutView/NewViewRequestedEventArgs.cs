using System;

namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Provides data for the event a <see cref="View"/> raises when the user picks another view to show.
    /// </summary>
    public class NewViewRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewViewRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="shownViewInfo">The info of the view shown now, or <c>null</c>.</param>
        /// <param name="requestedViewInfo">The info of the requested view.</param>
        public NewViewRequestedEventArgs(ViewInfo shownViewInfo, ViewInfo requestedViewInfo)
        {
            ShownViewInfo = shownViewInfo;
            RequestedViewInfo = requestedViewInfo;
        }

        /// <summary>
        /// Gets the info of the view shown now, or <c>null</c> if none is shown.
        /// </summary>
        public ViewInfo ShownViewInfo { get; private set; }

        /// <summary>
        /// Gets the info of the requested view.
        /// </summary>
        public ViewInfo RequestedViewInfo { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether a handler has dealt with the request, so the
        /// view does not show the requested view itself.
        /// </summary>
        public bool Handled { get; set; }
    }
}
