namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    using Telvimex.LC120.Analysis.AbsQuant.DataModel;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Converts data model to the data, that can be saved in the database.
    /// </summary>
    public interface IAbsQuantDataModelSerializer
    {
        /// <summary>
        /// The serialize.
        /// </summary>
        /// <param name="dataModel">
        /// The data model.
        /// </param>
        /// <returns>
        /// The <see cref="ModuleData"/>.
        /// </returns>
        ModuleData Serialize(AbsQuantDataModel dataModel);
    }
}
