/*
 * Extends IPrincipal with a yes-or-no check for a named permission string.
 */
namespace Telvimex.LabCore.Security {
    using System.Security.Principal;

    public interface IPrincipalWithPermissions : IPrincipal {
        bool HasPermission(string permission);
    }
}
