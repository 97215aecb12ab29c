/*
 * Supplies the user name and session id by reading them from an IPrincipalContainer on every
 * access, so changes to the container's principal show up immediately.
 */
using System.Security.Principal;

namespace Telvimex.LabCore.Security
{
    public class PrincipalInformationUI : IPrincipalInformation
    {
        private readonly IPrincipalContainer principalContainer;

        public PrincipalInformationUI(IPrincipalContainer principalContainer)
        {
            Guard.ArgumentIsNotNull(principalContainer, nameof(principalContainer));
            this.principalContainer = principalContainer;
        }

        public string IdentityName => principalContainer.Principal.Identity.Name;

        public string SessionId => principalContainer.SessionId;
    }
}
