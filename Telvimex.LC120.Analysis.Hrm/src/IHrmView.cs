using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Analysis.Views;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// common interface of all HRM views
    /// </summary>
    public interface IHrmView : IAnalysisView
    {
        /// <summary>
        /// Layout manager that arranges the HRM views.
        /// </summary>
        LayoutViewManager LayoutViewManager { get; }
    }
}
