/*
 * Lets Dictionary subclasses round-trip through the XmlSerializer. WriteXml writes each entry as
 * item, key and value elements, and ReadXml reads that same layout back. The key and value
 * serializers are built once per type pair and shared by all instances. The fixed subclasses at
 * the end can be used as typed settings properties, one of them nesting these dictionaries inside
 * another.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ProfiCash.Common.Collections
{
    /// <summary>
    /// A dictionary that the XmlSerializer can write and read (user settings stored as XML):
    /// one &lt;item&gt; with &lt;key&gt; and &lt;value&gt; per entry.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// Static fields exist once per closed generic type, so each key and value is written as a
        /// full XML element of its own type.
        /// </summary>
        private static readonly XmlSerializer KeySerializer = new XmlSerializer(typeof(TKey));
        private static readonly XmlSerializer ValueSerializer = new XmlSerializer(typeof(TValue));

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            // Read before Read(): in an empty element such as <x/> there is nothing more to read,
            // and the later ReadEndElement would throw.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
            {
                return;
            }

            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                var key = (TKey)KeySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                var value = (TValue)ValueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadEndElement();
                // The indexer is used, not Add, so a key that repeats in the XML overwrites the
                // earlier value instead of throwing.
                this[key] = value;
                reader.MoveToContent();
            }

            // Consumes the wrapper's end tag, so the caller's reader stands after this element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                KeySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                ValueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }

    public class SerializableStringDictionary : SerializableDictionary<string, string>
    {
    }

    public class SerializableIntegerDictionary : SerializableDictionary<string, int>
    {
    }

    public class SerializableBooleanDictionary : SerializableDictionary<string, bool>
    {
    }

    public class SerializableStringCollectionDictionary : SerializableDictionary<string, StringCollection>
    {
    }

    public class SerializableStringCollectionDictionaryDictionary : SerializableDictionary<string, SerializableStringCollectionDictionary>
    {
    }
}
