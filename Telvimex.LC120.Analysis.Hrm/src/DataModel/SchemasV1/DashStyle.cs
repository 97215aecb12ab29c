namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum DashStyle {
        
        Solid,
        
        Dash,
        
        Dot,
        
        DashDot,
        
        DashDotDot,
        
        Custom,
    }
}
