// Stand-in for the product's native message component: translates message XML through a message store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TalviVel.I18N
{
    /// <summary>
    /// Reads the texts of one language from the store file I18NMessages.xml in storesLocation
    /// (&lt;Stores&gt;&lt;Store language="en-US"&gt;&lt;Message id="7073"&gt;{0}&lt;/Message&gt;...) and puts a
    /// message's parameters into its text as {0}, {1}...
    /// </summary>
    public class I18NTranslator : IDisposable
    {
        public const string StoreFileName = "I18NMessages.xml";

        private readonly CultureInfo culture;
        private readonly Dictionary<int, string> texts;

        public I18NTranslator(string languageId, string storesLocation)
        {
            string storePath = Path.Combine(storesLocation, StoreFileName);
            if (!File.Exists(storePath))
            {
                throw new I18NException("Message store not found: " + storePath);
            }

            XElement store = XDocument.Load(storePath).Root.Elements("Store").FirstOrDefault(s => (string)s.Attribute("language") == languageId);
            if (store == null)
            {
                throw new I18NException("No messages for language " + languageId + " in " + storePath);
            }

            this.culture = new CultureInfo(languageId);
            this.texts = store.Elements("Message").ToDictionary(m => (int)m.Attribute("id"), m => m.Value);
        }

        /// <summary>
        /// The text with its prefix: component (when given), severity and id, e.g. "PROP-I-7071 ...".
        /// </summary>
        public string TranslateToPrefixMsg(string xmlMessage)
        {
            XElement message = Parse(xmlMessage);
            string component = (string)message.Attribute("comp");
            return (component == null ? string.Empty : component + "-") + (string)message.Attribute("sev") + "-" + (string)message.Attribute("id") + " " + this.Translate(message);
        }

        public string TranslateToPureMsg(string xmlMessage)
        {
            return this.Translate(Parse(xmlMessage));
        }

        public void Dispose()
        {
        }

        private static XElement Parse(string xmlMessage)
        {
            try
            {
                return XElement.Parse(xmlMessage);
            }
            catch (XmlException ex)
            {
                throw new I18NException("Not a message: " + ex.Message, ex);
            }
        }

        private string Translate(XElement message)
        {
            int id = (int)message.Attribute("id");
            string text;
            if (!this.texts.TryGetValue(id, out text))
            {
                throw new I18NException("Unknown message id " + id);
            }

            object[] parameters = message.Elements().Select(p => p.Name == "M" ? this.Translate(p)
                                                               : p.Name == "D" ? DateTimeOffset.Parse(p.Value, CultureInfo.InvariantCulture).DateTime.ToString(this.culture)
                                                               : p.Value).ToArray();
            try
            {
                return string.Format(this.culture, text, parameters);
            }
            catch (FormatException ex)
            {
                throw new I18NException("Message " + id + " needs more parameters than it has", ex);
            }
        }
    }
}
