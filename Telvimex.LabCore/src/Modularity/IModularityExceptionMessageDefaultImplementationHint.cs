namespace Telvimex.LabCore.Modularity {
    /// <summary>
    /// Used to build exception messages that tell the reader which modules supply a default
    /// implementation.
    /// </summary>
    public interface IModularityExceptionMessageDefaultImplementationHint {
        /// <summary>
        /// Determines which modules are providing default implementations of a particular interface.
        /// </summary>
        /// <param name="interfaceToSearch">Interface type to search for.</param>
        /// <returns>String listing of modules implementing the interface.</returns>
        string GetModulesHint(string interfaceToSearch);
    }
}
