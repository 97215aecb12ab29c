/*
 * Answers questions about the shell's experiments: the active one, their names and file paths, the
 * default directory, and whether a file name is valid.
 */
namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IShellInformationProviderService
	{
		string ActiveExperimentId { get; }

		string GetDefaultExperimentsDirectory();
      
		string GetExperimentName(string experimentId);
      
		string GetFilePathForExperiment(string experimentId);
		
		bool ValidateExperimentFileName(string filePath);
	}
}
