/*
 * Supplies the relative quantification (RelQuant) extension with the XML schema sets and typed
 * entry points it needs to turn stored module data into its general and calculated data models.
 * The class fixes the generic base deserializer to the two RelQuant model types, so the base does
 * the conversion work. This class adds only two things: the schema lists the base reads through
 * the overridden properties, and two explicit interface methods that pass straight through to the
 * base. Data comes in as a ModuleData container on the interface call, goes unchanged to the base,
 * and comes back as the typed model. The two schema lists are per-instance state and are never
 * rebuilt after construction.
 */
using System.Collections.Generic;
using System.Xml.Schema;

using log4net;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneral;
using Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantCalculated;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Class for the deserialization of xml files that contain relative quantification data (RelQuant extension)
    /// </summary>
    public class RelQuantDataModelDeserializer : AnalysisDataModelDeserializer<relQuantDataModelGeneralType, relQuantDataModelCalculatedType>, IRelQuantDataModelDeserializer
    {
        /// <summary>
        /// Returns the list of schemas and assemblies that are required for the RelQuant general data model
        /// </summary>
        public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
        {
            // Returns the same list instance on every call, not a copy, so anything a caller adds
            // or removes changes what this deserializer reports from then on. The list is built by
            // a field initializer. C# runs instance field initializers before the base
            // constructor, so the list already exists even if the base class reads this property
            // while it is being constructed. Every entry shares the general target namespace. The
            // 23 entries are 11 resources from the RelQuant assembly and 12 from the common
            // infrastructure assembly, each named by its dotted embedded path.
            get { return generalSchemaList; }
        }

        /// <summary>
        /// Returns the list of schemas and assemblies that are required for the RelQuant calculated data model
        /// </summary>
        public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
        {
            // Works like the general property but serves the calculated model. It returns its own
            // 16-entry list: 9 resources from the RelQuant assembly and 7 from the infrastructure
            // assembly, all under the calculated target namespace. CommonTypes.xsd and
            // StatisticalRowBase.xsd appear in both lists, each time with that list's own
            // namespace. Changing one list therefore never changes the other. Adding a schema file
            // to the model means adding an entry to whichever list, general or calculated, its
            // types belong to, with a matching assembly file and resource path.
            get { return calculatedSchemaList; }
        }

        /// <summary>
        /// Holds the list of schemas and assemblies that are required for the RelQuant general data model
        /// </summary>
        private List<SchemaAssemblyInfo> generalSchemaList = new List<SchemaAssemblyInfo>() {
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantConditionSettings.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantDataModelGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantDataSourceGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantSampleSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantStatisticalRowGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.General.RelDataModelBaseGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.General.AnalysisDataModelGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.General.AnalysisSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.General.QuantDataModelGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.AnalysisDataSource.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataModelBaseGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.DataSourceBase.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ExtendedAnalysisDataSourceGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.GeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.QuantGeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.ResultRowBase.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.SampleSettings.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.General.TresholdGeneSettingsGeneral.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.LayoutUserConfiguration.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantGeneralDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.StatisticalRowBase.xsd")
			};

        /// <summary>
        /// Holds the list of schemas and assemblies that are required for the RelQuant calculated data model
        /// </summary>
        private List<SchemaAssemblyInfo> calculatedSchemaList = new List<SchemaAssemblyInfo>() {
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantDataModelCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantDataSourceCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantGeneSettingsCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantSettingsCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.RelQuantStatisticalRowCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.Calculated.RelDataModelBaseCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.Calculated.AnalysisDataModelCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.Calculated.AnalysisSettingsCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Analysis.RelQuant.dll", "Telvimex.LC120.Analysis.RelQuant.DataModel.Schemas.Base.Calculated.QuantDataModelCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.ExtendedAnalysisDataSourceCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.GeneSettingsCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantDataSourceCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantGeneSettingsCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.Calculated.QuantStatisticalRowCalculated.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd"),
			new SchemaAssemblyInfo( "http://www.telvimex.ch/LC96RelQuantCalculatedDataModel", "Telvimex.LC120.Infrastructure.Common.dll", "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.StatisticalRowBase.xsd")
			};

        /// <summary>
        /// Converts general analysis data into a typed object
        /// </summary>
        /// <param name="c">Container with general analysis data</param>
        /// <returns>The typed general data model for RelQuant</returns>
        relQuantDataModelGeneralType IRelQuantDataModelDeserializer.DeserializeGeneralData(ModuleData c )
        {
            // Implemented explicitly, so it can only be reached through an
            // IRelQuantDataModelDeserializer reference, not through a variable typed as this
            // class. The call uses base rather than this, which binds straight to the inherited
            // implementation. That avoids any chance of re-entering this interface method, and if
            // the inherited method is virtual, a further override of it is bypassed here. The
            // container c is passed on untouched. Its handling, including what happens on null or
            // malformed content, is left entirely to the base. The result is typed as the general
            // RelQuant model because the class fixes that as the base's first generic argument.
            return base.DeserializeGeneralData(c);
        }


        /// <summary>
        /// Converts calculated analysis data into a typed object
        /// </summary>
        /// <param name="c">Container with calculated analysis data</param>
        /// <returns>The typed calculated data model for RelQuant</returns>
        relQuantDataModelCalculatedType IRelQuantDataModelDeserializer.DeserializeCalculatedData(ModuleData c )
        {
            // Mirrors the general method for the calculated half of the data. It is another
            // explicit interface implementation whose base call goes straight to the inherited
            // deserializer, with no check or transformation of c here. The return type matches the
            // base's second generic argument, the calculated RelQuant model. Keeping both methods
            // as plain pass-throughs means that the generic arguments and the two schema lists
            // above are the only places RelQuant-specific behaviour is defined. A change to how
            // RelQuant data is read therefore belongs either in those lists or in the base
            // deserializer, not here.
            return base.DeserializeCalculatedData(c);
        }
    }

    
}
