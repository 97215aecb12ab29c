namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96AbsQuantGeneralDataModel")]
    public enum heatMapUserSettingsSelectedHeatMapType {
        
        /// <remarks/>
        Cq,
        
        /// <remarks/>
        Call,
        
        /// <remarks/>
        Concentration,
        
        /// <remarks/>
        Epf,
        
        /// <remarks/>
        Group,
        
        /// <remarks/>
        TmCount,
        
        /// <remarks/>
        Failure,
        
        /// <remarks/>
        CombinedCall,
        
        /// <remarks/>
        Custom,
    }
}
