// [PATTERN:  Constant].
namespace Telvimex.DP.CalcPack.Common.Keywords
{
    /// <summary>
    /// This class represents all constant string. Names of Xml - Tag or labels will used in several DLL
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Additional processed curve value - DX specific.
        /// </summary>
        public const string AdditionalProcessedCurve = "AdditionalProcessedCurve";

        /// <summary>
        /// AdfV1DefaultTestName value
        /// </summary>
        public const string AdfV1DefaultTestName = "UnknownTest";

        /// <summary>
        /// ValueNotAvailable value
        /// </summary>
        public const string ValueNotAvailable = "N/A";

        /// <summary>
        /// VersionAssemblyFullName value
        /// </summary>
        public const string VersionAssemblyFullName = "Version";

        /// <summary>
        /// RunningMode value
        /// </summary>
        public const string RunningMode = "Running Mode";

        /// <summary>
        /// The curve
        /// </summary>
        public const string Curve = "Curve";

        /// <summary>
        /// The test name
        /// </summary>
        public const string TestName = "TestName";

        /// <summary>
        /// The flags
        /// </summary>
        public const string Flags = "Flags";

        /// <summary>
        /// The curve call
        /// </summary>
        public const string CurveCall = "CurveCall";

        /// <summary>
        /// The above cutoff label.
        /// </summary>
        public const string AboveCutoffLabel = "Above Cutoff Label";

        /// <summary>
        /// The alq
        /// </summary>
        public const string Alq = "ALQ";

        /// <summary>
        /// The amplification position
        /// </summary>
        public const string AmplificationPosition = "Amplification Position";

        /// <summary>
        /// The analysis mode
        /// </summary>
        public const string AnalysisMode = "AnalysisMode";

        /// <summary>
        /// The barcode
        /// </summary>
        public const string Barcode = "Barcode";

        /// <summary>
        /// The below cutoff label.
        /// </summary>
        public const string BelowCutoffLabel = "Below Cutoff Label";

        /// <summary>
        /// The blq
        /// </summary>
        public const string Blq = "BLQ";

        /// <summary>
        /// The b string
        /// </summary>
        public const string BString = "B";

        /// <summary>
        /// The channel call
        /// </summary>
        public const string ChannelCall = "Channel Call";

        /// <summary>
        /// The concentration ratio
        /// </summary>
        public const string ConcentrationRatio = "Concentration Ratio";

        /// <summary>
        /// The control status
        /// </summary>
        public const string ControlStatus = "Control Status";
 
        /// <summary>
        /// The Ct maximum
        /// </summary>
        public const string CTMax = "Ct Max";

        /// <summary>
        /// The Ct minimum
        /// </summary>
        public const string CTMin = "Ct Min";

        /// <summary>
        /// The cutoff
        /// </summary>
        public const string Cutoff = "Cutoff";

        /// <summary>
        /// The cutoff threshold
        /// </summary>
        public const string CutoffThreshold = "Cutoff";

        /// <summary>
        /// The deltact validity
        /// </summary>
        public const string DeltactValidity = "DeltaCt Validity";

        /// <summary>
        /// The delta ct
        /// </summary>
        public const string DeltaCT = "DeltaCt";

        /// <summary>
        /// The delta ct annotation
        /// </summary>
        public const string DeltaCTAnnotation = "DeltaCt Annotation";

        /// <summary>
        /// The d string
        /// </summary>
        public const string DString = "D";

        /// <summary>
        /// The efficiency
        /// </summary>
        public const string Efficiency = "Efficiency";

        /// <summary>
        /// The efficiency corrected concentration ratio
        /// </summary>
        public const string EfficiencyCorrectedConcentrationRatio = "Efficiency Corrected Concentration Ratio";

        /// <summary>
        /// The filename
        /// </summary>
        public const string FileName = "Filename";

        /// <summary>
        /// The filter
        /// </summary>
        public const string Filter = "Filter";

        /// <summary>
        /// The invalid
        /// </summary>
        public const string Invalid = "Invalid";

        /// <summary>
        /// The lot corrected concentration ratio
        /// </summary>
        public const string LotCorrectedConcentrationRatio = "Lot Corrected Concentration Ratio";

        /// <summary>
        /// The lot identifier
        /// </summary>
        public const string LotId = "LotID";

        /// <summary>
        /// The Clinical Ct value (Cepfile1)
        /// </summary>
        public const string CT1 = "CT1";

        /// <summary>
        /// The invalid run template
        /// </summary>
        public const string InvalidRunTemplate = "InvalidRunTemplate";

        /// <summary>
        /// The Test wellstatus
        /// </summary>
        public const string WellStatus = "Well Status";

        /// <summary>
        /// The Test sample status
        /// </summary>
        public const string SampleStatus = "Sample Status";

        /// <summary>
        /// The Analyte status
        /// </summary>
        public const string AnalyteStatus = "Analyte Status";

        /// <summary>
        /// The marker
        /// </summary>
        public const string Marker = "Marker";

        /// <summary>
        /// The matched
        /// </summary>
        public const string Matched = "match";

        /// <summary>
        /// The nc
        /// </summary>
        public const string NC = "NC";

        /// <summary>
        /// The NC cutoff
        /// </summary>
        public const string NCCutoff = "NC Cutoff";

        /// <summary>
        /// The negative
        /// </summary>
        public const string Negative = "Negative";

        /// <summary>
        /// The not matched
        /// </summary>
        public const string NotMatched = "mismatch";

        /// <summary>
        /// The out of range
        /// </summary>
        public const string OutOfRange = "out of range";

        /// <summary>
        /// The transformation rule parameter
        /// </summary>
        public const string Parameters = "Parameters";

        /// <summary>
        /// The pc
        /// </summary>
        public const string PC = "PC";

        /// <summary>
        /// The pc ct mean
        /// </summary>
        public const string PcCtMean = "PC Ct Mean";

        /// <summary>
        /// The pc ct range lower
        /// </summary>
        public const string PcCtRangeLower = "PC Ct Range Lower";

        /// <summary>
        /// The pc ct range upper
        /// </summary>
        public const string PcCtRangeUpper = "PC Ct Range Upper";

        /// <summary>
        /// The pcdelta ct mean
        /// </summary>
        public const string PCDeltaCTMean = "PC DeltaCt Mean";

        /// <summary>
        /// The pcdelta ct range lower
        /// </summary>
        public const string PCDeltaCTRangeLower = "PC DeltaCt Range Lower";

        /// <summary>
        /// The pcdelta ct range upper
        /// </summary>
        public const string PCDeltaCTRangeUpper = "PC DeltaCt Range Upper";

        /// <summary>
        /// The pos
        /// </summary>
        public const string Pos = "Pos";

        /// <summary>
        /// The position
        /// </summary>
        public const string Position = "Position";

        /// <summary>
        /// The name of the postion
        /// </summary>
        public const string PositionName = "PositionName";

        /// <summary>
        /// The protocol identifier
        /// </summary>
        public const string ProtocolId = "Protocol ID";
        
        /// <summary>
        /// The reference
        /// </summary>
        public const string Reference = "Reference";

        /// <summary>
        /// The reference call
        /// </summary>
        public const string ReferenceCall = "Reference Call";

        /// <summary>
        /// The reference ct
        /// </summary>
        public const string ReferenceCT = "Reference Ct";

        /// <summary>
        /// The name of the sample
        /// </summary>
        public const string SampleName = "Sample Name";

        /// <summary>
        /// The id of the sample name
        /// </summary>
        public const string SampleIdName = "SampleName";

        /// <summary>
        /// The state failed.
        /// </summary>
        public const string StateFailed = "failed";

        /// <summary>
        /// The target
        /// </summary>
        public const string Target = "Target";

        /// <summary>
        /// The target call
        /// </summary>
        public const string TargetCall = "Target Call";

        /// <summary>
        /// The target ct
        /// </summary>
        public const string TargetCT = "Target Ct";

        /// <summary>
        /// The valid
        /// </summary>
        public const string Valid = "Valid";

        /// <summary>
        /// The within range
        /// </summary>
        public const string WithinRange = "within range";

        /// <summary>
        /// The Run test name
        /// </summary>
        public const string RunTestNameProperty = "TestName";        

        /// <summary>
        /// Constants without a summary follow the same rule: their values are compared as key text
        /// elsewhere.
        /// </summary>
        public const string AlgorithmException = "AlgorithmException";

        /// <summary>
        /// The Positive control value
        /// </summary>
        public const string PositiveControl = "PosControl";

        /// <summary>
        /// The Negative control value
        /// </summary>
        public const string NegativeControl = "NegControl";

        /// <summary>
        /// Matches the key that CreateSpecimenInfos uses for a well's position.
        /// </summary>
        public const string SpecimenPosition = "SpecimenPosition";

        /// <summary>
        /// Matches the key that CreateSpecimenInfos uses for a well's class.
        /// </summary>
        public const string SpecimenClass = "SpecimenClass";

        /// <summary>
        /// Matches the key that CreateSpecimenInfos adds when a filter is given.
        /// </summary>
        public const string Analyte = "Analyte";
    }
}
