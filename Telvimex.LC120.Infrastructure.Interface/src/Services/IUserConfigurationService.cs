/*
 * Holds the user's creator e-mail setting and saves the user configuration.
 */
namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IUserConfigurationService
	{
		string CreatorEmail { get; set; }
      
		void Save();
	}
}
