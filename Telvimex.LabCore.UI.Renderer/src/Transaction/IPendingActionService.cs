using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.ActionRequesters;

namespace Telvimex.LabCore.UI.Renderer.Transaction
{
	/// <summary>
	///		Tracks actions that are still pending.
	/// </summary>
	public interface IPendingActionService
	{
		/// <summary>
		/// Resolves to whether no action remains pending; the requester identifies who asked.
		/// </summary>
		IActivity<bool> EnsureNoPendingActionActivity(ActionRequester requester);

		/// <summary>
		/// True while any action is pending.
		/// </summary>
		bool IsAnyActionPending { get; }
	}
}
