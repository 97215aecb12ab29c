/*
 * Gives either the whole global configuration container or a single value looked up by key.
 */
namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IGlobalConfigurationService
	{
		GlobalConfigurationContainer GetGlobalConfiguration();
      
		string GetValue(string key);
	}
}
