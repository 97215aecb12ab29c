/*
 * Each test builds activities from lambdas that append to a local log, runs them through
 * ActivityRunner.Execute with a callback that captures the final context, and then checks two
 * things: the log shows which activities ran and in what order, and the context shows how the run
 * ended. The assertions read the captured context right after Execute returns, so the callback is
 * expected to have run by then.
 */
using System;
using System.Collections.Generic;
using Telvimex.LabCore.Activities;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// The activity runner runs activities in order, stops at a cancel or an error and
    /// reports how the run ended.
    /// </summary>
    public class ActivityTests
    {
        [Fact]
        public void RunsActivitiesInOrderAndReportsCompletion()
        {
            var log = new List<string>();
            ActivityContext<int> completed = null;

            ActivityRunner.Execute(
                new FuncActivity<int>(() => { log.Add("query"); return 42; }),
                context => completed = context);
            // The callback writes to the same log, so "done" appearing last shows it runs after
            // both activities.
            ActivityRunner.Execute(
                new IActivity[] { new ActionActivity(() => log.Add("first")), new ActionActivity(() => log.Add("second")) },
                context => log.Add(context.IsSuccess ? "done" : "failed"));

            Assert.True(completed.IsSuccess);
            Assert.Equal(42, completed.Result);
            // "query" comes first because the first run completes before the second starts.
            Assert.Equal(new[] { "query", "first", "second", "done" }, log);
        }

        [Fact]
        public void NothingToDoIsSkippedAndAResultActivityGivesItsResult()
        {
            var log = new List<string>();
            ActivityContext result = null;
            ActivityContext<bool> answer = null;

            // DoNothing leaves no trace in the log, so only "ran" appears.
            ActivityRunner.Execute(
                new[] { Activity.DoNothing(), new ActionActivity(() => log.Add("ran")) }.AsCompositeActivity(),
                context => result = context);
            ActivityRunner.Execute(Activity.Result(true), context => answer = context);

            Assert.True(result.IsSuccess);
            Assert.Equal(new[] { "ran" }, log);
            Assert.True(answer.Result);
        }

        [Fact]
        public void CancelStopsTheRun()
        {
            var log = new List<string>();
            ActivityContext result = null;

            ActivityRunner.Execute(
                new IActivity[] { new ActionActivity(() => log.Add("before")), new CancelActivity(), new ActionActivity(() => log.Add("after")) },
                context => result = context);

            // The activity after the cancel never ran, so the run stopped at the cancel.
            Assert.Equal(new[] { "before" }, log);
            Assert.True(result.IsExecutionCanceled);
            Assert.False(result.IsSuccess);
            // A cancel is not a failure, so no error is attached.
            Assert.Null(result.Error);
        }

        [Fact]
        public void ErrorStopsTheRunAndIsReportedWithTheActivity()
        {
            var failure = new InvalidOperationException("broken");
            var failing = new ActionActivity(() => { throw failure; });
            var log = new List<string>();
            ActivityContext result = null;

            ActivityRunner.Execute(
                new IActivity[] { failing, new ActionActivity(() => log.Add("after")) },
                context => result = context);

            Assert.Empty(log);
            Assert.True(result.HasFailed);
            // The thrown exception comes back wrapped in an ActivityException that names the
            // activity that threw, and unwrapping it gives the original object.
            var error = Assert.IsType<ActivityException>(result.Error);
            Assert.Same(failing, error.ExecutingActivity);
            Assert.Same(failure, result.Error.UnwrapUnderlyingException());
        }

        [Fact]
        public void CompositeActivityMirrorsTheStatusOfItsActivities()
        {
            ActivityContext result = null;

            // The cancel sits inside a nested composite and must still become the outer run's
            // status.
            ActivityRunner.Execute(
                new IActivity[] { new IActivity[] { new ActionActivity(() => { }), new CancelActivity() }.AsCompositeActivity() },
                context => result = context);

            Assert.True(result.IsExecutionCanceled);
        }
    }
}
