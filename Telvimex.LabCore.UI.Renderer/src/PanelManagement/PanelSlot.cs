/*
 * Describes one position in a panel chain by pairing a route node with an active flag and the
 * contents shown there; copies share the contents object.
 */
namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using Telvimex.LabCore.UI.Navigation;
    using Telvimex.LabCore.UI.Navigation.Messaging;
    using Telvimex.LabCore.UI.Navigation.Routing;

    [DebuggerDisplay("{DebuggerDisplay}")]
    public class PanelSlot : IPanelSlot
    {
        public RouteNode Node { get; set; }

        public bool IsActive { get; internal set; }

        public PanelSlotContents Contents { get; set; }

        public IEnumerable<CachedState> CachedStates { get; set; }

        internal RequestData CreationRequest { get; set; }

        public int RouteIndex
        {
            // Counts the node together with all its ancestors, so a node two levels below the root
            // yields 3.
            get { return Node.GetAncestorsOrSelf().Count(); }
        }

        string IPanelSlot.ResourceName
        {
            // Null when no node is assigned.
            get { return this.Node == null ? null : this.Node.Segment; }
        }

        protected string ResourceName
        {
            get { return ((IPanelSlot)this).ResourceName; }
        }

        IPanelSlotContents IPanelSlot.Contents
        {
            get { return this.Contents; }
        }

        public PanelSlot CreateCopy()
        {
            // Shares the Contents reference, so PanelSlotContentComparer treats the copy as equal
            // to the original.
            return new PanelSlot
            {
                Node = this.Node,
                IsActive = this.IsActive,
                Contents = this.Contents
            };
        }
    }
}
