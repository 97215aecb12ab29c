using System.Security;
using System.Security.Permissions;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception that gets thrown if something went wrong during write or read of favorites.
    /// </summary>
    [Serializable]
    public class FavoritePersistenceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FavoritePersistenceException"/> class.
        /// </summary>
        public FavoritePersistenceException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoritePersistenceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public FavoritePersistenceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoritePersistenceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public FavoritePersistenceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoritePersistenceException"/> class.
        /// </summary>
        /// <param name="info">The data needed to (de)serialize the object.</param>
        /// <param name="context">Description of the streaming context.</param>
        protected FavoritePersistenceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
