using System.Windows;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Interfaces
{
    /// <summary>Gives the rectangle (in screen coordinates) that callouts are kept within.</summary>
    public interface IBoundingRectProvider
    {
        Rect BoundingRect { get; }
    }

    /// <summary>The view model of a wizard step: whether the wizard may go on or back.</summary>
    public interface IWizardInteractionViewModel
    {
        bool CanGoForward { get; }

        bool CanGoBackward { get; }
    }

    /// <summary>Tells which child resource of a content is shown, for drill-down buttons to show as selected.</summary>
    public interface IChildResourceBindingHelper
    {
        /// <summary>A binding that gives true while the child resource of the given name is shown.</summary>
        Binding GetDrilldownSelectionBinding(string childResourceName);
    }
}
