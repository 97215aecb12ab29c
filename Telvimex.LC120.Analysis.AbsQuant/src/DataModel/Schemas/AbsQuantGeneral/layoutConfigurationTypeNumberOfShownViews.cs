namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96AbsQuantGeneralDataModel")]
    public enum layoutConfigurationTypeNumberOfShownViews {
        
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
