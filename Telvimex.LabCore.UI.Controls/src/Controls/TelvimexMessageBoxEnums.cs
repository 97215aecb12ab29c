namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>The set of buttons a message box shows.</summary>
    public enum TelvimexMessageBoxButton
    {
        Confirm,
        OKCancel,
        YesNo,
        YesNoCancel,
        SaveDiscardCancel
    }

    /// <summary>
    /// The button a message box was closed with. Yes and No are the commit and rollback buttons,
    /// OK the confirm button; Ok is the confirm button's older answer
    /// (<see cref="TelvimexMessageBoxViewModel.UseObsoleteOkReturnValue"/>).
    /// </summary>
    public enum TelvimexMessageBoxReturnValue
    {
        Cancel,
        Confirm,
        Ok,
        Save,
        Discard,
        Commit,
        Rollback,
        OK = Confirm,
        Yes = Commit,
        No = Rollback
    }
}
