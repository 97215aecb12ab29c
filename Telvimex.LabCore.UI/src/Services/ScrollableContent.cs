/*
 * Declares an empty interface that scrollable content types can implement.
 */
namespace Telvimex.LabCore.UI.Services.VirtualKeyboard
{
    public interface ITelvimexScrollableContent
    {
    }

}
