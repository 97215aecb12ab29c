/*
 * Runs a sequence of activities in order and reports how the run ended through an ActivityContext.
 * Run filters the sequence and starts Next. Next subscribes to the current activity's Completed
 * event and executes it. A plain completion dispatches Next for the following activity, while an
 * error or a cancellation goes to Finish. Finish disposes the enumerator and calls the completion
 * callback that each public overload wraps around a fresh context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Runs activities one after the other: the next starts when the previous one completes. An
  /// activity that fails or is canceled ends the run; the completion callback gets the context
  /// telling how the run ended. With a dispatcher, each activity is started and the callback
  /// called through it.
  /// </summary>
  public static class ActivityRunner
  {
    public static void Execute(IEnumerable<IActivity> activities, Action<ActivityContext> completed)
    {
      Execute(activities, completed, null);
    }

    public static void Execute(IEnumerable<IActivity> activities, Action<ActivityContext> completed, IDispatcher dispatcher)
    {
      var context = new ActivityContext(dispatcher);
      Run(activities, context, () => completed(context));
    }

    public static void Execute<TResult>(IEnumerable<IActivity> activities, Action<ActivityContext<TResult>> completed)
    {
      Execute(activities, completed, null);
    }

    public static void Execute<TResult>(IEnumerable<IActivity> activities, Action<ActivityContext<TResult>> completed, IDispatcher dispatcher)
    {
      var context = new ActivityContext<TResult>(dispatcher);
      Run(activities, context, () => completed(context));
    }

    public static void Execute(IActivity activity, Action<ActivityContext> completed)
    {
      Execute(activity, completed, null);
    }

    public static void Execute(IActivity activity, Action<ActivityContext> completed, IDispatcher dispatcher)
    {
      Guard.ArgumentIsNotNull(activity, () => activity);
      Execute(activity.ToEnumerable(), completed, dispatcher);
    }

    public static void Execute<TResult>(IActivity<TResult> activity, Action<ActivityContext<TResult>> completed)
    {
      Execute(activity, completed, null);
    }

    public static void Execute<TResult>(IActivity<TResult> activity, Action<ActivityContext<TResult>> completed, IDispatcher dispatcher)
    {
      Guard.ArgumentIsNotNull(activity, () => activity);
      Guard.ArgumentIsNotNull(completed, () => completed);

      var context = new ActivityContext<TResult>(dispatcher);
      Run(activity.ToEnumerable(), context, () =>
      {
        if (context.IsSuccess)
        {
          // Result is read from the activity only on success; after an error or a cancellation the
          // context keeps default(TResult).
          context.Result = activity.Result;
        }

        completed(context);
      });
    }

    private static void Run(IEnumerable<IActivity> activities, ActivityContext context, Action completed)
    {
      Guard.ArgumentIsNotNull(activities, () => activities);
      Guard.ArgumentIsNotNull(completed, () => completed);

      // Skips null entries and NullActivity instances, which Activity.DoNothing makes. The filter
      // is lazy, so the source is enumerated one step at a time inside Next.
      IEnumerator<IActivity> enumerator = activities.Where(a => a != null && !(a is NullActivity)).GetEnumerator();
      Dispatch(context, () => Next(enumerator, context, completed));
    }

    private static void Next(IEnumerator<IActivity> enumerator, ActivityContext context, Action completed)
    {
      IActivity activity;
      try
      {
        // A lazy source may throw while producing the next activity; that ends the run as a
        // failure naming no activity.
        activity = enumerator.MoveNext() ? enumerator.Current : null;
      }
      catch (Exception e)
      {
        context.Error = new ActivityException(e);
        Finish(enumerator, context, completed);
        return;
      }

      // The enumerator is exhausted without failure or cancellation, so the run succeeded; an
      // empty sequence ends here at once.
      if (activity == null)
      {
        Finish(enumerator, context, completed);
        return;
      }

      // Only the first completion counts: the handler unsubscribes itself, and a later Completed
      // raise is ignored.
      var done = false;
      EventHandler<ActivityCompletedEventArgs> handler = null;
      handler = (sender, args) =>
      {
        activity.Completed -= handler;
        if (done)
        {
          return;
        }

        done = true;
        if (args.Error != null)
        {
          // Wraps the error together with the activity that reported it; UnwrapUnderlyingException
          // recovers the original exception.
          context.Error = new ActivityException(activity, args.Error);
          Finish(enumerator, context, completed);
        }
        else if (args.IsCanceled)
        {
          context.IsExecutionCanceled = true;
          Finish(enumerator, context, completed);
        }
        else
        {
          // The next step goes through Dispatch again, so an activity that completes on a pool
          // thread, such as AsyncActionActivity, hands control back to the dispatcher's thread.
          Dispatch(context, () => Next(enumerator, context, completed));
        }
      };

      activity.Completed += handler;
      try
      {
        activity.Execute(context);
      }
      catch (Exception e)
      {
        // If the activity completed before Execute threw, the exception is dropped and the run
        // keeps the outcome already reported.
        activity.Completed -= handler;
        if (!done)
        {
          done = true;
          context.Error = new ActivityException(activity, e);
          Finish(enumerator, context, completed);
        }
      }
    }

    private static void Finish(IEnumerator<IActivity> enumerator, ActivityContext context, Action completed)
    {
      // Disposing lets an iterator source run its finally blocks even when the run stops early.
      enumerator.Dispose();
      Dispatch(context, completed);
    }

    private static void Dispatch(ActivityContext context, Action action)
    {
      if (context.Dispatcher == null)
      {
        action();
      }
      else
      {
        // DispatchSync takes a Delegate and one argument, so the action is wrapped in an
        // Action<object> that ignores its state.
        context.Dispatcher.DispatchSync(new Action<object>(state => action()), null);
      }
    }
  }
}
