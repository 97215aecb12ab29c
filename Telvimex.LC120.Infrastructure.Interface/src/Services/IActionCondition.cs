/*
 * Declares a check that decides whether a named action may run for a caller and target in a work
 * item.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IActionCondition
	{
		bool CanExecute(string action, WorkItem context, object caller, object target);
	}
}
