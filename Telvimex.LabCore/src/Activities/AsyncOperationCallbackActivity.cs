using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// <para>
  ///   Executes an opreation callback, which is to be provided by the constructor.
  ///   Asynchronous operation callbacks are expected to execute synchronously, long-running calls are not expected.
  /// </para>
  /// <para>
  ///   Thereby, in combination with asynchronous activity execution, it is guaranteed that
  ///   calls to the callback are delegated to a background thread.
  /// </para>
  /// <para>
  ///   As this class also implements the INotifyCompleted interface, activities of this type may also be
  ///   awaited in async/await scenarios.
  /// </para>
  /// </summary>
  public class AsyncOperationCallbackActivity : ActivityBase, IOperationActivity
  {
    private Action<AsyncOperationCallback> call;
    private bool errorBubbling;

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncOperationCallbackActivity" /> class.
    /// Passed methods automatically execute asynchronously (when executed asynchronously).
    /// </summary>
    /// <param name="call">The <see cref="Action" /> with the asynchronous operation callback.</param>
    public AsyncOperationCallbackActivity(Action<AsyncOperationCallback> call)
    {
      // Set before the guard so that chaining from the two-argument constructor leaves bubbling on
      // until it is overwritten.
      errorBubbling = true;

      Guard.ArgumentIsNotNull(call, () => call);

      this.call = call;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncOperationCallbackActivity" /> class.
    /// Passed methods automatically execute asynchronously (when executed asynchronously).
    /// </summary>
    /// <param name="call">The <see cref="Action" /> with the asynchronous operation callback.</param>
    /// <param name="errorBubbling">
    ///   Defines whether an error on the <see cref="ActivityBase"/> should be bubbled up to the
    ///   <see cref="ActivityBase.CompletedEvent"/>.
    ///   No error bubbling means that the activity is still regarded as completed without an error
    ///   even if the asynchronous call resulted in an error.
    /// </param>
    public AsyncOperationCallbackActivity(Action<AsyncOperationCallback> call, bool errorBubbling)
      : this(call)
    {
      this.errorBubbling = errorBubbling;
    }

    /// <summary>
    /// <para>
    ///   Executes the current <see cref="AsyncOperationCallbackActivity" />.
    /// </para>
    /// </summary>
    /// <param name="context">The synchronization context in which the activity is executes.</param>
    public override void Execute(ActivityContext context)
    {
      try
      {
        // The callback raises completion; if call throws before invoking it, the catch turns the
        // exception into a failed result, so completion is still raised.
        call(Callback);
      }
      catch (Exception e)
      {
        Callback(new AsyncOperationResult(e));
      }
    }

    private void Callback(AsyncOperationResult operationResult)
    {
      // A cancelled result only marks the activity as cancelled; OperationResult stays unset, so
      // Error then throws.
      if (operationResult is AsyncOperationCanceledResult)
      {
        RaiseCompletedEvent(true);
      }
      else
      {
        OperationResult = operationResult;
        // Without bubbling the activity completes without an error, though OperationResult still
        // carries it.
        RaiseCompletedEvent(errorBubbling ? operationResult.Error : null);
      }
    }

    /// <summary>
    /// Throws until a non-cancelled result has arrived; HasSucceeded and HasFailed throw in the
    /// same case.
    /// </summary>
    public Exception Error
    {
      get
      {
        if (OperationResult == null) throw new InvalidOperationException("The operation has not yet been executed.");
        return OperationResult.Error;
      }
    }

    public bool HasSucceeded
    {
      get { return Error == null; }
    }

    public bool HasFailed
    {
      get { return Error != null; }
    }

    /// <summary> Returns the result of the asynchronous operation. </summary>
    public AsyncOperationResult OperationResult { get; private set; }
  }
}
