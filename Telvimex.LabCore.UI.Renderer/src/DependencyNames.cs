namespace Telvimex.LabCore.UI.Renderer
{
    /// <summary>
    /// Dependency flag names
    /// </summary>
    internal class DependencyNames
    {
        /// <summary>
        /// Visibility flag
        /// </summary>
        internal const string LabUIRendererInternal = "Telvimex.LabCore.UI.Renderer.Internal";
    }
}
