namespace Telvimex.LC120.Analysis.AbsQuant
{
    using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
    using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

    /// <summary>
    /// The AbsQuant view.
    /// </summary>
    public interface IAbsQuantView : IAnalysisView
    {
        /// <summary>
        /// Gets LayoutViewManager.
        /// </summary>
        LayoutViewManager LayoutViewManager { get; }
    }
}
