using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Shows the help page of the current topic in the default browser. The help-topic index is a
    /// text file of "topic ID=page" lines; a page is a full URL or a path relative to the index.
    /// The index is read on first use, so a host without help still starts.
    /// </summary>
    public class ContextSensitiveHelp
    {
        private readonly string indexLocation;
        private Dictionary<int, string> topics;

        /// <param name="indexLocation">The index file; a relative path is taken from the application folder.</param>
        public ContextSensitiveHelp(string indexLocation)
        {
            this.indexLocation = indexLocation;
        }

        public int CurrentSetHelpTopicID { get; set; }

        /// <summary>
        /// Opens the page of <see cref="CurrentSetHelpTopicID"/>; a topic the index lacks shows nothing.
        /// </summary>
        public void DisplayWebHelp()
        {
            string page;
            if (this.LoadTopics().TryGetValue(this.CurrentSetHelpTopicID, out page))
            {
                Process.Start(page);
            }
        }

        private Dictionary<int, string> LoadTopics()
        {
            if (this.topics == null)
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.indexLocation);
                Uri indexUri = new Uri(path);
                var result = new Dictionary<int, string>();
                foreach (string line in File.ReadAllLines(path))
                {
                    int separator = line.IndexOf('=');
                    int id;
                    if (separator > 0 && int.TryParse(line.Substring(0, separator).Trim(), out id))
                    {
                        result[id] = new Uri(indexUri, line.Substring(separator + 1).Trim()).AbsoluteUri;
                    }
                }
                this.topics = result;
            }
            return this.topics;
        }
    }
}
