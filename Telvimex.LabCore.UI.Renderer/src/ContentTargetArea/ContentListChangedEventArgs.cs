/*
 * Event arguments that carry the panel slot list change for content list notifications.
 */
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using EventArgs = System.EventArgs;

namespace Telvimex.LabCore.UI.Renderer.ContentTargetArea
{
    public class ContentListChangedEventArgs : EventArgs
    {
        public PanelSlotListDelta Delta { get; set; }
    }
}
