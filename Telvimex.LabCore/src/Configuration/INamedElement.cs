namespace Telvimex.LabCore.Configuration
{
    /// <summary>
    /// Defines an interface for a named configuration element. This interface is used by the configuration framework.
    /// </summary>
    public interface INamedElement
    {
        /// <summary>
        /// Gets or sets the name of this configuration element.
        /// </summary>
        string Name { get; set;}
    }
}
