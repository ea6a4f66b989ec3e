// Stand-in for the product's native message component: builds a message as XML.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace TalviVel.I18N
{
    /// <summary>
    /// A message: &lt;M id="7071" sev="I" comp="PROP"&gt; with its parameters as children in order:
    /// &lt;P&gt; text, &lt;D&gt; a date-time, &lt;M&gt; a nested message. I18NTranslator turns it into text.
    /// </summary>
    public class I18N_Message : IDisposable
    {
        private static I18NLogger logger;
        private XElement element;

        public I18N_Message(int id, Enum severity) : this(id, null, severity, null)
        {
        }

        public I18N_Message(int id, Enum severity, object[] parameters) : this(id, null, severity, parameters)
        {
        }

        public I18N_Message(int id, string component, Enum severity) : this(id, component, severity, null)
        {
        }

        public I18N_Message(int id, string component, Enum severity, object[] parameters)
        {
            this.element = new XElement("M", new XAttribute("id", id), new XAttribute("sev", severity));
            if (component != null)
            {
                this.element.Add(new XAttribute("comp", component));
            }
            foreach (object parameter in parameters ?? new object[0])
            {
                this.element.Add(new XElement("P", Convert.ToString(parameter, CultureInfo.InvariantCulture)));
            }
        }

        public void AddDateTimeParameter(string dateTime)
        {
            this.element.Add(new XElement("D", dateTime));
        }

        public void AddMessageParameter(I18N_Message message)
        {
            this.element.Add(new XElement(message.element));
        }

        public string To_String()
        {
            return this.element.ToString(SaveOptions.DisableFormatting);
        }

        public void Terminate()
        {
            this.element = null;
        }

        public void Dispose()
        {
            this.element = null;
        }

        public static void SetLogger(I18NLogger logger)
        {
            I18N_Message.logger = logger;
        }
    }
}
