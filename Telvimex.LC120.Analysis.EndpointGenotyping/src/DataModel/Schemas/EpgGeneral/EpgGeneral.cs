using System.CodeDom.Compiler;
namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral
{
    /// <summary>
    ///Dash style of the border
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96EpgGeneralDataModel")]
    public enum dataSourceBaseTypeDashStyle {
        
        /// <summary>
        ///A solid line.
        /// </summary>
        Solid,
        
        /// <summary>
        ///A line consisting of short dashes.
        /// </summary>
        Dash,
        
        /// <summary>
        ///A line consisting of short dots.
        /// </summary>
        Dot,
        
        /// <summary>
        ///A line consisting of a repeating dash-dot pattern.
        /// </summary>
        DashDot,
        
        /// <summary>
        ///A line consisting of a repeating pattern of a dash followed by two dots.
        /// </summary>
        DashDotDot,
        
        /// <summary>
        ///A user-defined dash style.
        /// </summary>
        Custom,
    }
    
    /// <summary>
    ///A enum, which indicates, which heat map will be set in the combobox of the view,
    ///when the user loads a result database.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96EpgGeneralDataModel")]
    public enum heatMapUserSettingsSelectedHeatMapType {
        
        /// <summary>
        ///Cq
        /// </summary>
        Cq,
        
        /// <summary>
        ///Call
        /// </summary>
        Call,
        
        /// <summary>
        ///Concentration
        /// </summary>
        Concentration,
        
        /// <summary>
        ///Epf
        /// </summary>
        Epf,
        
        /// <summary>
        ///Group
        /// </summary>
        Group,
        
        /// <summary>
        /// Cq/Tm Count
        /// </summary>
        TmCount,
        
        /// <summary>
        ///Failure
        /// </summary>
        Failure,
        
        /// <summary>
        /// Combined Call
        /// </summary>
        CombinedCall,
        
        /// <summary>
        ///Custom
        /// </summary>
        Custom,
    }
    
    /// <summary>
    ///Number of views to be shown in the Lc96EpgResultLayout
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.telvimex.ch/LC96EpgGeneralDataModel")]
    public enum layoutConfigurationTypeNumberOfShownViews {
        
        /// <summary>
        ///None - 1 master view
        /// </summary>
        None,
        
        /// <summary>
        ///One additional view in addition to the master view
        /// </summary>
        OneView,
        
        /// <summary>
        ///Two additional views in addition to master view
        /// </summary>
        TwoViews,
        
        /// <summary>
        ///Three additional views in addition to the master view
        /// </summary>
        ThreeViews,
        
        /// <summary>
        ///Four additional views in addition to the lower left view
        /// </summary>
        FourViews,
    }
}
