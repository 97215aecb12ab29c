/*
 * Identity that always reports authenticated with type "none"; the shared DefaultIdentity is named
 * "default", but its Name stays settable.
 */
using System.Security.Principal;

namespace Telvimex.LabCore.Security
{
    public class DummyIdentity : IIdentity
    {
        public static readonly DummyIdentity DefaultIdentity = new DummyIdentity { Name = "default" };
        public string Name { get; set; }
        public string AuthenticationType => "none";
        public bool IsAuthenticated => true;
    }
}
