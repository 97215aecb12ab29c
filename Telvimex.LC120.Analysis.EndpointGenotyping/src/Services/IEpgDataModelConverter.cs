namespace Telvimex.LC120.Analysis.EndpointGenotyping.Services
{
    using System.Xml;

    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// An interface for the converter, that converts data model of the previous version.
    /// </summary>
    public interface IEpgDataModelConverter
    {
        /// <summary>
        /// Converts the data model of the previous version.
        /// </summary>
        /// <param name="dataModel">The serialized data model of the previous version.</param>
        /// <returns>The module data of the current version.</returns>
        ModuleData Convert(XmlElement[] dataModel);
    }
}
