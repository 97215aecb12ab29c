using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;
using System.Runtime.Serialization;
using Telvimex.LabCore;
namespace Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard
{

    /// <summary>
    /// This represent the root element of the Keyboard definition
    /// xml file
    /// </summary>
    internal class KeyboardDefinition : IXmlSerializable
    {
        /// <summary>
        /// Active State collection property
        /// </summary>
        public List<ActiveStates> ActiveState { get; set; }

        /// <summary>
        /// List of Key Definitions
        /// </summary>
        public List<KeyDefinition> KeyDefinitions { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>        
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            // A null reader fails here through Guard rather than on the first call into it.
            Guard.ArgumentIsNotNull(reader, () => reader);

            // Start reading the xml
            reader.ReadStartElement();

            // Both lists are replaced on every read, so a reused instance never keeps entries from
            // a previous document.
            ActiveState = new List<ActiveStates>();
            KeyDefinitions = new List<KeyDefinition>();

            // One serializer per element type; it reads each child through that type's own
            // ReadXml.
            DataContractSerializer serializer = new DataContractSerializer(typeof(ActiveStates));

            // The loop stops at the first element the serializer does not recognize, so all
            // ActiveStates must come before any KeyDefinition.
            while (serializer.IsStartObject(reader))
            {
                ActiveStates activeState = (ActiveStates)serializer.ReadObject(reader);
                ActiveState.Add(activeState);
            }

            // Serialization of KeyDefinition
            serializer = new DataContractSerializer(typeof(KeyDefinition));

            // Any element after the KeyDefinition run is left unread, and the end tag of the root
            // is not consumed here.
            while (serializer.IsStartObject(reader))
            {
                KeyDefinition keyDefinition = (KeyDefinition)serializer.ReadObject(reader);
                KeyDefinitions.Add(keyDefinition);
            }
        }

        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// This class defined all ESC and function Key mapping to
    /// different keyboard layout
    /// </summary>
    public class KeyDefinition : IXmlSerializable
    {
        /// <summary>
        ///  Scan code property
        /// </summary>
        public int ScanCode { get; set; }

        /// <summary>
        /// ActiveState property
        /// </summary>
        public string ActiveState { get; set; }

        /// <summary>
        ///  BottomRight property
        /// </summary>
        public BottomRight BottomRight { get; set; }

        /// <summary>
        ///  BottomLeft property
        /// </summary>
        public BottomLeft BottomLeft { get; set; }

        /// <summary>
        ///  TopRight property
        /// </summary>
        public TopRight TopRight { get; set; }

        /// <summary>
        ///  TopLeft property
        /// </summary>
        public TopLeft TopLeft { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>   
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, () => reader);

            // Attributes must be read before ReadStartElement moves the reader off the element.
            // ScanCode may be written with or without a 0x prefix, e.g. "0x1C" and "1C" both give
            // 28. A missing attribute or a value that is not hex throws.
            ScanCode = int.Parse(RemoveHexFormat(reader["ScanCode"]), NumberStyles.HexNumber,
                                            CultureInfo.InvariantCulture);
            // Null when the attribute is absent.
            ActiveState = reader["ActiveState"];

            // After this the reader is positioned on the first KeyElement child.
            reader.ReadStartElement();

            // serialization of KeyElement
            DataContractSerializer serializer = new DataContractSerializer(typeof(KeyElement));

            // Reading stops at the first child of another element type.
            while (serializer.IsStartObject(reader))
            {
                KeyElement keyElement = (KeyElement)serializer.ReadObject(reader);

                // Positions are matched case-sensitively. Unknown values are read and then
                // dropped, and a repeated position overwrites the earlier one.
                switch (keyElement.Position)
                {
                    case "TopLeft":
                        // The subclass is rebuilt from the generic KeyElement so each corner
                        // property holds its own type. The labeling collection is shared, not
                        // copied.
                        TopLeft = new TopLeft { KeyLabelings = keyElement.KeyLabelings, Position = keyElement.Position };
                        break;
                    case "TopRight":
                        TopRight = new TopRight { KeyLabelings = keyElement.KeyLabelings, Position = keyElement.Position };
                        break;
                    case "BottomLeft":
                        BottomLeft = new BottomLeft { KeyLabelings = keyElement.KeyLabelings, Position = keyElement.Position };
                        break;
                    case "BottomRight":
                        BottomRight = new BottomRight { KeyLabelings = keyElement.KeyLabelings, Position = keyElement.Position };
                        break;
                }
            }
        }

        /// <summary>
        /// Strips a leading "0x" or "0X", so int.Parse with HexNumber, which rejects the prefix,
        /// can read the rest.
        /// </summary>
        private static string RemoveHexFormat(string str)
        {
            string result = str;

            // str must not be null here, so a missing ScanCode attribute fails at this line.
            if (str.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
            {
                result = str.Substring(2);
            }

            return result;
        }
        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// This class defines the TopLeft, TopRight,
    ///BottomLeft and BottomRight position on the 
    ///virtual keyboard's keys
    /// </summary>
    public class KeyElement : IXmlSerializable
    {
        /// <summary>
        /// KeylLabeling property
        /// </summary>
        public Collection<KeyLabeling> KeyLabelings { get; internal set; }

        /// <summary>
        /// Position property
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>     
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, () => reader);
            // Read before ReadStartElement, while the reader is still on the element that holds
            // the attribute.
            Position = reader["Position"];
            reader.ReadStartElement();

            // Replaced on every read, so no labelings carry over from an earlier document.
            KeyLabelings = new Collection<KeyLabeling>(new List<KeyLabeling>());

            // Serialization of KeyLabeling
            DataContractSerializer serializer = new DataContractSerializer(typeof(KeyLabeling));

            // Collects consecutive KeyLabeling children and stops at the first element of any
            // other kind.
            while (serializer.IsStartObject(reader))
            {
                KeyLabeling keyLabeling = (KeyLabeling)serializer.ReadObject(reader);
                KeyLabelings.Add(keyLabeling);
            }
        }

        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// Position of the text label, "BottomLeft" position
    /// </summary>
    public class BottomLeft : KeyElement
    {
    }

    /// <summary>
    /// Position of the text label, "BottomRight" position
    /// </summary>
    public class BottomRight : KeyElement
    {
    }

    /// <summary>
    /// Position of the text label, "TopLeft" position
    /// </summary>
    public class TopLeft : KeyElement
    {
    }

    /// <summary>
    /// Position of the text label, "TopRight" position
    /// </summary>
    public class TopRight : KeyElement
    {
    }

    /// <summary>
    /// This class represents an active state element in the Keyboard definition xml file
    /// </summary>
    public class ActiveStates : IXmlSerializable
    {
        /// <summary>
        /// Prefer to use Collection<ActiveState> to prevent the source mutation
        /// </summary>
        public Collection<Active> ActiveState { get; private set; }

        /// <summary>
        /// Represent ActiveState Name property
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>     
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, () => reader);

            // Taken from the start element before ReadStartElement advances past it.
            Name = reader["Name"];
            reader.ReadStartElement();

            // Replaced on every read.
            ActiveState = new Collection<Active>(new List<Active>());

            // serialization of Active
            DataContractSerializer serializer = new DataContractSerializer(typeof(Active));

            // Collects consecutive Active children and stops at the first element of another kind.
            while (serializer.IsStartObject(reader))
            {
                Active active = (Active)serializer.ReadObject(reader);
                ActiveState.Add(active);
            }
        }

        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// This class represents the collection of properties
    /// which defined in each actual Active element defined
    /// in Keyboard definition xml file
    /// </summary>
    public class Active : IXmlSerializable
    {
        /// <summary>
        /// Shift property
        /// </summary>
        public bool? Shift { get; set; }

        /// <summary>
        /// Caps property
        /// </summary>
        public bool? Caps { get; set; }

        /// <summary>
        /// AltGraph property
        /// </summary>
        public bool? AltGraph { get; set; }

        /// <summary>
        /// TopRight property
        /// </summary>
        public bool TopRight { get; set; }

        /// <summary>
        /// Top Left property
        /// </summary>
        public bool TopLeft { get; set; }

        /// <summary>
        /// BottomLeft property
        /// </summary>
        public bool BottomLeft { get; set; }

        /// <summary>
        /// BottomRight property
        /// </summary>
        public bool BottomRight { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, () => reader);
            // Modifier attributes here are lower-case ("shift", "caps", "altGr"), unlike
            // KeyLabeling's "Shift", "Caps" and "AltGr". A missing or unparsable value gives null,
            // which is not the same as false.
            Shift = Helper.GetBoolValue(reader, "shift");
            Caps = Helper.GetBoolValue(reader, "caps");
            AltGraph = Helper.GetBoolValue(reader, "altGr");
            // Convert.ToBoolean turns a missing attribute (null) into false, but throws on text
            // that is not "true" or "false".
            TopRight = Convert.ToBoolean(reader["TopRight"], CultureInfo.InvariantCulture);
            TopLeft = Convert.ToBoolean(reader["TopLeft"], CultureInfo.InvariantCulture);
            BottomLeft = Convert.ToBoolean(reader["BottomLeft"], CultureInfo.InvariantCulture);
            BottomRight = Convert.ToBoolean(reader["BottomRight"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param> 
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// When the associated virtual key is operated in that state, 
    /// this represents what will be sent to the application if this entry is being selected.
    /// </summary>
    public class KeyLabeling : IXmlSerializable
    {
        /// <summary>
        /// Shift property
        /// </summary>
        public bool? Shift { get; set; }

        /// <summary>
        /// Caps property
        /// </summary>
        public bool? Caps { get; set; }

        /// <summary>
        /// AltGr property
        /// </summary>
        public bool? AltGr { get; set; }

        /// <summary>
        /// Text property
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Null reference
        /// </summary>    
        public XmlSchema GetSchema()
        {
            // No schema is published; the reader is driven purely by ReadXml.
            return null;
        }

        /// <summary>
        /// Serialize the xml format to the model defined in
        /// this class
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentIsNotNull(reader, () => reader);

            // A missing or unparsable attribute gives null, which is not the same as false.
            Shift = Helper.GetBoolValue(reader, "Shift");
            Caps = Helper.GetBoolValue(reader, "Caps");
            AltGr = Helper.GetBoolValue(reader, "AltGr");
            // Null when the attribute is absent.
            Text = reader["Text"];
        }

        /// <summary>
        /// Serialize from the model defined in this class
        /// to the xml format
        /// </summary>
        /// <param name="writer">XmlWriter</param> 
        public void WriteXml(XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// Defines helper functions
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Returns the bool value in the reade element
        /// </summary>
        /// <param name="reader">XmlReader</param>
        /// <param name="propertyName">Value name</param>
        /// <returns>Returns a bool value</returns>
        internal static bool? GetBoolValue(XmlReader reader, string propertyName)
        {
            // Reads only an attribute of the current element and does not move the reader.
            Guard.ArgumentIsNotNull(reader, () => reader);
            Guard.ArgumentIsNotNull(propertyName, () => propertyName);

            bool result;

            // TryParse ignores case and surrounding whitespace, so "True" and " false " are
            // accepted. A null or other value gives null rather than false.
            if (Boolean.TryParse(reader[propertyName], out result))
            {
                return result;
            }

            return null;
        }
    }	
}
