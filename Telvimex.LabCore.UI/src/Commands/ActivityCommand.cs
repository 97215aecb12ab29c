/*
 * Runs a sequence of activities, built from the command parameter, through ActivityRunner and
 * refuses to start again while a run is in progress. Both public constructors pass into the
 * protected one, which stores a factory that takes the parameter; the parameterless form and the
 * generic subclass each adapt their delegate to that shape. Execute sets the running flag before
 * starting, and the runner's completion callback clears it before the optional completion delegate
 * sees the context.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.UI
{
    /// <summary>
    /// A command that runs activities one after the other (through the <see cref="ActivityRunner"/>)
    /// and then calls the completion delegate with the outcome. It cannot run again while it runs.
    /// </summary>
    public class ActivityCommand : ICommand
    {
        private readonly Func<object, IEnumerable<IActivity>> activities;
        private readonly Action<ActivityContext> completed;
        private readonly IDispatcher dispatcher;
        /// <summary>
        /// Set by Execute and cleared by the runner's completion callback; CanExecute reports it
        /// and Execute checks it before starting.
        /// </summary>
        private bool isRunning;

        public ActivityCommand(Func<IEnumerable<IActivity>> activities, Action<ActivityContext> completed = null, IDispatcher dispatcher = null)
            : this(Wrap(activities), completed, dispatcher)
        {
        }

        protected ActivityCommand(Func<object, IEnumerable<IActivity>> activities, Action<ActivityContext> completed, IDispatcher dispatcher)
        {
            Guard.ArgumentIsNotNull(activities, () => activities);
            this.activities = activities;
            this.completed = completed;
            this.dispatcher = dispatcher;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !isRunning;
        }

        public void Execute(object parameter)
        {
            if (isRunning)
            {
                return;
            }
            // Raising CanExecuteChanged here lets bound controls disable themselves while the run
            // lasts.
            SetRunning(true);
            ActivityRunner.Execute(activities(parameter), context =>
            {
                // Cleared before the completion delegate is called, so that delegate may execute
                // the command again.
                SetRunning(false);
                if (completed != null)
                {
                    completed(context);
                }
            }, dispatcher);
        }

        private static Func<object, IEnumerable<IActivity>> Wrap(Func<IEnumerable<IActivity>> activities)
        {
            Guard.ArgumentIsNotNull(activities, () => activities);
            return parameter => activities();
        }

        private void SetRunning(bool running)
        {
            isRunning = running;
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>An <see cref="ActivityCommand"/> whose activities depend on the command parameter.</summary>
    public class ActivityCommand<T> : ActivityCommand
    {
        public ActivityCommand(Func<T, IEnumerable<IActivity>> activities, Action<ActivityContext> activityContextDelegate = null, IDispatcher dispatcher = null)
            : base(Wrap(activities), activityContextDelegate, dispatcher)
        {
        }

        private static Func<object, IEnumerable<IActivity>> Wrap(Func<T, IEnumerable<IActivity>> activities)
        {
            Guard.ArgumentIsNotNull(activities, () => activities);
            // A parameter that is not a T (null, or another type) becomes default(T) instead of
            // failing: for ActivityCommand<int>, a string parameter makes the factory receive 0.
            return parameter => activities(parameter is T ? (T)parameter : default(T));
        }
    }
}
