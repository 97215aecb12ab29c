using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>Represents a simple activity for any synchronous function.</summary>
  public class AsyncFuncActivity<TResult> : FuncActivity<TResult>
  {
    /// <summary>Initializes a new instance of the <see cref="FuncActivity{TResult}"/> class.</summary>
    /// <param name="func">Function which is to be wrapped into an activity.</param>
    public AsyncFuncActivity(Func<TResult> func) : base(func) { }

    /// <summary>Initializes a new instance of the <see cref="FuncActivity{TResult}"/> class.
    ///   The <see cref="CompletedEvent"/> is to be set inside of the function.
    /// </summary>
    /// <param name="func">Function which is to be wrapped into an activity.</param>
    public AsyncFuncActivity(Func<ActivityCompletedEventArgs, TResult> func) : base(func) { }

    public override void Execute(ActivityContext context)
    {
      // Runs the same body on a pool thread, so completion is raised there and Execute returns
      // before the function has run.
      UIThreadPool.QueueUserWorkItem(s => DoExecute());
    }
  }
}
