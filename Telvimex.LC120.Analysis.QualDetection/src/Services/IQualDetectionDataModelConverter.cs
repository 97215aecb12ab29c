namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    using System.Xml;

    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Converts the module data of the previous version.
    /// </summary>
    public interface IQualDetectionDataModelConverter
    {
        /// <summary>
        /// Converts the old module data.
        /// </summary>
        /// <param name="moduleData">The module data of the previous version.</param>
        /// <returns>The <see cref="ModuleData"/> instance.</returns>
        ModuleData Convert(XmlElement[] moduleData);
    }
}
