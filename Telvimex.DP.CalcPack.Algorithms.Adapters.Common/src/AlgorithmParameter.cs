/*
 * Holds one algorithm parameter as a mutable record of name, type, value and description, and
 * exposes it through IParameter. The public properties can be read and changed. The explicit
 * IParameter members give read-only access to the same fields, so a change made through the class
 * is seen by any holder of the interface. Nothing checks that the value matches the declared type.
 */
using System;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;

namespace Telvimex.DP.CalcPack.Algorithms.Adapters.Common
{
    public class AlgorithmParameter : IParameter
    {
        private string _description;
        private string _name;
        private Type _type;
        private Object _value;

        #region IParameter Members

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public Type Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        #endregion

        public AlgorithmParameter(string name, Type type, Object value, string description)
        {
            _name = name;
            _type = type;
            _value = value;
            _description = description;
        }

        /// <summary>
        /// sets the description to an empty string rather than leaving it null
        /// </summary>
        public AlgorithmParameter(string name, Type type, Object value)
        {
            _name = name;
            _type = type;
            _value = value;
            _description = "";
        }

        #region IParameter Members


        /// <summary>
        /// callers holding the object as IParameter reach these getters instead of the public
        /// properties, and cannot set anything through them
        /// </summary>
        string IParameter.Description
        {
            get { return _description; }
        }

        string IParameter.Name
        {
            get { return _name; }
        }

        Type IParameter.Type
        {
            get { return _type; }
        }

        object IParameter.Value
        {
            get { return _value; }
        }

        #endregion
    }
}
