/*
 * Edits one XML file in place. Process loads the file into an XmlDocument and handles each queued
 * instruction in the order added. For each, it finds the first node matching the XPath, passes its
 * InnerText through the IContentReplacer and stores the result back. It then truncates and saves
 * the file. Nothing is written if any instruction throws, because saving happens only after the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement {
    public class XmlContentProcessingInstruction {
        private string _xPath;
        private IContentReplacer _contentReplacer;
        private bool _raiseErrorIfNotFound;

        public XmlContentProcessingInstruction(string path, IContentReplacer replacer, bool raiseErrorIfNotFound) {
            this._xPath = path;
            this._contentReplacer = replacer;
            this._raiseErrorIfNotFound = raiseErrorIfNotFound;
        }

        /// <summary>
        /// The first argument is the XPath; the flag defaults to true.
        /// </summary>
        public XmlContentProcessingInstruction(string key, IContentReplacer replacer)
            : this(key, replacer, true) { }

        public IContentReplacer ContentReplacer {
            get { return this._contentReplacer; }
        }

        public string xPath {
            get { return this._xPath; }
        }

        public bool RaiseErrorIfNotFound {
            get { return this._raiseErrorIfNotFound; }
        }
    }


    public class XmlFileContentReplacer {
        private string _fileSpec;
        List<XmlContentProcessingInstruction> processingInstructions;
        
        public XmlFileContentReplacer(string fileSpec) {
            this._fileSpec = fileSpec;
            this.processingInstructions = new List<XmlContentProcessingInstruction>();
        }

        public void AddProcessingInstruction(string xPath, IContentReplacer contentReplacer, bool raiseErrorIfNotFound) {
            this.processingInstructions.Add(new XmlContentProcessingInstruction(xPath, contentReplacer, raiseErrorIfNotFound));
        }

        public void AddProcessingInstruction(string xPath, IContentReplacer contentReplacer) {
            this.AddProcessingInstruction(xPath, contentReplacer, true);
        }

        public void Process() {
            FileStream fileStream = new FileStream(this._fileSpec, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            XmlDocument document = new XmlDocument();
            try {
                // The stream is closed even when the XML fails to parse, and the file is reopened
                // for writing only after the edits.
                document.Load(fileStream);
            }
            finally {
                fileStream.Close();
            }
            fileStream = null;

            foreach (XmlContentProcessingInstruction i in this.processingInstructions) {
                // Only the first matching node is edited. Queries with prefixed names fail because
                // no namespace manager is supplied.
                XmlNode node = document.SelectSingleNode(i.xPath);
                if (node != null) {
                    string input = node.InnerText;
                    input = i.ContentReplacer.Replace(input, i.RaiseErrorIfNotFound);
                    // Assigning InnerText replaces all of the node's children with one text node,
                    // so any nested elements under it are lost.
                    node.InnerText = input;
                }
                else if (i.RaiseErrorIfNotFound) {
                    throw new Exception(String.Format("Unable to locate node with Xpath : {0}", i.xPath));
                }
            }

            fileStream = new FileStream(this._fileSpec, FileMode.Truncate, FileAccess.Write, FileShare.Read);
            document.Save(fileStream);
            fileStream.Close();
        }
    }
}
