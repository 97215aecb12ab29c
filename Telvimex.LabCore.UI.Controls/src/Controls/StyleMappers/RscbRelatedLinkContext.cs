/*
 * Plain data holder for one related link: its caption, path, command to run and icon style.
 */
using System.Windows;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Controls.Controls.Contexts
{
    public class RscbRelatedLinkContext
    {
        public string Caption { get; set; }

        public string Path { get; set; }

        public ICommand ActionCommand { get; set; }

        public Style IconStyle { get; set; }
    }
}
