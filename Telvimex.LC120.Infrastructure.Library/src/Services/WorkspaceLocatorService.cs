using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Finds the workspace that shows a smart part: the workspaces of the given work item first,
    /// then those of its parents up to the root work item.
    /// </summary>
    public class WorkspaceLocatorService : IWorkspaceLocatorService
    {
        public IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart)
        {
            for (WorkItem current = workItem; current != null; current = current.Parent)
            {
                foreach (KeyValuePair<string, IWorkspace> workspace in current.Workspaces)
                {
                    if (workspace.Value.SmartParts.Contains(smartPart))
                    {
                        return workspace.Value;
                    }
                }
            }
            return null;
        }
    }
}
