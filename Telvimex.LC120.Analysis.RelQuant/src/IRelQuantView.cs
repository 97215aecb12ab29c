using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This view displays the charts for one target.
    /// </summary>
    public interface IRelQuantView : IAnalysisView
    {
        /// <summary>
        /// Arranges the analysis views inside this target view.
        /// </summary>
        LayoutViewManager LayoutViewManager { get; }

        /// <summary>
        /// Opens the settings dialog for this analysis view.
        /// </summary>
        void ShowSettingsDialog();
    }
}
