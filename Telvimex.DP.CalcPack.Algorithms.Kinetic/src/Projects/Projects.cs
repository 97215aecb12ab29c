using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Projects
{
    /// <summary>
    /// Gathers and access the result plugin libraries.
    /// </summary>
    public class Projects
    {
        #region Fields

        private Dictionary<string, ProjectBase> projectsIncluded;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes all available project improvements.
        /// </summary>
        ///
        public Projects()
        {
            // Each project keeps its own results, keyed by name for lookup through the indexer.
            projectsIncluded = new Dictionary<string, ProjectBase>()
                                   {
                                       { "C4800", new C4800() },
                                       { "NewGen", new NewGen() },
                                       { "Amplilink", new Amplilink() },
                                       { "LC96", new Lc96() }
                                   };
        }


        #endregion

        #region Instance Methods

        /// <summary>
        ///   Gathers all projects' results for this implementation.
        /// </summary>
        ///
        /// <param name="modelController">A simulation's results, from which results are derived.</param>
        ///
        public void CalculateProjectResults(ModelController modelController)
        {
            // Every project runs for each call; a second call on the same instance overwrites the
            // results of the first.
            foreach (KeyValuePair<string, ProjectBase> project in projectsIncluded)
            {
                project.Value.CalculateProjectResult(modelController);
            }
        }

        #endregion

        #region Instance Indexers

        /// <summary>
        /// Returns the project's object from its name.
        /// </summary>
        /// <param name="projectName">The project's name.</param>
        /// <returns>The project if the key exists. Otherwise, returns null.</returns>
        public ProjectBase this[string projectName]
        {
            get
            {
                ProjectBase projectValue;

                // Unknown names yield null rather than an exception.
                if (projectsIncluded.TryGetValue(projectName, out projectValue))
                {
                    return projectValue;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
