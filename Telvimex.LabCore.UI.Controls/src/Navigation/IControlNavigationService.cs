using Telvimex.LabCore.UI.Controls.Navigation;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Controls.Navigation
{
    /// <summary>Navigation started from controls (drill-down buttons...).</summary>
    public interface IControlNavigationService
    {
        /// <summary>Starts the navigation the arguments describe.</summary>
        void BeginNavigate(ControlNavigationArgs args);

        /// <summary>How the target of the request is to be shown (text, icon, enabled...); null when it is not available.</summary>
        INavigationDisplayInfo GetNavigationDisplayInfo(RequestData requestData);
    }
}
