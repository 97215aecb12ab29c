using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Extends <see cref="TabPanel"/> to adjust <see cref="TabItem"/>.
    /// </summary>
    public class TelvimexTabPanel : TabPanel
    {
    }
}
