namespace Telvimex.LabCore.UI.Controls.Collections
{
    public interface ISecondaryNavigationSource
    {
    }

}
