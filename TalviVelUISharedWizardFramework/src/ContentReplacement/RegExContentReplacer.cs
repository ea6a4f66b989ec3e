/*
 * Rewrites the value handed to it using a case-insensitive regex search and a substitution
 * pattern. A null value is returned as null without any matching.
 */
using System;
using System.Text.RegularExpressions;

namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement {
    public class RegExContentReplacer : IContentReplacer {
        private string _searchPattern;
        private string _replacementPattern;

        public RegExContentReplacer(string searchPattern, string replacementPattern) {
            this._searchPattern = searchPattern;
            this._replacementPattern = replacementPattern;
        }

        public string SearchPattern {
            get { return this._searchPattern; }
        }

        public string ReplacementPattern {
            get { return this._replacementPattern; }
        }

        #region IContentReplacer Members

        public string Replace(string keyValue, bool raiseErrorIfNotFound) {
            string returnValue = keyValue;
            if (keyValue != null) {
                RegexOptions options = RegexOptions.IgnoreCase;

                // The match test only decides whether to throw. For example, search "old" with
                // replacement "new" turns "Server=OLD" into "Server=new". "Server=x" throws when
                // the flag is set and is otherwise returned as is.
                if (Regex.Matches(keyValue, this.SearchPattern, options).Count > 0) {
                    returnValue = Regex.Replace(keyValue, this.SearchPattern, this.ReplacementPattern, options);
                }
                else if (raiseErrorIfNotFound) {
                    throw new Exception(String.Format("Unable to match specified SearchPattern {0}", this.SearchPattern));
                }
            }
            return returnValue;
        }
        #endregion
    }
}
