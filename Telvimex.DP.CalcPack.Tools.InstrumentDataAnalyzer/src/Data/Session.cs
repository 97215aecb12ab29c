/*
 * Holds one analysis session's state: the input curves, the sequence names and algorithm instances
 * tied to them, and the results as dictionaries, XML nodes and run-batch values. Curves enter
 * through the Add overloads, which number each curve before storing it. ClearSession resets the
 * session, replacing the input collections and emptying the result collections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;

namespace Telvimex.DP.CalcPack.Tools.InstrumentDataAnalyzer.Data
{
    public class Session : ISession
    {
        public Session()
        {
            SpecimenResult = new List<IDictionary<string, string>>();
            XmlResult = new List<XmlNode>();
            RunBatchResults = new Dictionary<string, string>();
            SequenceNames = new List<string>();
            AlgorithmInstances = new Dictionary<AlgorithmInstance, string>();
            OriginalCurves = new InputSet<OriginalCurve>();
        }

        public ICollection<string> SequenceNames { get; private set; }

        /// <summary>
        /// Contains the Process instances for each curve
        /// </summary>
        public Dictionary<AlgorithmInstance, string> AlgorithmInstances { get; private set; }

        /// <summary>
        /// Contains the orginal curves
        /// </summary>
        public ICollection<OriginalCurve> OriginalCurves { get; private set; }
        
        /// <summary>
        /// Contains the Result of one sequence calculation in a dictionary of strings
        /// </summary>
        public IList<IDictionary<string, string>> SpecimenResult { get; private set; }
        
        /// <summary>
        /// Hold the Specimen results as XmlNode after the calculation
        /// </summary>
        public IList<XmlNode> XmlResult { get; private set; }

        /// <summary>
        /// Holds the RunBatchInformation
        /// </summary>
        public IDictionary<string, string> RunBatchResults { get; private set; }
     

		public void Add(OriginalCurve item)
		{
			if(item!=null)
			{
				// Index is the count before adding, so curves are numbered 0, 1, 2 in the order
				// added, and the third curve gets Index 2; a null item is skipped and uses no
				// index.
				item.Index = OriginalCurves.Count();
				OriginalCurves.Add(item);
			}
		}
		public void Add(IEnumerable<RdfOriginalCurve> inputSet)
		{
			if(inputSet!= null)
			{
				// Each element is passed to the single-curve Add, so it is indexed the same way.
				inputSet.ForEach(Add);
			}
		}
		internal void ClearSession()
        {
	        // The input collections get new instances, so references taken earlier keep their old
	        // contents; the result collections below are cleared in place, so references taken
	        // earlier see them empty.
	        SequenceNames = new List<string>();
			AlgorithmInstances = new Dictionary<AlgorithmInstance, string>();
			OriginalCurves = new InputSet<OriginalCurve>();
            if (XmlResult != null)
            {
                XmlResult.Clear();
            }
            if (RunBatchResults != null)
            {
                RunBatchResults.Clear();
            }
            if (SpecimenResult != null)
            {
                SpecimenResult.Clear();
            }
        }
    }
}
