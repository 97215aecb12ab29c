namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Defines the archiving information for a given entity.
    /// </summary>
    public class EntityInformation
    {
        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        public string EntityType { get; set; }

        /// <summary>
        /// Gets or sets the entity version.
        /// </summary>
        /// <value>The entity version.</value>
        public Version EntityVersion { get; set; }

        /// <summary>
        /// Gets or sets the number of entities archived for this given entity type.
        /// </summary>
        /// <value>The entity count.</value>
        public int EntityCount { get; set; }

        /// <summary>
        /// Gets or sets the name of the table associated with the entity type.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the name of the file that describes the schema associated with the entity type.
        /// </summary>
        /// <value>The schema path.</value>
        public string SchemaPath { get; set; }

        /// <summary>
        /// Gets list of names of indexed property fields.
        /// </summary>
        /// <value>The indexes.</value>
        public Collection<IndexDetailInfo> Indexes { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityInformation"/> class.
        /// </summary>
        public EntityInformation()
        {
            // Everything defaults to empty except EntityVersion, which stays null, and Indexes,
            // which starts as an empty collection the caller fills.
            this.EntityType = string.Empty;
            this.EntityVersion = null;
            this.EntityCount = 0;
            this.TableName = string.Empty;
            this.SchemaPath = string.Empty;
            this.Indexes = new Collection<IndexDetailInfo>();
        }
    }
}
