namespace Telvimex.LabCore.UI.Controls.Navigation
{
    public interface INavigationSource
    {
    }

    public enum NavigationKind
    {
        Drilldown,
        DrilldownExclusive,
        JumpTo
    }

    public class RequestExtensionProxy
    {
    }

    public class RequestParameter
    {
    }

    public class RequestParameterCollection
    {
    }

}
