/*
 * Deserializes stored HRM module data into two typed object models, a general one and a calculated
 * one, by binding the shared analysis deserializer base class to hrmDataModelGeneralType and
 * hrmDataModelCalculatedType. The two interface methods only forward to the inherited generic
 * methods, so the parsing itself happens in the base class. This class adds the two schema lists,
 * exposed through the overridden GeneralRequiredSchemas and CalculatedRequiredSchemas properties,
 * which the base class can read as the schema set for each part. The only state is these two
 * per-instance lists.
 */
using System.Collections.Generic;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// Class for serializing/deserializing xml module data to the object model. 
    /// </summary>
    public class HrmDataModelDeserializer : AnalysisDataModelDeserializer<hrmDataModelGeneralType, hrmDataModelCalculatedType>, IHrmDataModelDeserializer
    {
        /// <summary>
        /// Public method that should be used to get general element of the schema for deserialization.
        /// </summary>
        /// <param name="c">Module data with the stored schema data.</param>
        /// <returns>Deserialized object model - HrmDataModel.</returns>
        hrmDataModelGeneralType IHrmDataModelDeserializer.DeserializeGeneralData(Telvimex.LC120.Infrastructure.Interface.BusinessEntities.ModuleData c)
        {
            // Because this is an explicit implementation, it can only be called through an
            // IHrmDataModelDeserializer reference. The base call returns the type fixed by the
            // class's first generic argument, so no cast is needed, and the module data is passed
            // through unchanged.
            return (base.DeserializeGeneralData(c));
        }

        /// <summary>
        /// Public method that should be used to get calculated element of the schema for deserialization.
        /// </summary>
        /// <param name="c">Module data with the stored schema data.</param>
        /// <returns>Deserialized object model - HrmDataModel.</returns>
        hrmDataModelCalculatedType IHrmDataModelDeserializer.DeserializeCalculatedData(Telvimex.LC120.Infrastructure.Interface.BusinessEntities.ModuleData c)
        {
            // Works like the general method, but is bound to the second generic argument, so the
            // result is the calculated model. It is likewise reachable only through the interface.
            return(base.DeserializeCalculatedData(c));
        }



        /// <summary>
        /// Holds fourteen entries, all under the general data-model namespace. Six name .xsd
        /// resources in the HRM analysis assembly and eight name them in the common infrastructure
        /// assembly. Each entry has the same three parts: namespace, assembly file name and dotted
        /// resource name. As a field initializer it is assigned before the base-class constructor
        /// runs, so the override below already returns this list if the base constructor reads it.
        /// </summary>
        private List<SchemaAssemblyInfo> generalSchemaList = new List<SchemaAssemblyInfo>()
            {
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmDataModelGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmDataSourceGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.Base.General.HrmDataModelBaseGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd"),
            };
        /// <summary>
        /// List with general analysis schemas for validation. 
        /// </summary>
        public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
        {
            get
            {
                // Returns the same list object on every call, not a copy. A caller that adds or
                // removes entries therefore changes what this instance reports from then on.
                return this.generalSchemaList;
            }
        }

        /// <summary>
        /// Holds six entries under the calculated data-model namespace. Five come from the HRM
        /// analysis assembly and one, CommonTypes.xsd, from the common assembly; that file also
        /// appears in the general list under the general namespace. Like the general list, it is
        /// assigned before the base constructor runs.
        /// </summary>
        private List<SchemaAssemblyInfo> calculatedSchemaList = new List<SchemaAssemblyInfo>()
            {
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmDataModelCalculated.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmDataSourceCalculated.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGroup.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Analysis.Hrm.dll", "Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.Base.Calculated.HrmDataModelBaseCalculated.xsd"),
                new SchemaAssemblyInfo(@"http://www.telvimex.ch/LC96HrmCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
            };
        /// <summary>
        /// List with calculated analysis schemas for validation. 
        /// </summary>
        public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
        {
            get
            {
                // As with the general list, the shared instance is returned, so any edits a caller
                // makes persist for this deserializer.
                return this.calculatedSchemaList;
            }
        }
    }
}
