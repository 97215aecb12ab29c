/*
 * Adds saving of a domain model container to a file path on top of the file loader contract.
 */
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface ILc96FileHandlerService : IFileLoader
	{
       void SaveFile(string filePath, DomainModelContainer domainModelContainer);
	}
}
