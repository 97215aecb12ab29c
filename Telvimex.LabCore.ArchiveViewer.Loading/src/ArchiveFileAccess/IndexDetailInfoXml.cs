/*
 * Maps an index's name and data type to XML attributes, storing both in a wrapped IndexDetailInfo.
 * That object is never exposed; EntityInformationXml copies Name and DataType into a new
 * IndexDetailInfo instead.
 */
using System;
using System.Xml.Serialization;
using Telvimex.LabCore.ArchiveViewer.Contracts;

namespace Telvimex.LabCore.ArchiveViewer.ArchiveFileAccess
{
    [Serializable]
    public class IndexDetailInfoXml
    {
        [XmlAttribute("Name")]
        public string Name
        {
            get => indexDetailInfo.Name;
            set => indexDetailInfo.Name = value;
        }

        [XmlAttribute("DataType")]
        public IndexDataType DataType
        {
            get => indexDetailInfo.DataType;
            set => indexDetailInfo.DataType = value;
        }

        [NonSerialized]
        private IndexDetailInfo indexDetailInfo;

        /// <summary>
        /// The wrapped object must exist before the serializer calls the setters.
        /// </summary>
        public IndexDetailInfoXml()
        {
            this.indexDetailInfo = new IndexDetailInfo();
        }
    }
}
