/*
 * Declares a WPF control with no members of its own; its static constructor points the default
 * style key at its own type, so a theme style supplies its look.
 */
using System.Windows;
using System.Windows.Automation;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.UI.Renderer.Navigation;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.CalloutService;

namespace Telvimex.LabCore.UI.Renderer.NavigationBar {
	public class NavigationBarControl : Control {
		static NavigationBarControl() {
            DefaultStyleKeyProperty.OverrideMetadata (typeof (NavigationBarControl), new FrameworkPropertyMetadata (typeof (NavigationBarControl)));
		}
	}
}
