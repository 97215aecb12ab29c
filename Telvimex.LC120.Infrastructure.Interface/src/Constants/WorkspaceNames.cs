using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    [GeneratedCode("SCSF", "")]
    public class WorkspaceNames
    {
        public const string TabWorkspace = "ShellTabWorkspace";
    }
}
