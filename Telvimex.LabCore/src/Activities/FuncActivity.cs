using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  ///   Represents a simple activity for any synchronous function.
  /// </summary>
  public class FuncActivity<TResult> : ActivityBase, IActivity<TResult>
  {
    private readonly Func<TResult> func;
    /// <summary>
    /// Only one of func and funcEx is set, depending on the constructor used; DoExecute prefers
    /// funcEx when it is not null.
    /// </summary>
    private readonly Func<ActivityCompletedEventArgs, TResult> funcEx = null;

    public TResult Result { get; private set; }

    /// <summary>
    ///   Initializes a new instance of the <see cref="FuncActivity{TResult}"/> class.
    /// </summary>
    /// <param name="func">Function which is to be wrapped into an activity.</param>
    public FuncActivity(Func<TResult> func)
    {
      Guard.ArgumentIsNotNull(func, () => func);

      this.func = func;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="FuncActivity{TResult}"/> class.
    /// </summary>
    /// <param name="func">Function which is to be wrapped into an activity.</param>
    public FuncActivity(Func<ActivityCompletedEventArgs, TResult> func)
    {
      Guard.ArgumentIsNotNull(func, () => func);

      funcEx = func;
    }

    /// <summary>
    ///   Executes the current <see cref="FuncActivity{TResult}"/>.
    /// </summary>
    /// <param name="context">Current synchronization context.</param>
    public override void Execute(ActivityContext context)
    {
      DoExecute();
    }

    internal void DoExecute()
    {
      // Created before the call so the extended function can see and adjust the args that are
      // raised on success.
      var completedEventArgs = new ActivityCompletedEventArgs(this);

      try
      {
        Result = funcEx != null ? funcEx(completedEventArgs) : func();
      }
      catch (Exception exception)
      {
        // On failure the exception completes the activity and Result keeps its previous value.
        RaiseCompletedEvent(exception);
        return;
      }

      RaiseCompletedEvent(completedEventArgs);
    }
  }
}
