using System.Collections.Generic;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.Activities
{
  /// <summary>
  ///  An activity which executes a given collection of activities.
  /// </summary>
  public class CompositeActivity : ActivityBase
  {
    private readonly IEnumerable<IActivity> activities;
    /// <summary>
    /// Stays null unless given; Execute then falls back to the dispatcher of the executing context.
    /// </summary>
    private IDispatcher dispatcher;

    /// <summary>
    /// The current (sub)activity context.
    /// </summary>
    public ActivityContext SubContext { get; set; }

    /// <summary>
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </summary>
    public SubActivityStatusHandling SubStatusHandling { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class with a given list of activities.
    /// The default error handling is: ErrorHandling.MirrorStatusOnParentBranch.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    public CompositeActivity(IEnumerable<IActivity> activities)
      : this(activities, SubActivityStatusHandling.MirrorStatusOnParentBranch)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    /// <param name="subStatusHandling">
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </param>
    public CompositeActivity(IEnumerable<IActivity> activities, SubActivityStatusHandling subStatusHandling)
    {
      Guard.ArgumentIsNotNull(activities, () => activities);
      SubStatusHandling = subStatusHandling;

      this.activities = activities;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    /// <param name="subStatusHandling">
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </param>
    /// <param name="dispatcher">The dispatcher, which is to be used.</param>
    public CompositeActivity(IEnumerable<IActivity> activities,
      SubActivityStatusHandling subStatusHandling, IDispatcher dispatcher)
    {
      Guard.ArgumentIsNotNull(activities, () => activities);
      Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);
      SubStatusHandling = subStatusHandling;

      this.activities = activities;
      this.dispatcher = dispatcher;
    }

    /// <summary>
    ///   Executes the current <see cref="CompositeActivity" /> in a given context.
    /// </summary>
    /// <param name="context">The synchronization context in which the activity is executes.</param>
    public override void Execute(ActivityContext context)
    {
      Guard.ArgumentIsNotNull(context, () => context);

      // Returns right away; completion is raised later from OnSubActivitiesCompleted once the
      // runner has finished all sub activities.
      ActivityRunner.Execute(activities, OnSubActivitiesCompleted, dispatcher ?? context.Dispatcher);
    }

    /// <summary>
    ///   Handles the completion event of the sub activities.
    /// </summary>
    /// <param name="subContext">The activity context, where all sub activities were executed. </param>
    protected void OnSubActivitiesCompleted(ActivityContext subContext)
    {
      SubContext = subContext;

      // Mirroring copies the sub context's error and cancel flag to this activity; otherwise it
      // always completes as successful, even if a sub activity failed.
      var errorHandling = SubStatusHandling == SubActivityStatusHandling.MirrorStatusOnParentBranch
        ? new ActivityCompletedEventArgs(this, subContext.Error, subContext.IsExecutionCanceled)
        : new ActivityCompletedEventArgs(this);

      RaiseCompletedEvent(errorHandling);
    }
  }

  /// <summary>
  /// An activity which executes a given collection of activities.
  /// </summary>
  /// <typeparam name="TResult">Defines the result type of the composite activity (latest assignment).</typeparam>
  public class CompositeActivity<TResult> : ActivityBase, IActivity<TResult>
  {
    private readonly IEnumerable<IActivity> activities;
    /// <summary>
    /// Stays null unless given; Execute then falls back to the dispatcher of the executing context.
    /// </summary>
    private IDispatcher dispatcher;

    public TResult Result
    {
      get
      {
        // Default until the sub activities have completed and SubContext holds the result.
        if (SubContext != null) return SubContext.Result;
        return default(TResult);
      }
    }

    /// <summary>
    /// The current (sub)activity context.
    /// </summary>
    public ActivityContext<TResult> SubContext { get; set; }

    /// <summary>
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </summary>
    public SubActivityStatusHandling SubStatusHandling { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class with a given list of activities.
    /// The default error handling is: ErrorHandling.MirrorStatusOnParentBranch.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    public CompositeActivity(IEnumerable<IActivity> activities)
      : this(activities, SubActivityStatusHandling.MirrorStatusOnParentBranch)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    /// <param name="subStatusHandling">
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </param>
    public CompositeActivity(IEnumerable<IActivity> activities, SubActivityStatusHandling subStatusHandling)
    {
      Guard.ArgumentIsNotNull(activities, () => activities);
      SubStatusHandling = subStatusHandling;

      this.activities = activities;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeActivity" /> class.
    /// </summary>
    /// <param name="activities">The collection of activities, which is to be executed.</param>
    /// <param name="subStatusHandling">
    /// Defines how (to not) transfer the status of (to not) the sub activities (context and completed event)
    /// to the main (parent) context/completed event.
    /// </param>
    /// <param name="dispatcher">The dispatcher, which is to be used.</param>
    public CompositeActivity(IEnumerable<IActivity> activities,
      SubActivityStatusHandling subStatusHandling, IDispatcher dispatcher)
    {
      Guard.ArgumentIsNotNull(activities, () => activities);
      Guard.ArgumentIsNotNull(dispatcher, () => dispatcher);
      SubStatusHandling = subStatusHandling;

      this.activities = activities;
      this.dispatcher = dispatcher;
    }

    /// <summary>
    ///   Executes the current <see cref="CompositeActivity" /> in a given context.
    /// </summary>
    /// <param name="context">The synchronization context in which the activity is executes.</param>
    public override void Execute(ActivityContext context)
    {
      Guard.ArgumentIsNotNull(context, () => context);

      // Returns right away; completion is raised later from OnSubActivitiesCompleted once the
      // runner has finished all sub activities.
      ActivityRunner.Execute<TResult>(activities, OnSubActivitiesCompleted, dispatcher ?? context.Dispatcher);
    }

    /// <summary>
    ///   Handles the completion event of the sub activities.
    /// </summary>
    /// <param name="subContext">The activity context, where all sub activities were executed. </param>
    protected void OnSubActivitiesCompleted(ActivityContext<TResult> subContext)
    {
      SubContext = subContext;

      // Mirroring copies the sub context's error and cancel flag to this activity; otherwise it
      // always completes as successful, even if a sub activity failed.
      var errorHandling = SubStatusHandling == SubActivityStatusHandling.MirrorStatusOnParentBranch
        ? new ActivityCompletedEventArgs(this, subContext.Error, subContext.IsExecutionCanceled)
        : new ActivityCompletedEventArgs(this);

      RaiseCompletedEvent(errorHandling);
    }
  }
}
