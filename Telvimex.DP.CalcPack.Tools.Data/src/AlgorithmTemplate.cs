using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Extension;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// The shared definition of an algorithm; CreateInstance derives per-session AlgorithmInstance
    /// objects from it.
    /// </summary>
    public class AlgorithmTemplate : Algorithm
    {
        /// <summary>
        /// Default user input parameters are user input parameters selected by the algorithm's author
        /// to be used as defaults when the client Calc Pack wants to create a new algorithm instance type.
        /// These parameters can be any of the algorithm's user input parameters, including control parameters
        /// or parameters contained in the input set.
        /// These parameters are not required to be registered as a user input parameters with the algorithm
        /// configuration.  However, if a parameter is recorded at the configuration but howasn't identified
        /// as a user input paramter with the configuration, the caller must make sure the caller has an
        /// appropriate default value, which is part of the parameter template.
        /// </summary>
        public Dictionary<String, Parameter> DefaultUserInputParameters { get; private set; }


        /// <summary>
        /// The assembly full name of the algorithm's DLL as registered
        /// with the Configuration Database's master configuration
        /// </summary>
        public String AssemblyFullName { get; set; }

        /// <summary>
        /// Gets the friendly name of the assembly without a culture or version.
        /// </summary>
        public String FriendlyAssemblyName
        {
            get
            {
                if (AssemblyFullName == null) return null;
                int k = this.AssemblyFullName.IndexOf(", Culture=", StringComparison.OrdinalIgnoreCase);
                if (k == -1) return this.AssemblyFullName;
                return this.AssemblyFullName.Substring(0, k);
            }
        }

        public AlgorithmTemplate(string name, string version, string description, IEnumerable<String[]> referencedAssemblies, String category) : base(name, version, description, referencedAssemblies, category)
        {
            DefaultUserInputParameters = new Dictionary<string, Parameter>();
        }


        /// <summary>
        /// The same as the overload below, but it also records the given AlgorithmId on the new
        /// instance.
        /// </summary>
        public AlgorithmInstance CreateInstance(String sessionName, Int32 algoId)
        {
            AlgorithmInstance instance = new AlgorithmInstance(this, sessionName);
            instance.AlgorithmId = algoId;
            return ParametrizeInstance(sessionName, instance);
        }

        public AlgorithmInstance CreateInstance(String sessionName)
        {
             AlgorithmInstance instance = new AlgorithmInstance(this, sessionName);
             return ParametrizeInstance(sessionName, instance);
        }
        
        /// <summary>
        /// Gives the instance its own session-scoped templates so that parameters of different
        /// sessions or instances do not share registrations or values.
        /// </summary>
        AlgorithmInstance ParametrizeInstance(String sessionName, AlgorithmInstance instance)
        {
            // Create multiple-use templates for parameters that occur more than once
            // (currently, required user input and required sequence input)
            // These makes it possible that more than one output curve receives its input from the same
            // sequence input and/or to use the same user input parameter in multiple input sets (this can currently happen).
           Dictionary<ParameterTemplate, ParameterTemplate> req_userInputParameterTemplateMap
                = new Dictionary<ParameterTemplate, ParameterTemplate>(RequiredSequenceInputParameters.Count);
            ParameterTemplate newParmTemplate;
            foreach (ParameterTemplate template in RequiredUserInputParameters)
            {
                // The name path is session, then "Name Version", then the original simple name, so
                // every session gets a distinct FullName.
                newParmTemplate = new ParameterTemplate(new List<String>() {sessionName, instance.Name + " " + instance.Version, template.Name},
                    template.DefaultType);
                // Dictionary.Add throws if the same template object appears twice in
                // RequiredUserInputParameters.
                req_userInputParameterTemplateMap.Add(template, newParmTemplate);
            }
            req_userInputParameterTemplateMap.ForEach(f => instance.RequiredUserInputParameters.Add(f.Value));
            
            // Sequence input templates are shared with the template object as they are, not copied
            // per session.
            RequiredSequenceInputParameters.ForEach(f => instance.RequiredSequenceInputParameters.Add(f));

            // Initialize the rest of the set-global input parameters
            // We have to make copies for the required user input parameters in order not to 'link' a parameter
            // being in multiple input sets with the same value -> thus we pick the new input parameters from req_userInputParameterTemplateMap
            GroupUserParameters.ForEach(gp =>
            {
               List<ParameterTemplate> list = new List<ParameterTemplate>(gp.Value.Count);
               // The lookup throws KeyNotFoundException if a group parameter is not also a
               // required user input parameter.
               gp.Value.ForEach(t => list.Add(req_userInputParameterTemplateMap[t]));
               instance.GroupUserParameters.Add(gp.Key, list);
            });

            InputSetUserParameters.ForEach(t =>
            {
                // Reuses the per-session template created above, so an input-set parameter and the
                // matching required parameter are the same object.
                ParameterTemplate param = req_userInputParameterTemplateMap[t];
                instance.InputSetUserParameters.Add(param);
            });

            // Initialize all session-specific global output parameter templates
            ProvidedOutputCurveParameters.ForEach(t =>
            {
                ParameterTemplate template = new ParameterTemplate(new List<String>() {sessionName, instance.Name + " " + instance.Version, t.Name},
                    t.DefaultType);
                instance.ProvidedOutputCurveParameters.Add(template);
            });
            // Create session-specific output parameter templates from the initialized annotation templates
            if (VerificationParameters.Count > 0)
            {
                // This header template has no version in its path, unlike the per-annotation
                // templates added after it.
                ParameterTemplate template = new ParameterTemplate(new List<String>() { sessionName, instance.Name, "Annotations compared" }, typeof(String));
                instance.VerificationParameters.Add(template);
                VerificationParameters.ForEach(t =>
                {
                    ParameterTemplate template2 = new ParameterTemplate(new List<String>() { sessionName, instance.Name + " " + instance.Version, "Annotations compared", t.Name },
                        t.DefaultType);
                    instance.VerificationParameters.Add(template2);
                });
            }
            // Initialize all session-specific algorithm-global output parameter templates
            ProvidedOutputSetParameters.ForEach(t =>
            {
                ParameterTemplate template = new ParameterTemplate(new List<String>() { sessionName, instance.Name + " " + instance.Version, t.Name },
                    t.DefaultType);
                instance.ProvidedOutputSetParameters.Add(template);
            });
            return instance;
        }
    }
}
