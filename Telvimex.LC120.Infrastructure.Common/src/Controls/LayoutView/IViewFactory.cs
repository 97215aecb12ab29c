using System.Collections.Generic;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Provides an interface for view factory.
    /// </summary>
    public interface IViewFactory
    {
        /// <summary>
        /// Gets set of presented views.
        /// </summary>
        IEnumerable<ViewInfo> AvailableViews { get;  }

        /// <summary>
        /// Gets default set of views to be placed on layout view.
        /// </summary>
        Dictionary<ViewPosition, string> DefaultViews { get; }

        /// <summary>
        /// Closes views.
        /// </summary>
        /// <param name="view">The view.</param>
        void CloseView(UserControl view);

        /// <summary>
        /// Creates view.
        /// </summary>
        /// <param name="id">Id of the view.</param>
        /// <returns>The view.</returns>
        UserControl CreateView(string id);

        /// <summary>
        /// Initializes the set of available views.
        /// </summary>
        /// <param name="experiment">Domain model experiment.</param>
        void InitializeAvailableViews(DimExperiment experiment);
    }
}
