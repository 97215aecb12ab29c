using System;

namespace Telvimex.LabCore
{
    /// <summary>
    /// Provides means to load and save user options.
    /// </summary>
    public interface ISettingsSupplier<T> where T : class
    {
        /// <summary>
        /// Loads the settings asynchronously.
        /// </summary>
        /// <param name="callback">The callback is invoked after the loading has completed. A <c>null</c> value is passed if no settings could be loaded.</param>
        void BeginLoad(AsyncQueryCallback<T> callback);

        /// <summary>
        /// Saves the specified settings asynchronously.
        /// </summary>
        /// <param name="settings">The settings instance.</param>
        /// <param name="callback">The callback to invoke after the settings have been saved.</param>
        void BeginSave(T settings, AsyncOperationCallback callback);

        /// <summary>
        /// Deletes the specified settings asynchronously.
        /// </summary>
        /// <param name="callback">The callback to invoke after the settings have been deleted.</param>
        void BeginDelete(AsyncOperationCallback callback);

        /// <summary>
        /// Gets whether the supplier can write user settings.
        /// </summary>
        bool CanWrite { get; }

        /// <summary>
        /// Raised when the value of <see cref="CanWrite"/> has changed.
        /// </summary>
        event EventHandler<SettingsSupplierEventArgs> CanWriteChanged;
    }
}
