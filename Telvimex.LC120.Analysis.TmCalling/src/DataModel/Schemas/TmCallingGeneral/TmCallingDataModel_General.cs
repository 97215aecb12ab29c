namespace Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96TmGeneralDataModel")]
    public enum dataSourceBaseTypeDashStyle
    {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96TmGeneralDataModel")]
    public enum heatMapUserSettingsSelectedHeatMapType
    {
        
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96TmGeneralDataModel")]
    public enum layoutConfigurationTypeNumberOfShownViews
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
