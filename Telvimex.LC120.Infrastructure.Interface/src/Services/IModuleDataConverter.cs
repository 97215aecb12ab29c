/*
 * Converts the XML elements of the module named by moduleId into a ModuleData business entity.
 */
using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public interface IModuleDataConverter
    {
        ModuleData ConvertData(string moduleId, XmlElement[] moduleData);
    }
}
