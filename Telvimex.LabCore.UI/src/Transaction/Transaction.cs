using System.Collections.Generic;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Transaction
{
    /// <summary>
    /// Work the user has begun and not yet saved or dropped (e.g. editing a record), which the
    /// shell commits or rolls back before it lets the user leave it.
    /// </summary>
    public interface ITransaction
    {
        /// <summary>Whether the work has begun and is not yet committed or rolled back.</summary>
        bool IsRunning { get; }

        /// <summary>Whether the work can be committed as it stands (e.g. its input is valid).</summary>
        bool CanCommit { get; }

        /// <summary>What the work is, as shown to the user; may be empty.</summary>
        string Description { get; }

        /// <summary>The activities that commit the work.</summary>
        IEnumerable<IActivity> OnCommitActivities();

        /// <summary>The activities that drop the work.</summary>
        IEnumerable<IActivity> OnRollbackActivities();
    }

    /// <summary>Keeps the transactions of the application and commits or rolls them back together.</summary>
    public interface ITransactionService
    {
        bool IsAnyRunning { get; }

        void RegisterTransaction(ITransaction transaction);

        void UnregisterTransaction(ITransaction transaction);

        /// <summary>Asks the user to commit or roll back the running transactions; gives true when none is left running.</summary>
        IActivity<bool> EnsureNoTransactionRunningActivity();

        IActivity CommitAllActivity();

        IActivity RollbackAllActivity();
    }
}
