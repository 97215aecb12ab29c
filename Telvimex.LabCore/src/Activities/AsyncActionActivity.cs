using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>Runs an action on a pool thread; completes when the action has run.</summary>
  public class AsyncActionActivity : ActionActivity
  {
    public AsyncActionActivity(Action action) : base(action) { }

    public override void Execute(ActivityContext context)
    {
      UIThreadPool.QueueUserWorkItem(s => base.Execute(context));
    }
  }
}
