using System;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// An activity that queries a result and may fail doing so.
  /// </summary>
  public interface IQueryActivity<out TResult> : IActivity<TResult>
  {
    Exception Error { get; }

    bool HasSucceeded { get; }

    bool HasFailed { get; }
  }
}
