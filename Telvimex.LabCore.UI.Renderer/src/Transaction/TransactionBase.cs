using System.Collections.Generic;
namespace Telvimex.LabCore.UI.Renderer.Transaction
{
    using System.ComponentModel.Composition;
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.Transaction;

    /// <summary>
    /// Represents the base for a new transaction.
    /// </summary>
    public abstract class TransactionBase : ITransaction
    {
        private bool canCommit;

        /// <summary>
        /// Invoked when a transaction gets committed.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public abstract IEnumerable<IActivity> OnCommitActivities();

        /// <summary>
        /// Invoked when a transaction gets rolled back.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public abstract IEnumerable<IActivity> OnRollbackActivities();

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionBase"/> class.
        /// </summary>
        /// <param name="transactionService">The transaction service to register on.</param>
        protected TransactionBase(IShellTransactionService transactionService)
        {
            // New transactions are committable by default; a subclass can clear this to list
            // itself under the not-committable heading.
            this.canCommit = true;
            Guard.ArgumentIsNotNull(transactionService, () => transactionService);

            // Registers during construction, before any derived constructor has run, so the
            // service can see the object before it is fully initialised.
            transactionService.RegisterTransaction(this);
        }

        /// <summary>
        /// Gets a value indicating whether this transaction is running.
        /// </summary>
        public virtual bool IsRunning { get; protected set; }

        /// <summary>
        /// Gets or sets the description for this transaction.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this transaction can be committed.
        /// </summary>
        public bool CanCommit
        {
            get { return this.canCommit; }
            set { this.canCommit = value; }
        }

        /// <summary>
        /// Explicit interface wrapper: the service calls this version, which clears IsRunning only
        /// after the derived commit activities have all finished.
        /// </summary>
        IEnumerable<IActivity> ITransaction.OnCommitActivities()
        {
            yield return this.OnCommitActivities().AsCompositeActivity();
            // Not reached if a derived activity throws, so a failed commit leaves the transaction
            // running and it is offered again.
            this.IsRunning = false;
        }

        IEnumerable<IActivity> ITransaction.OnRollbackActivities()
        {
            yield return this.OnRollbackActivities().AsCompositeActivity();
            this.IsRunning = false;
        }

        /// <summary>
        /// Marks this transaction as running.
        /// </summary>
        public virtual void BeginTransaction()
        {
            // Virtual so subclasses can add their own start-up; IsRunning must still become true
            // or the services will ignore this transaction.
            this.IsRunning = true;
        }

        /// <summary>
        /// Returns an activity which commits this transaction.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity CommitActivity()
        {
            // A transaction that is not running is not committed, so repeated calls do nothing.
            if (!this.IsRunning)
            {
                return Activity.DoNothing();
            }

            // Cast to the interface so the wrapper that resets IsRunning runs rather than the
            // abstract member directly.
            ITransaction transaction = this;
            return transaction.OnCommitActivities().AsCompositeActivity();
        }

        /// <summary>
        /// Returns an activity which rolls back this transaction.
        /// </summary>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity RollbackActivity()
        {
            if (!this.IsRunning)
            {
                return Activity.DoNothing();
            }

            ITransaction transaction = this;
            return transaction.OnRollbackActivities().AsCompositeActivity();
        }
    }
}
