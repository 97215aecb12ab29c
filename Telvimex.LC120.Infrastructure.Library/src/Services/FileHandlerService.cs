using System;
using System.IO;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// Opens and saves experiments by the file's extension: RDML files (.rdml, .rdm) through
    /// the RDML file handler, all others as the program's own experiment files.
    /// </summary>
    public class FileHandlerService : IFileHandlerService
    {
        private readonly ILc96FileHandlerService lc96FileHandlerService;

        private readonly IRdmlFileHandlerService rdmlFileHandlerService;

        public FileHandlerService([ServiceDependency] ILc96FileHandlerService lc96FileHandlerService, [ServiceDependency] IRdmlFileHandlerService rdmlFileHandlerService)
        {
            this.lc96FileHandlerService = lc96FileHandlerService;
            this.rdmlFileHandlerService = rdmlFileHandlerService;
        }

        public DomainModelContainer LoadDefinitionFromFile(string filePath, IRdmlMappingResolver mappingResolver)
        {
            return this.LoaderFor(filePath).LoadDefinitionFromFile(filePath, mappingResolver);
        }

        public DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver rdmlMappingResolver, bool loadAsReadOnly)
        {
            return this.LoaderFor(filePath).LoadFile(filePath, rdmlMappingResolver, loadAsReadOnly);
        }

        /// <summary>
        /// Saves the experiment; saved as RDML, it is from then on an experiment of a read-only
        /// (exchange) file, which is saved again through "Save as".
        /// </summary>
        public void SaveFile(string filePath, DomainModelContainer domainModelContainer)
        {
            if (IsRdml(filePath))
            {
                RdmlWriter.Write(filePath, domainModelContainer);
                domainModelContainer.ExperimentOrigin = ExperimentOriginOption.FromReadOnlyFile;
            }
            else
            {
                this.lc96FileHandlerService.SaveFile(filePath, domainModelContainer);
            }
        }

        internal static bool IsRdml(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            return string.Equals(extension, ".rdml", StringComparison.OrdinalIgnoreCase)
                || string.Equals(extension, ".rdm", StringComparison.OrdinalIgnoreCase);
        }

        private IFileLoader LoaderFor(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("The file path must be given.", "filePath");
            }
            return IsRdml(filePath) ? (IFileLoader)this.rdmlFileHandlerService : this.lc96FileHandlerService;
        }
    }
}
