using System.CodeDom.Compiler;

namespace Telvimex.LC120.Infrastructure.Interface.Constants
{
    [GeneratedCode("SCSF", "")]
    public class UIExtensionSiteNames
    {
        public const string Window = "Window";
        public const string Workspace = "Workspace";
    }
}
