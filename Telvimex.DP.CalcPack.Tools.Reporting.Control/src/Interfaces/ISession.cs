using System.Collections.Generic;
using System.Xml;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Interfaces
{
    /// <summary>
    /// The result collections of a calculation session that reporters fill.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// One dictionary of result keys and values per specimen.
        /// </summary>
        IList<IDictionary<string, string>> SpecimenResult { get; }

        /// <summary>
        /// XML results, one node per sequence or well.
        /// </summary>
        IList<XmlNode> XmlResult { get; }

        /// <summary>
        /// Results that belong to the whole run batch.
        /// </summary>
        IDictionary<string, string> RunBatchResults { get; }
    }
}
