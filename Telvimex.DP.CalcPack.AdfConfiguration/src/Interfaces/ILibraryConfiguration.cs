using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Interfaces
{
    /// <summary>
    /// The parameter values an ADF sets for one library (by its ADF id).
    /// </summary>
    public interface ILibraryConfiguration
    {
        int Id { get; }

        ParameterSet Parameters { get; }
    }
}
