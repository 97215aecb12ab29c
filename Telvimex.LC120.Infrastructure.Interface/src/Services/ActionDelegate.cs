using Microsoft.Practices.CompositeUI.Commands;
#region GeneratedCode
using System.CodeDom.Compiler;
#endregion

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    [GeneratedCode("SCSF", "")]
    public delegate void ActionDelegate (object caller, object target);
}
