/*
 * Maps a user account row: identity, owning company, login name, password material, names, role,
 * login history, login counters, external identity links and multi-factor flags. Scalar properties
 * all use the same guarded setter, which raises PropertyChanging, stores the field and raises
 * PropertyChanged, so a DataContext can detect which accounts to update. The one association,
 * CompanyPartial, is kept in step with the CompanyID foreign key in both directions. Assigning the
 * reference rewrites CompanyID and the company's UserForWebCCs collection. CompanyID itself
 * refuses changes once the reference is loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [Table(Name = "UserManagement.dbo.User")]
    public class UserForWebCC : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Reused for every changing notification. Its empty name tells a listener that this user
        /// is about to change, but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private global::System.Guid _UserID;

        private global::System.Guid _CompanyID;

        private string _UserName;

        private string _HashedPassword;

        private string _FirstName;

        private string _MiddleName;

        private string _LastName;

        private int _RoleID;

        private global::System.Nullable<global::System.Guid> _AccountAdminID;

        private global::System.Nullable<global::System.DateTime> _CreatedOn;

        private global::System.DateTime _LastLoginTimeStamp;

        private global::System.Nullable<int> _LoginFails;

        private global::System.Nullable<global::System.Guid> _CreatorID;

        private bool _ForceChangePassword;

        private bool _Disabled;

        private global::System.Nullable<global::System.DateTime> _LastLoginAttempt;

        private global::System.DateTime _PasswordSetDate;

        private string _ExternalUserID;

        private global::System.Nullable<bool> _ExternalUserPasswordChanged;

        private string _PublicKey;

        private string _EncryptedHashedPassword;

        private string _PhoneNumber;

        private bool _ForceChangeMultiFactorAuthentication;

        /// <summary>
        /// Deferred reference to the owning company. Its HasLoadedOrAssignedValue flag decides
        /// whether CompanyID may still be set directly.
        /// </summary>
        private EntityRef<CompanyPartial> _CompanyPartial;

        public UserForWebCC()
        {
            // default(EntityRef) starts empty, with nothing loaded or assigned. A new user can
            // therefore take a CompanyID directly until CompanyPartial is loaded or assigned.
            this._CompanyPartial = default(EntityRef<CompanyPartial>);
        }

        /// <summary>
        /// Primary key and identity of the tracked object. LINQ to SQL rejects a changed key on a
        /// tracked user at SubmitChanges, so set it only before the user is inserted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UserID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public global::System.Guid UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CompanyID", DbType = "UniqueIdentifier NOT NULL")]
        public global::System.Guid CompanyID
        {
            get
            {
                return this._CompanyID;
            }
            set
            {
                if ((this._CompanyID != value))
                {
                    // Once the company reference has been loaded or assigned, a direct key change
                    // would leave CompanyID and CompanyPartial pointing at different companies, so
                    // this throws. Change the company through CompanyPartial instead, which writes
                    // _CompanyID itself.
                    if (this._CompanyPartial.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CompanyID = value;
                    this.SendPropertyChanged("CompanyID");
                }
            }
        }

        /// <summary>
        /// String comparisons in these setters are ordinal and case-sensitive. Changing only the
        /// letter case of a name therefore counts as a change and updates the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UserName", DbType = "NVarChar(255) NOT NULL", CanBeNull = false)]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// A nullable column, unlike EncryptedHashedPassword, so a user row may carry no value
        /// here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HashedPassword", DbType = "VarChar(256)")]
        public string HashedPassword
        {
            get
            {
                return this._HashedPassword;
            }
            set
            {
                if ((this._HashedPassword != value))
                {
                    this.SendPropertyChanging();
                    this._HashedPassword = value;
                    this.SendPropertyChanged("HashedPassword");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FirstName", DbType = "NVarChar(255)")]
        public string FirstName
        {
            get
            {
                return this._FirstName;
            }
            set
            {
                if ((this._FirstName != value))
                {
                    this.SendPropertyChanging();
                    this._FirstName = value;
                    this.SendPropertyChanged("FirstName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MiddleName", DbType = "NVarChar(255)")]
        public string MiddleName
        {
            get
            {
                return this._MiddleName;
            }
            set
            {
                if ((this._MiddleName != value))
                {
                    this.SendPropertyChanging();
                    this._MiddleName = value;
                    this.SendPropertyChanged("MiddleName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastName", DbType = "NVarChar(255)")]
        public string LastName
        {
            get
            {
                return this._LastName;
            }
            set
            {
                if ((this._LastName != value))
                {
                    this.SendPropertyChanging();
                    this._LastName = value;
                    this.SendPropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        /// A non-nullable int, so a new user holds role 0 until this is set. The NOT NULL column
        /// always receives whatever value is held.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RoleID", DbType = "Int NOT NULL")]
        public int RoleID
        {
            get
            {
                return this._RoleID;
            }
            set
            {
                if ((this._RoleID != value))
                {
                    this.SendPropertyChanging();
                    this._RoleID = value;
                    this.SendPropertyChanged("RoleID");
                }
            }
        }

        /// <summary>
        /// Lifted != on Nullable&lt;Guid&gt;: null to null is no change, null to a Guid or a Guid
        /// to null is a change, and two equal Guids are no change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AccountAdminID", DbType = "UniqueIdentifier")]
        public global::System.Nullable<global::System.Guid> AccountAdminID
        {
            get
            {
                return this._AccountAdminID;
            }
            set
            {
                if ((this._AccountAdminID != value))
                {
                    this.SendPropertyChanging();
                    this._AccountAdminID = value;
                    this.SendPropertyChanged("AccountAdminID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatedOn", DbType = "DateTime")]
        public global::System.Nullable<global::System.DateTime> CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedOn = value;
                    this.SendPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// A plain DateTime. A new user holds DateTime.MinValue here until it is set, and that
        /// value lies below the earliest value the SQL DateTime type can store, so it must be
        /// assigned before the user is inserted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastLoginTimeStamp", DbType = "DateTime NOT NULL")]
        public global::System.DateTime LastLoginTimeStamp
        {
            get
            {
                return this._LastLoginTimeStamp;
            }
            set
            {
                if ((this._LastLoginTimeStamp != value))
                {
                    this.SendPropertyChanging();
                    this._LastLoginTimeStamp = value;
                    this.SendPropertyChanged("LastLoginTimeStamp");
                }
            }
        }

        /// <summary>
        /// Null and zero are distinct here. Going from null to 0 raises both events and marks the
        /// row modified, while 0 to 0 does nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LoginFails", DbType = "Int")]
        public global::System.Nullable<int> LoginFails
        {
            get
            {
                return this._LoginFails;
            }
            set
            {
                if ((this._LoginFails != value))
                {
                    this.SendPropertyChanging();
                    this._LoginFails = value;
                    this.SendPropertyChanged("LoginFails");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CreatorID", DbType = "UniqueIdentifier")]
        public global::System.Nullable<global::System.Guid> CreatorID
        {
            get
            {
                return this._CreatorID;
            }
            set
            {
                if ((this._CreatorID != value))
                {
                    this.SendPropertyChanging();
                    this._CreatorID = value;
                    this.SendPropertyChanged("CreatorID");
                }
            }
        }

        /// <summary>
        /// Bit NOT NULL columns map to plain bool, so a new user starts with this flag and Disabled
        /// set to false until they are assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ForceChangePassword", DbType = "Bit NOT NULL")]
        public bool ForceChangePassword
        {
            get
            {
                return this._ForceChangePassword;
            }
            set
            {
                if ((this._ForceChangePassword != value))
                {
                    this.SendPropertyChanging();
                    this._ForceChangePassword = value;
                    this.SendPropertyChanged("ForceChangePassword");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Disabled", DbType = "Bit NOT NULL")]
        public bool Disabled
        {
            get
            {
                return this._Disabled;
            }
            set
            {
                if ((this._Disabled != value))
                {
                    this.SendPropertyChanging();
                    this._Disabled = value;
                    this.SendPropertyChanged("Disabled");
                }
            }
        }

        /// <summary>
        /// Nullable, unlike LastLoginTimeStamp, so this may stay null and is inserted as NULL when
        /// unset.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastLoginAttempt", DbType = "DateTime")]
        public global::System.Nullable<global::System.DateTime> LastLoginAttempt
        {
            get
            {
                return this._LastLoginAttempt;
            }
            set
            {
                if ((this._LastLoginAttempt != value))
                {
                    this.SendPropertyChanging();
                    this._LastLoginAttempt = value;
                    this.SendPropertyChanged("LastLoginAttempt");
                }
            }
        }

        /// <summary>
        /// Same constraint as LastLoginTimeStamp: the default DateTime.MinValue cannot be stored,
        /// so set a real value before inserting.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PasswordSetDate", DbType = "DateTime NOT NULL")]
        public global::System.DateTime PasswordSetDate
        {
            get
            {
                return this._PasswordSetDate;
            }
            set
            {
                if ((this._PasswordSetDate != value))
                {
                    this.SendPropertyChanging();
                    this._PasswordSetDate = value;
                    this.SendPropertyChanged("PasswordSetDate");
                }
            }
        }

        /// <summary>
        /// Nullable string. Null and an empty string are different values to the != test, so
        /// switching between them is recorded as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExternalUserID", DbType = "NVarChar(255)")]
        public string ExternalUserID
        {
            get
            {
                return this._ExternalUserID;
            }
            set
            {
                if ((this._ExternalUserID != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalUserID = value;
                    this.SendPropertyChanged("ExternalUserID");
                }
            }
        }

        /// <summary>
        /// Three states: null, false and true. Setting null over false, or false over null, counts
        /// as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExternalUserPasswordChanged", DbType = "Bit")]
        public global::System.Nullable<bool> ExternalUserPasswordChanged
        {
            get
            {
                return this._ExternalUserPasswordChanged;
            }
            set
            {
                if ((this._ExternalUserPasswordChanged != value))
                {
                    this.SendPropertyChanging();
                    this._ExternalUserPasswordChanged = value;
                    this.SendPropertyChanged("ExternalUserPasswordChanged");
                }
            }
        }

        /// <summary>
        /// VarChar(MAX) leaves the length unbounded at the database, unlike the other strings here,
        /// which are limited to their declared sizes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PublicKey", DbType = "VarChar(MAX)")]
        public string PublicKey
        {
            get
            {
                return this._PublicKey;
            }
            set
            {
                if ((this._PublicKey != value))
                {
                    this.SendPropertyChanging();
                    this._PublicKey = value;
                    this.SendPropertyChanged("PublicKey");
                }
            }
        }

        /// <summary>
        /// CanBeNull=false and NOT NULL mean this column must carry a value for every user.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EncryptedHashedPassword", DbType = "VarChar(255) NOT NULL", CanBeNull = false)]
        public string EncryptedHashedPassword
        {
            get
            {
                return this._EncryptedHashedPassword;
            }
            set
            {
                if ((this._EncryptedHashedPassword != value))
                {
                    this.SendPropertyChanging();
                    this._EncryptedHashedPassword = value;
                    this.SendPropertyChanged("EncryptedHashedPassword");
                }
            }
        }

        /// <summary>
        /// Also required, and capped at 50 characters.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PhoneNumber", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string PhoneNumber
        {
            get
            {
                return this._PhoneNumber;
            }
            set
            {
                if ((this._PhoneNumber != value))
                {
                    this.SendPropertyChanging();
                    this._PhoneNumber = value;
                    this.SendPropertyChanged("PhoneNumber");
                }
            }
        }

        /// <summary>
        /// Same bool pattern: false by default, and only a real flip marks the user modified.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ForceChangeMultiFactorAuthentication", DbType = "Bit NOT NULL")]
        public bool ForceChangeMultiFactorAuthentication
        {
            get
            {
                return this._ForceChangeMultiFactorAuthentication;
            }
            set
            {
                if ((this._ForceChangeMultiFactorAuthentication != value))
                {
                    this.SendPropertyChanging();
                    this._ForceChangeMultiFactorAuthentication = value;
                    this.SendPropertyChanged("ForceChangeMultiFactorAuthentication");
                }
            }
        }

        /// <summary>
        /// ThisKey and OtherKey pair this user's CompanyID with the company's CompanyID. With
        /// DeleteOnNull, LINQ to SQL deletes this user on SubmitChanges when the reference is set
        /// to null, instead of saving it without a company. DeleteRule matters only when the
        /// mapping is used to create the database schema.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "CompanyPartial_UserForWebCC", Storage = "_CompanyPartial", ThisKey = "CompanyID", OtherKey = "CompanyID", IsForeignKey = true, DeleteOnNull = true, DeleteRule = "CASCADE")]
        public CompanyPartial CompanyPartial
        {
            get
            {
                return this._CompanyPartial.Entity;
            }
            set
            {
                CompanyPartial previousValue = this._CompanyPartial.Entity;
                // Proceeds when the company differs or when nothing has been loaded or assigned
                // yet. Even assigning null to a fresh user therefore marks the reference as
                // assigned, and after that direct CompanyID changes are blocked.
                if (((previousValue != value)
                            || (this._CompanyPartial.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before the old company's collection is updated,
                        // so during that Remove call this user no longer points at the old
                        // company.
                        this._CompanyPartial.Entity = null;
                        previousValue.UserForWebCCs.Remove(this);
                    }
                    this._CompanyPartial.Entity = value;
                    if ((value != null))
                    {
                        // Adding the user to the new company's collection keeps both sides in
                        // step. The key is then copied into the field rather than through
                        // CompanyID, because that setter would throw now that the reference is
                        // assigned.
                        value.UserForWebCCs.Add(this);
                        // For example, assigning a company whose CompanyID is G sets _CompanyID to
                        // G and raises a single PropertyChanged for CompanyPartial, with none for
                        // CompanyID.
                        this._CompanyID = value.CompanyID;
                    }
                    else
                    {
                        // Without a company the key falls back to default(Guid). With
                        // DeleteOnNull, the user is deleted on submit rather than saved with that
                        // key.
                        this._CompanyID = default(global::System.Guid);
                    }
                    this.SendPropertyChanged("CompanyPartial");
                }
            }
        }

        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before any field is written, so a DataContext listening here can capture the
        /// original values before the change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Creates a new args object on each call because the property name varies, unlike the
        /// shared changing args.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
