using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant.Services
{
    /// <summary>
    /// Up-/Downgrade service for the relative quantification analysis.
    /// </summary>
    public interface IRelQuantDataModelConverter
    {
        /// <summary>
        /// Converts the given module data elements.
        /// </summary>
        /// <param name="moduleData">The module data elements to convert.</param>
        /// <returns>The converted module data.</returns>
        ModuleData Convert(XmlElement[] moduleData);
    }
}
