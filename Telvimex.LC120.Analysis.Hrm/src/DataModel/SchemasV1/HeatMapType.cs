using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1
{
    /// <summary>
    /// Heat map types
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [Flags]
    public enum HeatMapType
    {
        Cq = 1,
        Call = 2,
        Concentration = 4,
        Epf = 8,
        Group = 16,
        TmCount = 32,
        Failure = 64,
        CombinedCall = 128,
        Custom = 256
    }
}
