namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Provides an interface that indicates that a view is only maximizable.
    /// </summary>
    public interface IMaximizable
    {
        /// <summary>
        /// Gets or sets a value indicating whether a view is maximized.
        /// </summary>
        bool Maximized { get; set; }
    }
}
