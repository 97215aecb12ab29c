using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

namespace Telvimex.LC120.Analysis.QualDetection
{
    /// <summary>
    /// Interface of the class <see cref="QualDetectionView"/>.
    /// </summary>
    public interface IQualDetectionView : IAnalysisView
    {
        /// <summary>
        /// Gives access to the layout manager that arranges this analysis's sub-views.
        /// </summary>
        LayoutViewManager LayoutViewManager { get; }
    }
}
