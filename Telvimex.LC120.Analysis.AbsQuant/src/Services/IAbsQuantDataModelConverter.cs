namespace Telvimex.LC120.Analysis.AbsQuant.Services
{
    using System.Xml;

    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// An interface for the converter, that converts data model of the previous version.
    /// </summary>
    public interface IAbsQuantDataModelConverter
    {
        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="moduleData">
        /// The module data.
        /// </param>
        /// <returns>
        /// The <see cref="ModuleData"/> instance.
        /// </returns>
        ModuleData Convert(XmlElement[] moduleData);
    }
}
