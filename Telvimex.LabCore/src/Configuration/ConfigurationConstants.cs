/*
 * Holds two attribute-name constants, name and elementType, for configuration code in this
 * assembly.
 */
namespace Telvimex.LabCore.Configuration
{
    internal static class ConfigurationConstants
    {
        #region Fields

        internal const string NameProperty = @"name";
        internal const string ElementTypeProperty = @"elementType";

        #endregion
    }
}
