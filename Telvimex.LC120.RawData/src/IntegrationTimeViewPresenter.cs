using Telvimex.LC120.Infrastructure;
using Telvimex.LC120.Infrastructure.Interface;
namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// Presenter to the Integation Time View.
    /// </summary>
    public class IntegrationTimeViewPresenter :
        Presenter<IIntegrationTimeView>
    {
        #region Public methods

        /// <summary>
        /// Close view Event
        /// </summary>
        public override void OnCloseView()
        {
            // Closing is delegated to the base presenter.
            CloseView();
        }
        
        /// <summary>
        /// On view ready. Raised when the view is being loaded and should build itself.
        /// </summary>
        public override void OnViewReady()
        {
            // No extra work is done beyond the base behaviour when the view is ready.
            base.OnViewReady();
        }

        #endregion
    }
}
