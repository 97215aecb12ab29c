/*
 * Deserializes this module's stored analysis data into its general and calculated data-model types
 * by reusing the generic base deserializer. The subclass adds two schema lists, one per data
 * model, and hands them over through the overridden GeneralRequiredSchemas and
 * CalculatedRequiredSchemas properties. Callers that hold an IQualDetectionDataModelDeserializer
 * reach the two interface methods, which pass the ModuleData straight to the inherited methods of
 * the same name. No other state is kept, so all behaviour beyond choosing schemas and result types
 * comes from the base class.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    /// <summary>
    /// The two generic arguments fix the result types: qualDetectionDataModelGeneralType for
    /// general data and qualDetectionDataModelCalculatedType for calculated data. This is why the
    /// inherited methods can be returned directly from the interface methods without any cast.
    /// </summary>
    public class QualDetectionDataModelDeserializer : AnalysisDataModelDeserializer<qualDetectionDataModelGeneralType, qualDetectionDataModelCalculatedType>, IQualDetectionDataModelDeserializer
    {
		/// <summary>
		/// Schemas for the general data model. Each entry gives a namespace, the assembly file that
		/// holds the schema, and the schema's resource name inside that assembly. A resource name
		/// must match the embedded file's full name exactly, so renaming or moving an .xsd means
		/// updating its entry here. Schemas from Telvimex.LC120.Infrastructure.Common.dll are
		/// listed as well, because the module's general types build on the shared analysis base
		/// types.
		/// </summary>
		private List<SchemaAssemblyInfo> generalSchemaList = new List<SchemaAssemblyInfo>() {
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionDataModelGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionDataSourceGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionSettingsGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.Base.General.QualDetectionDataModelBaseGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ExtendedAnalysisDataSourceGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.TresholdGeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd")
		};
		/// <summary>
		/// Schemas for the calculated data model, built the same way as the general list:
		/// namespace, assembly file and exact embedded resource name. It is a separate list with
		/// six entries. CommonTypes.xsd from the common assembly appears in both lists, so removing
		/// it from one list does not remove it from the other. Both lists are filled by field
		/// initializers, so they exist before any constructor body or base member runs.
		/// </summary>
		private List<SchemaAssemblyInfo> calculatedSchemaList = new List<SchemaAssemblyInfo>() {
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionDataModelCalculated.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionDataSourceCalculated.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Analysis.QualDetection.dll", "Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.Base.Calculated.QualDetectionDataModelBaseCalculated.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.ExtendedAnalysisDataSourceCalculated.xsd"),
			new SchemaAssemblyInfo("http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd")
		};

		/// <summary>
		/// Override through which the base class gets this module's general schemas. It returns the
		/// field itself, not a copy. Any caller that adds or removes entries therefore changes the
		/// schema set for every later use of this deserializer instance.
		/// </summary>
		public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
		{
			get { return generalSchemaList; }
		}

		/// <summary>
		/// Counterpart of GeneralRequiredSchemas for the calculated model. It also returns the live
		/// field, so a change made through this property carries over to later calls on the same
		/// instance.
		/// </summary>
		public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
		{
			get { return calculatedSchemaList; }
		}

		/// <summary>
		/// This is an explicit interface implementation, so it can only be called through an
		/// IQualDetectionDataModelDeserializer reference. It passes moduleData unchanged to the
		/// inherited general deserializer and adds no handling of its own. Null input, invalid
		/// content and errors therefore behave exactly as the base method defines them.
		/// </summary>
		qualDetectionDataModelGeneralType IQualDetectionDataModelDeserializer.DeserializeGeneralData(ModuleData moduleData)
		{
			return base.DeserializeGeneralData(moduleData);
		}

		/// <summary>
		/// Same forwarding as the general method, but aimed at the inherited calculated
		/// deserializer. The calculated schema list is the one that belongs to this call.
		/// </summary>
		qualDetectionDataModelCalculatedType IQualDetectionDataModelDeserializer.DeserializeCalculatedData(ModuleData moduleData)
		{
			return base.DeserializeCalculatedData(moduleData);
		}
	}
}
