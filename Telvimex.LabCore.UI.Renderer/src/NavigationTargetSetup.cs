/*
 * Builds the controller factory that maps each top-level sitemap segment to a workplace
 * controller, and exports it together with the sitemap root node. The importing constructor
 * resolves the sitemap from the service container and walks the root's direct children. It
 * registers one controller creator per child segment. A segment equal to one of the four constants
 * gets a controller that puts a fixed icon on the navigation display info, and any other segment
 * gets an empty content controller.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Controls;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.UI.MarkupExtensions;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer
{
	using System.ComponentModel.Composition;

	/// <summary>
	/// Defines a set of basic Navigation Targets.
	/// </summary>
	[Export]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class NavigationTargetSetup
	{
		#region Data Members

		/// <summary>
		/// Compared with each child node's Segment by exact, case-sensitive string equality; a
		/// segment matching none of the four takes the default branch.
		/// </summary>
		internal const string MyWorkplaceWorkplaceSegment = "MyWorkplace";
		internal const string RoutineWorkplaceSegment = "Routine";
		internal const string AdministrationWorkplaceSegment = "Administration";
		internal const string MonitoringWorkplaceSegment = "Monitoring";

		#endregion

		#region Constructors

		[ImportingConstructor]
		[SuppressMessage("Sonar.CsharpSquid", "S2183", Justification = "False positive: Shift operator considered, but not found. Change cannot be implemented since this is the signature of a container based factory.")]
		public NavigationTargetSetup(IServiceContainer container)
		{
			Guard.ArgumentIsNotNull(container, () => container);

			var factory = new ControllerFactory();
			var rootNode = container.Resolve<ISitemap>();

			ForwarderTargetNode = rootNode.RootNode;
			// Only direct children of the root are visited, so deeper sitemap nodes get no
			// registration here.
			foreach (var childNode in ForwarderTargetNode.ChildNodes)
			{
				switch (childNode.Segment)
				{
				case MyWorkplaceWorkplaceSegment:
					RegisterWellKnownWorkplaceController(factory, childNode, CuiIcon.man);
					break;
				case RoutineWorkplaceSegment:
					RegisterWellKnownWorkplaceController(factory, childNode, CuiIcon.pipette);
					break;
				case AdministrationWorkplaceSegment:
					RegisterWellKnownWorkplaceController(factory, childNode, CuiIcon.factory);
					break;
				case MonitoringWorkplaceSegment:
					RegisterWellKnownWorkplaceController(factory, childNode, CuiIcon.kpi);
					break;
				default:
					RegisterCustomWorkplaceController(factory, childNode);
					break;
				}
			}

			// Assigned after the loop, so the exported factory already holds every registration.
			Factory = factory;
		}

		#endregion

		#region Public Properties

		[Export]
		public IControllerFactory Factory { get; private set; }

		[Export("ForwarderTargetNode")]
		public ISitemapNode ForwarderTargetNode { get; private set; }

		#endregion
		#region Methods

		private static void RegisterCustomWorkplaceController(ControllerFactory factory, ISitemapNode childNode)
		{
			// The lambda builds a new match result and controller each time it is invoked; its
			// priority of 0.1 is the same as for the well-known segments.
			factory.Register(childNode.Segment, () => new Pair<MatchResult, object>(MatchResult.Match().WithPriority(0.1), new EmptyContentController()));
		}

		private static void RegisterWellKnownWorkplaceController(ControllerFactory factory, ISitemapNode childNode, CuiIcon icon)
		{
			factory.Register(childNode.Segment, () => new Pair<MatchResult, object>(MatchResult.Match().WithPriority(0.1), new CuiWorkplaceController(icon)));
		}

		#endregion

		#region CuiWorkplaceController
		public class CuiWorkplaceController : EmptyContentController
		{
			private readonly CuiIcon icon;

			internal CuiWorkplaceController(CuiIcon icon)
			{
				this.icon = icon;
			}

			/// <summary>
			/// Sets the icon on the resolved display info and returns that same instance.
			/// </summary>
			public INavigationDisplayInfo GetNavigationDisplayInfo([Resolve] NavigationDisplayInfo displayInfo)
			{
				Guard.ArgumentIsNotNull(displayInfo, () => displayInfo);

				displayInfo.Icon = IconExtension.ProvideValue(icon);
				return displayInfo;
			}
		}
		#endregion
	}
}
