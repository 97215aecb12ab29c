/*
 * Collects the processed curves and named result parameters, filled through AddCurve and
 * AddParameter and read through IOutputSet.
 */
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;

namespace Telvimex.DP.CalcPack.Algorithms.Adapters.Common
{
    public class OutputSet : IOutputSet
    {
        private List<ProcessedCurve> _processedCurves;
        private Dictionary<string, object> _parameters;

        #region IOutputSet Members

        /// <summary>
        /// ToArray builds a new array on each read, so changing that array leaves the stored list
        /// alone
        /// </summary>
        public IProcessedCurve[] Curves { get { return _processedCurves.ToArray(); } }  
        
        public IProcessedCurve GetCurve(long id)
        {
            // linear search that returns the first curve with a matching ID, since AddCurve does
            // not reject duplicates
            foreach (ProcessedCurve curve in _processedCurves)
            {
                if (curve.ID == id)
                    return curve;
            }
            return null;
        }

        public object GetParameter(string name)
        {
            // unlike ProcessedCurve.GetParameter, an unknown name throws KeyNotFoundException here
            // instead of returning null
            return _parameters[name];
        }

        #endregion

        public OutputSet()
        {
            _processedCurves = new List<ProcessedCurve>();
            _parameters = new Dictionary<string, object>();
        }

        public void AddCurve(ProcessedCurve processedCurve)
        {
            _processedCurves.Add(processedCurve);
        }

        public void AddParameter(string name, object value)
        {
            // a name already present throws ArgumentException
            _parameters.Add(name,value);
        }
    }
}
