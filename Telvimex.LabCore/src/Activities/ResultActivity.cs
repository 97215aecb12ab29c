using System;
using System.Globalization;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  /// Implements an activity of returning a provided result object of a certain
  /// type. The handler asks the provider to deliver that object.
  /// </summary>
  /// <typeparam name="TResult">The type of object to send.</typeparam>
  public sealed class ResultActivity<TResult> : ActivityBase, IActivity<TResult>
  {
    /// <summary>
    /// Returns the activity for providing the result value, which is to be attatched.
    /// </summary>
    public IActivity<TResult> ValueProviderActivity { get; private set; }

    /// <summary>
    /// The actually assigned result value to be returned. Will be null, if the
    /// producer did not return any result.
    /// </summary>
    public TResult Result { get; set; }

    /// <summary>
    /// Initializes a new instance of the ResultActivity class with a given result.
    /// </summary>
    /// <param name="result">The result, which is to be assigned to this activity.</param>
    internal ResultActivity(TResult result)
    {
      Result = result;
    }

    /// <summary>
    /// Initializes a new instance of the ResultActivity class with no result (default result: default(TResult)).
    /// </summary>
    internal ResultActivity()
      : this(default(TResult))
    {
    }

    /// <summary>
    /// Initializes a new instance of the ResultActivity class with a given FactoryActivity
    /// which is to be used to provide the result assignment value in its Execute method.
    /// Note: If this constructor is used, no hard result can be provided (see 1st CTOR)
    /// </summary>
    /// <param name="valueProviderActivity">The factory activity, which is to be used
    /// for the result assignment.</param>
    internal ResultActivity(IActivity<TResult> valueProviderActivity)
    {
      // Result stays default here and is taken from the provider once it has completed.
      ValueProviderActivity = valueProviderActivity;
    }

    /// <summary>
    ///   Executes the current <see cref="ResultActivity{TResult}"/>.
    /// </summary>
    /// <param name="context">The synchronization context in which the activity is executes.</param>
    public override void Execute(ActivityContext context)
    {
      if (ValueProviderActivity != null)
      {
        // The provider runs in a context of its own; its result is copied afterwards in
        // OnFactoryActivityCompleted.
        ActivityRunner.Execute(
          ValueProviderActivity.ToEnumerable(),
          c => OnFactoryActivityCompleted(context, c),
          context.Dispatcher);
        return;
      }

      AssignResultAndComplete(context);
    }

    /// <summary>
    /// Handles the Completed Event of the nested activities.
    /// </summary>
    private void OnFactoryActivityCompleted(ActivityContext mainContext, ActivityContext subContext)
    {
      // Taken even when the provider failed, so Result may be the provider's default.
      Result = ValueProviderActivity.Result;
      if (!subContext.IsSuccess)
      {
        // Error handling of the nested activity was handled as specified inside this very activity
        // only errors are passed here instead of using the original ErrorHandling!!!
        RaiseCompletedEvent(new ActivityCompletedEventArgs(this, subContext.Error, subContext.IsExecutionCanceled));
        return;
      }

      // Only reached after success; a failure has already raised completion above.
      AssignResultAndComplete(mainContext);
    }

    private void AssignResultAndComplete(ActivityContext context)
    {
      Exception exception = null;

      // Resolved at run time, so a context without a matching Result property fails only here.
      try
      {
        ((dynamic) context).Result = Result; // this might break if the context type is not valid!
      }
      catch (Exception e)
      {
        exception = e;
      }

      if (exception == null)
      {
        RaiseCompletedEvent();
      }
      else
      {
        // Example: a string result given to a context typed for int ends here as an
        // InvalidCastException wrapping the binder error.
        string message = "Activity result of type [{0}] is not compatible to submitted context of type [{1}].";
        message = string.Format(CultureInfo.InvariantCulture, message, GetType(), context.GetType());
        var error = new InvalidCastException(message, exception);

        RaiseCompletedEvent(error);
      }
    }
  }
}
