/*
 * Moves objects to and from XML with XmlSerializer, through strings or through files.
 * SerializeToXmlString writes through a StringWriter, so the text is UTF-16 and declares itself as
 * utf-16. DeserializeFromXmlString turns text back into UTF-16 bytes before reading, so the two
 * round-trip. The file pair builds the serializer from the generic type T, and a missing file
 * reads back as default(T).
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace TalviVel.Utility
{
    public class SerializeHelper
    {
        public static string SerializeToXmlString(object o)
        {
            // Uses the runtime type of o, so a derived object is written with its own members; a
            // null o throws NullReferenceException here.
            XmlSerializer serializer = new XmlSerializer(o.GetType());
            StringBuilder sb = new StringBuilder();
            XmlTextWriter xtw = new XmlTextWriter(new StringWriter(sb));
            serializer.Serialize(xtw, o);
            return sb.ToString();
        }

        public static object DeserializeFromXmlString(Type t, string xmlString)
        {
            XmlSerializer x = new XmlSerializer(t);
            // UnicodeEncoding produces UTF-16 little-endian bytes, matching the utf-16 declaration
            // that SerializeToXmlString writes.
            MemoryStream xmlStream = new MemoryStream(new UnicodeEncoding().GetBytes(xmlString));
            XmlTextWriter xtw = new XmlTextWriter(xmlStream, Encoding.UTF8);
            return x.Deserialize(xmlStream);
        }

        public static string GetUtf8(string input)
        {
            byte[] ansi = new byte[input.Length];
            for (int i = 0; i < input.Length; i++)
                ansi[i] = (byte)(input[i]);
            // Each char is cut to its low byte and the bytes are decoded as UTF-8, which undoes
            // text whose chars hold raw UTF-8 bytes; for example, chars 0xC3 0xA9 become é. Chars
            // above 0xFF lose their high byte, and invalid sequences become U+FFFD.
            return new UTF8Encoding().GetString(ansi);
        }

        /// <summary>
        /// generic deserialize of xml settings files
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="file"></param>
        /// <returns></returns>
        public static T deserializeFromFile<T>(string file)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(T));
            // A missing file gives default(T), which is null for classes, rather than an
            // exception. Malformed XML throws InvalidOperationException after the finally block
            // closes the stream.
            if (File.Exists(file))
            {
                FileStream myFileStream = null;
                try
                {
                    myFileStream = File.Open(file, FileMode.Open, FileAccess.Read);
                    T t = (T)mySerializer.Deserialize(myFileStream);
                    return t;
                }
                finally
                {
                    if (myFileStream != null)
                        myFileStream.Close();
                }
            }
            else
            {
                return default(T);
            }
        }

        // generic serialize of xml setting file
        public static bool serializeToFile<T>(string file, T genericObject)
        {
            FileStream myFileStream = null;
            XmlSerializer mySerializer = new XmlSerializer(typeof(T));
            // FileMode.Create empties an existing file at once. This call is outside the try, so a
            // failure to open throws instead of returning false. A failure while serializing
            // returns false and leaves a partly written file.
            myFileStream = File.Open(file, FileMode.Create, FileAccess.Write);
            try
            {
                mySerializer.Serialize(myFileStream, genericObject);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                myFileStream.Close();
            }
        }
    }
}
