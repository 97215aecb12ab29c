/*
 * Supplies the generic XML data model deserializer with the schema sets for the Tm calling general
 * and calculated parts, and exposes its base deserialization methods through
 * ITmCallingDataModelDeserializer. Each schema entry gives a target namespace, the DLL that holds
 * the schema and the dotted name of an .xsd file. The two lists are built per instance when the
 * object is created and are returned by the two overridden properties. The actual reading and
 * checking of ModuleData happens in the base class's DeserializeGeneralData and
 * DeserializeCalculatedData; this class only chooses the schemas and the result types.
 */
namespace Telvimex.LC120.Analysis.TmCalling.Services
{
    using System.Collections.Generic;
    using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingCalculated;
    using Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmCallingGeneral;
    using Telvimex.LC120.Infrastructure.Common.Analysis;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// To load the Tm calling analysis data model from the file (based on xml serialization). 
    /// </summary>
    public class TmCallingDataModelDeserializer : AnalysisDataModelDeserializer<tmDataModelGeneralType, tmDataModelCalculatedType>, ITmCallingDataModelDeserializer
    {
        /// <summary>
        /// Fifteen entries, all under the general namespace. Six name schemas in the TmCalling DLL
        /// and nine in Infrastructure.Common, so both assemblies must be loadable for the general
        /// data to be processed.
        /// </summary>
        private List<SchemaAssemblyInfo> generalSchemaList = new List<SchemaAssemblyInfo>
        {
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmDataModelGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmDataSourceGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.Base.General.TmDataModelBaseGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ExtendedAnalysisDataSourceGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd"),
        };

        /// <summary>
        /// Five entries under the separate calculated namespace. CommonTypes.xsd from
        /// Infrastructure.Common also appears in the general list, there under the general
        /// namespace.
        /// </summary>
        private List<SchemaAssemblyInfo> calculatedSchemaList = new List<SchemaAssemblyInfo>
        {
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmCalculatedDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmDataModelCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmCalculatedDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.TmDataSourceCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmCalculatedDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.Base.Calculated.TmDataModelBaseCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmCalculatedDataModel", "Telvimex.LC120.Analysis.TmCalling.dll", "Telvimex.LC120.Analysis.TmCalling.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
            new SchemaAssemblyInfo("http://www.telvimex.ch/LC96TmCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd")
        };

        /// <summary>
        /// The Tm Calling General assemblies required to perform verification and deserialization.
        /// </summary>
        public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
        {
            // Returns the same list object on every call, so any change made to it through this
            // property persists for this instance.
            get
            {
                return this.generalSchemaList;
            }
        }
        #region Implement abstract properties

        /// <summary>
        /// The Tm Calling Calculated assemblies required to perform verification and deserialization.
        /// </summary>
        public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
        {
            // Like the general list, the same calculated list instance is handed out on every
            // call.
            get
            {
                return this.calculatedSchemaList;
            }
        }

        #endregion

        #region ITmCallingDataModelDeserializer Members

        /// <summary>
        /// The explicit implementation forwards to the base method with the same name, so interface
        /// callers get the generically typed general result.
        /// </summary>
        tmDataModelGeneralType ITmCallingDataModelDeserializer.DeserializeGeneralData(ModuleData moduleData)
        {
            return this.DeserializeGeneralData(moduleData);
        }

        /// <summary>
        /// Forwards to the base calculated deserialization in the same way as the general method
        /// above.
        /// </summary>
        tmDataModelCalculatedType ITmCallingDataModelDeserializer.DeserializeCalculatedData(ModuleData moduleData)
        {
            return this.DeserializeCalculatedData(moduleData);
        }

        #endregion
    }
}
