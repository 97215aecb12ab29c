/*
 * Backs a callout that shows Message and offers delete and cancel choices. Both commands close the
 * assigned Callout, and only delete sets IsDeletionConfirmed, which the owner can read once the
 * callout closes.
 */
using System.Windows.Input;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Renderer.MyWorkplace.ViewModels
{
    public class FavoriteNavigationErrorCalloutViewModel : ICalloutAware
    {
        public ICallout Callout { get; set; }

        /// <summary>
        /// Set only in Delete and never cleared, so it stays true once confirmed.
        /// </summary>
        public bool IsDeletionConfirmed { get; private set; }

        public ICommand DeleteCommand
        {
            // Each read of the property builds a new DelegateCommand.
            get { return new DelegateCommand(Delete); }
        }

        public ICommand CancelCommand 
        {
            get { return new DelegateCommand(Cancel); }
        }

        public string Message { get; set; }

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
            // With no Callout assigned, both commands do nothing beyond Delete setting the flag.
            if (Callout != null)
            {
                Callout.Close();
            }
        }
    }
}
