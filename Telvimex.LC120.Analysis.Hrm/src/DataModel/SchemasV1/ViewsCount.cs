using System;
using System.CodeDom.Compiler;

namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1
{
    /// <summary>
    /// Number of views
    /// </summary>
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    public enum ViewsCount
    {
        None = 0,
        OneView = 1,
        TwoViews = 2,
        ThreeViews = 3,
        FourViews = 4
    }
}
