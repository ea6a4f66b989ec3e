using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Base of the typed enumerations: an enum value (null when the text named none) and the text
    /// it was made from, which is what goes back on the wire.
    /// </summary>
    [Serializable]
    public abstract class EnumeratedType
    {
        protected object enumerationValue;

        private readonly string originalValue;

        protected EnumeratedType(object enumerationValue, string originalValue)
        {
            this.enumerationValue = enumerationValue;
            this.originalValue = originalValue;
        }

        public object EnumerationValue
        {
            get { return this.enumerationValue; }
        }

        public string OriginalValue
        {
            get { return this.originalValue; }
        }

        public bool IsUnknown
        {
            get { return this.enumerationValue == null; }
        }

        /// <summary>
        /// The enum value's text from the Enumerators resources, else the original text.
        /// </summary>
        public string LocalizedText
        {
            get
            {
                string text = this.enumerationValue is Enum ? EnumTextProvider.GetText(this.enumerationValue.GetType(), Convert.ToInt32(this.enumerationValue)) : null;
                return text ?? this.originalValue;
            }
        }

        public override bool Equals(object obj)
        {
            EnumeratedType other = obj as EnumeratedType;
            return other != null && other.GetType() == this.GetType() && object.Equals(this.enumerationValue ?? this.originalValue, other.enumerationValue ?? other.originalValue);
        }

        public override int GetHashCode()
        {
            object value = this.enumerationValue ?? this.originalValue;
            return value == null ? 0 : value.GetHashCode();
        }

        public override string ToString()
        {
            return this.originalValue;
        }

        public static bool operator ==(EnumeratedType left, EnumeratedType right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(EnumeratedType left, EnumeratedType right)
        {
            return !object.Equals(left, right);
        }
    }
}
