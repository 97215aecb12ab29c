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

    public class FilterCriteriaChangedEventArgs : System.EventArgs
    {
    }

    public class FilterCriteriaChangingEventArgs : System.EventArgs
    {
    }

    public class GetData
    {
    }

    public interface ICalloutRegistration
    {
    }

    public class IsActuallyVisibleChangedEventArgs : System.EventArgs
    {
    }

    public class NotifiedGroupCollection
    {
    }

    public class NotifiedSortCollection
    {
    }

    public class ObservableFilterMetadata
    {
    }

    public class TelvimexComboBoxGroupItem : System.Windows.Controls.ComboBoxItem
    {
    }

    public enum TelvimexMessageBoxButton
    {
        Confirm
    }

    public enum TelvimexMessageBoxReturnValue
    {
        Cancel,
        Commit,
        Confirm,
        Discard,
        Ok,
        Rollback,
        Save
    }

}
