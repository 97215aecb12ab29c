/*
 * Describes one node of a breadcrumb trail: its route node, header texts, tooltip, enabled state
 * and whether it is first or last in the trail.
 */
using System;
using Telvimex.LabCore.UI.Navigation.Routing;

namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	/// <summary>
	///		Represents a single node of a breadcrumb trail.
	/// </summary>
	public interface IBreadcrumbNode
	{
		RouteNode RouteNode { get; }

		string HeaderText { get; set; }

		string AdditionalHeaderText { get; set; }

		string HeaderTextWithAdditionalHeaderText { get; }

		string ToolTip { get; set; }

		bool IsEnabled { get; set; }

		bool IsFirst { get; set; }

		bool IsLast { get; set; }

		/// <summary>
		/// Takes a node and a callback through which navigation reports when it has finished.
		/// </summary>
		Action<IBreadcrumbNode, AsyncOperationCallback> NavigationAction { get; set; }
	}
}
