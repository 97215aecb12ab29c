/*
 * Extracts the action requester carried by a navigation context's request parameters.
 */
using Telvimex.LabCore.UI.ActionRequesters;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.Navigation
{
    internal static class NavigationContextExtensions
    {
        internal static ActionRequester GetActionRequester(this NavigationContext context)
        {
            // A null request or null parameters yields ActionRequester.Unknown instead of
            // throwing.
            return context.Request?.Parameters?.WellKnown().ActionRequester ?? ActionRequester.Unknown;
        }
    }
}
