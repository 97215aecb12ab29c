namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    using System;

    /// <summary>
    /// Represents a model class that describes a favorite.
    /// </summary>
    public class FavoriteModel {

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteModel"/> class.
        /// </summary>
        public FavoriteModel() {
            // Description starts empty rather than null.
            this.Description = string.Empty;
        }

        /// <summary>
        /// Gets or sets the associated target.
        /// </summary>
        /// <value>
        /// The associated target.
        /// </value>
        public FavoriteTarget Target { get; set; }

        /// <summary>
        /// Gets or sets the flag controling whether favorite is private to its AM.
        /// </summary>
        /// <value>
        /// Flag controling whether favorite is private to its AM.
        /// </value>
        public bool IsPrivate { get; set; }

        /// <summary>
        /// Gets or sets the timestamp of favorite creation.
        /// </summary>
        /// <value>
        /// The timestamp of favorite creation.
        /// </value>
        public DateTime CreationTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the flag controling whether favorite is new
        /// i.e. was created in the last session.
        /// </summary>
        /// <value>
        /// Flag controling whether favorite is new i.e. was created in the last session.
        /// </value>
        public bool IsNew { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Creates a new local object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new local object that is a copy of this instance.
        /// </returns>
        public virtual FavoriteModel Clone() {
            // The copy is shallow: reference members such as Target are shared with the original,
            // so changing them affects both objects.
            return (FavoriteModel)this.MemberwiseClone();
        }
    }
}
