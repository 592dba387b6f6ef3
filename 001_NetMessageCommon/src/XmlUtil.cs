/*
 * Round-trips objects through XmlSerializer: serializeObject writes UTF-8 XML into a byte array,
 * and deserializeObject reads such bytes back into an object of the given type.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;


public class XmlUtil
{
    public static byte[] serializeObject(object obj)
    {
        MemoryStream stream = new MemoryStream();
        // The serializer is built from the object's runtime type, so deserializeObject needs that
        // same type to read the bytes back.
        XmlSerializer f = new XmlSerializer(obj.GetType());
        XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
        f.Serialize(xmlWriter, obj);
        stream = (MemoryStream)xmlWriter.BaseStream;
        return stream.ToArray();
    }

    public static object deserializeObject(Type type, byte[] data)
    {
        XmlSerializer f = new XmlSerializer(type);
        MemoryStream stream = new MemoryStream(data);
        return f.Deserialize(stream);
    }
}
