using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1
{
    /// <summary>
    /// Grouping values of a data source
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public enum GroupingEnum
    {
        NotDefined = 0,
        Negative = 1,
        Equivocal = 2,
        Group1 = 3,
        Group2 = 4,
        Group3 = 5,
        Group4 = 6,
        Group5 = 7,
        Group6 = 8,
        Group7 = 9,
        Group8 = 10,
        Group9 = 11,
        Group10 = 12,
        Group11 = 13,
        Group12 = 14
    }
}
