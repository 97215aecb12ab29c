namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Data contract constants and relevant values.
    /// </summary>
    internal static class Contracts
    {
        /// <summary>
        /// Defines the namespace of the data contract.
        /// </summary>
        internal const string Namespace = "http://schemas.vendor.example/labcore";
    }
}
