using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Controls.Hotspots;

namespace Telvimex.LabCore.UI.Controls.ActionRequesters
{
    /// <summary>
    /// Basic implementation of IActionRequester based on an HotspotId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HotspotActionRequester : ActionRequester
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HotspotActionRequester"/> class.
        /// </summary>
        /// <param name="hotspotId">The hotspot id.</param>
        public HotspotActionRequester(string hotspotId)
        {
            Telvimex.LabCore.Guard.ArgumentIsNotNullOrEmpty(hotspotId, () => hotspotId);

            HotspotId = hotspotId;
        }

        /// <summary>
        /// Gets the hotspot id.
        /// </summary>
        /// <value>The hotspot id.</value>
        public string HotspotId { get; private set; }

        /// <summary>
        /// Gets the <see cref="FrameworkElement"/> on which the action are sent on.
        /// </summary>
        /// <value>The target.</value>
        public override FrameworkElement Target
        {
            // Looked up again on every read rather than cached, so it returns whatever element is
            // registered under the id at that moment.
            get { return HotspotManager.TryGet(HotspotId); }
        }
    }
}
