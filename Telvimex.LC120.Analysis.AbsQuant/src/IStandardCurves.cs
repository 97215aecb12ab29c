namespace Telvimex.LC120.Analysis.AbsQuant
{
    using Telvimex.LC120.Analysis.AbsQuant.DataModel;

    /// <summary>
    /// The standard curves.
    /// </summary>
    public interface IStandardCurves
    {
        /// <summary>
        /// The set data source.
        /// </summary>
        /// <param name="absQuantDataModel">
        /// The abs quant data model.
        /// </param>
        void SetDataSource(AbsQuantDataModel absQuantDataModel);
    }
}
