using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.[User]")]
	public class User : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _UserID;
		
		private System.Guid _CompanyID;
		
		private string _UserName;
		
		private string _HashedPassword;
		
		private string _FirstName;
		
		private string _MiddleName;
		
		private string _LastName;
		
		private int _RoleID;
		
		private System.Nullable<System.Guid> _AccountAdminID;
		
		private System.Nullable<System.DateTime> _CreatedOn;
		
		private System.DateTime _LastLoginTimeStamp;
		
		private System.Nullable<int> _LoginFails;
		
		private System.Nullable<System.Guid> _CreatorID;
		
		private bool _ForceChangePassword;
		
		private bool _Disabled;
		
		private System.Nullable<System.DateTime> _LastLoginAttempt;
		
		private System.DateTime _PasswordSetDate;
		
		private string _ExternalUserID;
		
		private System.Nullable<bool> _ExternalUserPasswordChanged;
		
		private string _PublicKey;

        private string _PhoneNumber;

        private bool _ForceChangeMultiFactorAuthentication;

		private EntitySet<UserCompany> _UserCompanies;
		
		private EntitySet<User_VaultProfile> _User_VaultProfiles;
		
		private EntityRef<Company> _Company;

		public User()
		{
			this._UserCompanies = new EntitySet<UserCompany>(new Action<UserCompany>(this.attach_UserCompanies), new Action<UserCompany>(this.detach_UserCompanies));
			this._User_VaultProfiles = new EntitySet<User_VaultProfile>(new Action<User_VaultProfile>(this.attach_User_VaultProfiles), new Action<User_VaultProfile>(this.detach_User_VaultProfiles));
			this._Company = default(EntityRef<Company>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid UserID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					if (this._Company.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HashedPassword", DbType="VarChar(256)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="NVarChar(255)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MiddleName", DbType="NVarChar(255)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="NVarChar(255)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoleID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountAdminID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> AccountAdminID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreatedOn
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLoginTimeStamp", DbType="DateTime NOT NULL")]
		public System.DateTime LastLoginTimeStamp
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LoginFails", DbType="Int")]
		public System.Nullable<int> LoginFails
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatorID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatorID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ForceChangePassword", DbType="Bit NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Disabled", DbType="Bit NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLoginAttempt", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastLoginAttempt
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PasswordSetDate", DbType="DateTime NOT NULL")]
		public System.DateTime PasswordSetDate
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternalUserID", DbType="NVarChar(255)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExternalUserPasswordChanged", DbType="Bit")]
		public System.Nullable<bool> ExternalUserPasswordChanged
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicKey", DbType="VarChar(MAX)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhoneNumber", DbType="VARCHAR(50)", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ForceChangeMultiFactorAuthentication", DbType="Bit NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_UserCompany", Storage="_UserCompanies", ThisKey="UserID", OtherKey="UserID")]
		public EntitySet<UserCompany> UserCompanies
		{
			get
			{
				return this._UserCompanies;
			}
			set
			{
				this._UserCompanies.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_User_VaultProfile", Storage="_User_VaultProfiles", ThisKey="UserID", OtherKey="UserId")]
		public EntitySet<User_VaultProfile> User_VaultProfiles
		{
			get
			{
				return this._User_VaultProfiles;
			}
			set
			{
				this._User_VaultProfiles.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_User", Storage="_Company", ThisKey="CompanyID", OtherKey="CompanyID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Company Company
		{
			get
			{
				return this._Company.Entity;
			}
			set
			{
				Company previousValue = this._Company.Entity;
				if (((previousValue != value) 
							|| (this._Company.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Company.Entity = null;
						previousValue.Users.Remove(this);
					}
					this._Company.Entity = value;
					if ((value != null))
					{
						value.Users.Add(this);
						this._CompanyID = value.CompanyID;
					}
					else
					{
						this._CompanyID = default(System.Guid);
					}
					this.SendPropertyChanged("Company");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_UserCompanies(UserCompany entity)
		{
			this.SendPropertyChanging();
			entity.User = this;
		}
		
		private void detach_UserCompanies(UserCompany entity)
		{
			this.SendPropertyChanging();
			entity.User = null;
		}
		
		private void attach_User_VaultProfiles(User_VaultProfile entity)
		{
			this.SendPropertyChanging();
			entity.User = this;
		}
		
		private void detach_User_VaultProfiles(User_VaultProfile entity)
		{
			this.SendPropertyChanging();
			entity.User = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.User_VaultProfile")]
	public class User_VaultProfile : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _UserId;

		private System.Guid _VaultProfileId;

		private EntityRef<User> _User;

		private EntityRef<VaultProfile> _VaultProfile;

		public User_VaultProfile()
		{
			this._User = default(EntityRef<User>);
			this._VaultProfile = default(EntityRef<VaultProfile>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid UserId
		{
			get
			{
				return this._UserId;
			}
			set
			{
				if ((this._UserId != value))
				{
					if (this._User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultProfileId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VaultProfileId
		{
			get
			{
				return this._VaultProfileId;
			}
			set
			{
				if ((this._VaultProfileId != value))
				{
					if (this._VaultProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._VaultProfileId = value;
					this.SendPropertyChanged("VaultProfileId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_User_VaultProfile", Storage="_User", ThisKey="UserId", OtherKey="UserID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public User User
		{
			get
			{
				return this._User.Entity;
			}
			set
			{
				User previousValue = this._User.Entity;
				if (((previousValue != value) 
							|| (this._User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._User.Entity = null;
						previousValue.User_VaultProfiles.Remove(this);
					}
					this._User.Entity = value;
					if ((value != null))
					{
						value.User_VaultProfiles.Add(this);
						this._UserId = value.UserID;
					}
					else
					{
						this._UserId = default(System.Guid);
					}
					this.SendPropertyChanged("User");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultProfile_User_VaultProfile", Storage="_VaultProfile", ThisKey="VaultProfileId", OtherKey="VaultProfileID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public VaultProfile VaultProfile
		{
			get
			{
				return this._VaultProfile.Entity;
			}
			set
			{
				VaultProfile previousValue = this._VaultProfile.Entity;
				if (((previousValue != value) 
							|| (this._VaultProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._VaultProfile.Entity = null;
						previousValue.User_VaultProfiles.Remove(this);
					}
					this._VaultProfile.Entity = value;
					if ((value != null))
					{
						value.User_VaultProfiles.Add(this);
						this._VaultProfileId = value.VaultProfileID;
					}
					else
					{
						this._VaultProfileId = default(System.Guid);
					}
					this.SendPropertyChanged("VaultProfile");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Appliance")]
	public class Appliance : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ApplianceId;
		
		private System.Guid _VaultProfileId;
		
		private string _ApplianceHardwareId;
		
		private System.Guid _CompanyID;
		
		private string _State;
		
		private int _CloudStorageLimitInGb;

        private System.DateTimeOffset _CreatedOn;

        private System.Nullable<System.DateTimeOffset> _LastUpdated;

		private EntityRef<VaultProfile> _VaultProfile;

		public Appliance()
		{
			this._VaultProfile = default(EntityRef<VaultProfile>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplianceId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ApplianceId
		{
			get
			{
				return this._ApplianceId;
			}
			set
			{
				if ((this._ApplianceId != value))
				{
					this.SendPropertyChanging();
					this._ApplianceId = value;
					this.SendPropertyChanged("ApplianceId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultProfileId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid VaultProfileId
		{
			get
			{
				return this._VaultProfileId;
			}
			set
			{
				if ((this._VaultProfileId != value))
				{
					if (this._VaultProfile.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._VaultProfileId = value;
					this.SendPropertyChanged("VaultProfileId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplianceHardwareId", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string ApplianceHardwareId
		{
			get
			{
				return this._ApplianceHardwareId;
			}
			set
			{
				if ((this._ApplianceHardwareId != value))
				{
					this.SendPropertyChanging();
					this._ApplianceHardwareId = value;
					this.SendPropertyChanged("ApplianceHardwareId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				if ((this._CompanyID != value))
				{
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CloudStorageLimitInGb", DbType="Int NOT NULL")]
		public int CloudStorageLimitInGb
		{
			get
			{
				return this._CloudStorageLimitInGb;
			}
			set
			{
				if ((this._CloudStorageLimitInGb != value))
				{
					this.SendPropertyChanging();
					this._CloudStorageLimitInGb = value;
					this.SendPropertyChanged("CloudStorageLimitInGb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset CreatedOn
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdated", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> LastUpdated
		{
			get
			{
				return this._LastUpdated;
			}
			set
			{
				if ((this._LastUpdated != value))
				{
					this.SendPropertyChanging();
					this._LastUpdated = value;
					this.SendPropertyChanged("LastUpdated");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultProfile_Appliance", Storage="_VaultProfile", ThisKey="VaultProfileId", OtherKey="VaultProfileID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public VaultProfile VaultProfile
		{
			get
			{
				return this._VaultProfile.Entity;
			}
			set
			{
				VaultProfile previousValue = this._VaultProfile.Entity;
				if (((previousValue != value) 
							|| (this._VaultProfile.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._VaultProfile.Entity = null;
						previousValue.Appliances.Remove(this);
					}
					this._VaultProfile.Entity = value;
					if ((value != null))
					{
						value.Appliances.Add(this);
						this._VaultProfileId = value.VaultProfileID;
					}
					else
					{
						this._VaultProfileId = default(System.Guid);
					}
					this.SendPropertyChanged("VaultProfile");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="SiteManagement.dbo.SiteConfiguration")]
	public class SiteConfigurationForUserManagement : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _ConfigKey;
		
		private string _ConfigValue;
		
		public SiteConfigurationForUserManagement()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfigKey", CanBeNull=false, IsPrimaryKey=true)]
		public string ConfigKey
		{
			get
			{
				return this._ConfigKey;
			}
			set
			{
				if ((this._ConfigKey != value))
				{
					this.SendPropertyChanging();
					this._ConfigKey = value;
					this.SendPropertyChanged("ConfigKey");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfigValue", CanBeNull=false)]
		public string ConfigValue
		{
			get
			{
				return this._ConfigValue;
			}
			set
			{
				if ((this._ConfigValue != value))
				{
					this.SendPropertyChanging();
					this._ConfigValue = value;
					this.SendPropertyChanged("ConfigValue");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
