/*
 * Supplies the absolute-quantification analysis with a deserializer that turns ModuleData into its
 * general and calculated data-model objects. The class fixes the generic base to the two AbsQuant
 * model types and hands the base two lists of XML schema locations through overridden properties,
 * one list for general data and one for calculated data. Each entry pairs a namespace string with
 * an assembly file name and an embedded .xsd resource name. The two interface methods add no
 * logic: they forward straight to the base deserialization for the matching model type.
 */
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated;
using Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    /// <summary>
    /// The generic arguments tie the base's general and calculated results to the two AbsQuant
    /// model types, which is why the interface methods below can return the base results without a
    /// cast.
    /// </summary>
    public class AbsQuantDataModelDeserializer : AnalysisDataModelDeserializer<absQuantDataModelGeneralType,
        absQuantDataModelCalculatedType>,
        IAbsQuantDataModelDeserializer
    {
        /// <summary>
        /// Returns the instance's own list object rather than a copy, so anything that adds to or
        /// removes from the returned list changes the schema set for this deserializer instance.
        /// Because C# runs derived field initializers before the base constructor, the list is
        /// already filled even if the base constructor reads this property.
        /// </summary>
        public override List<SchemaAssemblyInfo> GeneralRequiredSchemas {
            get { return generalSchemaList; }
        }
        /// <summary>
        /// Same contract as GeneralRequiredSchemas but for calculated data: it hands out the live
        /// calculatedSchemaList instance, which field initialization has filled before any
        /// constructor body runs.
        /// </summary>
        public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas {
            get { return calculatedSchemaList; }
        }

        /// <summary>
        /// Holds 21 entries, and all of them use the same general-model namespace string. In order
        /// they are five AbsQuant-specific schemas, four base schemas from the AbsQuant assembly's
        /// Base.General folder, nine shared general schemas from the infrastructure assembly, and
        /// three shared top-level schemas, including CommonTypes and StatisticalRowBase. The
        /// resource names must match the embedded resource names in the named assemblies exactly,
        /// since they are full dotted resource paths rather than file paths. A new general .xsd
        /// that the model depends on would need an entry here.
        /// </summary>
        private List<SchemaAssemblyInfo> generalSchemaList = new List<SchemaAssemblyInfo> {
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantDataModelGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantDataSourceGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantStatisticalRowGeneral.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.General.AbsDataModelBaseGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.General.QuantDataModelGeneral.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ExtendedAnalysisDataSourceGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.QuantGeneSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.TresholdGeneSettingsGeneral.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.StatisticalRowBase.xsd"),
        };

        /// <summary>
        /// Holds 16 entries, and all of them use the calculated-model namespace string, which
        /// differs from the one in generalSchemaList. The list mirrors the general one with five
        /// AbsQuant schemas, four Base.Calculated schemas and five calculated infrastructure
        /// schemas. Only two shared top-level schemas appear here, CommonTypes and
        /// StatisticalRowBase, because LayoutUserConfiguration is listed only for general data.
        /// CommonTypes and StatisticalRowBase therefore appear in both lists, each time under that
        /// list's own namespace string.
        /// </summary>
        private List<SchemaAssemblyInfo> calculatedSchemaList = new List<SchemaAssemblyInfo> {
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantDataModelCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantDataSourceCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneSettingsCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantSettingsCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantStatisticalRowCalculated.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.Calculated.AbsDataModelBaseCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.Calculated.AnalysisSettingsCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Analysis.AbsQuant.dll", "Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.Base.Calculated.QuantDataModelCalculated.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.ExtendedAnalysisDataSourceCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.GeneSettingsCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantDataSourceCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantGeneSettingsCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantStatisticalRowCalculated.xsd"),

            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.StatisticalRowBase.xsd"),
        };
        #region IAbsQuantDataModelDeserializer Members

        
        /// <summary>
        /// Explicit interface implementation, so it is reached only through an
        /// IAbsQuantDataModelDeserializer reference. The base. prefix sends the call to the base
        /// class implementation, which deserializes using the schemas from GeneralRequiredSchemas.
        /// Whatever the base does with null or invalid module data passes through unchanged.
        /// </summary>
        absQuantDataModelGeneralType IAbsQuantDataModelDeserializer.DeserializeGeneralData(ModuleData moduleData) {
            return base.DeserializeGeneralData(moduleData);
        }

        /// <summary>
        /// Counterpart for calculated data. It is also reachable only through the interface, and
        /// the base call draws its schemas from CalculatedRequiredSchemas. Keeping the two methods
        /// separate matters because each is paired with a different namespace string and schema
        /// list.
        /// </summary>
        absQuantDataModelCalculatedType IAbsQuantDataModelDeserializer.DeserializeCalculatedData(ModuleData moduleData) {
            return base.DeserializeCalculatedData(moduleData);
        }

        #endregion



    }
}
