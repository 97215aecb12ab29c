using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using log4net;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    /// <summary>
    /// Abstract base class for analysis data model deserializers.
    /// An implementation is created for every different module data version. Every analysis implementation (HRM, End Point)
    /// sharing the same module serialization format is using the same analysis data model deserializer implementations.
    /// </summary>
    /// <typeparam name="TGeneralDataModel">Type of the measured part of the serialized analysis data model.</typeparam>
    /// <typeparam name="TCalculatedDataModel">Type of the calculated part of the serialized analysis data model.</typeparam>
    public abstract class AnalysisDataModelDeserializer<TGeneralDataModel, TCalculatedDataModel>
        where TGeneralDataModel : class
        where TCalculatedDataModel : class
    {
        #region Fields

        /// <summary>
        /// The open generic type is used here, so all closed deserializers share one logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisDataModelDeserializer<,>));

        /// <summary>
        /// The resource streams are kept for the lifetime of the object, together with their
        /// namespace. The schema set can hold readers over them, and they are rewound before each
        /// deserialization.
        /// </summary>
        private List<Tuple<string, Stream>> generalSchemaStreams;
        private List<Tuple<string, Stream>> calculatedSchemaStreams;

        private XmlSchemaSet generalSchemaSet;
        private XmlSchemaSet calculatedSchemaSet;
        #endregion

        #region Abstract members

        /// <summary>
        /// Gets the list of schemas required for the general data deserialization together with their assembly name and namespace.
        /// </summary>
        public abstract List<SchemaAssemblyInfo> GeneralRequiredSchemas { get; }

        /// <summary>
        /// Gets the list of schemas required for the calculated data deserialization together with their assembly name and namespace.
        /// </summary>
        public abstract List<SchemaAssemblyInfo> CalculatedRequiredSchemas { get; }

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Gets the general data XML schema set.
        /// </summary>
        public XmlSchemaSet GeneralSchemaSet
        {
            get { return generalSchemaSet; }
        }

        /// <summary>
        /// Gets the calculations XML schema set.
        /// </summary>
        public XmlSchemaSet CalculatedSchemaSet
        {
            get { return calculatedSchemaSet; }
        }

        #endregion

        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisDataModelDeserializer{TGeneralDataModel, TCalculatedDataModel}"/> class.
        /// </summary>
        public AnalysisDataModelDeserializer()
        {
            generalSchemaStreams = new List<Tuple<string, Stream>>();
            generalSchemaSet = new XmlSchemaSet();
            Stream tempStream;
            // The abstract schema lists are read from inside the base constructor. Derived
            // overrides run before the derived constructor body, so these properties must not
            // depend on derived instance fields.
            foreach (var item in GeneralRequiredSchemas)
            {
                // Each schema resource is copied into its own stream, so every schema keeps an
                // independent read position.
                tempStream = FileHelpers.CopyResourceFromAssembly(item.AssemblyName, item.SchemaPath);
                generalSchemaStreams.Add(new Tuple<string, Stream>(item.Namespace, tempStream));
                generalSchemaSet.Add(item.Namespace, XmlReader.Create(tempStream));
            }

            calculatedSchemaStreams = new List<Tuple<string, Stream>>();
            calculatedSchemaSet = new XmlSchemaSet();
            foreach (var item in CalculatedRequiredSchemas)
            {
                tempStream = FileHelpers.CopyResourceFromAssembly(item.AssemblyName, item.SchemaPath);
                calculatedSchemaStreams.Add(new Tuple<string, Stream>(item.Namespace, tempStream));
                calculatedSchemaSet.Add(item.Namespace, XmlReader.Create(tempStream));
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Deserializes the data model general part (specified in the <see cref="ModuleData.GeneralData"/>) of the serialized analysis data.
        /// </summary>
        /// <param name="moduleData">Existing serialized analysis data.</param>
        /// <returns>
        /// Data model general data deserialized from the specified serialized analysis data.
        /// </returns>
        public TGeneralDataModel DeserializeGeneralData(ModuleData moduleData)
        {
            log.Info("Deserializing analysis general module data.");

            TGeneralDataModel generalDataModel = null;
            // A null module or a missing general section returns null instead of throwing.
            if (moduleData != null && moduleData.GeneralData != null)
            {
                foreach (var item in generalSchemaStreams)
                {
                    // All streams are rewound to the start before validation, in case the schema
                    // set reads them again after an earlier use moved their position.
                    item.Item2.Seek(0, SeekOrigin.Begin);
                }

                generalDataModel = XmlHelpers.DeserializeWithValidation<TGeneralDataModel>(moduleData.GeneralData, generalSchemaSet);
            }
            return generalDataModel;
        }

        /// <summary>
        /// Deserializes the data model calculated part (specified in the <see cref="ModuleData.CalculatedData"/>) of the serialized analysis data.
        /// </summary>
        /// <param name="moduleData">Existing serialized analysis data.</param>
        /// <returns>
        /// Data model calculated data deserialized from the specified serialized analysis data.
        /// </returns>
        public TCalculatedDataModel DeserializeCalculatedData(ModuleData moduleData)
        {
            log.Info("Deserializing analysis calculated module data.");

            TCalculatedDataModel calculatedDataModel = null;
            // The calculated section is optional, and null is returned when it is missing. Saved
            // models without measured data never contain this section.
            if (moduleData != null && moduleData.CalculatedData != null)
            {
                foreach (var item in calculatedSchemaStreams)
                {
                    item.Item2.Seek(0, SeekOrigin.Begin);
                }

                calculatedDataModel = XmlHelpers.DeserializeWithValidation<TCalculatedDataModel>(moduleData.CalculatedData, calculatedSchemaSet);
            }
            return calculatedDataModel;
        }
        #endregion


    }

    /// <summary>
    /// Provides the anlysis schema namespace, assembly containing the schema resource and schema path in that assembly.
    /// </summary>
    public class SchemaAssemblyInfo
    {
        /// <summary>
        /// Gets or sets the schema namespace
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// Gets or sets the name of the assembly that contains the schema as an embedded resource.
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the schema path.
        /// </summary>
        public string SchemaPath { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SchemaAssemblyInfo"/> class.
        /// </summary>
        /// <param name="schemaNamespace">The schema namespace.</param>
        /// <param name="assemblyName">The name of the assembly that contains the schema as an embedded resource.</param>
        /// <param name="schemaPath">The schema path.</param>
        public SchemaAssemblyInfo(string schemaNamespace, string assemblyName, string schemaPath)
        {
            Namespace = schemaNamespace;
            AssemblyName = assemblyName;
            SchemaPath = schemaPath;
        }
    }
}
