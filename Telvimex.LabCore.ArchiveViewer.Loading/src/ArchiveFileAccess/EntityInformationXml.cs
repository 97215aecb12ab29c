/*
 * Binds an EntityInformation XML document to a Contracts.EntityInformation object: each scalar
 * property reads and writes straight through to a wrapped contract instance, while index entries
 * are held separately as IndexDetailInfoXml items. The EntityInformation property then copies
 * those indexes into the contract and returns it, so it should be read after deserialization has
 * filled Indexes.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    [Serializable]
    [XmlRoot("EntityInformation")]
    public class EntityInformationXml
    {
        [XmlElement("EntityType")]
        public string EntityType
        {
            get => entityInformation.EntityType;
            set => entityInformation.EntityType = value;
        }

        [XmlElement("EntityVersion")]
        public string EntityVersionString
        {
            get
            {
                // When no version is set, an empty EntityVersion element is written rather than
                // none.
                if (entityInformation.EntityVersion != null)
                    return entityInformation.EntityVersion.ToString();
                return string.Empty;
            }
            // The text is parsed into a System.Version; for example "2.1" gives major 2 and minor
            // 1.
            set { entityInformation.EntityVersion = System.Version.Parse(value); }
        }

        [XmlElement("EntityCount")]
        public int EntityCount
        {
            get => entityInformation.EntityCount;
            set => entityInformation.EntityCount = value;
        }

        [XmlElement("TableName")]
        public string TableName
        {
            get => entityInformation.TableName;
            set => entityInformation.TableName = value;
        }

        [XmlElement("SchemaPath")]
        public string SchemaPath
        {
            get => entityInformation.SchemaPath;
            set => entityInformation.SchemaPath = value;
        }

        [XmlArray("Indexes")]
        [XmlArrayItem("Index")]
        public Collection<IndexDetailInfoXml> Indexes { get; set; }

        /// <summary>
        /// Each read replaces the contract's index list with the XML indexes.
        /// </summary>
        public Contracts.EntityInformation EntityInformation
        {
            get
            {
                // Clearing first keeps repeated reads from adding the same indexes twice.
                entityInformation.Indexes.Clear();
                foreach (var indexDetailInfo in Indexes)
                {
                    entityInformation.Indexes.Add(
                        new Contracts.IndexDetailInfo { Name = indexDetailInfo.Name, DataType = indexDetailInfo.DataType });
                }

                return entityInformation;
            }
        }

        [NonSerialized]
        private Contracts.EntityInformation entityInformation;

        /// <summary>
        /// The contract object is created here so the property setters have a target when the
        /// serializer assigns values.
        /// </summary>
        public EntityInformationXml()
        {
            entityInformation = new Contracts.EntityInformation();
        }
    }
}
