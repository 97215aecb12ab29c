/*
 * Declares loading and saving of experiment files as domain model containers, with an RDML mapping
 * resolver used when reading.
 */
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IFileHandlerService
	{
        DomainModelContainer LoadDefinitionFromFile(string filePath, IRdmlMappingResolver mappingResolver);
        /// <summary>
        /// loadAsReadOnly asks for a container that cannot be edited.
        /// </summary>
        DomainModelContainer LoadFile(string filePath, IRdmlMappingResolver rdmlMappingResolver, bool loadAsReadOnly);
		void SaveFile(string filePath, DomainModelContainer domainModelContainer);
	}
}
