using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// <para>
  ///   Executes an query callback, which is to be provided by the constructor.
  ///   Asynchronous query callbacks are expected to execute synchronously, long-running calls are not expected.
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
  public class AsyncQueryCallbackActivity<TResult> : ActivityBase, IQueryActivity<TResult>
  {
    private Action<AsyncQueryCallback<TResult>> call;
    private bool errorBubbling;

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncQueryCallbackActivity{TResult}" /> class.
    /// Passed methods automatically execute asynchronously (when executed asynchronously).
    /// </summary>
    /// <param name="call">the <see cref="Action"/> with the asynchronous query callback.</param>
    public AsyncQueryCallbackActivity(Action<AsyncQueryCallback<TResult>> call)
    {
      // Set before the guard so that chaining from the two-argument constructor leaves bubbling on
      // until it is overwritten.
      errorBubbling = true;

      Guard.ArgumentIsNotNull(call, () => call);

      this.call = call;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AsyncQueryCallbackActivity{TResult}" /> class.
    /// Passed methods automatically execute asynchronously (when executed asynchronously).
    /// </summary>
    /// <param name="call">The <see cref="Action" /> with the asynchronous query callback.</param>
    /// <param name="errorBubbling">
    ///   Defines whether an error on the <see cref="ActivityBase"/> should be bubbled up to the
    ///   <see cref="ActivityBase.CompletedEvent"/>.
    ///   No error bubbling means that the activity is still regarded as completed without an error
    ///   even if the asynchronous call resulted in an error.
    /// </param>
    public AsyncQueryCallbackActivity(Action<AsyncQueryCallback<TResult>> call, bool errorBubbling)
      : this(call)
    {
      this.errorBubbling = errorBubbling;
    }

    /// <summary>
    ///   Executes the current <see cref="AsyncQueryCallbackActivity{TResult}" />.
    /// </summary>
    /// <param name="context">The synchronization context in which the activity is executes.</param>
    public override void Execute(ActivityContext context)
    {
      // this call may NOT throw an exception!!!
      // if at might happen, the callback cannot be guaranteed to do the proper invokation.

      call(Callback);
    }

    private void Callback(AsyncQueryResult<TResult> queryResult)
    {
      // Stored before the cancel check, so unlike the operation activity a cancelled result is
      // kept and Error reads from it.
      QueryResult = queryResult;

      if (queryResult is AsyncQueryCanceledResult<TResult>)
      {
        RaiseCompletedEvent(true);
      }
      else
      {
        // Without bubbling the activity completes without an error, though QueryResult still
        // carries it.
        RaiseCompletedEvent(errorBubbling ? queryResult.Error : null);
      }
    }

    public TResult Result
    {
      get
      {
        // Returns default instead of throwing before completion, unlike Error.
        if (QueryResult == null) return default(TResult);
        return QueryResult.Data;
      }
    }

    public Exception Error
    {
      get
      {
        // Throws until the callback has run; HasSucceeded and HasFailed throw in the same case.
        if (QueryResult == null) throw new InvalidOperationException("The query has not yet been executed.");
        return QueryResult.Error;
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
    public AsyncQueryResult<TResult> QueryResult { get; private set; }
  }
}
