namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    /// <summary>
    /// A dialog whose accept button a child control switches on and off (e.g. a file browser,
    /// while nothing is selected).
    /// </summary>
    public interface IManageableAcceptButton
    {
        bool AcceptButtonEnabled { get; set; }
    }
}
