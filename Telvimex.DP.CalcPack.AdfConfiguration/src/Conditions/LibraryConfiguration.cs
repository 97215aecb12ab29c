/*
 * Pairs a library configuration's id, fixed when it is constructed, with a ParameterSet of its own
 * that is created empty for each instance.
 */
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public class LibraryConfiguration : ILibraryConfiguration
    {
        public LibraryConfiguration(int id)
        {
            Id = id;
            Parameters = new ParameterSet();
        }

        public int Id { get; private set; }

        public ParameterSet Parameters { get; private set; }
    }
}
