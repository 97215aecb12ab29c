/*
 * Prepares a slot's presentation data for hosting in a panel, then wires its view and model in a
 * separate step.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	using Telvimex.LabCore.UI.Controls.ServiceProviders;
	using Telvimex.LabCore.UI.Navigation;



	internal static class PanelContentUtil
	{
		/// <summary>
		/// Expects slotContents.PresentationData and its Content to be non-null, since both are
		/// dereferenced without checks. Auto-wiring is switched off here, which leaves binding to
		/// the explicit WireViewAndModel call in WirePresentationData.
		/// </summary>
		public static void PreparePresentationData(PanelManager panelManager, IServiceLocator serviceLocator, PanelSlotContents slotContents)
		{
			Guard.ArgumentIsNotNull(panelManager, () => panelManager);
			Guard.ArgumentIsNotNull(slotContents, () => slotContents);

			var presentationData = slotContents.PresentationData;

			// Prepare presentation data
			presentationData.AutoWiring = false;

			var view = presentationData.Content.Value;
			var viewModel = presentationData.Model;

			// Setup special services
			var panelEnvironment = new PanelEnvironment(panelManager, slotContents);
			// The same PanelEnvironment instance goes to the IPanelHosted parts and to the service
			// provider set on the view, so both see one environment per call.
			presentationData.Invoke<IPanelHosted>(v => v.Panel = panelEnvironment);

			// Prepare WPF stuff
			(view as System.Windows.DependencyObject)?.SetValue(ControlServiceProvider.ServiceProviderProperty, new PanelServiceProvider(serviceLocator, slotContents, panelEnvironment));

			// Generic updates on a view model
			var navigationData = slotContents.NavigationData;
			// Registers listeners with this slot's navigation data and hands that same navigation
			// data to aware parts.
			presentationData.Invoke<INavigationListener>(nl => navigationData.NavigationListeners.Add(nl));
			presentationData.Invoke<INavigationDataAware>(nl => nl.NavigationData = navigationData);
		}


		public static void WirePresentationData(PanelSlotContents slotContents)
		{
			Guard.ArgumentIsNotNull(slotContents, () => slotContents);

			var presentationData = slotContents.PresentationData;

			var view = presentationData.Content.Value;
			var viewModel = presentationData.Model;

			// Apply static binding
			ViewHelper.WireViewAndModel(view, viewModel, true);
		}
	}
}
