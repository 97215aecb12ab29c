/*
 * Declares a progress tracker for long operations, with a title, a maximum and a current value,
 * info and error text, start and stop, and a settable CancellationTokenSource for cancellation.
 */
using System.Threading;

namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    public interface IProgressControl
    {
        CancellationTokenSource CancellationSource { get; set; }
        bool IsCancellable { get; }
        bool IsCancelled { get; }
        bool IsDone { get; }
        bool IsError { get; }
        int Maximum { get; set; }
        string Title { get; set; }
        void Cancel();
        void SetActualProgress(int value);
        void SetError(string errorText, bool isComException);
        void SetInfoText(string infoText);
        void Start();
        void Stop();
    }
}
