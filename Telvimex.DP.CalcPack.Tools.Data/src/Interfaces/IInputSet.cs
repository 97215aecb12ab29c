/*
 * Defines a cloneable list of original curves, adding lookup by a 64-bit index, a parameter set
 * and global algorithm parameters.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Tools.Data.Interfaces
{
    public interface IInputSet : IList<OriginalCurve>, ICloneable
    {
        OriginalCurve GetCurve(Int64 index);

        ParameterSet Parameters { get; }

        IEnumerable<GlobalParameters> GlobalAlgorithmParameters { get; }
    }
}
