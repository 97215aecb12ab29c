/*
 * Starts an impersonation and returns its context, and also exposes the CompositeUI authentication
 * service.
 */
using Microsoft.Practices.CompositeUI.Services;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
	public interface IImpersonationService
	{
		IAuthenticationService AuthenticationService { get; }
      
		IImpersonationContext Impersonate();
	}
}
