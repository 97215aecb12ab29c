namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides access to user specific settings.
    /// </summary>
    public interface IUserSpecificSettingsSupplier<T> : ISettingsSupplier<T> where T : class
    {
        #region UserName

        /// <summary>
        /// Gets or sets the user for which to read or write settings.
        /// </summary>
        string UserName { get; set; }
        #endregion UserName
    }
}
