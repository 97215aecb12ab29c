namespace Telvimex.LabCore.Activities
{
  /// <summary>
  ///   Represents an activity which may be used to cancel another activity.
  /// </summary>
  public class CancelActivity : ActivityBase
  {
    /// <summary>
    /// Executes the current <see cref="ActivityBase" />.
    /// </summary>
    public override void Execute(ActivityContext context)
    {
      // Completes at once as cancelled, with no error.
      RaiseCompletedEvent(new ActivityCompletedEventArgs(this, true));
    }
  }
}
