using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    ///   Base class to calculate and return various chemistry-dependent results to be displayed in
    ///   the final presentation layer.
    /// </summary>
    /// <remarks>
    ///   These results can range from new ways to interpret a particular curve's characteristics (such
    ///   as the new <i>newGen</i> way to interpreting a curve's CT), all the way to proprietary 
    ///   analysis based on the curve's properties (like the 'Amplilink' project).
    /// </remarks>
    public abstract class ProjectBase
    {
        #region Abstract methods.

        /// <summary>
        ///   Calculates the result of a project and store its value in the internal result values.
        /// </summary>
        ///
        /// <param name="modelController">
        ///   The model controller to use for the project's results calculations.
        /// </param>
        public abstract void CalculateProjectResult(ModelController modelController);

        #endregion

        #region Fields.

        /// <summary>
        /// Keys are result names; each derived project adds its own entries.
        /// </summary>
        private Dictionary<string, object> resultValues;

        #endregion
        
        #region Constructor.

        /// <summary>
        ///   Initializes the object's internal values.
        /// </summary>
        protected ProjectBase()
        {
            // Derived classes set their results by key, so a second calculation on the same
            // instance overwrites the first.
            ResultValues = new Dictionary<string, object>();
        }

        #endregion

        #region Indexers.

        /// <summary>
        ///   Gets the result associated withthe name given as a key.
        /// </summary>
        ///
        /// <param name="key">The name of the result to get.</param>
        ///
        /// <returns>
        ///   The result if found. Otherwise, returns null.
        /// </returns>
        public virtual object this[string key]
        {
            get
            {
                object value;

                // A missing key yields null rather than an exception.
                if (ResultValues.TryGetValue(key, out value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Protected properties.

        /// <summary>
        ///   Gets or sets the result values for the project.
        /// </summary>
        /// <value>
        ///   The dictionary containing result values for the project.
        /// </value>
        protected Dictionary<string, object> ResultValues
        {
            get { return resultValues; }
            set { resultValues = value; }
        }

        #endregion
    }
}
