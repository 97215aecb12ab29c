using System.Collections.ObjectModel;

namespace Telvimex.LabCore.UI.Renderer.NavigationFrame.Internal
{
    /// <summary>
    /// Represents an <see cref="TelvimexNavigationFrameNode"/> collection.
    /// </summary>
    public class TelvimexNavigationFrameNodeCollection : Collection<TelvimexNavigationFrameNode>
    { 
    }
}
