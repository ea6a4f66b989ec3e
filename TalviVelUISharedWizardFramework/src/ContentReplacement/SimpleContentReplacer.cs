/*
 * Ignores both the incoming value and the flag, so it never throws. With FileContentReplacer every
 * occurrence of the key becomes the stored value; with XmlFileContentReplacer the node's whole
 * text does.
 */
namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement {
    //   Replaces the contents of a key with the specified replacement string
    public class SimpleContentReplacer : IContentReplacer {
        private string _replacementValue;

        public SimpleContentReplacer(string replacementValue) {
            this._replacementValue = replacementValue;
        }

        public string ReplacementValue {
            get { return this._replacementValue; }
        }

        #region IContentReplacer Members

        public string Replace(string keyValue, bool RaiseErrorIfNotFound) {
            return this.ReplacementValue;
        }
        #endregion
    }

}
