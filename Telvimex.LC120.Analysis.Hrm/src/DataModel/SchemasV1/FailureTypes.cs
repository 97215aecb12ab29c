namespace Telvimex.LC120.Analysis.Hrm.DataModel.SchemasV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum FailureTypes {
        
        None = 1,
        
        CalibratorNotInRange = 2,
        
        NegativeReference = 4,
        
        EmptyReference = 8,
    }
}
