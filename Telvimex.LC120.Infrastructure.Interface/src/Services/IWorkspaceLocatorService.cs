/*
 * Finds the workspace that holds a given smart part, starting from a work item.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IWorkspaceLocatorService
	{
		IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart);
	}
}
