namespace Telvimex.LabCore.UI.Renderer.Transaction
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Telvimex.LabCore.Activities;
    using Telvimex.LabCore.UI.ActionRequesters;
    using Telvimex.LabCore.UI.Renderer.PanelConduction;

    /// <summary>
    /// Represents the application pending action service.
    /// </summary>
    public class ApplicationPendingActionService : IPendingActionService
    {
        private readonly IEditingService editingService;
        private readonly IShellTransactionService transactionService;

        /// <summary>
        /// Initialises a new instance of the <see cref="ApplicationPendingActionService"/> class.
        /// </summary>
        /// <param name="editingService">The editing service to use.</param>
        /// <param name="transactionService">The transaction service to use.</param>
        [ImportingConstructor]
        public ApplicationPendingActionService(IEditingService editingService, IShellTransactionService transactionService)
        {
            Guard.ArgumentIsNotNull(editingService, () => editingService);
            Guard.ArgumentIsNotNull(transactionService, () => transactionService);

            this.editingService = editingService;
            this.transactionService = transactionService;
        }

        /// <summary>
        /// Returns an activity which ensures that no actions are pending.
        /// </summary>
        /// <param name="requester">The action requester.</param>
        /// <returns>
        /// The activity to execute.
        /// </returns>
        public IActivity<bool> EnsureNoPendingActionActivity(ActionRequester requester)
        {
            // The composite's final Result is the value of the last Activity.Result yielded by the
            // sequence.
            return this.EnsureLogOffActivities(requester).AsCompositeActivity<bool>();
        }

        /// <summary>
        /// Gets a value indicating whether any actions are pending.
        /// </summary>
        public bool IsAnyActionPending
        {
            get
            {
                // Pending means either an open edit or at least one running transaction;
                // registered but idle transactions do not count.
                return this.editingService.IsAnyEditing || this.transactionService.IsAnyRunning;
            }
        }

        /// <summary>
        /// Iterator consumed by a composite activity: each yielded activity runs before the
        /// iterator resumes, so reading Result right after a yield sees the finished outcome.
        /// </summary>
        private IEnumerable<IActivity> EnsureLogOffActivities(ActionRequester requester)
        {
            // Open edits are resolved before transactions; if the user declines to stop editing,
            // the transaction prompt is never shown.
            if (this.editingService.IsAnyEditing)
            {
                var ensureNoEditingActivities = this.editingService.EnsureNotEditingActivity(requester);
                yield return ensureNoEditingActivities;

                // A false result means the user kept editing, so the whole sequence ends with
                // false and nothing is committed or rolled back.
                if (!ensureNoEditingActivities.Result)
                {
                    yield return Activity.Result(false);
                    yield break;
                }
            }

            // Checked again at this point rather than captured up front, because finishing the
            // edits may have changed which transactions are running.
            if (this.transactionService.IsAnyRunning)
            {
                var ensureNoTransactionRunningActivity = this.transactionService.EnsureNoTransactionRunningActivity();
                yield return ensureNoTransactionRunningActivity;

                if (!ensureNoTransactionRunningActivity.Result)
                {
                    yield return Activity.Result(false);
                    yield break;
                }
            }

            // Reached only when both checks passed or were skipped; an empty service yields true
            // straight away.
            yield return Activity.Result(true);
        }
    }
}
