namespace Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral
{
    using System;
    using System.CodeDom.Compiler;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
    public enum geneTypeType {
        
        /// <remarks/>
        Target,
        
        /// <remarks/>
        InternalControl,
    }
}

namespace Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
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

namespace Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
    public enum dataSourceBaseTypeDashStyle {
        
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
}

namespace Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel")]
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
