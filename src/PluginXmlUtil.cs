/*
 * Converts objects to and from XML text with XmlSerializer for a type the caller names. Both
 * Deserialize overloads read through an XmlReader whose XmlResolver is null; the string overload
 * disposes its readers, while the stream overload leaves the stream open for its caller.
 * Serializer writes into a MemoryStream and reads it back as a string.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;

/// <summary>
/// Xml序列化和反序列化
/// </summary>
public class PluginXmlUtil
{
    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="xml">XML字符串</param>
    /// <returns>对象</returns>
    public static object Deserialize(Type type, string xml)
    {
        object obj = null;
        using (StringReader sr = new StringReader(xml))
        {
            XmlSerializer mySerializer = new XmlSerializer(type);
            XmlReaderSettings settings = new XmlReaderSettings();
            // With no resolver, external references in the XML, such as a DTD, are not fetched.
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(sr, settings))
            {
                obj = mySerializer.Deserialize(reader);
            }
        }
        return obj;
    }
    /// <summary>
    /// 返序列化
    /// </summary>
    /// <param name="type"></param>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static object Deserialize(Type type, Stream stream)
    {
        XmlSerializer mySerializer = new XmlSerializer(type);
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.XmlResolver = null;
        XmlReader reader = XmlReader.Create(stream, settings);
        return mySerializer.Deserialize(reader);
    }
    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="obj">对象</param>
    /// <returns>XML字符串</returns>
    public static string Serializer(System.Type type, object obj)
    {
        MemoryStream Stream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(type);
        try
        {
            //序列化对象
            xml.Serialize(Stream, obj);
        }
        catch (InvalidOperationException)
        {
            // Rethrows unchanged, so serialization errors still reach the caller.
            throw;
        }
        // Serialize leaves the position at the end; without rewinding to 0, ReadToEnd would return
        // an empty string.
        Stream.Position = 0;
        StreamReader sr = new StreamReader(Stream);
        string str = sr.ReadToEnd();
        sr.Dispose();
        Stream.Dispose();
        return str;
    }
}
