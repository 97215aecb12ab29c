using System.CodeDom.Compiler;
namespace Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated
{
    /// <summary>
    ///Type of the group, which a specific sample is belonging to. It means for eg. HomozygoteA group or Negative group.
    ///It is set by Re-grouping function or Group detection function. It is used for the Call function to set a call. It
    ///is also shown in result table to tell user what group a sample belongs to. 
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96EpgCalculatedDataModel")]
    public enum groupTypeType {
        
        /// <summary>
        ///Homozygote A genotype
        ///Legacy name: "Mutant"
        ///
        ///The INT calculation sets the group by default to HomozygoteA if a well has a calculated call of +.
        ///A sample with call of + and genotype Unknown is regarded as HomozygoteA.
        ///This was a bug in AMF1080 and has been corrected. But the bug is re-introduced as standard in the GroupDetection.
        ///A sample with call of + and genotype Mutant is alwyas in HomozygoteA group .
        ///A sample in HomozygoteA group has also a chance to be Heterozygote or Unknown group.
        ///The types of group are mutual exclusive.   
        /// </summary>
        HomozygoteA,
        
        /// <summary>
        ///Heterozygote genotype
        ///Legacy name: "WildtypeHomozygote"
        /// </summary>
        Heterozygote,
        
        /// <summary>
        ///Homozygote B or Negative genotype
        ///Legacy name: "ConistentOverexpressionWTRW"
        /// </summary>
        HomozygoteB,
        
        /// <summary>
        ///Negative Genotype: can not be used without an internal control; negative genotype is supported in EPG by
        ///using an optional internal control that:
        ///
        ///- we do not find any signs for the respective mutation, because the sample is not present to the level of
        ///  detection or not all markers contain mutations that are not presented in the sample.
        ///
        ///- we also find a wild type signal in the control channel for 2x 2 homozygous wildtype samples, but not for
        ///  one negative sample.
        /// </summary>
        Negative,
        
        /// <summary>
        ///Unknown Genotype
        ///Legacy name: "Unknown"
        /// </summary>
        Unknown,
        
        /// <summary>
        ///No Genotype
        ///Legacy name: "None"
        /// </summary>
        None,
    }
    
    /// <summary>
    ///A synonym for EpgEditableDataModel.MarkerShapeType to maintain class name consistency.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.telvimex.ch/LC96EpgCalculatedDataModel")]
    public enum markerShapeType {
        
        /// <summary>
        ///None
        /// </summary>
        None,
        
        /// <summary>
        ///Rect
        /// </summary>
        Rect,
        
        /// <summary>
        ///Circle
        /// </summary>
        Circle,
        
        /// <summary>
        ///Triangle
        /// </summary>
        Triangle,
        
        /// <summary>
        ///Diamond
        /// </summary>
        Diamond,
        
        /// <summary>
        ///Marble
        /// </summary>
        Marble,
        
        /// <summary>
        ///HorizontalLine
        /// </summary>
        HorizontalLine,
        
        /// <summary>
        ///VerticalLine
        /// </summary>
        VerticalLine,
        
        /// <summary>
        ///Cross
        /// </summary>
        Cross,
        
        /// <summary>
        ///InvertedTriangle
        /// </summary>
        InvertedTriangle,
        
        /// <summary>
        ///X
        /// </summary>
        X,
        
        /// <summary>
        ///Picture
        /// </summary>
        Picture,
        
        /// <summary>
        ///Many
        /// </summary>
        Many,
    }
}
