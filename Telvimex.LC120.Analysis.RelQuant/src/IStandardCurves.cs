using Telvimex.LC120.Analysis.RelQuant.DataModel;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// This interface represents the view for displaying the standard curves.
    /// </summary>
    public interface IStandardCurves
    {
        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="relQuantDataModel">The relative quantification data model.</param>
        void SetDataSource(RelQuantDataModel relQuantDataModel);
    }
}
