using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The user's own settings (the creator e-mail written into new experiments), kept in the
    /// user settings; Save writes them so the next start reads them back.
    /// </summary>
    public class UserConfigurationService : IUserConfigurationService
    {
        public string CreatorEmail
        {
            get { return Settings.Default.CreatorEmail; }
            set { Settings.Default.CreatorEmail = value; }
        }

        public void Save()
        {
            Settings.Default.Save();
        }
    }
}
