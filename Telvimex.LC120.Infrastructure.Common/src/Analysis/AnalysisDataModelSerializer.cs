using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using log4net;

namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    /// <summary>
    /// Abstract base class for analysis data model serializers.
    /// An implementation is created for every different module data version. Every analysis implementation (HRM, End Point)
    /// sharing the same module serialization format is using the same analysis data model serializer implementations.
    /// </summary>
    /// <typeparam name="TDataModel">Type of the analysis data model.</typeparam>
    /// <typeparam name="TDataSource">Type of the analysis data model data source.</typeparam>
    /// <typeparam name="TAnalysisSettings">Type of the analysis data model settings.</typeparam>
    /// <typeparam name="TGeneSettings">Type of the analysis data model gene settings.</typeparam>
    /// <typeparam name="TSampleSettings">Type of the analysis data model sample settings.</typeparam>
    /// <typeparam name="TGeneralDataModel">Type of the measured part of the serialized analysis data model.</typeparam>
    /// <typeparam name="TCalculatedDataModel">Type of the calculated part of the serialized analysis data model.</typeparam>
    public abstract class AnalysisDataModelSerializer<TDataModel, TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings, TGeneralDataModel, TCalculatedDataModel>
        where TDataModel : AnalysisDataModel<TDataSource, TAnalysisSettings, TGeneSettings, TSampleSettings>
        where TDataSource : AnalysisDataSource<TGeneSettings, TSampleSettings>
        where TAnalysisSettings : AnalysisSettings<TGeneSettings, TSampleSettings>
        where TGeneSettings : GeneSettings, new()
        where TSampleSettings : SampleSettings, new()
        where TGeneralDataModel : class
        where TCalculatedDataModel : class
    {
        /// <summary>
        /// Gets the general data model (the measurement part of the serialized analysis data) from the specified data model.
        /// </summary>
        /// <param name="dataModel">Analysis data model.</param>
        /// <returns>Measurement part of the serialized analysis data.</returns>
        protected abstract TGeneralDataModel GetGeneralData(TDataModel dataModel);

        /// <summary>
        /// Gets the calculated analysis data model (the calculation part of the serialized analysis data) from the specified data model.
        /// </summary>
        /// <param name="dataModel">Analysis data model.</param>
        /// <returns>Calculations part of the serialized analysis data.</returns>
        protected abstract TCalculatedDataModel GetCalculatedData(TDataModel dataModel);

        /// <summary>
        /// Serializes the specified analysis data model to a module data.
        /// </summary>
        /// <param name="dataModel">Analysis data model to serialize.</param>
        /// <returns>Serialized module data.</returns>
        public ModuleData Serialize(TDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new System.ArgumentNullException("dataModel");
            }

            ModuleData serializedData = new ModuleData();

            var generalData = GetGeneralData(dataModel);
            // The general part is always written, because it holds the measurement data and
            // settings even before any measurement exists.
            serializedData.GeneralData = new[] { XmlHelpers.Serialize(generalData).DocumentElement };

            // Calculated results are written only when measured data exists. Otherwise
            // CalculatedData stays unset, and the deserializer returns null for that part when the
            // file is read back.
            if (dataModel.HasMeasuredData)
            {
                var calculatedData = GetCalculatedData(dataModel);
                serializedData.CalculatedData = new[] { XmlHelpers.Serialize(calculatedData).DocumentElement };
            }

            return serializedData;
        }
    }
}
