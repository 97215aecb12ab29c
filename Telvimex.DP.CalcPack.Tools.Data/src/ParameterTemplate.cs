using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Extension;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// ParameterTemplate encapsulates the description of a parameter
    /// </summary>
    public class ParameterTemplate : IComparable<ParameterTemplate>, IEquatable<ParameterTemplate>
    {
        /// <summary>
        /// List of parameters that have this template assigned to them.
        /// </summary>
        private readonly List<Parameter> parameters;

        /// <summary>
        /// The namespace separator character. Used to separate a namespace string from the simple name and to separate
        /// multi-tag namespaces.
        /// </summary>
        public const String NameElementSeparator = " | ";

        /// <summary>
        /// Constructs a new non-null object of this type with the specified full name (must be unique)
        /// and data type.
        /// </summary>
        /// <param name="fullNamePath">The non-null, non-empty list of name elements with which to initialize the full name, <see cref="FullNamePath"/>.</param>
        /// <param name="defaultType">The non-null <see cref="System.Type"/> object whose properties this parameter
        /// will hold, see <see cref="DefaultType"/>.</param>
        /// <param name="validator">Validator that validates the parameter if the parameter is parsed from a
        /// string representation.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public ParameterTemplate(IEnumerable<String> fullNamePath, Type defaultType, ParameterValidator validator)
        {
            // All fields are set before the argument checks, but an exception still leaves no
            // usable object.
            FullNamePath = new List<String>();
            DefaultType = defaultType;
            parameters = new List<Parameter>();
            Validator = validator;

            if (fullNamePath == null) { throw new ArgumentNullException("fullNamePath"); }
            if (validator == null) { throw new ArgumentNullException("validator"); }
            if (defaultType == null) { throw new ArgumentNullException("defaultType"); }
            if (fullNamePath.Count() == 0) { throw new ArgumentException("fullNamePath is empty."); }
            
            fullNamePath.ForEach(element =>
            {
                if (element == null) { throw new ArgumentException(" element in fullNamePath[] is null.");}
                // Each element may itself contain " | "-separated parts. Empty parts are dropped,
                // and the parts are added to FullNamePath in reverse order.
                String[] splitString = element.Split(new[] { NameElementSeparator }, StringSplitOptions.RemoveEmptyEntries);
                splitString.Reverse().ForEach(el =>
                {
                    if (String.IsNullOrEmpty(el)) { throw new ArgumentException("Empty fullNamePath[] element"); }
                    this.FullNamePath.Add(el.Trim());
                });
                String separator = String.Empty;
                // Elements are compared by value, so a later element equal to the first one gets
                // no separator.
                if (fullNamePath.First().CompareTo(element) != 0 ) 
                { separator = NameElementSeparator;}
                // Each element is put in front of the name built so far: {"a","b"} gives FullName
                // "b | a".
                this.FullName = element.Trim() + separator + FullName;

            });
            // This catches elements that consist only of separators, since the split drops their
            // empty parts.
            if (FullNamePath.Count() == 0) { throw new ArgumentException("Invalid (empty) parameter template name"); }
        }

        /// <summary>
        /// Constructs a new non-null parameter template object with the specified full name (must be unique) and data type.
        /// </summary>
        /// <param name="fullNamePath">The non-null, non-empty list of name elements with which to initialize <see cref="FullName"/>.</param>
        /// <param name="defaultType">The non-null <see cref="System.Type"/> object whose properties represent the type of
        /// values this parameter will hold, see <see cref="DefaultType"/>.</param>
        /// <exception cref="System.ArgumentNullException"/>
        public ParameterTemplate(IEnumerable<String> fullNamePath, Type defaultType) : this(fullNamePath, defaultType, ParameterValidator.ReadOnlyValidator) { }

        /// <summary>
        /// Constructs a new non-null parameter template object with the specified full name (must be unique) and data type.
        /// </summary>
        /// <param name="fullNamePath">The non-null, non-empty list of name elements with which to initialize FullName.</param>
        /// <param name="defaultType"> The non-null System.Type object whose properties represent the type of values this parameter will hold, see <see cref="DefaultType"/>.</param>
        /// <param name="id">The identifier of the template.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public ParameterTemplate(IEnumerable<String> fullNamePath, Type defaultType, int id): this (fullNamePath,defaultType,ParameterValidator.ReadOnlyValidator)
        {
            Id = id;
        }

        /// <summary>
        /// Constructs a new parameter template object with the specified full name (must be unique) and data type.
        /// </summary>
        /// <param name="fullName">The non-null string with which to initialize <see cref="FullName"/>.</param>
        /// <param name="defaultType">The non-null <see cref="System.Type"/> object whose properties represent the type of
        /// values this parameter will hold, see <see cref="DefaultType"/>.</param>
        /// <exception cref="System.ArgumentNullException"/>
        public ParameterTemplate(String fullName, Type defaultType) : this(new String[] {fullName}, defaultType, ParameterValidator.ReadOnlyValidator) { }

        
        /// <summary>
        /// Getter for simple name: the last element of the <see cref="NameElementSeparator"/>-separated full namespace.
        /// </summary>
        public String Name { get { return FullNamePath.Last(); } }


        /// <summary>
        /// Stores the different name elements of the full name.
        /// </summary>
        public ICollection<String> FullNamePath { get; private set; }

        /// <summary>
        /// Getter for full namespace, i.e., including the last element of the NameElementSeparator-separated namespace.
        /// </summary>
        public String FullName { get; private set; }

        /// <summary>
        /// A Type object that represents the type of value that this parameter will hold. Primitive types like Int32 should be represented by Nullable< .Net Type >.
        /// </summary>
        public Type DefaultType { get; private set; }

        
        /// <returns>The number of Parameters that currently have this template assigned.</returns>
        public int ParameterCount { get { return parameters.Count; } }

        /// <summary>
        /// Gets the validator for this parameter.
        /// </summary>
        public ParameterValidator Validator { get; private set; }

        /// <summary>
        /// Gets the identifier of this template.
        /// </summary>
        public Int32 Id { get; private set; }
        
        /// <summary>
        /// Adds a <see cref="Parameter"/> to the set of parameters that are related to this template.
        /// A parameter with the same name that is already related to this template is removed first.
        /// </summary>
        /// <param name="newParameter">The new parameter that is to be related to this template.</param>
        /// <exception cref="System.ArgumentNullException">newParameter is null</exception>
        internal void AddParameter(Parameter newParameter)
        {
            if (newParameter == null) { throw new ArgumentNullException("newParameter"); }
            
            // check if we already have a parameter with the same name
            var existing = parameters.Where(par => par.Name.Equals(newParameter.Name,StringComparison.OrdinalIgnoreCase));
            // Single throws if more than one existing parameter matches, which cannot happen as
            // long as every addition goes through this method.
            if (existing.Count() > 0) { RemoveParameter(existing.Single()); }

            parameters.Add(newParameter);
        }

        /// <summary>
        /// Removes a <see cref="Parameter"/> from the set of parameters that are related to this template.
        /// </summary>
        /// <param name="oldParameter">The parameter to be removed from this parameter template.</param>
        /// <remarks>It returns silently if the parameter is not found in the list.</remarks>
        /// <exception cref="System.ArgumentNullException">oldParameter is null</exception>
        internal void RemoveParameter(Parameter oldParameter)
        {
            if (oldParameter == null) { throw new ArgumentNullException("oldParameter"); }
            
            for (int i = 0; i < parameters.Count; ++i)
            {
                // Uses reference identity, because Parameter.Equals compares values and would
                // remove the wrong one of two parameters with equal values.
                if (ReferenceEquals(parameters[i], oldParameter))
                {
                    parameters.RemoveAt(i);
                    return;
                }
            }
        }

        public override Int32 GetHashCode()
        {
            // Combines FullName and DefaultType, the same properties that Equals compares, so equal
            // templates have equal hashes.
            return FullName.GetHashCode() ^ DefaultType.GetHashCode();
        }

        /// <returns>True if both templates are equal, taking the <see cref="FullName"/> and <see cref="DefaultType"/> into account.</returns>
        public Boolean Equals(ParameterTemplate other)
        {
            if (other == null) { return false; }
            // FullName is compared case-sensitively here, whereas CompareTo ignores case, so
            // CompareTo can return 0 for templates that are not equal.
            return (FullName.Equals(other.FullName) && DefaultType.Equals(other.DefaultType));
        }

        /// <returns>True if the given object is an instance of this type and they are identical,
        /// taking the <see cref="FullName"/> and <see cref="DefaultType"/> into account.</returns>
        public override Boolean Equals(Object obj)
        {
            var o = obj as ParameterTemplate;
            return (o != null) && Equals(o);
        }

        /// <returns>-1 if the given template is null, otherwise the case-insensitive ordinal comparison result
        /// of the <see cref="FullName"/> properties.</returns>
        public Int32 CompareTo(ParameterTemplate other)
        {
            // Null sorts after every template.
            if (other == null) { return -1; }
            return String.Compare(this.FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

    }
}
