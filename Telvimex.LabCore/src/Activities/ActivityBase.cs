using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Base of activities: an activity does its work in <see cref="Execute"/> and says it is done,
  /// failed or canceled by raising <see cref="Completed"/> once.
  /// </summary>
  public abstract class ActivityBase : IActivity
  {
    public event EventHandler<ActivityCompletedEventArgs> Completed;

    public abstract void Execute(ActivityContext context);

    protected void RaiseCompletedEvent()
    {
      RaiseCompletedEvent(new ActivityCompletedEventArgs(this));
    }

    protected void RaiseCompletedEvent(bool isCanceled)
    {
      RaiseCompletedEvent(new ActivityCompletedEventArgs(this, isCanceled));
    }

    protected void RaiseCompletedEvent(Exception error)
    {
      RaiseCompletedEvent(new ActivityCompletedEventArgs(this, error, false));
    }

    protected void RaiseCompletedEvent(ActivityCompletedEventArgs args)
    {
      Guard.ArgumentIsNotNull(args, () => args);

      var handler = Completed;
      if (handler != null)
      {
        handler(this, args);
      }
    }
  }
}
