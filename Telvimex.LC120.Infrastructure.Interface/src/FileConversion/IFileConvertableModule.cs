/*
 * Contract for a module that converts an array of old XML elements into ModuleData, identified by
 * ModuleDataIdentifier.
 */
using System;
using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Interface.FileConversion
{
    public interface IFileConvertableModule
    {
        string ModuleDataIdentifier { get; }
        ModuleData Convert(XmlElement[] oldModuleData);
    }
}
