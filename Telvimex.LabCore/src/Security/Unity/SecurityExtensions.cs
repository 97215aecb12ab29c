/*
 * Registers the security services in a Unity container, with one method for the back end and one
 * for the UI. Both map the same hash providers but bind IPrincipalInformation to different
 * container-controlled implementations.
 */
using System.Security.Cryptography;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Unity;

namespace Telvimex.LabCore.Security.Unity
{
    /// <summary>
    /// Calling both methods on one container lets the later IPrincipalInformation and hash provider
    /// registrations replace the earlier ones, since each mapping is unnamed.
    /// </summary>
    public static class SecurityExtensions
    {
        /// <summary>
        /// Registers the back-end security services; only IPrincipalInformation is a container-wide
        /// singleton, the rest resolve a new instance each time.
        /// </summary>
        public static IUnityContainer ConfigureSecurityBackEnd(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, nameof(container));
            
            // ContainerSigning receives the CertificateStore registered here, built through its
            // InjectionConstructor, so signing and trust checks search the built-in subject
            // fragment in the local machine root store.
            container.RegisterType<IPBKDF2HashProvider, PBKDF2HashProvider>()
                .RegisterType<IHashProvider, SHA1HashProvider>()
                .RegisterType<IContainerSigning, ContainerSigning>()
                .RegisterType<ICertificateStore, CertificateStore>()
                .RegisterType<IEncryptionManager, EncryptionManager>()
                .RegisterType<IEncryptionKeyManager, EncryptionKeyManager>()
                .RegisterType<IPackageDigitalSignatureManagerWrapper, PackageDigitalSignatureManagerWrapper>()
                .RegisterType<IPrincipalInformation, PrincipalInformationBackEnd>(LifetimeManagers.ContainerControlled);
            return container;
        }

        public static IUnityContainer ConfigureSecurityUI(this IUnityContainer container)
        {
            Guard.ArgumentIsNotNull(container, nameof(container));
            // The UI registers one PrincipalContainer type for two interfaces; both map to a single
            // container-controlled PrincipalContainer instance.
            container.RegisterType<IPBKDF2HashProvider, PBKDF2HashProvider>()
                .RegisterType<IHashProvider, SHA1HashProvider>()
                .RegisterType<PrincipalContainer>(LifetimeManagers.ContainerControlled)
                .RegisterType<IPrincipalContainer, PrincipalContainer>()
                .RegisterType<IPrincipalContainerManagement, PrincipalContainer>()
                .RegisterType<IPrincipalInformation, PrincipalInformationUI>(LifetimeManagers.ContainerControlled);

            // Returning the same container lets callers chain further registrations.
            return container;
        }
    }
}
