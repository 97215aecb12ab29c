namespace Telvimex.LC120.InstrumentManager
{
    using System.Xml;

    /// <summary>
    /// Gives access to the schema of the instrument's status document (DeviceStatus.xsd, embedded
    /// in this assembly), against which a status reply can be validated while it is read.
    /// </summary>
    public sealed class DeviceStatusSchemaInfo
    {
        private const string SchemaResourceName = "Telvimex.LC120.InstrumentManager.Schemas.DeviceStatus.xsd";

        private static readonly DeviceStatusSchemaInfo instance = new DeviceStatusSchemaInfo();

        private DeviceStatusSchemaInfo()
        {
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static DeviceStatusSchemaInfo Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets a new reader over the status schema; the caller owns it.
        /// </summary>
        public XmlReader DeviceStatusSchemaReader
        {
            get
            {
                return XmlReader.Create(typeof(DeviceStatusSchemaInfo).Assembly.GetManifestResourceStream(SchemaResourceName));
            }
        }
    }
}
