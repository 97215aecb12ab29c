/*
 * Stores one result curve as an ID, X and Y arrays, the IDs of its parent curves, and named
 * parameters added after construction.
 */
using System.Collections.Generic;

using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;

namespace Telvimex.DP.CalcPack.Algorithms.Adapters.Common
{
    public class ProcessedCurve : IProcessedCurve
    {
        private long[] _parentID;
        private Dictionary<string, object> _parameters;
        private long _ID;
        private double[] _xvalues;
        private double[] _yvalues;

        #region IProcessedCurve Members

        public long[] ParentID { get { return _parentID; } set { _parentID = value; } }

        public object GetParameter(string name)
        {
            // a missing name gives null, which a caller cannot tell apart from a parameter stored
            // as null
            if (!_parameters.ContainsKey(name))
                return null;
            
            return _parameters[name];
        }
        #endregion

        #region ICurve Members

        public long ID { get { return _ID; } set { _ID = value; } }

        /// <summary>
        /// the setters keep the given array itself, and nothing checks that X and Y have the same
        /// length
        /// </summary>
        public double[] XValues { get { return _xvalues; } set { _xvalues = value; } }

        public double[] YValues { get { return _yvalues; } set { _yvalues = value; } }

        #endregion

        /// <summary>
        /// the getters return empty arrays, not null, until a setter replaces them
        /// </summary>
        public ProcessedCurve()
        {
            _parameters = new Dictionary<string, object>();
            _xvalues = new double[0];
            _yvalues = new double[0];
            _parentID = new long[0];
        }

        public void SetParameter(string name, object value)
        {
            // Add throws ArgumentException when the name is already set, so a parameter cannot be
            // overwritten
            _parameters.Add(name, value);
        }
    }
}
