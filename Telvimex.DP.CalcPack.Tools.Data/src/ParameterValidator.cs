using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// Parameter validator, including default validator instances.
    /// </summary>
    public class ParameterValidator
    {
        /// <summary>
        /// Represents the valid values that an input may have. Is empty if
        /// validInputValues was an empty array, and it is null if validInputValues
        /// was null.
        /// </summary>
        private readonly String[] validInputValues;

        /// <summary>
        /// Getter for a array of valid input strings, empty array if no valid values are defined,
        /// or null if all parameters are considered valid.
        /// </summary>
        public IEnumerable<String> ValidInputValues
        { get { return (validInputValues == null) ? null : Array.AsReadOnly(validInputValues); } }

        /// <summary>
        /// Gets whether the parameter can have multiple values at the same time (such as
        /// 'beta', or 'delta' type parameters).
        /// </summary>
        public Boolean AllowsMultipleSelection { get; protected set; }

        /// <summary>
        /// Indicates whether the set of valid values for this parameter is static (e.g., 'species'), or can
        /// be updated with time (such as introduction and retraction of reagents).
        /// </summary>
        public Boolean IsReadOnly { get; protected set; }


        /// <summary>
        /// An empty list with read-only set means this validator rejects every input.
        /// </summary>
        public static readonly ParameterValidator ReadOnlyValidator = new ParameterValidator(new String[0], false, true);
        /// <summary>
        /// A null list means this validator accepts any string and allows multiple selection.
        /// </summary>
        public static readonly ParameterValidator AllPassValidator = new ParameterValidator(null, true, false);

        /// <summary>
        /// Creates a new parameter validator class, which can be used to validate parameters values.
        /// </summary>
        /// <param name="validInputValues">The list of valid input values to this parameter, null if all values are valid, and
        /// empty array if no values are considered valid.</param>
        /// <param name="allowsMultipleSelections">True if multiple values might be considered valid at the same time, false if
        /// only one value can be valid for one parameter instance.</param>
        /// <param name="isReadOnly">True if the set of valid input values does not change (e.g., 'species'), or false if the
        /// values are subject to changes with time (e.g., 'reagent retraction').</param>
        public ParameterValidator(String[] validInputValues, bool allowsMultipleSelections, bool isReadOnly)
        {
            // An empty list of valid values is only accepted when the validator is read-only;
            // otherwise the constructor throws.
            if (validInputValues != null && validInputValues.Length == 0 && !isReadOnly)
            {
                throw new ArgumentException("Inconsistent parameters for validator: cannot be read-write and have no " +
                    "valid input !");
            }
            this.validInputValues = validInputValues;
            this.AllowsMultipleSelection = allowsMultipleSelections;
            this.IsReadOnly = isReadOnly;
        }

        public ParameterValidator(String[] validInputValues, bool allowsMultipleSelections)
        {
            this.validInputValues = validInputValues;
            this.AllowsMultipleSelection = allowsMultipleSelections;
            // IsReadOnly is derived here: true only for an empty, non-null list of valid values.
            this.IsReadOnly = (validInputValues != null && validInputValues.Length == 0);
        }

        /// <summary>
        /// Checks whether the given value is a valid Input for this parameter.
        /// </summary>
        /// <param name="input">The string to be tested for validity.</param>
        /// <returns>True if the input is valid, false if the input is regarded as invalid.</returns>
        public virtual Boolean IsValidInput(String input)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            // A read-only validator with an empty list rejects every input.
            if (IsReadOnly && validInputValues != null && validInputValues.Length == 0) { return false; }

            if (validInputValues == null)
            // all inputs are considered valid
            {
                return true;
            }
            foreach (String s in validInputValues)
            // at least one string should be identical
            {
                // Matching is ordinal and case-sensitive.
                if (s.Equals(input))
                { return true; }
            }
            return false;
        }


        /// <summary>
        /// Checks whether the given values are valid Input for this parameter.
        /// </summary>
        /// <param name="inputs">The strings to be tested for validity.</param>
        /// <returns>True if the input is valid, false if the input is regarded as invalid.</returns>
        public virtual Boolean IsValidInput(String[] inputs)
        {
            if (inputs == null) { throw new ArgumentNullException("inputs"); }
            if (IsReadOnly && validInputValues != null && validInputValues.Length == 0) { return false; }
            // An empty array passes when the validator is not read-only, because the loop below
            // never runs.
            if (!AllowsMultipleSelection && inputs.Length > 1) { return false; } // not allowed

            foreach (String input in inputs)
            {
                if (!IsValidInput(input)) { return false; }
            }
            return true;
        }
    }
}
