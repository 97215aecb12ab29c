/*
 * Extends the file loader with a check for standard FLO files and a load overload that reports
 * warnings.
 */
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public interface IFloFileHandlerService : IFileLoader
    {
        bool IsStandardFloFile(string filePath);
        /// <summary>
        /// Warnings come back through the out array alongside the container.
        /// </summary>
        DomainModelContainer LoadFile(string floFilePath, out string[] warnings);
    }
}
