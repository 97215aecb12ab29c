namespace Telvimex.LabCore.Security.Authorization {
    /// <summary>
    /// Gets or sets the possible action on a target.
    /// </summary>
    public enum AuthAction {
        /// <summary>
        /// Not set. This value indicates that the AuthAction attribute has not been initialized.
        /// </summary>
        Uninitialized = 0, // Not set

        /// <summary>
        /// This value indicates that the value can be created. Must be implicitly set the CreateObjectHook to ensure that member are not available if there is no permission to create.
        /// </summary>
        Create,

        /// <summary>
        /// This value indicates that the value is present. That means it can be read. Must be implicitly set the GetObjectHook to ensure that member are not available if there is no permission to read.
        /// </summary>
        Read,

        /// <summary>
        /// Specifies that data can be saved.
        /// </summary>
        Update,

        /// <summary>
        /// This value indicates that a non-attribute can be deleted.
        /// </summary>
        Delete,

        /// <summary>
        /// This actions should be used for methods that modify state on the server via one or more protected operations.
        /// </summary>
        Execute
    }
}
