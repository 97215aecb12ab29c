/*
 * Defines a cloneable list of curves that also exposes a parameter set.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Tools.Data.Interfaces
{
    public interface ICurveCollection : IList<Curve>, ICloneable
    {
        ParameterSet Parameters { get; }
    }
}
