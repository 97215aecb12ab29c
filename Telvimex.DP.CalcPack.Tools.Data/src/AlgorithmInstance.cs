using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// The per-session form of an AlgorithmTemplate; instances are compared by reference.
    /// </summary>
    public class AlgorithmInstance : Algorithm, IEquatable<AlgorithmInstance>, IComparable<AlgorithmInstance>
    {
        /// <summary>
        /// Session name which this instance is created for.
        /// </summary>
        String SessionName { get; set; }

        /// <summary>
        /// Getter for the algorithm which is the super-class from which this template has been instantiated.
        /// </summary>
        public AlgorithmTemplate Template { get; private set; }

        public Int32 AlgorithmId { get; set; }

        /// <returns>The friendly name of an algorithm instance consists of Name-Version-SessionName</returns>
        public String FullName { get { return Name + " " + Version + " | " + SessionName; } }
        
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="template">The <code>AlgorithmTemplate</code> object whose contents should be duplicated.</param>
        /// <param name="sessionName">The session name which this instance is created for.</param>
        internal AlgorithmInstance(AlgorithmTemplate template, String sessionName)
        {
            if (template == null) { throw new ArgumentNullException("template"); }
            
            Name = template.Name;
            Version = template.Version;
            Description = template.Description;
            // The reference is shared with the template, not copied.
            ReferencedAssemblies = template.ReferencedAssemblies;
            Category = template.Category;

            
            Template = template;
            SessionName = sessionName;
            
        }

        public Int32 CompareTo(AlgorithmInstance other)
        {
            // Not a real ordering: any instance other than this one compares as -1, in both
            // directions.
            if (!Equals(other))
            { return -1; }
            else { return 0; }
        }


        public Boolean Equals(AlgorithmInstance other)
        {
            if (other == null) { return false; }
            return ReferenceEquals(this, other);
        }

        /// <summary>
        /// Getter for collection of all required input parameter templates but the ones
        /// registered <code>InputSetUserInputParameters</code>.
        /// </summary>
        public ICollection<ParameterTemplate> AllCurveInputParameters
        {
            get
            {
                List<ParameterTemplate> list = new List<ParameterTemplate>();
                // Contains uses the template's Equals, so templates are excluded by equal FullName
                // and type.
                list.AddRange(RequiredSequenceInputParameters.Where(p => { return !(InputSetUserParameters.Contains(p)); } ));
                list.AddRange(RequiredUserInputParameters.Where(p => { return !(InputSetUserParameters.Contains(p)); } ));
                return list;
            }
        }

        public override bool Equals(Object obj)
        {
            // Only the exact type is accepted here, so an object of a derived type is never equal.
            if (Equals(obj, null) || (obj.GetType() != typeof(AlgorithmInstance)))
            {
                return false;
            }
            else
            {
                return this.Equals((AlgorithmInstance)obj);
            }
        }

        public override Int32 GetHashCode()
        {
            Int32 hashCode = 0;
            if (Template != null)
            {
               // Instances from the same template share this hash; equality itself is by
               // reference.
               hashCode =  Template.GetHashCode();
            }
            return hashCode;
        }   
    }
}
