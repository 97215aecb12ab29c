using System;

namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// Parameter that can be assigned to one <see cref="Curve"/>, one <see cref="IInputSet"/>,
    /// or one <see cref="OutputSet"/>.
    /// </summary>
    public class Parameter : ICloneable
    {
        /// <summary>
        /// Actual value of the parameter. The type of the value is limited to value types and arrays of value types.
        /// </summary>
        private object paramValue;


        /// <summary>
        /// Template that defines various aspects of the description of the parameter (although not
        /// of its actual value).
        /// </summary>
        private ParameterTemplate template;


        /// <summary>
        /// Simple name that should be unique for all parameters belonging to the same <see cref="ParameterSet"/>.
        /// </summary>
        public String Name { get { return template.Name;} }

        /// <summary>
        /// .Net type of the value the parameter will default to.
        /// </summary>
        public Type DefaultType { get { return template.DefaultType; } }
        

        /// <summary>
        /// Getter for the actual value of the parameter. The value type is limited to DataTypes and arrays of DataTypes.
        /// Setter for the actual value of the parameter.
        /// The new value's type must be either the same as the .Net type (derived from the <see cref="DataType"/>) of the parameter template,
        /// or convertible to it.
        /// The value must be either a value type or an array of value types.
        /// </summary>
        public virtual Object Value 
        { 
            // Returns the stored object itself, so an array value is shared with the caller; use
            // ValueClone to get an independent copy.
            get { return paramValue; }
            set { SetValue(value); }
        }
        
        /// <summary> 
        /// A clone (deep copy) of the Value: in case the value is an array (of any dimension),
        /// the clone will not return the same array, but a new array with the same dimensions which is filled with
        /// the same elements as the original array.
        /// </summary>
        public virtual Object ValueClone 
        { 
            // Note: don't try to implement this by recursion, inner calls will not call the overriden methods!
            get 
            {
                // Note: Value property is overloaded by derived classes.
                if (paramValue == null) { return null; }
                // Reads through the virtual Value property so that a derived class's value is the
                // one cloned; only the null check above looks at the field directly.
                Object val = Value;
                Type valType = val.GetType();
                // A boxed struct is handed back as is; unboxing it on the caller's side already
                // yields a copy.
                if (valType.IsValueType) { return paramValue; } // value types are struct's, i.e., deeply copied whenever assigned
                if (valType.IsArray)
                {
                    Array oldArray = (Array)val;
                    // Array.Clone is shallow: for an array of arrays, the outer copy still points
                    // at the original inner arrays until they are replaced below.
                    Array newArray = (Array)oldArray.Clone();

                    Type elemType = val.GetType().GetElementType();
                    if (elemType.IsArray)
                    {
                        Type elemElemType = elemType.GetElementType();
                        // Only one level of nesting is copied, so int[][] is handled, while
                        // int[][][] throws rather than sharing its innermost arrays.
                        if (elemElemType.IsArray)
                        { throw new InvalidOperationException("Cannot handle arrays with more than two dimensions."); }
                        
                        // Clone inner arrays too
                        for (int i = 0; i < newArray.Length; ++i)
                        {
                            // Jagged inner arrays may differ in length; each one is cloned
                            // separately and stored at the same position in the new outer array.
                            newArray.SetValue(((Array)oldArray.GetValue(i)).Clone(), i);
                        }
                    }
                    return newArray;
                }
                // A reference type that is neither an array nor ICloneable cannot be copied and
                // falls through to the exception below.
                if (val.GetType().GetInterface("ICloneable") != null)
                {
                    return ((ICloneable)val).Clone();
                }
                throw new InvalidOperationException("Cannot retrieve parameter value that is neither a value type, nor an array.");
            }
        }
           


        /// <summary>
        /// Template that defines further aspects (apart from the value) of this parameter.
        /// Setter: Assigns the given non-null template to this parameter.
        /// If this object already 'used' a different parameter before, it is 
        /// first unregistered at the old template.
        /// </summary>
        public ParameterTemplate Template { get { return template; } set
        {
            // Null is rejected before the old template is touched, so a failed assignment leaves
            // the registration unchanged.
            if (value == null) { throw new ArgumentNullException("value"); }
            if (template != null)
            {
                // A parameter can be re-assigned only to an equal template (same FullName and
                // DefaultType); this moves its registration to that template object and never
                // changes the parameter's type.
                if (!template.Equals(value))
                { throw new InvalidOperationException("Assigned different parameter template to existing parameter."); }
                // Unregistering first keeps the old template's ParameterCount correct when the new
                // template is a different but equal object.
                template.RemoveParameter(this);
            }
            template = value;
            template.AddParameter(this);
        } }


        /// <summary>
        /// Sets this._value to <code>val</code>, where <code>val</code> must either be null or a value type.
        /// If <code>val</code> is not null and not of the type defined for the template of this parameter, an
        /// <code>ArgumentException</code> is thrown.
        /// </summary>
        /// <param name="val">The value to be assigned to the parameter. Must be either null or a value type.</param>
        void SetValue(Object val)
        {
            // Nullable numeric types get their own path, because Convert.ChangeType cannot target
            // Nullable<T> directly.
            if (DefaultType == typeof(Double?) || DefaultType == typeof(Int32?) || DefaultType == typeof(Int64?))
            {
                // Null, an empty string and "NULL" in any letter case are all stored as null. Any
                // other value must be a boxed value of exactly the target numeric type: for an
                // Int64? parameter, a boxed 5 (Int32) fails the unboxing and is reported as an
                // ArgumentException.
                try
                {
                    // If the incomming value is null or "", set _value to null;
                    // otherwise set _value to incomming value.

                    if ((val == null) ||
                        (String.IsNullOrEmpty(Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture))) ||
                        (Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture).Equals("NULL", StringComparison.OrdinalIgnoreCase)))
                        paramValue = null;
                    else if (DefaultType == typeof(Int32?)) { paramValue = ((Int32?)val).Value; }
                    else if (DefaultType == typeof(Int64?)) { paramValue = ((Int64?)val).Value; }
                    else { paramValue = ((Double?)val).Value; }
                }
                catch (Exception)
                {
                    String valType = "null";
                    // Here val may be null, so the message falls back to "null" instead of calling
                    // GetType on it.
                    if (val != null) {valType = val.GetType() + "(" + val + ")";}
                    throw new ArgumentException("Invalid entry in \"" + Name + "\"\nExpected type: " + DefaultType + "\nReceived type: " + valType);
                }
            }
            else
            {
                // we don't want to convert if the new value matches the required type exactly or if new value is a reference type (e.g., string is assigned to object)
                if (val == null || DefaultType.IsAssignableFrom(val.GetType()))
                {
                    // Values that are already assignable, and null, are stored without conversion,
                    // which preserves the reference of an array or object value.
                    paramValue = val;
                    return;
                }
                try
                {
                    if (DefaultType == typeof(System.Guid))
                    {
                        // A Guid parameter accepts only Guid values. Anything else is rejected,
                        // without conversion.
                        throw new InvalidCastException(); // Guid is convertible from hex string representation, but we don't use this capability and want to trigger an ex instead
                    }
                    else 
                    {
                        // Uses the invariant culture, so "1.5" becomes 1.5 whatever the thread
                        // culture is.
                        paramValue = Convert.ChangeType(val, DefaultType, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    
                }
                catch (Exception)
                {
                    // Only failures from the conversion reach this point, and val is non-null
                    // here, so val.GetType() cannot throw.
                    throw new ArgumentException(
                        "Assigned value with invalid type to parameter \"" + Name + "\"\n" +
                        "Expected type: " + DefaultType + "\n" + "Received type: " + val.GetType() + " (" + val + ")");
                }
            }
        }

        public override Int32 GetHashCode()
        {
            // This is the reference-based hash, while Equals compares values; two equal parameters
            // can have different hashes, so a Parameter should not be used as a key in hashed
            // collections.
            return base.GetHashCode();
        }

        /// <summary>
        /// Assigning Template registers this parameter with the template before the value is set.
        /// If SetValue then throws, the template still lists this half-built parameter.
        /// </summary>
        public Parameter(ParameterTemplate template, Object value)
        {
            Template = template;
            SetValue(value);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">A copy of this Parameter's _template object is assigned to the new Parameter.</param>
        public Parameter(Parameter original) : this(original.template, original.paramValue) { }

        /// <summary>
        /// Clone method which simply invokes the copy constructor.
        /// </summary>
        /// <returns></returns>
        public virtual Object Clone() { return new Parameter(this); }

        /// <summary>
        /// Tests for equality between this and the <code>Object obj</code>.
        /// <see cref="object.Equals(object, object)"/>
        /// </summary>
        /// <param name="obj">The <code>Object</code> to consider for identity equality.</param>
        /// <returns>True if the two parameter referenced by obj and this are of the same type and their values are considered equal.</returns>
        public override Boolean Equals(Object obj)
        {
            Parameter p = obj as Parameter;
            // The templates must be the same object; two equal but separate templates never
            // compare equal here.
            if (p == null || !ReferenceEquals(p.Template, this.Template)) { return false; }
            if (Value == null || p.Value == null) { return Value == null && p.Value == null; }
            if (Value.GetType().IsArray)
            {
                if (!p.Value.GetType().IsArray) { return false; } // should not happen, because already tested types of templates
                // The two arrays must have identical element types: an int[] and a long[] with the
                // same numbers are not equal.
                if (!Value.GetType().GetElementType().Equals(p.Value.GetType().GetElementType())) { return false; } // should not happen either, see above

                Array thisArray = (Array)Value;
                Array otherArray = (Array)p.Value;

                // check elements of the array
                if (thisArray.Rank != otherArray.Rank) { return false; }

                Int32[] lengths = new Int32[thisArray.Rank];
                for (Int32 rank = 0; rank < lengths.Length; ++rank)
                {
                    if (thisArray.GetLength(rank) != otherArray.GetLength(rank))
                    { return false; }
                    else
                    { lengths[rank] = thisArray.GetLength(rank); }
                }

                // prepare for Array.GetValue()
                Int32[] indices = new Int32[lengths.Length];

                // numElem becomes the product of all dimension lengths, for example 2 x 3 = 6 for
                // an int[2,3]. Any zero length makes it 0, so empty arrays compare equal.
                Int32 numElem = 0;
                for (Int32 rank = 0; rank < indices.Length; ++rank)
                {
                    indices[rank] = 0;
                    Int32 number = lengths[0];
                    if (rank != 0) { number = numElem * lengths[rank]; }
                    numElem = number;
                }
                // The index starts at -1 so that the first increment inside the loop lands on
                // element zero.
                indices[indices.Length - 1] = -1;
                for (Int32 elem = 0; elem < numElem; ++elem)
                {
                    indices[indices.Length - 1]++;
                    // An odometer-style carry runs from the last dimension backwards: [0,3] rolls
                    // over to [1,0] when lengths[1] is 3.
                    for (Int32 i = indices.Length - 1; i > 0; --i)
                    {
                        if (indices[i] >= lengths[i])
                        {
                            indices[i - 1]++;
                            indices[i] = 0;
                        }
                    }
                    // Elements are compared with their own Equals, so a null element throws and a
                    // jagged inner array is compared by reference.
                    if (!thisArray.GetValue(indices).Equals(otherArray.GetValue(indices))) { return false; }
                }
                return true;
            }
            // For a non-array value the comparison uses Equals on the other parameter's value, so
            // for boxed numbers the runtime types must match too: 1 (Int32) is not equal to 1L.
            return p.Value.Equals(this.Value);
        }
    }
}
