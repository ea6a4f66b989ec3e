/*
 * Wraps the vault's encryption enumeration as an EnumeratedType. It provides a static instance for
 * each known method. The string constructor parses a method name received over SOAP, and the raw
 * text is kept even when parsing fails.
 */
using TalviVel.Shared.Constants;
using System;
using VaultEncryptionType = TalviVel.Shared.Constants.EncryptionType;

namespace TalviVel.UI.Shared.Business.Jobs.Encryption {
    /// <summary>
    /// An enumerated type of encryption levels.
    /// </summary>
    [Serializable]
    public class EncryptionType : EnumeratedType {
        public static readonly EncryptionType Aes = new EncryptionType(VaultEncryptionType.AES);
        public static readonly EncryptionType Aes256 = new EncryptionType(VaultEncryptionType.AES256);
        public static readonly EncryptionType Blowfish128 = new EncryptionType(VaultEncryptionType.BLOWFISH128);
        public static readonly EncryptionType Blowfish56 = new EncryptionType(VaultEncryptionType.BLOWFISH56);
        public static readonly EncryptionType Des = new EncryptionType(VaultEncryptionType.DES);
        public static readonly EncryptionType None = new EncryptionType(VaultEncryptionType.NONE);
        public static readonly EncryptionType Qwik = new EncryptionType(VaultEncryptionType.QWIK);
        public static readonly EncryptionType TripleDes = new EncryptionType(VaultEncryptionType.TRIPLE_DES);
        public static readonly EncryptionType Undefined = new EncryptionType(VaultEncryptionType.UNDEFINED);
        public static readonly EncryptionType VCrypt1 = new EncryptionType(VaultEncryptionType.VCRYPT1);

        /// <summary>
        /// Uses the enum member's name as the text value.
        /// </summary>
        public EncryptionType(VaultEncryptionType encryptionType)
            : base(encryptionType, encryptionType.ToString()) {
        }

        /// <summary>
        /// The parsed enum, or null, becomes the value, and the raw string is always kept as the
        /// second argument.
        /// </summary>
        internal EncryptionType(string value)
            : base(GetEncryptionTypeFromString(value), value) {
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively here. Any parse failure is caught and turned
        /// into null, so an unrecognized method never throws.
        /// </summary>
        static private object GetEncryptionTypeFromString(string value) {
            try {
                return (VaultEncryptionType)Enum.Parse(typeof(VaultEncryptionType), value);
            } catch {
                return null;
            }
        }
    }
}
