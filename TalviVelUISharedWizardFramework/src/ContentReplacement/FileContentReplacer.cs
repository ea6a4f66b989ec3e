/*
 * Rewrites one text file in place by swapping literal keys for computed text. Instructions are
 * queued with AddProcessingInstruction and applied by Process. Process reads the whole file and
 * asks each instruction's IContentReplacer to transform the key itself, not the file text. It then
 * swaps every occurrence of the key for that result and finally truncates and rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement {
    /// <summary>
    /// Pairs a key with the replacer that produces its substitute and the flag forwarded to that
    /// replacer.
    /// </summary>
    internal class FileContentProcessingInstruction {
        private string _keyValue;
        private IContentReplacer _contentReplacer;
        private bool _raiseErrorIfNotFound;

        public FileContentProcessingInstruction(string key, IContentReplacer replacer, bool raiseErrorIfNotFound) {
            this._raiseErrorIfNotFound = raiseErrorIfNotFound;
            this._keyValue = key;
            this._contentReplacer = replacer;
        }

        /// <summary>
        /// Defaults the flag to true, so a replacer that honours it throws when it cannot match.
        /// </summary>
        public FileContentProcessingInstruction(string key, IContentReplacer replacer)
            : this(key, replacer, true) { }

        public IContentReplacer ContentReplacer {
            get { return this._contentReplacer; }
        }

        public string keyValue {
            get { return this._keyValue; }
        }

        public bool RaiseErrorIfNotFound {
            get { return this._raiseErrorIfNotFound; }
        }
    }


    public class FileContentReplacer {
        private string _fileSpec;
        List<FileContentProcessingInstruction> processingInstructions;

        public FileContentReplacer(string fileSpec) {
            this._fileSpec = fileSpec;
            this.processingInstructions = new List<FileContentProcessingInstruction>();
        }

        public void AddProcessingInstruction(string key, IContentReplacer contentReplacer, bool raiseErrorIfNotFound) {
            this.processingInstructions.Add(new FileContentProcessingInstruction(key, contentReplacer, raiseErrorIfNotFound));
        }

        public void AddProcessingInstruction(string key, IContentReplacer contentReplacer) {
            this.AddProcessingInstruction(key, contentReplacer, true);
        }

        /// <summary>
        /// The file must exist both for the open and for the truncate. If any replacer throws, the
        /// loop stops before the write and the file is left unchanged.
        /// </summary>
        public void Process() {
            FileStream fs = new FileStream(this._fileSpec, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(fs);
            string fileContent = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            // Each pass replaces occurrences of the key in the file content with the replacer's
            // result, in the order the instructions were added.
            foreach (FileContentProcessingInstruction i in this.processingInstructions) {
                // Later instructions see earlier output, so a key produced by a previous
                // replacement is replaced too. String.Replace rejects a null or empty key.
                fileContent = fileContent.Replace(i.keyValue, i.ContentReplacer.Replace(i.keyValue, i.RaiseErrorIfNotFound));
            }
            StreamWriter sw = new StreamWriter(new FileStream(this._fileSpec, FileMode.Truncate, FileAccess.Write, FileShare.Read));
            sw.Write(fileContent);
            sw.Flush();
            sw.Close();
        }
    }
}
