/*
 * Defines one internal namespace URI constant for use within this assembly.
 */
namespace Telvimex.LabCore
{
    internal static class Contracts
    {
        #region Fields

        internal const string Namespace = @"http://schemas.labcore.example/labcore";

        #endregion
    }
}
