using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// Represents a collection of parameters associated to an algorithm.
    /// </summary>
    public class GlobalParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalParameters"/> class.
        /// </summary>
        public GlobalParameters()
        {
            // The dictionary uses the default key comparer, so names are matched case-sensitively.
            Parameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public IDictionary<String,Object> Parameters { get; private set; }

        /// <summary>
        /// Gets or sets the name of the algorithm.
        /// </summary>
        /// <value>The name of the algorithm.</value>
        public String Algorithm { get; set; }
        
        /// <summary>
        /// Gets or sets the unique Id of the algorithm.
        /// </summary>
        /// <value>The unique Id of the algorithm.</value>
        public Guid AlgorithmUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the ADF Id of the algorithm.
        /// </summary>
        /// <value>The ADF id of the algorithm.</value>
        public Int32 AlgorithmAdfId { get; set; }

        /// <summary>
        /// Gets or sets the algorithm instance.
        /// </summary>
        /// <value>The algorithm instance.</value>
        public AlgorithmInstance AlgorithmInstance { get; set; }
    }
}
