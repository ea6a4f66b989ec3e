/*
 * Maps database tables to entity classes and gives one context that hands out a queryable table
 * per entity. Each entity keeps one private field per column, and the column mapping's Storage
 * points LINQ to SQL at that field, so rows loaded from the database are written straight into the
 * fields without running the setters. Each setter raises PropertyChanging before it writes and
 * PropertyChanged after, which lets the context's change tracker snapshot an object's original
 * values only once it is first modified. The association properties keep both ends of a
 * relationship in step and copy the parent's key into the child's foreign-key field, so code
 * should change a parent link through the association rather than the raw key.
 */
namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// One row of dbo.VaultProfile, keyed by VaultProfileID. It belongs to one Company through
	/// CompanyID and owns User_VaultProfile and Appliance rows whose VaultProfileId equals this
	/// key. No column is marked as a version or given an UpdateCheck, so on update the context puts
	/// every column's original value in the WHERE clause, and a concurrent edit to any column makes
	/// SubmitChanges report a change conflict.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VaultProfile")]
	public class VaultProfile : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every VaultProfile, so no setter allocates. Its empty
		/// property name tells listeners only that something is about to change, not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// The backing fields from here down are named in the Storage of each column mapping, so
		/// materialized values land here directly and loading raises no change events.
		/// </summary>
		private System.Guid _VaultProfileID;
		
		private string _VaultProfileName;
		
		private string _VaultName;
		
		private string _IPAddress;
		
		private string _Account;
		
		private string _Username;
		
		private string _Password;
		
		private System.Nullable<System.Guid> _CreatedBy;
		
		private System.DateTime _CreatedOn;
		
		private System.Guid _CompanyID;
		
		private string _VaultType;
		
		private int _CreatedByRoleId;
		
		/// <summary>
		/// The EntitySet starts empty and fills lazily from the database, or through Add, with the
		/// attach callback run for each item.
		/// </summary>
		private EntitySet<User_VaultProfile> _User_VaultProfiles;
		
		private EntitySet<Appliance> _Appliances;
		
		/// <summary>
		/// It holds the loaded or assigned Company. Its HasLoadedOrAssignedValue flag drives the
		/// guard in the CompanyID setter and the condition in the Company setter.
		/// </summary>
		private EntityRef<Company> _Company;

        public VaultProfile()
        {
            // Passing the attach and detach methods makes every Add or Remove on these collections
            // also set or clear the child's VaultProfile back-reference, so both sides stay
            // consistent whichever side the caller edits.
            this._User_VaultProfiles = new EntitySet<User_VaultProfile>(new Action<User_VaultProfile>(this.attach_User_VaultProfiles), new Action<User_VaultProfile>(this.detach_User_VaultProfiles));
            this._Appliances = new EntitySet<Appliance>(new Action<Appliance>(this.attach_Appliances), new Action<Appliance>(this.detach_Appliances));
            // A default EntityRef has no loaded or assigned value, which is what lets CompanyID be
            // set freely until the Company reference is touched.
            this._Company = default(EntityRef<Company>);
        }
        /// <summary>
        /// This is the primary key, and the context uses it for identity. Like every scalar setter
        /// here, it does nothing when the new value equals the current one, so assigning the same
        /// value never marks the object as modified.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultProfileID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VaultProfileID
		{
			get
			{
				return this._VaultProfileID;
			}
			set
			{
				// The equality check comes before SendPropertyChanging so a no-op assignment
				// neither snapshots the entity nor counts as a change.
				if ((this._VaultProfileID != value))
				{
					this.SendPropertyChanging();
					this._VaultProfileID = value;
					this.SendPropertyChanged("VaultProfileID");
				}
			}
		}
		
		/// <summary>
		/// The setter does no length or null check. The 255-character limit and NOT NULL belong to
		/// the column and are enforced only when the change is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultProfileName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string VaultProfileName
		{
			get
			{
				return this._VaultProfileName;
			}
			set
			{
				if ((this._VaultProfileName != value))
				{
					this.SendPropertyChanging();
					this._VaultProfileName = value;
					this.SendPropertyChanged("VaultProfileName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string VaultName
		{
			get
			{
				return this._VaultName;
			}
			set
			{
				if ((this._VaultName != value))
				{
					this.SendPropertyChanging();
					this._VaultName = value;
					this.SendPropertyChanged("VaultName");
				}
			}
		}
		
		/// <summary>
		/// This column is VarChar, not NVarChar like the others, so it stores non-Unicode text.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IPAddress", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string IPAddress
		{
			get
			{
				return this._IPAddress;
			}
			set
			{
				if ((this._IPAddress != value))
				{
					this.SendPropertyChanging();
					this._IPAddress = value;
					this.SendPropertyChanged("IPAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Account", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Account
		{
			get
			{
				return this._Account;
			}
			set
			{
				if ((this._Account != value))
				{
					this.SendPropertyChanging();
					this._Account = value;
					this.SendPropertyChanged("Account");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Username", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Username
		{
			get
			{
				return this._Username;
			}
			set
			{
				if ((this._Username != value))
				{
					this.SendPropertyChanging();
					this._Username = value;
					this.SendPropertyChanged("Username");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other string columns, this one has no NOT NULL and no CanBeNull=false, so a
		/// null value is stored as a database null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="NVarChar(256)")]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}
		
		/// <summary>
		/// Both operands are Guid? and the comparison is lifted: null against null counts as equal
		/// and raises no events, while null against a value counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
				}
			}
		}
		
		/// <summary>
		/// A SQL Server datetime column only holds dates from 1753 onward, so an entity left at
		/// default(DateTime) (year 1) must have CreatedOn set before insert or the server rejects
		/// the value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
		public System.DateTime CreatedOn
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
		/// This is the foreign key to Company. For example, once profile.Company has been read
		/// (loaded) or assigned, setting profile.CompanyID to another id throws
		/// ForeignKeyReferenceAlreadyHasValueException; setting profile.Company = otherCompany
		/// succeeds and updates this key through the association setter.
		/// </summary>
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
					// The guard keeps the key and the loaded Company from disagreeing. Without it,
					// the key could point at one company while the reference holds another.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string VaultType
		{
			get
			{
				return this._VaultType;
			}
			set
			{
				if ((this._VaultType != value))
				{
					this.SendPropertyChanging();
					this._VaultType = value;
					this.SendPropertyChanged("VaultType");
				}
			}
		}
		
		/// <summary>
		/// This is a plain int with no range check, and new objects start at 0 until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedByRoleId", DbType="Int NOT NULL")]
		public int CreatedByRoleId
		{
			get
			{
				return this._CreatedByRoleId;
			}
			set
			{
				if ((this._CreatedByRoleId != value))
				{
					this.SendPropertyChanging();
					this._CreatedByRoleId = value;
					this.SendPropertyChanged("CreatedByRoleId");
				}
			}
		}
		
		/// <summary>
		/// ThisKey names this class's VaultProfileID, and OtherKey names the child's VaultProfileId
		/// member (different casing), matched on those members.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultProfile_User_VaultProfile", Storage="_User_VaultProfiles", ThisKey="VaultProfileID", OtherKey="VaultProfileId")]
		public EntitySet<User_VaultProfile> User_VaultProfiles
		{
			get
			{
				return this._User_VaultProfiles;
			}
			set
			{
				// Assign replaces the set's contents rather than the EntitySet object, so the
				// attach and detach callbacks wired in the constructor remain in effect.
				this._User_VaultProfiles.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultProfile_Appliance", Storage="_Appliances", ThisKey="VaultProfileID", OtherKey="VaultProfileId")]
		public EntitySet<Appliance> Appliances
		{
			get
			{
				return this._Appliances;
			}
			set
			{
				this._Appliances.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key. Assigning Company is the supported way
		/// to change CompanyID once the reference is in use.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Company_VaultProfile", Storage="_Company", ThisKey="CompanyID", OtherKey="CompanyID", IsForeignKey=true)]
		public Company Company
		{
			get
			{
				return this._Company.Entity;
			}
			set
			{
				// The old company is captured first so it can be unlinked after the reference is
				// cleared.
				Company previousValue = this._Company.Entity;
				// The setter runs when the value differs, or when the reference was never loaded
				// or assigned. For example, assigning null to a never-touched reference still runs
				// and marks it assigned.
				if (((previousValue != value) 
							|| (this._Company.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. Suppose the removal calls back
						// into this setter with null: previousValue is then null, value is null,
						// and HasLoadedOrAssignedValue is true, so the condition is false and the
						// call returns without recursing.
						this._Company.Entity = null;
						previousValue.VaultProfiles.Remove(this);
					}
					this._Company.Entity = value;
					if ((value != null))
					{
						// Adding to the new company's collection keeps its VaultProfiles in step
						// with this reference.
						value.VaultProfiles.Add(this);
						// The field is written directly because the CompanyID setter would now
						// throw, since _Company has just been assigned.
						this._CompanyID = value.CompanyID;
					}
					else
					{
						// With no company, the key drops to default(Guid) so it no longer names
						// the old company.
						this._CompanyID = default(System.Guid);
					}
					this.SendPropertyChanged("Company");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This raises only when something has subscribed. It is what lets a tracking context copy
		/// the original values before the first field write.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new argument object carries the changed property's name, unlike the shared, nameless
		/// one used for the changing event.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// This runs when a User_VaultProfile is added to this profile's set. It raises changing on
		/// the profile, then points the child's VaultProfile at this profile so the child's side
		/// matches.
		/// </summary>
		private void attach_User_VaultProfiles(User_VaultProfile entity)
		{
			this.SendPropertyChanging();
			entity.VaultProfile = this;
		}
		
		/// <summary>
		/// This runs on removal from the set and clears the child's VaultProfile reference, so the
		/// child no longer points at this profile.
		/// </summary>
		private void detach_User_VaultProfiles(User_VaultProfile entity)
		{
			this.SendPropertyChanging();
			entity.VaultProfile = null;
		}
		
		/// <summary>
		/// This is the same attach pattern for Appliances: adding an Appliance to the set makes its
		/// VaultProfile this profile.
		/// </summary>
		private void attach_Appliances(Appliance entity)
		{
			this.SendPropertyChanging();
			entity.VaultProfile = this;
		}
		
		/// <summary>
		/// Removing an Appliance from the set clears its VaultProfile reference.
		/// </summary>
		private void detach_Appliances(Appliance entity)
		{
			this.SendPropertyChanging();
			entity.VaultProfile = null;
		}
	}

	/// <summary>
	/// This is the unit of work for the listed tables. Queries run through its connection, and
	/// SubmitChanges writes every tracked insert, update and delete made through it.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="WebCC")]
	public class WebCCDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// This is static, so the attribute mapping is read once and shared by every context
		/// instance instead of being rebuilt per context.
		/// </summary>
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		/// <summary>
		/// The connection string comes from the application's settings, and the shared attribute
		/// mapping is used.
		/// </summary>
		public WebCCDataContext() : 
				base(global::TalviVel.UI.Shared.DataAccess.Properties.Settings.Default.WebCCConnectionString, mappingSource)
		{
		}

		/// <summary>
		/// The caller supplies the connection string, and the shared attribute mapping still
		/// applies.
		/// </summary>
		public WebCCDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// This uses a connection object the caller already holds, with the shared attribute
		/// mapping.
		/// </summary>
		public WebCCDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// The mappingSource parameter shadows the static field, so this overload maps with
		/// whatever source the caller passes, not the attribute-based one.
		/// </summary>
		public WebCCDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public WebCCDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

	    /// <summary>
	    /// Each table property below calls GetTable for its entity type, so queries built on it run
	    /// against this context and the objects they return are tracked by it.
	    /// </summary>
	    public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobEncryption> JobEncryptions
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobEncryption>();
			}
		}

	    public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobLastBackup> JobLastBackups
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobLastBackup>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobSource> JobSources
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobSource>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobSchedule> JobSchedules
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobSchedule>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobProcessingOption> JobProcessingOptions
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobProcessingOption>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobStatusLog> JobStatusLogs
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobStatusLog>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPresence> AgentPresences
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPresence>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPrivateData> AgentPrivateDatas
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPrivateData>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobType> JobTypes
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobType>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentLogsUpdated> AgentLogsUpdateds
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentLogsUpdated>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.UserAgent> UserAgents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.UserAgent>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobLogsUpdated> JobLogsUpdateds
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobLogsUpdated>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.FeatureOption> FeatureOptions
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.FeatureOption>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Credential> Credentials
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Credential>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentNotificationSetting> AgentNotificationSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentNotificationSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPluginSetting> AgentPluginSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentPluginSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBandwidthThrottlingSetting> AgentBandwidthThrottlingSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBandwidthThrottlingSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBehaviorSetting> AgentBehaviorSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBehaviorSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentFileLockManagerSetting> AgentFileLockManagerSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentFileLockManagerSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Setting> Settings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Setting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Environment> Environments
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Environment>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentGroup> AgentGroups
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentGroup>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentGroupAgent> AgentGroupAgents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentGroupAgent>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Agent> Agents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Agent>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentRetentionSetting> AgentRetentionSettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentRetentionSetting>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AmpServer> AmpServers
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AmpServer>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.CustomCommand> CustomCommands
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.CustomCommand>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.CustomCommandSchedule> CustomCommandSchedules
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.CustomCommandSchedule>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Job> Jobs
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Job>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.OSSuperType> OSSuperTypes
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.OSSuperType>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.CompanyPartial> CompanyPartials
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.CompanyPartial>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeEvent> AgentUpgradeEvents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeEvent>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.vCenterInventoryObject> vCenterInventoryObjects
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.vCenterInventoryObject>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgrade> AgentUpgrades
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgrade>();
			}
		}

		/// <summary>
		/// The property has the same name as its entity type, so inside this class the bare name
		/// means the property. The global:: qualified type name keeps the generic argument
		/// unambiguous.
		/// </summary>
		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.DefaultRetentions> DefaultRetentions
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.DefaultRetentions>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.VaultRegistration> VaultRegistrations
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.VaultRegistration>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Safeset> Safesets
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Safeset>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Notification> Notifications
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Notification>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.NotificationType> NotificationTypes
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.NotificationType>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.SiteConfigurationForWebCC> SiteConfigurationForWebCCs
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.SiteConfigurationForWebCC>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.CompanyAgentUpgrade> CompanyAgentUpgrades
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.CompanyAgentUpgrade>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.Toggle> Toggles
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.Toggle>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.UserForWebCC> UserForWebCCs
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.UserForWebCC>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.ScheduledDeletion> ScheduledDeletions
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.ScheduledDeletion>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeRebootNotification> AgentUpgradeRebootNotifications
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeRebootNotification>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeAvailableNotification> AgentUpgradeAvailableNotifications
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentUpgradeAvailableNotification>();
			}
		}

		/// <summary>
		/// Here too the property name equals the type name, and the fully qualified type avoids the
		/// clash.
		/// </summary>
		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBackupVerifySettings> AgentBackupVerifySettings
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.AgentBackupVerifySettings>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobEvent> JobEvents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobEvent>();
			}
		}

	    /// <summary>
	    /// The property takes the type's name (JobCompletionStatus), and the qualified generic
	    /// argument keeps the reference resolving to the type.
	    /// </summary>
	    public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobCompletionStatus> JobCompletionStatus
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobCompletionStatus>();
			}
		}

        /// <summary>
        /// JobStatus also shares its name with its entity type, resolved the same way through full
        /// qualification.
        /// </summary>
        public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobStatus> JobStatus
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobStatus>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.JobVerificationEvent> JobVerificationEvents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.JobVerificationEvent>();
			}
		}

		public global::System.Data.Linq.Table<global::TalviVel.UI.Shared.DataAccess.Linq.BackupVerificationEvent> BackupVerificationEvents
		{
			get
			{
				return this.GetTable<global::TalviVel.UI.Shared.DataAccess.Linq.BackupVerificationEvent>();
			}
		}
	}

	/// <summary>
	/// One row of dbo.AgentPresence per agent. Its primary key AgentID is also the foreign key to
	/// Agent.agentID, so an agent has at most one presence row. The other columns have default
	/// update checks, so a concurrent edit to any of them produces a change conflict on submit.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentPresence")]
	public class AgentPresence : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentID;
		
		private string _Url;
		
		private string _PublicKeyHash;
		
		/// <summary>
		/// The row stores a raw int, and the setter accepts any value.
		/// </summary>
		private int _Status;
		
		/// <summary>
		/// This is nullable, so a row can exist with no presence time recorded.
		/// </summary>
		private System.Nullable<System.DateTime> _LastPresent;
		
		private System.Guid _ProxyID;

		/// <summary>
		/// It holds the one Agent this presence belongs to. Its loaded or assigned state drives the
		/// guard in the AgentID setter.
		/// </summary>
		private EntityRef<global::TalviVel.UI.Shared.DataAccess.Linq.Agent> _Agent;

        public AgentPresence()
        {
            this._Agent = default(EntityRef<global::TalviVel.UI.Shared.DataAccess.Linq.Agent>);
        }

        /// <summary>
        /// Because the key is also the foreign key, it cannot be changed once Agent has been loaded
        /// or assigned. Change the Agent property instead, which copies agentID into this field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AgentID
		{
			get
			{
				return this._AgentID;
			}
			set
			{
				if ((this._AgentID != value))
				{
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentID = value;
					this.SendPropertyChanged("AgentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Url", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string Url
		{
			get
			{
				return this._Url;
			}
			set
			{
				if ((this._Url != value))
				{
					this.SendPropertyChanging();
					this._Url = value;
					this.SendPropertyChanged("Url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PublicKeyHash", DbType="VarChar(40)")]
		public string PublicKeyHash
		{
			get
			{
				return this._PublicKeyHash;
			}
			set
			{
				if ((this._PublicKeyHash != value))
				{
					this.SendPropertyChanging();
					this._PublicKeyHash = value;
					this.SendPropertyChanged("PublicKeyHash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="Int NOT NULL")]
		public int Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastPresent", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastPresent
		{
			get
			{
				return this._LastPresent;
			}
			set
			{
				// This is a lifted nullable comparison: null to null raises nothing, and a value
				// to null counts as a change.
				if ((this._LastPresent != value))
				{
					this.SendPropertyChanging();
					this._LastPresent = value;
					this.SendPropertyChanged("LastPresent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProxyID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProxyID
		{
			get
			{
				return this._ProxyID;
			}
			set
			{
				if ((this._ProxyID != value))
				{
					this.SendPropertyChanging();
					this._ProxyID = value;
					this.SendPropertyChanged("ProxyID");
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull makes setting Agent to null delete this row on SubmitChanges instead of
		/// trying to store a null key. DeleteRule only describes the foreign key if the schema is
		/// created from these mappings; it does not make the context delete rows itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPresence", Storage="_Agent", ThisKey="AgentID", OtherKey="agentID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public global::TalviVel.UI.Shared.DataAccess.Linq.Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				global::TalviVel.UI.Shared.DataAccess.Linq.Agent previousValue = this._Agent.Entity;
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						// The agent's side is a single reference, not a collection, so it is
						// cleared directly. It runs after _Agent.Entity is nulled, so a callback
						// into this setter finds no previous value and stops.
						previousValue.AgentPresence = null;
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						// The back-reference is set first, then the key is copied from the agent's
						// agentID member. The copy goes straight to the field, since the AgentID
						// setter would throw now that the reference is assigned.
						value.AgentPresence = this;
						this._AgentID = value.agentID;
					}
					else
					{
						// With no agent, the key falls to default(Guid), and DeleteOnNull
						// schedules the row's deletion on submit.
						this._AgentID = default(System.Guid);
					}
					this.SendPropertyChanged("Agent");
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

	/// <summary>
	/// One row of dbo.JobType with a composite key of AgentId and Name, so each agent has at most
	/// one row per name. For example, the same Name under two agents gives two rows, while a second
	/// row with the same agent and name collides on the key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobType")]
	public class JobType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentId;
		
		private string _Name;
		
		private string _DataSources;
		
		private string _Features;
		
		private string _CustomInfo;

		private EntityRef<global::TalviVel.UI.Shared.DataAccess.Linq.Agent> _Agent;

        public JobType()
        {
            this._Agent = default(EntityRef<global::TalviVel.UI.Shared.DataAccess.Linq.Agent>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AgentId
		{
			get
			{
				return this._AgentId;
			}
			set
			{
				if ((this._AgentId != value))
				{
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentId = value;
					this.SendPropertyChanged("AgentId");
				}
			}
		}
		
		/// <summary>
		/// Name is part of the key, but unlike AgentId it has no association guard, so the setter
		/// always accepts a new value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(80) NOT NULL", IsPrimaryKey=true, CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the update's WHERE clause. Because
		/// DataSources, Features and CustomInfo all have it, and the other two columns are the key,
		/// an update to a JobType row matches on key alone, and the last writer wins.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataSources", DbType="NVarChar(max)", UpdateCheck=UpdateCheck.Never)]
		public string DataSources
		{
			get
			{
				return this._DataSources;
			}
			set
			{
				if ((this._DataSources != value))
				{
					this.SendPropertyChanging();
					this._DataSources = value;
					this.SendPropertyChanged("DataSources");
				}
			}
		}
		
		/// <summary>
		/// This is excluded from concurrency checking in the same way as DataSources.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Features", DbType="NVarChar(max)", UpdateCheck=UpdateCheck.Never)]
		public string Features
		{
			get
			{
				return this._Features;
			}
			set
			{
				if ((this._Features != value))
				{
					this.SendPropertyChanging();
					this._Features = value;
					this.SendPropertyChanged("Features");
				}
			}
		}
		
		/// <summary>
		/// This is excluded from concurrency checking as well, so concurrent edits to it never
		/// raise a conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomInfo", DbType="NVarChar(max)", UpdateCheck=UpdateCheck.Never)]
		public string CustomInfo
		{
			get
			{
				return this._CustomInfo;
			}
			set
			{
				if ((this._CustomInfo != value))
				{
					this.SendPropertyChanging();
					this._CustomInfo = value;
					this.SendPropertyChanged("CustomInfo");
				}
			}
		}
		
		/// <summary>
		/// The agent owns many JobType rows through its JobTypes collection. DeleteOnNull means
		/// that clearing Agent, or removing the row from that collection if doing so sets Agent to
		/// null, deletes the row on submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_JobType", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public global::TalviVel.UI.Shared.DataAccess.Linq.Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				global::TalviVel.UI.Shared.DataAccess.Linq.Agent previousValue = this._Agent.Entity;
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						// The agent's side here is a collection, so the row is removed from the
						// old agent's JobTypes after the reference is cleared.
						previousValue.JobTypes.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						// The row is added to the new agent's collection, then agentID is copied
						// straight into the key field, since the AgentId setter would throw now
						// that the reference is assigned.
						value.JobTypes.Add(this);
						this._AgentId = value.agentID;
					}
					else
					{
						this._AgentId = default(System.Guid);
					}
					this.SendPropertyChanged("Agent");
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

	/// <summary>
	/// One row of dbo.AgentLogsUpdated per agent, holding a last-updated time. It has no
	/// association to Agent, so AgentID is a plain key with no reference to keep in step.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentLogsUpdated")]
	public class AgentLogsUpdated : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentID;
		
		private System.DateTime _LastUpdated;
        /// <summary>
        /// There are no associations, so there are no EntityRef or EntitySet fields to initialize.
        /// </summary>
        public AgentLogsUpdated()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AgentID
		{
			get
			{
				return this._AgentID;
			}
			set
			{
				// Unlike AgentPresence, there is no ForeignKeyReferenceAlreadyHasValueException
				// guard here, because no navigation reference exists.
				if ((this._AgentID != value))
				{
					this.SendPropertyChanging();
					this._AgentID = value;
					this.SendPropertyChanged("AgentID");
				}
			}
		}
		
		/// <summary>
		/// This is NOT NULL with the SQL Server datetime range, so a value left at
		/// default(DateTime) must be set before insert. Both columns use default update checks, so
		/// an update whose original LastUpdated no longer matches the stored one is reported as a
		/// change conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdated", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdated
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
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This raises the changing event with the shared, nameless arguments so a tracking context
		/// can copy the row's values before the first write.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// This reports which property changed, with a new argument object each time.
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
#pragma warning restore 1591
