namespace Telvimex.LabCore.UI.Controls.Controls.Internal
{
    public interface ILogicalTreeManager
    {
    }

    public interface IVisualTreeManager
    {
    }

    public class InternalScrollViewer : System.Windows.Controls.ScrollViewer
    {
    }

    public class TelvimexViewLayoutGroup : System.Windows.Controls.ContentControl
    {
    }

    public class ViewLayoutGroupContainerPanel : System.Windows.Controls.Panel
    {
    }

}
