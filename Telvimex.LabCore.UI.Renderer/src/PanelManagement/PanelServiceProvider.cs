/*
 * Answers service requests for one panel slot by mapping five service types to the slot's
 * contents, its panel environment and the service locator it was built with, and returns null for
 * any other type. Child resource binding helpers are the one case built on demand. A helper
 * already among the presentation data's peers is reused; otherwise a new one is resolved and wired
 * to the panel, to the navigation listeners and to the peer set.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System;
    using System.Linq;

    using Telvimex.LabCore;
    using Telvimex.LabCore.UI.Controls.Interfaces;
    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.ViewModelInteraction;

    internal class PanelServiceProvider : IServiceProvider
    {
        private readonly PanelSlotContents contents;
        private readonly PanelEnvironment panelEnvironment;
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// All three arguments are required, and the guards throw on null before any field is set.
        /// </summary>
        public PanelServiceProvider(IServiceLocator serviceLocator, PanelSlotContents contents, PanelEnvironment panelEnvironment)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            Guard.ArgumentIsNotNull(contents, () => contents);
            Guard.ArgumentIsNotNull(panelEnvironment, () => panelEnvironment);

            this.serviceLocator = serviceLocator;
            this.contents = contents;
            this.panelEnvironment = panelEnvironment;
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IPresentationData))
            {
                // May be null for placeholder contents, and callers receive it as it is.
                return this.contents.PresentationData;
            }

            if (serviceType == typeof(INavigationSource))
            {
                return this.contents.NavigationData;
            }

            if (serviceType == typeof(IChildResourceBindingHelper))
            {
                // Each request goes through the peer lookup below, so the result depends on which
                // peers the presentation data holds at the time of the call.
                return this.CreateChildResourceBindingHelper();
            }

            if (serviceType == typeof(IPanelEnvironment))
            {
                return this.panelEnvironment;
            }

            if (serviceType == typeof(IServiceLocator))
            {
                return this.serviceLocator;
            }

            // Unknown service types yield null rather than an exception, as IServiceProvider
            // callers expect.
            return null;
        }

        private IChildResourceBindingHelper CreateChildResourceBindingHelper()
        {
            // Stays null when there is no presentation data, so a slot without rendered content
            // gets no helper.
            IChildResourceBindingHelper helper = null;
            var presentationData = this.contents.PresentationData;
            if (presentationData != null)
            {
                // Create a unique instance for the resource, but only if we are dealing with regular (i.e. non-null) resource content.
                if (presentationData.Peers != null)
                {
                    helper = presentationData.Peers.OfType<IChildResourceBindingHelper>().FirstOrDefault();
                }

                if (helper == null)
                {
                    // No matching peer was found, so a fresh helper comes from the locator and is
                    // wired to this panel in the three steps below.
                    helper = this.serviceLocator.Resolve<IChildResourceBindingHelper>();

                    var hosted = helper as IPanelHosted;
                    if (hosted != null)
                    {
                        hosted.Panel = this.panelEnvironment;
                    }

                    var listener = helper as INavigationListener;
                    // Registration is skipped when the contents carry no navigation data or no
                    // listener proxy.
                    if (listener != null && this.contents.NavigationData != null && this.contents.NavigationData.NavigationListeners != null)
                    {
                        this.contents.NavigationData.NavigationListeners.Add(listener);
                    }

                    var peer = helper as IViewModelPeer;
                    if (peer != null)
                    {
                        // Adding the helper as a peer puts it in the collection that the lookup
                        // above searches.
                        presentationData.AddPeer(peer);
                    }
                }
            }

            return helper;
        }
    }
}
