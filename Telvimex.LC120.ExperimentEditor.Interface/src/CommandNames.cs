namespace Telvimex.LC120.ExperimentEditor.Interface.Constants
{
    /// <summary>
    /// This class is that one place to look to understand what routed commands are "handled" and "fired" by this module.
    /// </summary>
    public class CommandNames : Telvimex.LC120.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
