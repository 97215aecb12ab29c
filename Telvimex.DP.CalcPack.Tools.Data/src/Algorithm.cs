namespace Telvimex.DP.CalcPack.Tools.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Describes an algorithm and the parameter templates it needs, provides and verifies. The
    /// collections are created empty and filled by subclasses.
    /// </summary>
    public abstract class Algorithm
    {
        protected Algorithm()
        {
            // GroupUserParameters is sorted by its template keys, so ParameterTemplate must be
            // comparable or adding a key throws.
            this.GroupUserParameters = new SortedDictionary<ParameterTemplate, List<ParameterTemplate>>();
            this.InputSetUserParameters = new List<ParameterTemplate>();
            this.ProvidedOutputCurveParameters = new List<ParameterTemplate>();
            this.ProvidedOutputSetParameters = new List<ParameterTemplate>();
            this.RequiredSequenceInputParameters = new List<ParameterTemplate>();
            this.RequiredUserInputParameters = new List<ParameterTemplate>();
            this.SequenceAlgorithmChannelParameters = new SortedDictionary<string, object>();
            this.VerificationParameters = new List<ParameterTemplate>();
        }

        /// <summary>
        /// Initializes a new instance of the Algorithm class using the specified name, version, etc.
        /// </summary>
        /// <param name="name">Algorithm Name</param>
        /// <param name="version">Algorithm version</param>
        /// <param name="description">Algorithm description</param>
        /// <param name="referencedAssemblies">Referenced assemblies as needed to run the algorithm</param>
        /// <param name="category">Algorithm category. 1 or 2 word, high-level description: Heights, Normalize, QC etc.</param>
        protected Algorithm(
            string name, 
            string version, 
            string description, 
            IEnumerable<string[]> referencedAssemblies, 
            string category)
            : this()
        {
            this.Name = name;
            this.Version = version;
            this.Description = description;
            this.ReferencedAssemblies = referencedAssemblies;
            this.Category = category;
        }

        public string Name { get; protected set; }

        public string Version { get; protected set; }

        public string Description { get; protected set; }

        public IEnumerable<string[]> ReferencedAssemblies { get; protected set; }

        public string Category { get; protected set; }

        /// <summary>
        /// Returns the Required User input parameter by name.
        /// </summary>
        /// <param name="name">the name of the parameter to retrieve.</param>
        /// <returns>a parameter template.</returns>
        public ParameterTemplate GetRequiredUserInputParameterTemplate(string name)
        {
            return this.RequiredUserInputParameters.SingleOrDefault(r => r.Name.Trim().Equals(name.Trim()));
        }

        /// <summary>
        /// Returns the Sequence input parameters template by name.
        /// </summary>
        /// <param name="name">The name of the parameter to retrieve.</param>
        /// <returns>A parameter template.</returns>
        public ParameterTemplate GetRequiredSequenceInputParameterTemplate(string name)
        {
            return this.RequiredSequenceInputParameters.SingleOrDefault(r => r.Name.Trim().Equals(name.Trim()));
        }

        /// <summary>
        /// Returns the provided output curve parameter template by name.
        /// </summary>
        /// <param name="name">the name of the output curve parameter to retrieve</param>
        /// <returns>a parameter template</returns>
        public ParameterTemplate GetProvidedOutputCurveParameterTemplate(string name)
        {
            return this.ProvidedOutputCurveParameters.SingleOrDefault(r => r.Name.Trim().Equals(name.Trim()));
        }

        /// <summary>
        /// Returns the provided output set parameter template by name.
        /// </summary>
        /// <param name="name">the name of the output set parameter to retrieve</param>
        /// <returns>a parameter template</returns>
        public ParameterTemplate GetProvidedOutputSetParameterTemplate(string name)
        {
            return this.ProvidedOutputSetParameters.SingleOrDefault(r => r.Name.Trim().Equals(name.Trim()));
        } 

        /// <summary>
        /// Gets a list of User input parameter settings.
        /// </summary>
        public ICollection<ParameterTemplate> RequiredUserInputParameters { get; private set; }

        
        /// <summary>
        /// Input parameters required for sequence.
        /// </summary>
        public ICollection<ParameterTemplate> RequiredSequenceInputParameters { get; private set; }
        
        public SortedDictionary<ParameterTemplate, List<ParameterTemplate>> GroupUserParameters { get; private set; }

        public ICollection<ParameterTemplate> InputSetUserParameters { get; private set; }

        /// <summary>
        /// Gets the parameters that are passed as output.
        /// </summary>
        public ICollection<ParameterTemplate> ProvidedOutputCurveParameters { get; private set; }

        public ICollection<ParameterTemplate> ProvidedOutputSetParameters { get; private set; }

        /// <summary>
        /// Gets parameters for testing algorithm.
        /// </summary>
        public ICollection<ParameterTemplate> VerificationParameters { get; private set; }

        /// <summary>
        /// Gets sequence algorithm channel parameters(channelnumber, incbasealgs)
        /// </summary>
        public SortedDictionary<string, object> SequenceAlgorithmChannelParameters { get; private set; }
    }
}
