/*
 * Principal with a settable identity that grants every role, since IsInRole always returns true.
 */
using System.Security.Principal;

namespace Telvimex.LabCore.Security
{
    public class DummyPrincipal : IPrincipal
    {
        public IIdentity Identity { get; set; }
        public bool IsInRole(string role)
        {
            return true;
        }
    }
}
