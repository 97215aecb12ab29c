using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

// EDM relationship metadata of the PCRModel entity classes. The entity classes are used in memory
// only (no database); their navigation properties go through RelationshipManager, which reads the
// relationships from these attributes. One attribute per relationship the classes navigate: the
// one end (ZeroOrOne) first, the many end second, with the role names the classes use.
[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DataAcquisition_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "Step", RelationshipMultiplicity.Many, typeof(Step))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimAnalysis_DimProject", "DimProject", RelationshipMultiplicity.ZeroOrOne, typeof(DimProject), "DimAnalysis", RelationshipMultiplicity.Many, typeof(DimAnalysis))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimCondition_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "DimCondition", RelationshipMultiplicity.Many, typeof(DimCondition))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimExperiment_DimPlate", "DimPlate", RelationshipMultiplicity.ZeroOrOne, typeof(DimPlate), "DimExperiment", RelationshipMultiplicity.Many, typeof(DimExperiment))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimExperiment_DimProject", "DimProject", RelationshipMultiplicity.ZeroOrOne, typeof(DimProject), "DimExperiment", RelationshipMultiplicity.Many, typeof(DimExperiment))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimGene_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "DimGene", RelationshipMultiplicity.Many, typeof(DimGene))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimProject_DimStudy", "DimStudy", RelationshipMultiplicity.ZeroOrOne, typeof(DimStudy), "DimProject", RelationshipMultiplicity.Many, typeof(DimProject))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimCondition", "DimCondition", RelationshipMultiplicity.ZeroOrOne, typeof(DimCondition), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimExperiment", "DimExperiment", RelationshipMultiplicity.ZeroOrOne, typeof(DimExperiment), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimGroup", "DimGroup", RelationshipMultiplicity.ZeroOrOne, typeof(DimGroup), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimPlate", "DimPlate", RelationshipMultiplicity.ZeroOrOne, typeof(DimPlate), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimReaction_DimPosition", "DimPosition", RelationshipMultiplicity.ZeroOrOne, typeof(DimPosition), "DimReaction", RelationshipMultiplicity.Many, typeof(DimReaction))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimRun_DimExperiment", "DimExperiment", RelationshipMultiplicity.ZeroOrOne, typeof(DimExperiment), "DimRun", RelationshipMultiplicity.Many, typeof(DimRun))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimRun_ThermalProfile", "ThermalProfile", RelationshipMultiplicity.ZeroOrOne, typeof(ThermalProfile), "DimRun", RelationshipMultiplicity.Many, typeof(DimRun))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_DimTarget_DimProject", "DimProject", RelationshipMultiplicity.ZeroOrOne, typeof(DimProject), "DimGene", RelationshipMultiplicity.Many, typeof(DimGene))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactAmplificationValue_FactGraph", "FactGraph", RelationshipMultiplicity.ZeroOrOne, typeof(FactGraph), "FactAmplificationValue", RelationshipMultiplicity.Many, typeof(FactAmplificationValue))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactAnalysisParameter_DimAnalysis", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "FactAnalysisParameter", RelationshipMultiplicity.Many, typeof(FactAnalysisParameter))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactAnalysisParameter_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "FactAnalysisParameter", RelationshipMultiplicity.Many, typeof(FactAnalysisParameter))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactDetectionFormat_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "FactDetectionFormat", RelationshipMultiplicity.Many, typeof(FactDetectionFormat))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactDetectionFormat_DimExperiment", "DimExperiment", RelationshipMultiplicity.ZeroOrOne, typeof(DimExperiment), "FactDetectionFormat", RelationshipMultiplicity.Many, typeof(FactDetectionFormat))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactGeneRole_DimAnalysis", "DimAnalysis", RelationshipMultiplicity.ZeroOrOne, typeof(DimAnalysis), "FactGeneRole", RelationshipMultiplicity.Many, typeof(FactGeneRole))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactGeneRole_DimGene", "DimGene", RelationshipMultiplicity.ZeroOrOne, typeof(DimGene), "FactGeneRole", RelationshipMultiplicity.Many, typeof(FactGeneRole))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactGraph_DimGene", "DimGene", RelationshipMultiplicity.ZeroOrOne, typeof(DimGene), "FactGraph", RelationshipMultiplicity.Many, typeof(FactGraph))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactGraph_DimReaction", "DimReaction", RelationshipMultiplicity.ZeroOrOne, typeof(DimReaction), "FactGraph", RelationshipMultiplicity.Many, typeof(FactGraph))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactGraph_DimRun", "DimRun", RelationshipMultiplicity.ZeroOrOne, typeof(DimRun), "FactGraph", RelationshipMultiplicity.Many, typeof(FactGraph))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactMeltingValue_FactGraph", "FactGraph", RelationshipMultiplicity.ZeroOrOne, typeof(FactGraph), "FactMeltingValue", RelationshipMultiplicity.Many, typeof(FactMeltingValue))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactRunEvent_DimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "FactRunEvent", RelationshipMultiplicity.Many, typeof(FactRunEvent))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactRunEvent_DimRun", "DimRun", RelationshipMultiplicity.ZeroOrOne, typeof(DimRun), "FactRunEvent", RelationshipMultiplicity.Many, typeof(FactRunEvent))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactSampleRole_DimAnalysis", "DimAnalysis", RelationshipMultiplicity.ZeroOrOne, typeof(DimAnalysis), "FactSampleRole", RelationshipMultiplicity.Many, typeof(FactSampleRole))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_FactSampleRole_DimReaction", "DimReaction", RelationshipMultiplicity.ZeroOrOne, typeof(DimReaction), "FactSampleRole", RelationshipMultiplicity.Many, typeof(FactSampleRole))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_Step_ThermalProfile", "ThermalProfile", RelationshipMultiplicity.ZeroOrOne, typeof(ThermalProfile), "Step", RelationshipMultiplicity.Many, typeof(Step))]
[assembly: EdmRelationshipAttribute("PCRModel", "FK_Step_ThermalProgram", "ThermalProgram", RelationshipMultiplicity.ZeroOrOne, typeof(ThermalProgram), "Step", RelationshipMultiplicity.Many, typeof(Step))]
[assembly: EdmRelationshipAttribute("PCRModel", "FactGraphFactMeltingFirstDerivativeValue", "FactGraph", RelationshipMultiplicity.ZeroOrOne, typeof(FactGraph), "FactMeltingFirstDerivativeValue", RelationshipMultiplicity.Many, typeof(FactMeltingFirstDerivativeValue))]
[assembly: EdmRelationshipAttribute("PCRModel", "FactRealIntegrationTimeFactDetectionFormat", "FactDetectionFormat", RelationshipMultiplicity.ZeroOrOne, typeof(FactDetectionFormat), "FactRealIntegrationTime", RelationshipMultiplicity.Many, typeof(FactRealIntegrationTime))]
[assembly: EdmRelationshipAttribute("PCRModel", "FactRealItegrationTimeThermalProgram", "ThermalProgram", RelationshipMultiplicity.ZeroOrOne, typeof(ThermalProgram), "FactRealItegrationTime", RelationshipMultiplicity.Many, typeof(FactRealIntegrationTime))]
[assembly: EdmRelationshipAttribute("PCRModel", "FactRunEventDimCategory", "DimCategory", RelationshipMultiplicity.ZeroOrOne, typeof(DimCategory), "FactRunEvent", RelationshipMultiplicity.Many, typeof(FactRunEvent))]
// A run event can concern several positions, and a position can have several run events.
[assembly: EdmRelationshipAttribute("PCRModel", "FactRunEventDimPosition", "FactRunEvent", RelationshipMultiplicity.Many, typeof(FactRunEvent), "DimPosition", RelationshipMultiplicity.Many, typeof(DimPosition))]
