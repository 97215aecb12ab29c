namespace Telvimex.LabCore.UI.Renderer.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.Controls;
    using Telvimex.LabCore.UI.Controls.Controls;

    /// <summary>
    /// Represents the application transaction service.
    /// </summary>
    public class ApplicationTransactionService : IShellTransactionService, UI.Transaction.ITransactionService
    {
        private readonly List<UI.Transaction.ITransaction> transactions = new List<UI.Transaction.ITransaction>();

        /// <summary>
        /// Gets a value indicating whether any transactions are currently running.
        /// </summary>
        public bool IsAnyRunning
        {
            get
            {
                return this.transactions.Any(t => t.IsRunning);
            }
        }

        /// <summary>
        /// Displays the default commit, rollback or cancel activity for the user.
        /// </summary>
        /// <returns>
        /// A <see cref="TelvimexMessageBoxReturnValue" /> indicating the result.
        /// </returns>
        public IActivity<TelvimexMessageBoxReturnValue> DefaultCommitRollbackCancelCalloutActivity()
        {
            var canCommit = new List<UI.Transaction.ITransaction>();
            var cannotCommit = new List<UI.Transaction.ITransaction>();

            // Only running transactions are listed, matching the ones that commit and rollback
            // later act on.
            foreach (var t in this.transactions.Where(x => x.IsRunning))
            {
                if (t.CanCommit)
                {
                    canCommit.Add(t);
                }
                else
                {
                    cannotCommit.Add(t);
                }
            }

            var builder = new System.Text.StringBuilder();
            if (canCommit.Count > 0)
            {
                builder.AppendLine(Messages.CanCommitTransactionsTitle);

                foreach (var t in canCommit)
                {
                    // Null and empty descriptions both fall back to the shared placeholder so each
                    // transaction still gets its own bullet line.
                    if (string.IsNullOrEmpty(t.Description))
                    {
                        builder.AppendLine("- " + Messages.NoDescription);
                    }
                    else
                    {
                        builder.AppendLine("- " + t.Description);
                    }
                }
            }

            if (cannotCommit.Count > 0)
            {
                builder.AppendLine(Messages.CannotCommitTransactionsTitle);

                foreach (var t in cannotCommit)
                {
                    if (string.IsNullOrEmpty(t.Description))
                    {
                        builder.AppendLine("- " + Messages.NoDescription);
                    }
                    else
                    {
                        builder.AppendLine("- " + t.Description);
                    }
                }
            }

            // Yes commits, No rolls back, Cancel aborts; when nothing can be committed the choice
            // shrinks to OK (rollback) or Cancel.
            var buttons = TelvimexMessageBoxButton.YesNoCancel;
            if (canCommit.Count == 0)
            {
                buttons = TelvimexMessageBoxButton.OKCancel;
            }

            // HideOnLock is false so the prompt stays up even while the screen is locked, letting
            // log-off wait for an answer.
            return new TelvimexMessageBoxActivity(builder.ToString(), Messages.CommitRollbackCancelDialogTitle, buttons) { HideOnLock = false };
        }

        /// <summary>
        /// Registers a transaction with this service.
        /// </summary>
        /// <param name="transaction">The transaction to register.</param>
        public void RegisterTransaction(UI.Transaction.ITransaction transaction)
        {
            Guard.ArgumentIsNotNull(transaction, "transaction");

            // Duplicates are not checked; registering the same transaction twice lists it twice
            // and commits or rolls it back twice.
            this.transactions.Add(transaction);
        }

        /// <summary>
        /// Unregisters a transaction from this service.
        /// </summary>
        /// <param name="transaction">The transaction to unregister.</param>
        public void UnregisterTransaction(UI.Transaction.ITransaction transaction)
        {
            Guard.ArgumentIsNotNull(transaction, "transaction");

            // Removes only the first matching entry; an unknown transaction is ignored.
            this.transactions.Remove(transaction);
        }

        /// <summary>
        /// Returns an activity which ensures that no transactions are running.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity<bool> EnsureNoTransactionRunningActivity()
        {
            // Shortcut so no dialog is shown when nothing is running; the result is true as if the
            // user had confirmed.
            if (!this.IsAnyRunning)
            {
                return new FuncActivity<bool>(() => true);
            }

            return this.EnsureNoTransactionRunningActivityInternal(this.transactions).AsCompositeActivity<bool>();
        }

        private IEnumerable<IActivity> EnsureNoTransactionRunningActivityInternal(IEnumerable<UI.Transaction.ITransaction> items)
        {
            // The dialog text is built from the list at this moment, and the commit or rollback
            // below uses the same live list.
            var callout = this.DefaultCommitRollbackCancelCalloutActivity();
            yield return callout;

            // Act depending on the response
            switch (callout.Result)
            {
                // Yes: Commit
                case TelvimexMessageBoxReturnValue.Yes:
                    // Commit is only offered when at least one transaction reports CanCommit, yet
                    // all running ones are committed, including those listed as not committable.
                    yield return CommitAllActivity(items);
                    yield return Activity.Result(true);
                    break;

                // No: Rollback
                case TelvimexMessageBoxReturnValue.No:
                    yield return RollbackAllActivity(items);
                    yield return Activity.Result(true);
                    break;

                // OK: Rollback
                case TelvimexMessageBoxReturnValue.OK:
                    yield return RollbackAllActivity(items);
                    yield return Activity.Result(true);
                    break;

                // Cancel: Do nothing
                case TelvimexMessageBoxReturnValue.Cancel:
                    yield return Activity.Result(false);
                    break;
                default:
                    // Any other dialog answer is unexpected for these button sets and stops the
                    // sequence with an exception.
                    throw new InvalidOperationException("Unknown user response.");
            }
        }

        /// <summary>
        /// Returns an activity which commits all transactions.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity CommitAllActivity()
        {
            if (!this.IsAnyRunning)
            {
                return Activity.DoNothing();
            }

            return CommitAllActivity(this.transactions);
        }

        /// <summary>
        /// Returns an activity which rolls back all active transactions.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity RollbackAllActivity()
        {
            if (!this.IsAnyRunning)
            {
                return Activity.DoNothing();
            }

            return RollbackAllActivity(this.transactions);
        }

        private static IActivity RollbackAllActivity(IEnumerable<UI.Transaction.ITransaction> items)
        {
            // The running filter is evaluated lazily when the composite runs, so transactions that
            // stopped in the meantime are skipped.
            return items.Where(t => t.IsRunning).Select(t => t.OnRollbackActivities().AsCompositeActivity()).AsCompositeActivity();
        }

        private static IActivity CommitAllActivity(IEnumerable<UI.Transaction.ITransaction> items)
        {
            return items.Where(t => t.IsRunning).Select(t => t.OnCommitActivities().AsCompositeActivity()).AsCompositeActivity();
        }
    }
}
