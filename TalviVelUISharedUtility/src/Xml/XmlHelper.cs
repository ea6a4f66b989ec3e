using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TalviVel.UI.Shared.Utility.Xml
{
 /// <summary>
 /// XML attribute reading, and XmlSerializer round trips under a given root element name.
 /// </summary>
 public static class XmlHelper
 {
  /// <summary>
  /// Returns the attribute's value, or defaultValue when the node lacks the attribute.
  /// </summary>
  public static string GetAttributeValue(XmlNode node, string attributeName, string defaultValue)
  {
   XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[attributeName];
   return attribute == null ? defaultValue : attribute.Value;
  }

  /// <summary>
  /// Serializes the object under a root element named rootName, without an XML declaration.
  /// </summary>
  public static string Serialize(string rootName, object value)
  {
   var serializer = new XmlSerializer(value.GetType(), new XmlRootAttribute(rootName));
   using (var writer = new StringWriter())
   {
    using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
    {
     serializer.Serialize(xmlWriter, value);
    }
    return writer.ToString();
   }
  }

  /// <summary>
  /// Reads an object that <see cref="Serialize"/> wrote under the same root name.
  /// </summary>
  public static T Deserialize<T>(string rootName, string xml)
  {
   var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(rootName));
   using (var reader = new StringReader(xml))
   {
    return (T)serializer.Deserialize(reader);
   }
  }

  /// <summary>
  /// Reads an array that <see cref="Serialize"/> wrote under the same root name.
  /// </summary>
  public static List<T> DeserializeArrayOf<T>(string rootName, string xml)
  {
   return Deserialize<List<T>>(rootName, xml);
  }
 }
}
