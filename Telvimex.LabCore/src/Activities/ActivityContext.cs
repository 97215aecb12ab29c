using System;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// The state of one run of activities: the dispatcher they run with and how the run ended.
  /// </summary>
  public class ActivityContext
  {
    public ActivityContext(IDispatcher dispatcher)
    {
      Dispatcher = dispatcher;
    }

    public IDispatcher Dispatcher { get; private set; }

    /// <summary>The error that stopped the run (an <see cref="ActivityException"/> naming the activity), or null.</summary>
    public Exception Error { get; internal set; }

    public bool IsExecutionCanceled { get; internal set; }

    public bool HasFailed
    {
      get { return Error != null; }
    }

    public bool IsSuccess
    {
      get { return Error == null && !IsExecutionCanceled; }
    }
  }

  /// <summary>
  /// A run of activities that yields a result.
  /// </summary>
  public class ActivityContext<TResult> : ActivityContext
  {
    public ActivityContext(IDispatcher dispatcher)
      : base(dispatcher)
    {
    }

    public TResult Result { get; set; }
  }
}
