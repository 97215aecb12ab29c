/*
 * Supplies the endpoint genotyping schema sets to a generic analysis deserializer, and exposes its
 * general and calculated deserialization through an endpoint-genotyping interface. The base class
 * is closed over the general and calculated model types. This class adds only two overridden
 * schema-list properties and two explicit interface methods that forward to the inherited ones.
 * Nothing here inspects or changes the ModuleData itself. The schema lists are per-instance state,
 * built when the object is constructed and handed out by reference.
 */
using System.Collections.Generic;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgCalculated;
using Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneral;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    /// <summary>
    /// The two type arguments choose the general and calculated model classes that the inherited
    /// deserialization works with. The interface is implemented explicitly further down, so its
    /// members are visible only through an IEpgDataModelDeserializer reference, not through a
    /// variable typed as this class.
    /// </summary>
    public class EpgtDataModelDeserializer : AnalysisDataModelDeserializer<epgDataModelGeneralType, epgDataModelCalculatedType>,
                                               IEpgDataModelDeserializer
    {
        #region Fields

        /// <summary>
        /// Sixteen entries, all sharing the same general-model namespace string. The first eight
        /// name .xsd schemas from the endpoint genotyping assembly and the last eight from the
        /// common infrastructure assembly. Each entry passes a namespace, an assembly file name and
        /// a fully dotted schema name, in that argument order.
        /// </summary>
        private List<SchemaAssemblyInfo> generalSchemaList = 
            new List<SchemaAssemblyInfo>
            {
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgDataModelGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgDataSourceGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgGeneGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgSampleGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.Base.General.EpgDataModelBaseGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgGeneralDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd")
            };

        /// <summary>
        /// Six entries under the calculated-model namespace: five from the endpoint genotyping
        /// assembly, plus CommonTypes.xsd from the infrastructure assembly. CommonTypes.xsd is the
        /// one schema name that also appears in the general list, where it is paired with the
        /// general namespace instead.
        /// </summary>
        private List<SchemaAssemblyInfo> calculatedSchemaList =
            new List<SchemaAssemblyInfo>
            {
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgDataModelCalculated.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgDataSourceCalculated.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.EpgSampleCalculated.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.Base.Calculated.EpgDataModelBaseCalculated.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Analysis.EndpointGenotyping.dll",
                "Telvimex.LC120.Analysis.EndpointGenotyping.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
                new SchemaAssemblyInfo(
                "http://www.telvimex.ch/LC96EpgCalculatedDataModel",
                "Telvimex.LC120.Infrastructure.Common.dll",
                "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd")
            };
        #endregion

        #region Properties
        /// <summary>
        /// This overrides a base-class member, so whatever the base class does with the general
        /// schemas, it reads them from here rather than from a list of its own.
        /// </summary>
        public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
        {
            get
            {
                // Returns the stored field itself, not a copy. Any change a caller makes to the
                // list stays with this instance and is seen by every later reader of the property.
                return generalSchemaList;
            }
        }

        /// <summary>
        /// The calculated counterpart of GeneralRequiredSchemas, also overriding a base-class
        /// member.
        /// </summary>
        public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
        {
            get
            {
                // Same reference semantics as the general list: the calculated list is handed out
                // as stored, so edits by a caller persist for this instance.
                return calculatedSchemaList;
            }
        }
        #endregion
        #region IEpgDataModelDeserializer Members
        /// <summary>
        /// Explicit implementation, so only callers holding the interface reach this entry point;
        /// its only job is to expose the inherited method under the interface contract.
        /// </summary>
        epgDataModelGeneralType IEpgDataModelDeserializer.DeserializeGeneralData(ModuleData moduleData)
        {
            // Within the class an explicitly implemented member cannot be called by its simple
            // name, so this call binds to the inherited DeserializeGeneralData and does not
            // recurse. moduleData is passed through unchanged, and handling of null or malformed
            // input is left entirely to that method.
            return DeserializeGeneralData(moduleData);
        }

        /// <summary>
        /// Explicit implementation of the calculated-data member, mirroring the general one above.
        /// </summary>
        epgDataModelCalculatedType IEpgDataModelDeserializer.DeserializeCalculatedData(ModuleData moduleData)
        {
            // Binds to the inherited DeserializeCalculatedData in the same way, adding no checks,
            // conversion or caching of its own.
            return DeserializeCalculatedData(moduleData);
        }
        #endregion
    }
}
