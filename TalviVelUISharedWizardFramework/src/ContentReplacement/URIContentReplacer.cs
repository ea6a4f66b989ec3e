/*
 * Parses the incoming value as a URI with UriBuilder and overwrites the one part chosen by
 * FragmentType with ReplacementValue. It returns the rebuilt URI string. A null value yields null,
 * and the flag is ignored.
 */
using System;

namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement {
    public class URIContentReplacer : IContentReplacer{
        /// <summary>
        /// Numbering starts at 1, so an unset value (0) falls to the default case and the URI is
        /// only parsed and re-rendered.
        /// </summary>
        public enum URIFragmentType {
            Scheme = 1,
            Server,
            Port,
            Path,
            Query,
        }

        private URIFragmentType _fragmentType;
        private string _replacementValue;

        public URIContentReplacer(URIFragmentType fragmentType, string replacementValue) {
            this._fragmentType = fragmentType;
            this._replacementValue = replacementValue;
        }

        public URIFragmentType FragmentType {
            get { return this._fragmentType; }
        }

        public string ReplacementValue {
            get { return this._replacementValue; }
        }
        #region IContentReplacer Members

        public string Replace(string keyValue, bool RaiseErrorIfNotFound) {
            UriBuilder builder = null;
            if (keyValue != null) {
                // Throws UriFormatException when the value cannot be parsed as a URI.
                builder = new UriBuilder(keyValue);
                switch (this.FragmentType) {
                    case URIFragmentType.Scheme:
                        builder.Scheme = this.ReplacementValue;
                        break;
                    case URIFragmentType.Server:
                        builder.Host = this.ReplacementValue;
                        break;
                    case URIFragmentType.Port:
                        builder.Port = Int32.Parse(this.ReplacementValue);
                        break;
                    case URIFragmentType.Path:
                        builder.Path = this.ReplacementValue;
                        break;
                    case URIFragmentType.Query:
                        builder.Query = this.ReplacementValue;
                        break;
                    default:
                        break;
                }
            }
            if (builder != null) {
                return builder.ToString();
            } else {
                return null;
            }
        }
        #endregion
    }
}
