using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Transaction;

namespace Telvimex.LabCore.UI.Renderer.Transaction
{
	/// <summary>
	///		Provides the transaction service of the shell.
	/// </summary>
	public interface IShellTransactionService : ITransactionService
	{
		/// <summary>
		///		The default "Commit, Rollback, Cancel" callout activity.
		/// </summary>
		IActivity<TelvimexMessageBoxReturnValue> DefaultCommitRollbackCancelCalloutActivity();
	}
}
