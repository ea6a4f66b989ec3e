/*
 * Holds a job's encryption settings in memory, validates each edit against business rules, and
 * writes the result back out as a SOAP JobEncryption. One constructor loads the state from a SOAP
 * object. Setters check values, then raise property-change notifications, and setting the password
 * marks it as changed. Validate checks whether the hint contains the password. ToSoapObject clones
 * the loaded SOAP object and overlays the edited fields. TakeSnapshot and RevertToSnapshot save a
 * copy of the fields and restore it later. The nested exception type carries a reason code for
 * each rule broken.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace TalviVel.UI.Shared.Business.Jobs.Encryption {
    /// <summary>
    /// Integrates with IHM to manage job encryption options on objects in memory.
    /// </summary>
    [Serializable]
    public class EncryptionOptions : BusinessObject, ISnapshotable {
        /// <summary>
        /// Upper bound enforced by the Password setter: a 31-character password is accepted, a
        /// 32-character one throws PasswordMaxLengthExceeded.
        /// </summary>
        public const int MAX_PASSWORD_LENGTH = 31;
        public static readonly EncryptionType DEFAULT_ENCRYPTION_METHOD = EncryptionType.Aes;

        #region Class Members

        /// <summary>
        /// Copy made by TakeSnapshot; null when no snapshot is pending.
        /// </summary>
        private EncryptionOptions snapshot;

        /// <summary>
        /// SOAP object the settings came from, or a new empty one. ToSoapObject clones it so that
        /// fields this class does not model are carried through.
        /// </summary>
        private TalviVel.Shared.AgentAPI.SOAP.JobEncryption soapObject;

        private ReadOnlyCollection<EncryptionType> allowedEncryptionMethods;
        private EncryptionType encryptionType;
        private string password;
        private string passwordHint;
        /// <summary>
        /// Set only when the Password setter stores a different value. It is reset only by
        /// construction or by reverting to a snapshot.
        /// </summary>
        private bool passwordChanged;
        #endregion

        #region Accessors

        public ReadOnlyCollection<EncryptionType> AllowedEncryptionMethods {
            get {
                return allowedEncryptionMethods;
            }
        }

        public bool Enabled {
            get {
                return !this.encryptionType.Equals(EncryptionType.None);
            }
        }

        public EncryptionType Type {
            get {
                return encryptionType;
            }
            // A value equal to the current type is ignored without checking the list. Any other
            // value must be in AllowedEncryptionMethods or ArgumentOutOfRangeException is thrown.
            set {
                if (this.encryptionType != value) {
                    if (allowedEncryptionMethods.Contains(value)) {
                        encryptionType = value;
                        NotifyPropertyChanged("Type");
                    } else {
                        throw new ArgumentOutOfRangeException("Selected encryption type is not supported.");
                    }
                }
            }
        }

        public string Password {
            get {
                return password;
            }
            // Checks run in this order: encryption must be enabled, the value must be non-empty,
            // and it must be at most MAX_PASSWORD_LENGTH. Re-entering the same password does not
            // set passwordChanged.
            set {
                if (!this.Enabled) {
                    throw new EncryptionOptionsBusinessException(EncryptionOptionsBusinessException.ReasonType.CannotSetPasswordWhenEncryptionDisabled);
                }

                if (string.IsNullOrEmpty(value)) {
                    throw new EncryptionOptionsBusinessException(EncryptionOptionsBusinessException.ReasonType.PasswordEmpty);
                }

                if (value.Length > MAX_PASSWORD_LENGTH) {
                    throw new EncryptionOptionsBusinessException(EncryptionOptionsBusinessException.ReasonType.PasswordMaxLengthExceeded);
                }

                if (password != value) {
                    password = value;
                    passwordChanged = true;
                    NotifyPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// Indicates whether the configured password is different from the one in the IHM.
        /// </summary>
        public bool PasswordChanged {
            get {
                return passwordChanged;
            }
        }

        public string PasswordHint {
            get {
                return passwordHint;
            }
            // Null or empty hints are always accepted, even with encryption off; a non-empty hint
            // requires encryption to be enabled.
            set {
                if (!string.IsNullOrEmpty(value) && !Enabled)
                    throw new EncryptionOptionsBusinessException(EncryptionOptionsBusinessException.ReasonType.CannotSetPasswordHintWhenEncryptionDisabled);

                if (passwordHint != value) {
                    passwordHint = value;
                    NotifyPropertyChanged("PasswordHint");
                }
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Loads state from the SOAP object and builds the read-only allowed list from a copy, so
        /// the caller's list is never modified. Both arguments must be non-null and the list
        /// non-empty.
        /// </summary>
        internal EncryptionOptions(TalviVel.Shared.AgentAPI.SOAP.JobEncryption jobEncryption, IList<EncryptionType> allowedEncryptionMethods) {
            if (jobEncryption == null)
                throw new ArgumentNullException("jobEncryption cannot be null");

            if (allowedEncryptionMethods == null)
                throw new ArgumentNullException("allowedEncryptionMethods cannot be null");

            if (allowedEncryptionMethods.Count == 0)
                throw new ArgumentException("allowedEncryptionMethods cannot be empty");

            this.soapObject = jobEncryption;

            List<EncryptionType> toMerge = new List<EncryptionType>(allowedEncryptionMethods);
            // "UNKNOWN" in any letter case means no encryption, and the password and hint are
            // cleared. Any other method is kept even if it is not allowed; for example, two
            // allowed entries plus an unlisted current method give a list of three.
            if (jobEncryption.method.ToUpper() != "UNKNOWN") {
                encryptionType = new EncryptionType(jobEncryption.method);
                password = jobEncryption.password;
                passwordHint = jobEncryption.PasswordHint;

                // If the soap object has encryption settings different from the allowed encryption types,
                // add the current enc. settings to the list of allowed
                if (!allowedEncryptionMethods.Contains(encryptionType)) {
                    toMerge.Add(encryptionType);
                }
            } else {
                encryptionType = EncryptionType.None;
                password = null;
                passwordHint = null;
            }

            this.allowedEncryptionMethods = new ReadOnlyCollection<EncryptionType>(toMerge);
            this.passwordChanged = false;
        }


        /// <summary>
        /// Builds options with no password, hint or change flag. The type is not checked against
        /// the list, and the list is wrapped without being copied.
        /// </summary>
        internal EncryptionOptions(EncryptionType encryptionType, IList<EncryptionType> allowedEncryptionMethods) {
            this.allowedEncryptionMethods = new ReadOnlyCollection<EncryptionType>(allowedEncryptionMethods);
            this.encryptionType = encryptionType;

            this.soapObject = new TalviVel.Shared.AgentAPI.SOAP.JobEncryption();
        }
        #endregion

        #region Copy Constructor

        /// <summary>
        /// Shares the source's allowed-methods collection and copies the other fields through the
        /// public getters, but gets a fresh SOAP object. Used by TakeSnapshot.
        /// </summary>
        internal EncryptionOptions(EncryptionOptions encryptionOptions) {
            this.allowedEncryptionMethods = encryptionOptions.AllowedEncryptionMethods;
            this.encryptionType = encryptionOptions.Type;
            this.password = encryptionOptions.Password;
            this.passwordChanged = encryptionOptions.PasswordChanged;
            this.passwordHint = encryptionOptions.PasswordHint;

            this.soapObject = new TalviVel.Shared.AgentAPI.SOAP.JobEncryption();
        }
        #endregion

        #region ToString Operations

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("EncryptionType=" + this.encryptionType.ToString());
            // The password is never printed: it shows as eight asterisks when set, or as nothing
            // when null or empty.
            sb.Append(", Password=" + (string.IsNullOrEmpty(this.password) ? string.Empty : "********"));
            sb.Append(", PasswordChanged=" + this.passwordChanged.ToString());
            sb.Append(", AllowedEncryptionMethods=");
            foreach (EncryptionType e in this.allowedEncryptionMethods) {
                sb.Append(e.ToString() + " ");
            }
            sb.Append(", PasswordHint=" + this.passwordHint);

            return sb.ToString();
        }
        #endregion

        #region Misc Functions

        /// <summary>
        /// Writes the fields directly, because the Password setter would reject an empty value. No
        /// property-change notification is raised, and passwordChanged is left as it was.
        /// </summary>
        public void DisableEncryption() {
            this.encryptionType = EncryptionType.None;
            this.password = string.Empty;
            // For backup, the hint must not contain the password.  The hint will be transmitted if not cleared.
            this.passwordHint = string.Empty;
        }
        #endregion

        #region Validate Operation

        /// <summary>
        /// Throws only when encryption is on, the hint is non-empty, the password was changed, and
        /// the hint contains the password. For example, password "cat9" with hint "my cat9 pet"
        /// throws; hint "cat" passes.
        /// </summary>
        public void Validate() {
            if (!encryptionType.Equals(EncryptionType.None) && !string.IsNullOrEmpty(passwordHint) && passwordChanged
                    && passwordHint.IndexOf(this.password) >= 0) {
                throw new EncryptionOptionsBusinessException(EncryptionOptionsBusinessException.ReasonType.PasswordHintContainsPassword);
            }
        }
        #endregion

        #region SOAP and Serialization

        /// <summary>
        /// Works on a clone, so repeated calls never change the stored SOAP object. The method is
        /// written as the type's OriginalValue.
        /// </summary>
        internal JobEncryption ToSoapObject() {
            TalviVel.Shared.AgentAPI.SOAP.JobEncryption soapObject = TalviVel.Shared.Cloner.Clone(this.soapObject);

            soapObject.method = this.encryptionType.OriginalValue;
            soapObject.password = this.password;
            soapObject.passwordChanged = this.passwordChanged;
            soapObject.PasswordHint = this.passwordHint;

            return soapObject;
        }
        #endregion

        #region Snapshot Methods

        public void TakeSnapshot() {
            this.snapshot = new EncryptionOptions(this);
        }

        public void ClearSnapshot() {
            snapshot = null;
        }

        /// <summary>
        /// Restores every field except the SOAP object without raising notifications. It then drops
        /// the snapshot, so a second call does nothing until TakeSnapshot is called again.
        /// </summary>
        public void RevertToSnapshot() {
            if (snapshot != null) {
                this.allowedEncryptionMethods = snapshot.AllowedEncryptionMethods;
                this.encryptionType = snapshot.Type;
                this.password = snapshot.Password;
                this.passwordChanged = snapshot.PasswordChanged;
                this.passwordHint = snapshot.PasswordHint;
                snapshot = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Exceptions related to business rules regarding encryption options.
    /// </summary>
    public class EncryptionOptionsBusinessException : BusinessException<EncryptionOptionsBusinessException.ReasonType> {
        public enum ReasonType {
            CannotSetPasswordWhenEncryptionDisabled,
            CannotSetPasswordHintWhenEncryptionDisabled,
            PasswordEmpty,
            PasswordHintContainsPassword,
            PasswordMaxLengthExceeded
        }

        public EncryptionOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException) {
        }

        public EncryptionOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, (Exception)null) {
        }

        /// <summary>
        /// Every reason gets MAX_PASSWORD_LENGTH (31) as its message format argument.
        /// </summary>
        protected override object[] GetMessageFormatObjects() {
            return new object[] { EncryptionOptions.MAX_PASSWORD_LENGTH };
        }
    }
}
