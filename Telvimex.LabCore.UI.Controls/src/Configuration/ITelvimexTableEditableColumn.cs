/*
 * An empty marker interface: it declares no members.
 */
namespace Telvimex.LabCore.UI.Controls.Configuration
{
    public interface ITelvimexTableEditableColumn
    {
    }

}
