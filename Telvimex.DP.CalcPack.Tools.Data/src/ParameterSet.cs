namespace Telvimex.DP.CalcPack.Tools.Data
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The set of parameters stored in a container.
	/// </summary>
	public class ParameterSet : ICloneable
	{
		#region Properties

		/// <summary>
		/// Keys are ordered by ParameterTemplate comparison, so the templates must be comparable.
		/// </summary>
		private SortedDictionary<ParameterTemplate, Parameter> Parameter { get; set; }

        public IEnumerable<Parameter> Parameters
        {
            get
            {
                return this.Parameter.Values;
            }
        }
        
        public ICollection<ParameterTemplate> Templates
        {
            get
            {
                return this.Parameter.Keys;
            }
        }
	    #endregion Properties

        #region Constructors

        public ParameterSet()
		{
			this.Parameter = new SortedDictionary<ParameterTemplate, Parameter>();
		}

        /// <summary>
        /// Each parameter is cloned, while the template keys are shared with the original.
        /// </summary>
        public ParameterSet(ParameterSet original)
            : this()
        {
            if (original == null)
            {
                throw new ArgumentNullException("original");
            }

            // Deep copies the parameters.
            foreach (var entry in original.Parameter)
            {
                var key = entry.Key;
                var parameter = entry.Value;
                this.Parameter.Add(key, (Parameter)parameter.Clone());
            }
        }

        #endregion

		#region Methods

        #region Factory Methods

        public object Clone()
        {
            return new ParameterSet(this);
        }

        #endregion

        public bool Contains(ParameterTemplate template)
		{
            return (template != null) && this.Parameter.ContainsKey(template);
        }

        /// <summary>
        /// This is a reference check: an equal but distinct Parameter under the same template gives
        /// false.
        /// </summary>
        public bool Contains(Parameter parameter)
        {
            if (parameter == null)
            {
                return false;
            }

            var currentParam = this.Get(parameter.Template);
            return object.ReferenceEquals(currentParam, parameter);
        }

		/// <summary>
		/// Returns null when the template is absent. Only a null template throws.
		/// </summary>
		public Parameter Get(ParameterTemplate template)
		{
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}
                        
			if (this.Contains(template))
            {
                return this.Parameter[template];
            }

            return null;
		}
        
        /// <summary>
        /// Gets a collection of parameters in this collection that have the specified
        /// parameter name.
        /// </summary>
        /// <param name="name">The name of the parameter to retrieve.</param>
        /// <returns>A collection of parameters from this parameter set that have the given parameter name.</returns>
        public ICollection<Parameter> GetAllFromName(string name)
        {
            List<Parameter> parameters = new List<Parameter>();

            // We don't just get one.  This method helps with number of algorithm input sets to 1 condition.  In this particular instance, 
            // if it's a condition that you want, the condition is expected to be set in the UI and it will only set that parameter value, not any other value for the condition.
            // i.e. Any IMD values are allowed where Condition1 is 2. This could get really bad as well if you're doing cross condition stuff so you need to be careful using this.
            foreach (var kvp in this.Parameter)
            {
                if (kvp.Key.Name.Equals(name))
                {
                    parameters.Add(kvp.Value);
                }
            }

            return parameters;
        }

		/// <summary>
		/// Keyed by the parameter's template. Adding a second parameter with the same template
		/// throws.
		/// </summary>
		public void Add(Parameter newParameter)
		{
			if (newParameter == null)
			{
				throw new ArgumentNullException("newParameter");
			}

            this.Parameter.Add(newParameter.Template, newParameter);
        }

        /// <summary>
        /// Adds in order and stops at the first failure, so earlier parameters stay added.
        /// </summary>
        public void Add(IEnumerable<Parameter> newParameters)
        {
            if (newParameters == null)
            {
                throw new ArgumentNullException("newParameters");
            }

            foreach (var p in newParameters)
            {
                this.Add(p);
            }
        }

        /// <summary>
        /// Removes only if this exact instance is the one stored under its template.
        /// </summary>
        public bool Remove(Parameter oldParameter)
        {
            if (oldParameter == null)
            {
                return false;
            }

            return this.Contains(oldParameter) && this.Parameter.Remove(oldParameter.Template);
        }

        public bool Remove(ParameterTemplate template)
        {
            return (template != null) && this.Parameter.Remove(template);
        }
        
        /// <summary>
        /// Switches out the underlying parameter collection for a new collection - use with caution!!
        /// </summary>
        /// <param name="parameters">the sorted dictionary of parameters to replace.</param>
        public void Replace(SortedDictionary<ParameterTemplate, Parameter> parameters)
        {
            // The set now shares the caller's dictionary. Later edits made through either side
            // affect both.
            this.Parameter = parameters; // Don't worry, we're just assigning a reference, not a new collection
        }
		#endregion
	}
}
