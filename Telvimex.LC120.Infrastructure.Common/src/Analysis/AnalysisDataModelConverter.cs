using System;
using System.Linq;
using System.Xml;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.FileConversion;
using log4net;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    /// <summary>
    /// Converts specified old analysis data model to the new format of the machine file.
    /// </summary>
    /// <typeparam name="TOldDataModel">Type of the old analysis data model from the v1 machine file.</typeparam>
    /// <typeparam name="TDataModel">Type of the new analysis data model.</typeparam>
    /// <typeparam name="TDataSource">Type of the new analysis data model data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">Type of the new analysis data model settings.</typeparam>
    /// <typeparam name="TGeneSettings">Type of the new analysis data model gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">Type of the new analysis data model sample settings.</typeparam>
    /// <typeparam name="TGeneralDataModel">Type of the new analysis data model general/measured serialized part.</typeparam>
    /// <typeparam name="TCalculatedDataModel">Type of the new analysis data model calculated serialized part.</typeparam>
    public abstract class AnalysisDataModelConverter<TOldDataModel, TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TGeneralDataModel, TCalculatedDataModel>
        where TOldDataModel : class
        where TDataModel : AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : GeneSettings, new()
        where TSampleSettings : SampleSettings, new()
        where TGeneralDataModel : class
        where TCalculatedDataModel : class
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisDataModelConverter<TOldDataModel, TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TGeneralDataModel, TCalculatedDataModel>));

        /// <summary>
        /// Builds the new data model.
        /// </summary>
        /// <param name="serializedDataModel">Old analysis data model from the loaded serialized analysis data.</param>
        /// <returns>New analysis data model.</returns>
        protected abstract TDataModel BuildDataModel(TOldDataModel serializedDataModel);

        /// <summary>
        /// Serializes the specified data model.
        /// </summary>
        /// <param name="dataModel">New analysis data model.</param>
        /// <returns>Serialized new data model.</returns>
        protected abstract ModuleData Serialize(TDataModel dataModel);

        /// <summary>
        /// Performs deserialization of the the old analysis data model and serializes it into the machine file of version 1.1.
        /// </summary>
        /// <param name="moduleData">Module data from the machine file of version 1.0.</param>
        /// <returns>Serialized module data.</returns>
        public ModuleData Convert(XmlElement[] moduleData)
        {
            if (moduleData == null)
            {
                throw new ArgumentNullException("moduleData");
            }

            // An empty array is rejected before deserialization, so derived classes never receive
            // an empty input.
            if (!moduleData.Any())
            {
                log.Error("Unable to convert analysis data - module data are empty.");
                throw new FileConversionException("Unable to convert analysis with empty module data.");
            }

            // Null from deserialization is treated as a conversion failure, so BuildDataModel
            // always receives a non-null old model.
            TOldDataModel serializedDataModel = DeserializeDataModel(moduleData);
            if (serializedDataModel == null)
            {
                log.Error("Unable to deserialize analysis module data version 1.0 - deserialized data model is null.");
                throw new FileConversionException("Error while deserializing analysis module data version 1.0 - deserialized data model cannot be null.");
            }

            // Exceptions from BuildDataModel are not wrapped. Only InvalidOperationException
            // thrown while serializing becomes a FileConversionException.
            TDataModel dataModel = BuildDataModel(serializedDataModel);

            try
            {
                return Serialize(dataModel);
            }
            catch (InvalidOperationException e)
            {
                log.Error("Unable to serialize converted analysis module data.");
                throw new FileConversionException("Error while serializing the converted analysis module data from version 1.0.", e);
            }
        }

        private TOldDataModel DeserializeDataModel(XmlElement[] moduleData)
        {
            TOldDataModel serializedDataModel = null;
            try
            {
                // Only InvalidOperationException is translated into a FileConversionException.
                // Other exception types pass through unchanged.
                serializedDataModel = XmlHelpers.Deserialize<TOldDataModel>(moduleData);
            }
            catch (InvalidOperationException e)
            {
                log.Error("Unable to deserialize analysis module data version 1.0.", e);
                throw new FileConversionException("Error while deserializing analysis module data version 1.0.", e);
            }

            return serializedDataModel;
        }
    }
}
