using System;
using System.Collections.Generic;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Helpers to run several activities as one and to get at the error an activity reported.
  /// </summary>
  public static class ActivityExtensions
  {
    public static IActivity AsCompositeActivity(this IEnumerable<IActivity> activities)
    {
      return new CompositeActivity(activities);
    }

    public static IActivity AsCompositeActivity(this IActivity activity)
    {
      return new CompositeActivity(activity.ToEnumerable());
    }

    public static CompositeActivity<TResult> AsCompositeActivity<TResult>(this IEnumerable<IActivity> activities)
    {
      return new CompositeActivity<TResult>(activities);
    }

    /// <summary>Runs the activity (through the <see cref="ActivityRunner"/>) and calls back with its outcome and result.</summary>
    public static void Execute<TResult>(this IActivity<TResult> activity, Action<ActivityContext<TResult>> completed)
    {
      ActivityRunner.Execute(activity, completed);
    }

    /// <summary>
    /// The exception an activity reported, without the <see cref="ActivityException"/>s the
    /// runners wrapped it in.
    /// </summary>
    public static Exception UnwrapUnderlyingException(this Exception exception)
    {
      while (exception is ActivityException && exception.InnerException != null)
      {
        exception = exception.InnerException;
      }

      return exception;
    }
  }
}
