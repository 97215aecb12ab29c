namespace Telvimex.LabCore.UI.Controls.CalloutService
{
    public class CalloutView : System.Windows.Controls.UserControl
    {
    }

    public class CalloutViewModel
    {
    }

    public class CalloutVisibilityModel
    {
    }

    public interface ICalloutRegistration
    {
    }

    /// <summary>A callout target that keeps the one callout shown at it (e.g. a button in a table row).</summary>
    public interface ICalloutTelvimexTableTargetAware
    {
        ICallout Callout { get; set; }
    }

    public class IsActuallyVisibleChangedEventArgs : System.EventArgs
    {
    }

}
