namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    using Telvimex.LC120.Analysis.QualDetection.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Converts the data model to the data that is saved with the experiment.
    /// </summary>
    public interface IQualDetectionDataModelSerializer
    {
        /// <summary>
        /// Serializes the data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        /// <returns>The <see cref="ModuleData"/>.</returns>
        ModuleData Serialize(QualDetectionDataModel dataModel);
    }
}
