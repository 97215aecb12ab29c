using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1
{
    /// <summary>
    /// Temperature shift types
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public enum TemperatureShiftType
    {
        NoShift = 0,
        AutomaticShift = 1,
        ManualShift = 2
    }
}
