using CABDevExpress.Workspaces;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Shell
{
    /// <summary>
    /// What the shell keeps of an open experiment: its file, the workspace of its tab and its
    /// work item.
    /// </summary>
    internal class ExperimentInfo
    {
        public string FilePath { get; set; }

        public XtraTabWorkspace Workspace { get; set; }

        public bool IsNew { get; set; }

        public ControlledWorkItem<ExperimentWorkItemController> ExperimentWorkItem { get; set; }
    }
}
