/*
 * Exposes callout, message box and corner sizes read by key from application resources through
 * ResourceTools, converted to the requested type. Every property repeats the lookup on each read;
 * nothing is cached here.
 */
using System.Windows;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>
    /// 	Defines constants from the theme.
    /// </summary>
    internal static class ThemeConstants
    {
        /// <summary>
        /// Minimum width and minimum height for the callout.
        /// </summary>
        internal static Size CalloutMinSize
        {
            get
            {
                // The Size constructor throws ArgumentException on a negative width or height, so
                // both resources must be zero or more.
                return new Size(
                    ResourceTools.GetApplicationResource<double>("CalloutMinWidth"),
                    ResourceTools.GetApplicationResource<double>("CalloutMinHeight"));
            }
        }

        internal static double PennantIndent
        {
            get { return ResourceTools.GetApplicationResource<double>("PennantIndent"); }
        }

        internal static Thickness CalloutMargin
        {
            get { return ResourceTools.GetApplicationResource<Thickness>("CalloutMargin"); }
        }

        internal static double DistanceFromTarget
        {
            get { return ResourceTools.GetApplicationResource<double>("CalloutDistanceFromTarget"); }
        }

        internal static double MessageBoxIconHeightWidth
        {
            get { return ResourceTools.GetApplicationResource<double>("TelvimexMessageBoxIconHeightWidth"); }
        }

        internal static Size PhysicallyMinimumCalloutSize
        {
            // Computed, not read: two pennant indents plus 32 wide, and 48 high, so a
            // PennantIndent of 10 gives 52 by 48.
            get { return new Size(2 * PennantIndent + 32, 48); }
        }

        internal static Thickness ValidationCalloutTextMargin
        {
            get { return ResourceTools.GetApplicationResource<Thickness>("ValidationCalloutTextMargin"); }
        }

        internal static Thickness CalloutCloseButtonMargin
        {
            get { return ResourceTools.GetApplicationResource<Thickness>("CalloutCloseButtonMargin"); }
        }

        internal static CornerRadius CornerRadius
        {
            get { return ResourceTools.GetApplicationResource<CornerRadius>("CornerRadius"); }
        }
    }
}
