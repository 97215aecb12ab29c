namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings
{
    /// <summary>
    /// Base class for all view User settings.
    /// </summary>
    public abstract class ViewUserSettingsBase
    {
        /// <summary>
        /// Contains changes.
        /// </summary>
        /// <param name="original">Indicates the original.</param>
        /// <returns>True if changes exist.</returns>
        public abstract bool ContainsChanges(ViewUserSettingsBase original);
    }
}
