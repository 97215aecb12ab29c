namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Makes the plain activities: one that gives a result, one that cancels, one that does nothing.
  /// </summary>
  public static class Activity
  {
    /// <summary>An activity that completes at once with the given result.</summary>
    public static IActivity<TResult> Result<TResult>(TResult result)
    {
      return new ResultActivity<TResult>(result);
    }

    /// <summary>An activity that completes with the result the given activity produces.</summary>
    public static IActivity<TResult> Result<TResult>(IActivity<TResult> valueProviderActivity)
    {
      return new ResultActivity<TResult>(valueProviderActivity);
    }

    /// <summary>An activity that completes at once as canceled.</summary>
    public static IActivity Cancel()
    {
      return new CancelActivity();
    }

    /// <summary>An activity that stands for nothing to do; runners skip it.</summary>
    public static IActivity DoNothing()
    {
      return new NullActivity();
    }
  }
}
