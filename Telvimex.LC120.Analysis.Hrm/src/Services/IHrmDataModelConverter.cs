using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm.Services
{
    /// <summary>
    /// HRM module data converter between newer versions of module data and standard model.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Convert", Justification = "Interface provides convert function")]
    public interface IHrmDataModelConverter
    {
        /// <summary>
        /// Converts the specified module data to latest version if necessary.
        /// </summary>
        /// <param name="moduleData">Module data as CDATA node containing the data model.</param>
        /// <returns>Converted module data.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validateargumentsofpublicmethods", MessageId = "1", Justification = "Interface may implement argument check")]
        ModuleData Convert(XmlElement[] moduleData);
    }
}
