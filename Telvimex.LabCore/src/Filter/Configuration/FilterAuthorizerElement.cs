using Microsoft.Practices.Unity;

namespace Telvimex.LabCore.Filter.Configuration
{
    /// <summary>
    /// Configures a <see cref="IFilterAuthorizer"/> instance for a <see cref="FilterSection"/>.
    /// </summary>
    public class FilterAuthorizerElement : Telvimex.LabCore.Configuration.ComponentElement<IFilterAuthorizer>
    {
        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        public override void Configure(IUnityContainer container)
        {
            // Registration is left to the base element. This element only fixes the component type
            // to IFilterAuthorizer.
            RegisterType(container);
        }
    }
}
