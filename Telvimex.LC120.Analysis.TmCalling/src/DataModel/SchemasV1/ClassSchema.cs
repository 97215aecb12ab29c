namespace Telvimex.LC120.Analysis.TmCalling.DataModel.SchemasV1
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum DashStyle {
        
        /// <remarks/>
        Solid,
        
        /// <remarks/>
        Dash,
        
        /// <remarks/>
        Dot,
        
        /// <remarks/>
        DashDot,
        
        /// <remarks/>
        DashDotDot,
        
        /// <remarks/>
        Custom,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum HeatMapType
    {
        
        /// <remarks/>
        Cq = 1,
        
        /// <remarks/>
        Call = 2,
        
        /// <remarks/>
        Concentration = 4,
        
        /// <remarks/>
        Epf = 8,
        
        /// <remarks/>
        Group = 16,

        /// <remarks/>
        TmCount = 32,

        /// <remarks/>
        Failure = 64,

        /// <remarks/>
        CombinedCall = 128,
        
        /// <remarks/>
        Custom = 256,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum ResetReason {
        
        /// <remarks/>
        NewInstance,
        
        /// <remarks/>
        DomainModelChanged,
        
        /// <remarks/>
        LoadedFromFile,
        
        /// <remarks/>
        MultipleItemEdit,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum ViewsCount
    {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        OneView,
        
        /// <remarks/>
        TwoViews,
        
        /// <remarks/>
        ThreeViews,
        
        /// <remarks/>
        FourViews,
    }
}
