/*
 * Either command closes the attached callout, and only Delete first sets IsDeletionConfirmed, so
 * the flag is true only after a delete.
 */
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Renderer.NavigationBar
{
  public class FavoriteDeletionConfirmationCalloutViewModel : ICalloutAware
  {
    public ICallout Callout { get; set; }

    public bool IsDeletionConfirmed { get; private set; }

    /// <summary>
    /// A new DelegateCommand is created on every read of this property.
    /// </summary>
    public ICommand DeleteCommand => new DelegateCommand(Delete);

    public ICommand CancelCommand => new DelegateCommand(Cancel);

    private void Delete()
    {
      IsDeletionConfirmed = true;
      Close();
    }

    private void Cancel()
    {
      Close();
    }

    private void Close()
    {
      // If Callout was never set, nothing is closed.
      Callout?.Close();
    }
  }
}
