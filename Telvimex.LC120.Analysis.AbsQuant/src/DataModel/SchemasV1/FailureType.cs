namespace Telvimex.LC120.Analysis.AbsQuant.DataModel.SchemasV1
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <remarks/>
    [Flags]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    public enum FailureType
    {

        /// <remarks/>
        None = 1,

        /// <remarks/>
        PosIsNegative = 2,

        /// <remarks/>
        NegIsPositive = 4,

        /// <remarks/>
        NRCIsPositive = 8,

        /// <remarks/>
        StandardIsNegative = 16,

        /// <remarks/>
        MaxCqForPositive = 32,

        /// <remarks/>
        MinCqForNegative = 64,

        /// <remarks/>
        MinCqForNRC = 128,

        /// <remarks/>
        MinEfficiencyForStdCurve = 256,

        /// <remarks/>
        MaxEfficiencyForStdCurve = 512,

        /// <remarks/>
        MaxErrorForStdCurve = 1024,

        /// <remarks/>
        MaxCqErrorForReplicateGroup = 2048,

        /// <remarks/>
        MaxCqForPositiveViolated = 4096,

        /// <remarks/>
        MinCqForNegativeViolated = 8192,

        /// <remarks/>
        MinCqForNRCViolation = 16384,

        /// <remarks/>
        StandardCqViolation = 32768,

        /// <remarks/>
        MinCqForReplicatesViolation = 65536,

        /// <remarks/>
        MaxCqErrorForStandardViolation = 131072,

        /// <remarks/>
        MaxEfficiencyViolation = 262144,

        /// <remarks/>
        NegativeTargetEfficiencyViolation = 524288,

        /// <remarks/>
        NegativeReferenceEfficiencyViolation = 1048576,

        /// <remarks/>
        InconsistentReplicateGroupCallViolation = 2097152,

        /// <remarks/>
        NegativeReferenceGene = 4194304,

        /// <remarks/>
        NegativeRunCalibrator = 8388608,

        /// <remarks/>
        NegativeStudyCalibrator = 16777216,

        /// <remarks/>
        PositiveNegativeControlReferenceGene = 33554432,

        /// <remarks/>
        ReferenceGeneNotDefined = 67108864

    }
}
