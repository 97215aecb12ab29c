namespace Telvimex.LabCore.Security {
    /// <summary>
    /// This interface is used by the repository to avoid any dependency on IIdentityProvider
    /// </summary>
    public interface IPrincipalInformation {
        /// <summary>
        /// The identity name
        /// </summary>
        string IdentityName { get; }

        /// <summary>
        /// The session Id
        /// </summary>
        string SessionId { get; }
    }
}
