/*
 * Supplies the current user name for non-UI code, recomputed on each read of IdentityName.
 */
using System;
using System.Security.Principal;
using System.Threading;
using Telvimex.LabCore.Tracing;

namespace Telvimex.LabCore.Security
{
    public class PrincipalInformationBackEnd : IPrincipalInformation
    {
        private readonly ITracer tracer;

        public PrincipalInformationBackEnd(ITracer tracer)
        {
            Guard.ArgumentIsNotNull(tracer, nameof(tracer));
            this.tracer = tracer;
        }

        public string IdentityName => GetUserName(Thread.CurrentPrincipal);

        /// <summary>
        /// Prefers the thread principal's name. A null principal, a null identity or an empty name
        /// falls back to the current Windows identity. If that also has no name, the result is an
        /// empty string and a warning is traced.
        /// </summary>
        private string GetUserName(IPrincipal principal)
        {
            if (principal == null || principal.Identity == null || string.IsNullOrEmpty(principal.Identity.Name))
            {
                return WindowsIdentityOrEmptyString();
            }

            return principal.Identity.Name;
        }

        private string WindowsIdentityOrEmptyString()
        {
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            if (windowsIdentity == null || string.IsNullOrEmpty(windowsIdentity.Name))
            {
                tracer.Warning("Thread.CurrentPrincipal.Identity.Name and current WindowsIdentity are not set, are you missing a configuration?");
                return String.Empty;
            }
            return windowsIdentity.Name;
        }

        /// <summary>
        /// Always null here.
        /// </summary>
        public string SessionId => null;
    }
}
