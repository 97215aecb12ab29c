using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Runs an action and completes; an exception of the action completes it with that error.
  /// </summary>
  public class ActionActivity : ActivityBase
  {
    private readonly Action action;

    public ActionActivity(Action action)
    {
      Guard.ArgumentIsNotNull(action, () => action);

      this.action = action;
    }

    public override void Execute(ActivityContext context)
    {
      try
      {
        action();
      }
      catch (Exception exception)
      {
        RaiseCompletedEvent(exception);
        return;
      }

      RaiseCompletedEvent();
    }
  }
}
