/*
 * Maps one row of dbo.Agent to a LINQ to SQL entity whose column properties all use one setter
 * pattern: compare the new value with the stored field, and only on a difference raise
 * PropertyChanging, store the value, then raise PropertyChanged with the property's name. Single
 * related rows live in EntityRef fields and collections in EntitySet fields. The constructor wires
 * each EntitySet to an attach and a detach callback, so adding or removing a child also sets or
 * clears that child's Agent back-reference. One-to-one setters unlink the old partner, store the
 * new one and point it back at this agent. Associations match either on the Guid agentID or on the
 * database-generated AgentSurrogateID, so the two keys serve different related tables.
 */
namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// The TableAttribute binds the class to dbo.Agent, and only members carrying a ColumnAttribute
	/// or AssociationAttribute are mapped. Because the class implements INotifyPropertyChanging, a
	/// DataContext tracking it relies on the changing notification to keep the original values. A
	/// mapped property that is written without going through SendPropertyChanging can therefore be
	/// missed when the update is built. Each ColumnAttribute names its backing field through
	/// Storage, so LINQ to SQL reads and writes that field directly when it materializes a row,
	/// bypassing the setters and their events.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Agent")]
	public class Agent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One args instance is created once and shared by every SendPropertyChanging call.
		/// Changing notifications therefore allocate nothing but carry no usable property name;
		/// only PropertyChanged tells listeners which property moved.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the primary key. JobTypes, UserAgents, FeatureOptions, JobSchedules,
		/// AgentGroupAgents, CustomCommands, Jobs, AgentUpgradeEvents and vCenterInventoryObjects
		/// match their child rows against this value.
		/// </summary>
		private System.Guid _agentID;
		
		/// <summary>
		/// Filled by the database on insert. The settings references, AgentPluginSettings,
		/// Environments, AgentRetentionSettings, VaultRegistrations and AgentBackupVerifySettings
		/// match on this value, so on an agent not yet inserted it is 0 unless code has set it.
		/// </summary>
		private int _AgentSurrogateID;
		
		private string _agentName;
		
		private string _authKey;
		
		private string _certificate;
		
		private string _publicKeyHash;
		
		private string _systemName;
		
		private string _fqdn;
		
		private string _ipAddress;
		
		private string _user;
		
		private string _architecture;
		
		private string _osType;
		
		private string _osVersion;
		
		private short _osMajorVersion;
		
		private short _osMinorVersion;
		
		private string _agentVersion;
		
		private string _buildDate;
		
		private short _majorVersion;
		
		private short _minorVersion;
		
		private short _patchVersion;
		
		private int _buildVersion;
		
		private int _processID;
		
		private string _type;
		
		/// <summary>
		/// Nullable bit: true, false and null are three distinct stored states.
		/// </summary>
		private System.Nullable<bool> _runningAsSystem;
		
		private System.Nullable<System.DateTime> _lastUpdate;
		
		private System.Nullable<int> _failedBackups;
		
		private System.Nullable<int> _cancelledBackups;
		
		private System.Nullable<int> _backupWithWarnings;
		
		/// <summary>
		/// NOT NULL counter, unlike failedBackups, cancelledBackups and backupWithWarnings, so it
		/// starts at 0 rather than null on a new instance.
		/// </summary>
		private int _missedBackups;
		
		private System.Nullable<System.DateTime> _missedBackupsLastUpdate;
		
		private int _backupWithErrors;
		
		private int _successfulBackups;
		
		private System.Nullable<int> _numberOfJobs;
		
		private string _description;
		
		private int _successfulDeferredBackups;
		
		private int _deferredWithErrors;
		
		private int _deferredWithWarnings;
		
		private int _numberOfDeferredJobs;
		
		private string _AgentMode;
		
		private bool _SingleJobOnly;

		private bool _NameModified;

		/// <summary>
		/// Nullable byte matching TinyInt, so a stored value lies in 0 to 255 or is null.
		/// </summary>
		private System.Nullable<byte> _ServicePriority;

		private System.Nullable<System.DateTime> _LastCacheUpdate;
		
		private bool _ForceExpiry;
		
		private string _Signature;

		private System.Nullable<bool> _IsSchedulerEnabled;
		
		private bool _IsDeleted;
		
		private bool _IsRebootRequired;
		
		private System.Guid _companyID;

		private System.Nullable<bool> _IsAutoUpgradeEnabled;

		private System.Nullable<System.DateTimeOffset> _LastAdHocUpgradeTime;

		private System.Nullable<System.DateTimeOffset> _LastUpgradeEventTime;

		private string _UpgradeStatus;

		private bool _AdHocUpgradeStarted;

		private System.Nullable<double> _HighestSkippedRate;

		private System.Nullable<System.DateTime> _LastBackupStatusOfHighestSkippedRate;

		private string _AgentVaultCertStatus;

		private string _AgentVSphereCertStatus;
		
		/// <summary>
		/// Holds at most one related AgentPresence. While it is still the default struct it reports
		/// HasLoadedOrAssignedValue false, which the AgentPresence setter checks.
		/// </summary>
		private EntityRef<AgentPresence> _AgentPresence;
		
		/// <summary>
		/// This and the other EntitySet fields get their attach and detach callbacks only in the
		/// constructor. Replacing a field with a new EntitySet would drop the callbacks, and
		/// children would stop getting their Agent back-reference.
		/// </summary>
		private EntitySet<JobType> _JobTypes;
		
		private EntitySet<UserAgent> _UserAgents;
		
		private EntitySet<FeatureOption> _FeatureOptions;
		
		private EntityRef<AgentNotificationSetting> _AgentNotificationSetting;
		
		private EntitySet<AgentPluginSetting> _AgentPluginSettings;
		
		private EntityRef<AgentBandwidthThrottlingSetting> _AgentBandwidthThrottlingSetting;
		
		private EntityRef<AgentBehaviorSetting> _AgentBehaviorSetting;
		
		private EntityRef<AgentFileLockManagerSetting> _AgentFileLockManagerSetting;
		
		private EntitySet<JobSchedule> _JobSchedules;
		
		private EntityRef<AgentPrivateData> _AgentPrivateData;
		
		private EntitySet<AgentGroupAgent> _AgentGroupAgents;
		
		private EntitySet<Environment> _Environments;
		
		private EntitySet<AgentRetentionSetting> _AgentRetentionSettings;
		
		private EntitySet<CustomCommand> _CustomCommands;
		
		private EntitySet<Job> _Jobs;
		
		private EntitySet<AgentUpgradeEvent> _AgentUpgradeEvents;
		
		private EntitySet<vCenterInventoryObject> _vCenterInventoryObjects;
		
		private EntitySet<VaultRegistration> _VaultRegistrations;
		
		private EntitySet<AgentBackupVerifySettings> _AgentBackupVerifySettings;

		/// <summary>
		/// Initializes only the relationship holders. Column fields keep their CLR defaults: null
		/// strings, zero numbers, false and null nullables. The NOT NULL string columns agentName,
		/// systemName, architecture, osType, agentVersion, buildDate, AgentMode and UpgradeStatus
		/// therefore have to be set before the agent is inserted, or the insert fails.
		/// </summary>
		public Agent()
		{
			// default(EntityRef) holds no entity and is neither loaded nor assigned. That is what
			// lets the first AgentPresence assignment go through even when the assigned value is
			// null.
			this._AgentPresence = default(EntityRef<AgentPresence>);
			// The callbacks run whenever an entity is added to or removed from the set, including
			// through Assign. This is how each child's Agent property stays in step with the
			// collection it sits in.
			this._JobTypes = new EntitySet<JobType>(new Action<JobType>(this.attach_JobTypes), new Action<JobType>(this.detach_JobTypes));
			this._UserAgents = new EntitySet<UserAgent>(new Action<UserAgent>(this.attach_UserAgents), new Action<UserAgent>(this.detach_UserAgents));
			this._FeatureOptions = new EntitySet<FeatureOption>(new Action<FeatureOption>(this.attach_FeatureOptions), new Action<FeatureOption>(this.detach_FeatureOptions));
			this._AgentNotificationSetting = default(EntityRef<AgentNotificationSetting>);
			this._AgentPluginSettings = new EntitySet<AgentPluginSetting>(new Action<AgentPluginSetting>(this.attach_AgentPluginSettings), new Action<AgentPluginSetting>(this.detach_AgentPluginSettings));
			this._AgentBandwidthThrottlingSetting = default(EntityRef<AgentBandwidthThrottlingSetting>);
			this._AgentBehaviorSetting = default(EntityRef<AgentBehaviorSetting>);
			this._AgentFileLockManagerSetting = default(EntityRef<AgentFileLockManagerSetting>);
			this._JobSchedules = new EntitySet<JobSchedule>(new Action<JobSchedule>(this.attach_JobSchedules), new Action<JobSchedule>(this.detach_JobSchedules));
			this._AgentPrivateData = default(EntityRef<AgentPrivateData>);
			this._AgentGroupAgents = new EntitySet<AgentGroupAgent>(new Action<AgentGroupAgent>(this.attach_AgentGroupAgents), new Action<AgentGroupAgent>(this.detach_AgentGroupAgents));
			this._Environments = new EntitySet<Environment>(new Action<Environment>(this.attach_Environments), new Action<Environment>(this.detach_Environments));
			this._AgentRetentionSettings = new EntitySet<AgentRetentionSetting>(new Action<AgentRetentionSetting>(this.attach_AgentRetentionSettings), new Action<AgentRetentionSetting>(this.detach_AgentRetentionSettings));
			this._CustomCommands = new EntitySet<CustomCommand>(new Action<CustomCommand>(this.attach_CustomCommands), new Action<CustomCommand>(this.detach_CustomCommands));
			this._Jobs = new EntitySet<Job>(new Action<Job>(this.attach_Jobs), new Action<Job>(this.detach_Jobs));
			this._AgentUpgradeEvents = new EntitySet<AgentUpgradeEvent>(new Action<AgentUpgradeEvent>(this.attach_AgentUpgradeEvents), new Action<AgentUpgradeEvent>(this.detach_AgentUpgradeEvents));
			this._vCenterInventoryObjects = new EntitySet<vCenterInventoryObject>(new Action<vCenterInventoryObject>(this.attach_vCenterInventoryObjects), new Action<vCenterInventoryObject>(this.detach_vCenterInventoryObjects));
			this._VaultRegistrations = new EntitySet<VaultRegistration>(new Action<VaultRegistration>(this.attach_VaultRegistrations), new Action<VaultRegistration>(this.detach_VaultRegistrations));
			this._AgentBackupVerifySettings = new EntitySet<AgentBackupVerifySettings>(new Action<AgentBackupVerifySettings>(this.attach_AgentBackupVerifySettings), new Action<AgentBackupVerifySettings>(this.detach_AgentBackupVerifySettings));
		}
		
		/// <summary>
		/// Primary key, matched by nine child collections. A new value changes which child rows
		/// those sets correspond to; the setter itself only compares, notifies and stores.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_agentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid agentID
		{
			get
			{
				return this._agentID;
			}
			set
			{
				// Guid != compares the 16-byte value, so assigning an equal Guid raises no events
				// and leaves the entity unmodified.
				if ((this._agentID != value))
				{
					// Changing is raised before the field is written, so a listener still sees the
					// old value; Changed follows only after the write.
					this.SendPropertyChanging();
					this._agentID = value;
					this.SendPropertyChanged("agentID");
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated keeps this column out of the INSERT. AutoSync.Always makes LINQ to SQL
		/// read it back into _AgentSurrogateID after inserts and updates, through the Storage field
		/// rather than this setter. A value assigned here does not decide what the database stores.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int AgentSurrogateID
		{
			get
			{
				return this._AgentSurrogateID;
			}
			set
			{
				if ((this._AgentSurrogateID != value))
				{
					this.SendPropertyChanging();
					this._AgentSurrogateID = value;
					this.SendPropertyChanged("AgentSurrogateID");
				}
			}
		}
		
		/// <summary>
		/// The setter accepts any length and null. A value over 70 characters, or a null, reaching
		/// SubmitChanges is refused by the database rather than here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_agentName", DbType="NVarChar(70) NOT NULL", CanBeNull=false)]
		public string agentName
		{
			get
			{
				return this._agentName;
			}
			set
			{
				// string != compares contents, not references. Setting "Agent1" over an equal but
				// separate "Agent1" instance raises nothing, while "agent1" over "Agent1" raises
				// both events, because the comparison is case-sensitive ordinal.
				if ((this._agentName != value))
				{
					this.SendPropertyChanging();
					this._agentName = value;
					this.SendPropertyChanged("agentName");
				}
			}
		}
		
		/// <summary>
		/// Nullable VarChar(256). Like the other string columns, the setter neither trims nor
		/// validates, so the stored text is exactly what was assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_authKey", DbType="VarChar(256)")]
		public string authKey
		{
			get
			{
				return this._authKey;
			}
			set
			{
				if ((this._authKey != value))
				{
					this.SendPropertyChanging();
					this._authKey = value;
					this.SendPropertyChanged("authKey");
				}
			}
		}
		
		/// <summary>
		/// The 2048-character limit is enforced only by the column, so an over-long value surfaces
		/// as a failure at submit time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_certificate", DbType="VarChar(2048)")]
		public string certificate
		{
			get
			{
				return this._certificate;
			}
			set
			{
				if ((this._certificate != value))
				{
					this.SendPropertyChanging();
					this._certificate = value;
					this.SendPropertyChanged("certificate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_publicKeyHash", DbType="VarChar(50)")]
		public string publicKeyHash
		{
			get
			{
				return this._publicKeyHash;
			}
			set
			{
				if ((this._publicKeyHash != value))
				{
					this.SendPropertyChanging();
					this._publicKeyHash = value;
					this.SendPropertyChanged("publicKeyHash");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL. A new Agent starts with null here and must be given a value before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_systemName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string systemName
		{
			get
			{
				return this._systemName;
			}
			set
			{
				if ((this._systemName != value))
				{
					this.SendPropertyChanging();
					this._systemName = value;
					this.SendPropertyChanged("systemName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fqdn", DbType="NVarChar(64)")]
		public string fqdn
		{
			get
			{
				return this._fqdn;
			}
			set
			{
				if ((this._fqdn != value))
				{
					this.SendPropertyChanging();
					this._fqdn = value;
					this.SendPropertyChanged("fqdn");
				}
			}
		}
		
		/// <summary>
		/// VarChar(15) is exactly the length of the longest dotted IPv4 text, 255.255.255.255. The
		/// column is non-Unicode, unlike the NVarChar name columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ipAddress", DbType="VarChar(15)")]
		public string ipAddress
		{
			get
			{
				return this._ipAddress;
			}
			set
			{
				if ((this._ipAddress != value))
				{
					this.SendPropertyChanging();
					this._ipAddress = value;
					this.SendPropertyChanged("ipAddress");
				}
			}
		}
		
		/// <summary>
		/// The column name is bracketed because USER is a reserved word in T-SQL. The property
		/// keeps the bare name user.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[user]", Storage="_user", DbType="NVarChar(50)")]
		public string user
		{
			get
			{
				return this._user;
			}
			set
			{
				if ((this._user != value))
				{
					this.SendPropertyChanging();
					this._user = value;
					this.SendPropertyChanged("user");
				}
			}
		}
		
		/// <summary>
		/// Non-Unicode VarChar(20) and NOT NULL, so this must be set on a new agent before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_architecture", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string architecture
		{
			get
			{
				return this._architecture;
			}
			set
			{
				if ((this._architecture != value))
				{
					this.SendPropertyChanging();
					this._architecture = value;
					this.SendPropertyChanged("architecture");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_osType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string osType
		{
			get
			{
				return this._osType;
			}
			set
			{
				if ((this._osType != value))
				{
					this.SendPropertyChanging();
					this._osType = value;
					this.SendPropertyChanged("osType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_osVersion", DbType="NVarChar(50)")]
		public string osVersion
		{
			get
			{
				return this._osVersion;
			}
			set
			{
				if ((this._osVersion != value))
				{
					this.SendPropertyChanging();
					this._osVersion = value;
					this.SendPropertyChanged("osVersion");
				}
			}
		}
		
		/// <summary>
		/// short matches SmallInt, range -32768 to 32767. An int only reaches this through an
		/// explicit cast, which in an unchecked context wraps: (short)40000 becomes -25536.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_osMajorVersion", DbType="SmallInt NOT NULL")]
		public short osMajorVersion
		{
			get
			{
				return this._osMajorVersion;
			}
			set
			{
				if ((this._osMajorVersion != value))
				{
					this.SendPropertyChanging();
					this._osMajorVersion = value;
					this.SendPropertyChanged("osMajorVersion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_osMinorVersion", DbType="SmallInt NOT NULL")]
		public short osMinorVersion
		{
			get
			{
				return this._osMinorVersion;
			}
			set
			{
				if ((this._osMinorVersion != value))
				{
					this.SendPropertyChanging();
					this._osMinorVersion = value;
					this.SendPropertyChanged("osMinorVersion");
				}
			}
		}
		
		/// <summary>
		/// Stored as text independently of majorVersion, minorVersion, patchVersion and
		/// buildVersion. Nothing in this class keeps the string and the numeric parts in agreement.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_agentVersion", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string agentVersion
		{
			get
			{
				return this._agentVersion;
			}
			set
			{
				if ((this._agentVersion != value))
				{
					this.SendPropertyChanging();
					this._agentVersion = value;
					this.SendPropertyChanged("agentVersion");
				}
			}
		}
		
		/// <summary>
		/// Build date is kept as NVarChar(20) text, not a DateTime. Comparisons on it are string
		/// comparisons, and no format is enforced here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_buildDate", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string buildDate
		{
			get
			{
				return this._buildDate;
			}
			set
			{
				if ((this._buildDate != value))
				{
					this.SendPropertyChanging();
					this._buildDate = value;
					this.SendPropertyChanged("buildDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_majorVersion", DbType="SmallInt NOT NULL")]
		public short majorVersion
		{
			get
			{
				return this._majorVersion;
			}
			set
			{
				if ((this._majorVersion != value))
				{
					this.SendPropertyChanging();
					this._majorVersion = value;
					this.SendPropertyChanged("majorVersion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_minorVersion", DbType="SmallInt NOT NULL")]
		public short minorVersion
		{
			get
			{
				return this._minorVersion;
			}
			set
			{
				if ((this._minorVersion != value))
				{
					this.SendPropertyChanging();
					this._minorVersion = value;
					this.SendPropertyChanged("minorVersion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_patchVersion", DbType="SmallInt NOT NULL")]
		public short patchVersion
		{
			get
			{
				return this._patchVersion;
			}
			set
			{
				if ((this._patchVersion != value))
				{
					this.SendPropertyChanging();
					this._patchVersion = value;
					this.SendPropertyChanged("patchVersion");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other version parts this is an int, so it can exceed the SmallInt range that
		/// major, minor and patch are limited to.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_buildVersion", DbType="Int NOT NULL")]
		public int buildVersion
		{
			get
			{
				return this._buildVersion;
			}
			set
			{
				if ((this._buildVersion != value))
				{
					this.SendPropertyChanging();
					this._buildVersion = value;
					this.SendPropertyChanged("buildVersion");
				}
			}
		}
		
		/// <summary>
		/// Plain NOT NULL int. A new instance holds 0 until it is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_processID", DbType="Int NOT NULL")]
		public int processID
		{
			get
			{
				return this._processID;
			}
			set
			{
				if ((this._processID != value))
				{
					this.SendPropertyChanging();
					this._processID = value;
					this.SendPropertyChanged("processID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", DbType="NVarChar(50)")]
		public string type
		{
			get
			{
				return this._type;
			}
			set
			{
				if ((this._type != value))
				{
					this.SendPropertyChanging();
					this._type = value;
					this.SendPropertyChanged("type");
				}
			}
		}
		
		/// <summary>
		/// Lifted != treats null and false as different values, so changing null to false raises
		/// both events and marks the column as changed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_runningAsSystem", DbType="Bit")]
		public System.Nullable<bool> runningAsSystem
		{
			get
			{
				return this._runningAsSystem;
			}
			set
			{
				if ((this._runningAsSystem != value))
				{
					this.SendPropertyChanging();
					this._runningAsSystem = value;
					this.SendPropertyChanged("runningAsSystem");
				}
			}
		}
		
		/// <summary>
		/// DateTime equality compares ticks only and ignores Kind. Assigning a UTC value with the
		/// same ticks over a local one counts as no change, and the stored Kind stays as it was.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastUpdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> lastUpdate
		{
			get
			{
				return this._lastUpdate;
			}
			set
			{
				if ((this._lastUpdate != value))
				{
					this.SendPropertyChanging();
					this._lastUpdate = value;
					this.SendPropertyChanged("lastUpdate");
				}
			}
		}
		
		/// <summary>
		/// Null is distinct from 0 here. Assigning 0 over null raises both events and writes 0,
		/// whereas assigning null over null does nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_failedBackups", DbType="Int")]
		public System.Nullable<int> failedBackups
		{
			get
			{
				return this._failedBackups;
			}
			set
			{
				if ((this._failedBackups != value))
				{
					this.SendPropertyChanging();
					this._failedBackups = value;
					this.SendPropertyChanged("failedBackups");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cancelledBackups", DbType="Int")]
		public System.Nullable<int> cancelledBackups
		{
			get
			{
				return this._cancelledBackups;
			}
			set
			{
				if ((this._cancelledBackups != value))
				{
					this.SendPropertyChanging();
					this._cancelledBackups = value;
					this.SendPropertyChanged("cancelledBackups");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backupWithWarnings", DbType="Int")]
		public System.Nullable<int> backupWithWarnings
		{
			get
			{
				return this._backupWithWarnings;
			}
			set
			{
				if ((this._backupWithWarnings != value))
				{
					this.SendPropertyChanging();
					this._backupWithWarnings = value;
					this.SendPropertyChanged("backupWithWarnings");
				}
			}
		}
		
		/// <summary>
		/// The setter does not touch missedBackupsLastUpdate. Code that wants the count and its
		/// timestamp to agree sets both.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_missedBackups", DbType="Int NOT NULL")]
		public int missedBackups
		{
			get
			{
				return this._missedBackups;
			}
			set
			{
				if ((this._missedBackups != value))
				{
					this.SendPropertyChanging();
					this._missedBackups = value;
					this.SendPropertyChanged("missedBackups");
				}
			}
		}
		
		/// <summary>
		/// Nullable timestamp, independent of missedBackups; null and any DateTime compare as
		/// different.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_missedBackupsLastUpdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> missedBackupsLastUpdate
		{
			get
			{
				return this._missedBackupsLastUpdate;
			}
			set
			{
				if ((this._missedBackupsLastUpdate != value))
				{
					this.SendPropertyChanging();
					this._missedBackupsLastUpdate = value;
					this.SendPropertyChanged("missedBackupsLastUpdate");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int counter. Unlike backupWithWarnings it can never hold null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backupWithErrors", DbType="Int NOT NULL")]
		public int backupWithErrors
		{
			get
			{
				return this._backupWithErrors;
			}
			set
			{
				if ((this._backupWithErrors != value))
				{
					this.SendPropertyChanging();
					this._backupWithErrors = value;
					this.SendPropertyChanged("backupWithErrors");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_successfulBackups", DbType="Int NOT NULL")]
		public int successfulBackups
		{
			get
			{
				return this._successfulBackups;
			}
			set
			{
				if ((this._successfulBackups != value))
				{
					this.SendPropertyChanging();
					this._successfulBackups = value;
					this.SendPropertyChanged("successfulBackups");
				}
			}
		}
		
		/// <summary>
		/// Stored value only. Nothing here derives it from the Jobs set, so it reflects whatever
		/// was last assigned or loaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberOfJobs", DbType="Int")]
		public System.Nullable<int> numberOfJobs
		{
			get
			{
				return this._numberOfJobs;
			}
			set
			{
				if ((this._numberOfJobs != value))
				{
					this.SendPropertyChanging();
					this._numberOfJobs = value;
					this.SendPropertyChanged("numberOfJobs");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="NVarChar(255)")]
		public string description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("description");
				}
			}
		}
		
		/// <summary>
		/// The deferred counters successfulDeferredBackups, deferredWithErrors,
		/// deferredWithWarnings and numberOfDeferredJobs are all NOT NULL ints. They are kept
		/// separately from the non-deferred counters, and none is computed from another.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_successfulDeferredBackups", DbType="Int NOT NULL")]
		public int successfulDeferredBackups
		{
			get
			{
				return this._successfulDeferredBackups;
			}
			set
			{
				if ((this._successfulDeferredBackups != value))
				{
					this.SendPropertyChanging();
					this._successfulDeferredBackups = value;
					this.SendPropertyChanged("successfulDeferredBackups");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deferredWithErrors", DbType="Int NOT NULL")]
		public int deferredWithErrors
		{
			get
			{
				return this._deferredWithErrors;
			}
			set
			{
				if ((this._deferredWithErrors != value))
				{
					this.SendPropertyChanging();
					this._deferredWithErrors = value;
					this.SendPropertyChanged("deferredWithErrors");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deferredWithWarnings", DbType="Int NOT NULL")]
		public int deferredWithWarnings
		{
			get
			{
				return this._deferredWithWarnings;
			}
			set
			{
				if ((this._deferredWithWarnings != value))
				{
					this.SendPropertyChanging();
					this._deferredWithWarnings = value;
					this.SendPropertyChanged("deferredWithWarnings");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberOfDeferredJobs", DbType="Int NOT NULL")]
		public int numberOfDeferredJobs
		{
			get
			{
				return this._numberOfDeferredJobs;
			}
			set
			{
				if ((this._numberOfDeferredJobs != value))
				{
					this.SendPropertyChanging();
					this._numberOfDeferredJobs = value;
					this.SendPropertyChanged("numberOfDeferredJobs");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL VarChar(20). The setter accepts any string, so allowed values are enforced, if
		/// at all, outside this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentMode", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string AgentMode
		{
			get
			{
				return this._AgentMode;
			}
			set
			{
				if ((this._AgentMode != value))
				{
					this.SendPropertyChanging();
					this._AgentMode = value;
					this.SendPropertyChanged("AgentMode");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable bit, so the property is a plain bool that starts false on a new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SingleJobOnly", DbType="Bit NOT NULL")]
		public bool SingleJobOnly
		{
			get
			{
				return this._SingleJobOnly;
			}
			set
			{
				if ((this._SingleJobOnly != value))
				{
					this.SendPropertyChanging();
					this._SingleJobOnly = value;
					this.SendPropertyChanged("SingleJobOnly");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameModified", DbType="Bit NOT NULL")]
		public bool NameModified
		{
			get
			{
				return this._NameModified;
			}
			set
			{
				if ((this._NameModified != value))
				{
					this.SendPropertyChanging();
					this._NameModified = value;
					this.SendPropertyChanged("NameModified");
				}
			}
		}
		
		/// <summary>
		/// Nullable TinyInt: null, or 0 to 255, with no further range checks in the setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServicePriority", DbType="TinyInt")]
		public System.Nullable<byte> ServicePriority
		{
			get
			{
				return this._ServicePriority;
			}
			set
			{
				if ((this._ServicePriority != value))
				{
					this.SendPropertyChanging();
					this._ServicePriority = value;
					this.SendPropertyChanged("ServicePriority");
				}
			}
		}
		
		/// <summary>
		/// Nullable DateTime compared by ticks. Setting the same instant again raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastCacheUpdate
		{
			get
			{
				return this._LastCacheUpdate;
			}
			set
			{
				if ((this._LastCacheUpdate != value))
				{
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
				}
			}
		}
		
		/// <summary>
		/// Plain NOT NULL flag. The setter only stores it, with no link to LastCacheUpdate or any
		/// other member.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ForceExpiry", DbType="Bit NOT NULL")]
		public bool ForceExpiry
		{
			get
			{
				return this._ForceExpiry;
			}
			set
			{
				if ((this._ForceExpiry != value))
				{
					this.SendPropertyChanging();
					this._ForceExpiry = value;
					this.SendPropertyChanged("ForceExpiry");
				}
			}
		}
		
		/// <summary>
		/// Limited to 120 non-Unicode characters by the column; the setter performs no check on
		/// length or content.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Signature", DbType="VarChar(120)")]
		public string Signature
		{
			get
			{
				return this._Signature;
			}
			set
			{
				if ((this._Signature != value))
				{
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
				}
			}
		}
		
		/// <summary>
		/// Nullable bit. null, true and false are distinct, so the scheduler state has three stored
		/// values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSchedulerEnabled", DbType="Bit")]
		public System.Nullable<bool> IsSchedulerEnabled
		{
			get
			{
				return this._IsSchedulerEnabled;
			}
			set
			{
				if ((this._IsSchedulerEnabled != value))
				{
					this.SendPropertyChanging();
					this._IsSchedulerEnabled = value;
					this.SendPropertyChanged("IsSchedulerEnabled");
				}
			}
		}
		
		/// <summary>
		/// Stored flag only. Nothing in this class filters deleted agents out or blocks changes to
		/// them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDeleted", DbType="Bit NOT NULL")]
		public bool IsDeleted
		{
			get
			{
				return this._IsDeleted;
			}
			set
			{
				if ((this._IsDeleted != value))
				{
					this.SendPropertyChanging();
					this._IsDeleted = value;
					this.SendPropertyChanged("IsDeleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRebootRequired", DbType="bit")]
		public bool IsRebootRequired
		{
			get
			{
				return this._IsRebootRequired;
			}
			set
			{
				if ((this._IsRebootRequired != value))
				{
					this.SendPropertyChanging();
					this._IsRebootRequired = value;
					this.SendPropertyChanged("IsRebootRequired");
				}
			}
		}
		
		/// <summary>
		/// Plain Guid column with no association declared in this class; the setter only compares,
		/// notifies and stores.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_companyID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid companyID
		{
			get
			{
				return this._companyID;
			}
			set
			{
				if ((this._companyID != value))
				{
					this.SendPropertyChanging();
					this._companyID = value;
					this.SendPropertyChanged("companyID");
				}
			}
		}
		
		/// <summary>
		/// Nullable bit, so auto-upgrade has three states, and null to false counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsAutoUpgradeEnabled", DbType="bit")]
		public System.Nullable<bool> IsAutoUpgradeEnabled
		{
			get
			{
				return this._IsAutoUpgradeEnabled;
			}
			set
			{
				if ((this._IsAutoUpgradeEnabled != value))
				{
					this.SendPropertyChanging();
					this._IsAutoUpgradeEnabled = value;
					this.SendPropertyChanged("IsAutoUpgradeEnabled");
				}
			}
		}
		
		/// <summary>
		/// DateTimeOffset equality compares the UTC instant. Assigning 12:00+02:00 over 10:00+00:00
		/// is treated as no change, so the stored offset stays +00:00.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastAdHocUpgradeTime", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> LastAdHocUpgradeTime
		{
			get
			{
				return this._LastAdHocUpgradeTime;
			}
			set
			{
				if ((this._LastAdHocUpgradeTime != value))
				{
					this.SendPropertyChanging();
					this._LastAdHocUpgradeTime = value;
					this.SendPropertyChanged("LastAdHocUpgradeTime");
				}
			}
		}
		
		/// <summary>
		/// Same instant-based comparison as LastAdHocUpgradeTime: a value differing only in offset
		/// is not written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpgradeEventTime", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> LastUpgradeEventTime
		{
			get
			{
				return this._LastUpgradeEventTime;
			}
			set
			{
				if ((this._LastUpgradeEventTime != value))
				{
					this.SendPropertyChanging();
					this._LastUpgradeEventTime = value;
					this.SendPropertyChanged("LastUpgradeEventTime");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL NVarChar(16), so any status text longer than 16 characters fails at submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpgradeStatus", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string UpgradeStatus
		{
			get
			{
				return this._UpgradeStatus;
			}
			set
			{
				if ((this._UpgradeStatus != value))
				{
					this.SendPropertyChanging();
					this._UpgradeStatus = value;
					this.SendPropertyChanged("UpgradeStatus");
				}
			}
		}
		
		/// <summary>
		/// Independent of LastAdHocUpgradeTime and UpgradeStatus. Setting one never changes the
		/// others.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AdHocUpgradeStarted", DbType="Bit NOT NULL")]
		public bool AdHocUpgradeStarted
		{
			get
			{
				return this._AdHocUpgradeStarted;
			}
			set
			{
				if ((this._AdHocUpgradeStarted != value))
				{
					this.SendPropertyChanging();
					this._AdHocUpgradeStarted = value;
					this.SendPropertyChanged("AdHocUpgradeStarted");
				}
			}
		}
		
		/// <summary>
		/// Nullable double. Because NaN != NaN is true, assigning NaN over a stored NaN raises both
		/// events every time, unlike any ordinary number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HighestSkippedRate", DbType="float")]
		public System.Nullable<double> HighestSkippedRate
		{
			get
			{
				return this._HighestSkippedRate;
			}
			set
			{
				if ((this._HighestSkippedRate != value))
				{
					this.SendPropertyChanging();
					this._HighestSkippedRate = value;
					this.SendPropertyChanged("HighestSkippedRate");
				}
			}
		}
		
		/// <summary>
		/// Not updated by the HighestSkippedRate setter; the two columns are assigned separately.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastBackupStatusOfHighestSkippedRate", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastBackupStatusOfHighestSkippedRate
		{
			get
			{
				return this._LastBackupStatusOfHighestSkippedRate;
			}
			set
			{
				if ((this._LastBackupStatusOfHighestSkippedRate != value))
				{
					this.SendPropertyChanging();
					this._LastBackupStatusOfHighestSkippedRate = value;
					this.SendPropertyChanged("LastBackupStatusOfHighestSkippedRate");
				}
			}
		}
		
		/// <summary>
		/// Nullable VARCHAR(50); null and text compare as different, so clearing the status raises
		/// both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentVaultCertStatus", DbType="VARCHAR(50)")]
		public string AgentVaultCertStatus
		{
			get
			{
				return this._AgentVaultCertStatus;
			}
			set
			{
				if ((this._AgentVaultCertStatus != value))
				{
					this.SendPropertyChanging();
					this._AgentVaultCertStatus = value;
					this.SendPropertyChanged("AgentVaultCertStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentVSphereCertStatus", DbType="VARCHAR(50)")]
		public string AgentVSphereCertStatus
		{
			get
			{
				return this._AgentVSphereCertStatus;
			}
			set
			{
				if ((this._AgentVSphereCertStatus != value))
				{
					this.SendPropertyChanging();
					this._AgentVSphereCertStatus = value;
					this.SendPropertyChanged("AgentVSphereCertStatus");
				}
			}
		}
		
		/// <summary>
		/// IsForeignKey=false with IsUnique: the key lives on AgentPresence.AgentID, which is
		/// matched to this agentID, and at most one such row belongs to the agent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPresence", Storage="_AgentPresence", ThisKey="agentID", OtherKey="AgentID", IsUnique=true, IsForeignKey=false)]
		public AgentPresence AgentPresence
		{
			get
			{
				// Reading Entity can trigger a deferred load of the related row when the owning
				// DataContext allows deferred loading.
				return this._AgentPresence.Entity;
			}
			set
			{
				AgentPresence previousValue = this._AgentPresence.Entity;
				// The second test forces the first assignment through even when both old and new
				// values are null. The reference then counts as assigned, and later reads return
				// it instead of loading from the database.
				if (((previousValue != value) 
							|| (this._AgentPresence.HasLoadedOrAssignedValue == false)))
				{
					// Notified before either end is touched, so the tracker records the state
					// prior to unlinking.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// This end is emptied before previousValue.Agent is cleared. If the other
						// entity's setter looks back at this property during that call, it finds
						// the link already cut.
						this._AgentPresence.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentPresence.Entity = value;
					if ((value != null))
					{
						// Pointing the new partner back at this agent keeps both ends consistent.
						// With value null, the old partner is only unlinked.
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentPresence");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_JobType", Storage="_JobTypes", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<JobType> JobTypes
		{
			get
			{
				return this._JobTypes;
			}
			set
			{
				// Assign replaces the set's contents with the given entities. Each removal runs
				// detach_JobTypes and each addition runs attach_JobTypes, so back-references
				// follow the new contents.
				this._JobTypes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_UserAgent", Storage="_UserAgents", ThisKey="agentID", OtherKey="AgentID")]
		public EntitySet<UserAgent> UserAgents
		{
			get
			{
				return this._UserAgents;
			}
			set
			{
				this._UserAgents.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_FeatureOption", Storage="_FeatureOptions", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<FeatureOption> FeatureOptions
		{
			get
			{
				return this._FeatureOptions;
			}
			set
			{
				this._FeatureOptions.Assign(value);
			}
		}
		
		/// <summary>
		/// Unlike AgentPresence, this link and the other settings references match on
		/// AgentSurrogateID. For an agent not yet inserted, they can only bind once the generated
		/// key has been read back.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentNotificationSetting", Storage="_AgentNotificationSetting", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsUnique=true, IsForeignKey=false)]
		public AgentNotificationSetting AgentNotificationSetting
		{
			get
			{
				return this._AgentNotificationSetting.Entity;
			}
			set
			{
				// Same unlink, store and back-link sequence as AgentPresence. Changing the setting
				// replaces the partner rather than editing it.
				AgentNotificationSetting previousValue = this._AgentNotificationSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentNotificationSetting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentNotificationSetting.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentNotificationSetting.Entity = value;
					if ((value != null))
					{
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentNotificationSetting");
				}
			}
		}
		
		/// <summary>
		/// Many plugin settings per agent, matched on the surrogate key rather than agentID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPluginSetting", Storage="_AgentPluginSettings", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID")]
		public EntitySet<AgentPluginSetting> AgentPluginSettings
		{
			get
			{
				return this._AgentPluginSettings;
			}
			set
			{
				this._AgentPluginSettings.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBandwidthThrottlingSetting", Storage="_AgentBandwidthThrottlingSetting", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsUnique=true, IsForeignKey=false)]
		public AgentBandwidthThrottlingSetting AgentBandwidthThrottlingSetting
		{
			get
			{
				return this._AgentBandwidthThrottlingSetting.Entity;
			}
			set
			{
				// A null assignment with an existing partner clears that partner's Agent and
				// leaves this reference assigned but empty.
				AgentBandwidthThrottlingSetting previousValue = this._AgentBandwidthThrottlingSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentBandwidthThrottlingSetting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentBandwidthThrottlingSetting.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentBandwidthThrottlingSetting.Entity = value;
					if ((value != null))
					{
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentBandwidthThrottlingSetting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBehaviorSetting", Storage="_AgentBehaviorSetting", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsUnique=true, IsForeignKey=false)]
		public AgentBehaviorSetting AgentBehaviorSetting
		{
			get
			{
				return this._AgentBehaviorSetting.Entity;
			}
			set
			{
				// previousValue is captured before anything changes, because the field is
				// overwritten two steps later.
				AgentBehaviorSetting previousValue = this._AgentBehaviorSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentBehaviorSetting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentBehaviorSetting.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentBehaviorSetting.Entity = value;
					if ((value != null))
					{
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentBehaviorSetting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentFileLockManagerSetting", Storage="_AgentFileLockManagerSetting", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsUnique=true, IsForeignKey=false)]
		public AgentFileLockManagerSetting AgentFileLockManagerSetting
		{
			get
			{
				return this._AgentFileLockManagerSetting.Entity;
			}
			set
			{
				AgentFileLockManagerSetting previousValue = this._AgentFileLockManagerSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentFileLockManagerSetting.HasLoadedOrAssignedValue == false)))
				{
					// Notification comes first, as in every setter, so the tracker sees the old
					// reference.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentFileLockManagerSetting.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentFileLockManagerSetting.Entity = value;
					if ((value != null))
					{
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentFileLockManagerSetting");
				}
			}
		}
		
		/// <summary>
		/// Matches JobSchedule.AgentId against the Guid agentID, so schedules bind as soon as
		/// agentID is set, without waiting for the generated surrogate key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_JobSchedule", Storage="_JobSchedules", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<JobSchedule> JobSchedules
		{
			get
			{
				return this._JobSchedules;
			}
			set
			{
				this._JobSchedules.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPrivateData", Storage="_AgentPrivateData", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsUnique=true, IsForeignKey=false)]
		public AgentPrivateData AgentPrivateData
		{
			get
			{
				return this._AgentPrivateData.Entity;
			}
			set
			{
				// Replacing the private data unlinks the old AgentPrivateData object from this
				// agent before linking the new one.
				AgentPrivateData previousValue = this._AgentPrivateData.Entity;
				if (((previousValue != value) 
							|| (this._AgentPrivateData.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentPrivateData.Entity = null;
						previousValue.Agent = null;
					}
					this._AgentPrivateData.Entity = value;
					if ((value != null))
					{
						value.Agent = this;
					}
					this.SendPropertyChanged("AgentPrivateData");
				}
			}
		}
		
		/// <summary>
		/// Join rows between agents and groups, matched on the Guid primary key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentGroupAgent", Storage="_AgentGroupAgents", ThisKey="agentID", OtherKey="AgentID")]
		public EntitySet<AgentGroupAgent> AgentGroupAgents
		{
			get
			{
				return this._AgentGroupAgents;
			}
			set
			{
				this._AgentGroupAgents.Assign(value);
			}
		}
		
		/// <summary>
		/// Environment here resolves to a type in this namespace, ahead of System.Environment,
		/// because members of the enclosing namespace are looked up before its using directives.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_Environment", Storage="_Environments", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID")]
		public EntitySet<Environment> Environments
		{
			get
			{
				return this._Environments;
			}
			set
			{
				this._Environments.Assign(value);
			}
		}
		
		/// <summary>
		/// Many retention settings per agent, matched on AgentSurrogateID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentRetentionSetting", Storage="_AgentRetentionSettings", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID")]
		public EntitySet<AgentRetentionSetting> AgentRetentionSettings
		{
			get
			{
				return this._AgentRetentionSettings;
			}
			set
			{
				this._AgentRetentionSettings.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_CustomCommand", Storage="_CustomCommands", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<CustomCommand> CustomCommands
		{
			get
			{
				return this._CustomCommands;
			}
			set
			{
				this._CustomCommands.Assign(value);
			}
		}
		
		/// <summary>
		/// Matches Job.AgentId against agentID. The numberOfJobs column is not kept in step with
		/// this set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_Job", Storage="_Jobs", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<Job> Jobs
		{
			get
			{
				return this._Jobs;
			}
			set
			{
				this._Jobs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentUpgradeEvent", Storage="_AgentUpgradeEvents", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<AgentUpgradeEvent> AgentUpgradeEvents
		{
			get
			{
				return this._AgentUpgradeEvents;
			}
			set
			{
				this._AgentUpgradeEvents.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_vCenterInventoryObject", Storage="_vCenterInventoryObjects", ThisKey="agentID", OtherKey="AgentId")]
		public EntitySet<vCenterInventoryObject> vCenterInventoryObjects
		{
			get
			{
				return this._vCenterInventoryObjects;
			}
			set
			{
				this._vCenterInventoryObjects.Assign(value);
			}
		}
		
		/// <summary>
		/// Vault registrations match on AgentSurrogateID, so they depend on the key generated by
		/// the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_VaultRegistration", Storage="_VaultRegistrations", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID")]
		public EntitySet<VaultRegistration> VaultRegistrations
		{
			get
			{
				return this._VaultRegistrations;
			}
			set
			{
				this._VaultRegistrations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBackupVerifySettings", Storage="_AgentBackupVerifySettings", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID")]
		public EntitySet<AgentBackupVerifySettings> AgentBackupVerifySettings
		{
			get
			{
				return this._AgentBackupVerifySettings;
			}
			set
			{
				this._AgentBackupVerifySettings.Assign(value);
			}
		}
		
		/// <summary>
		/// Raised with the shared empty-name args before any mapped value, reference or collection
		/// changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Carries the changed property's name. It is raised only by column and one-to-one setters,
		/// not by collection attach or detach.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can intercept. It is called by every column setter, every
		/// one-to-one setter and every attach or detach callback, always before the change is made.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber, nothing is raised and the change proceeds unannounced.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object is built on each call because the name differs per property.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Run by _JobTypes when a JobType is added, directly or through Assign. It notifies first,
		/// then points the child at this agent.
		/// </summary>
		private void attach_JobTypes(JobType entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		/// <summary>
		/// Run on removal from _JobTypes; it clears the child's Agent back-reference after
		/// notifying.
		/// </summary>
		private void detach_JobTypes(JobType entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Adding to UserAgents links the child to this agent through its Agent property.
		/// </summary>
		private void attach_UserAgents(UserAgent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		/// <summary>
		/// Removal from UserAgents clears the child's link to this agent.
		/// </summary>
		private void detach_UserAgents(UserAgent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// FeatureOptions match on agentID; the callback only sets the object reference.
		/// </summary>
		private void attach_FeatureOptions(FeatureOption entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_FeatureOptions(FeatureOption entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Plugin settings match on AgentSurrogateID; this callback links the child to this agent
		/// object.
		/// </summary>
		private void attach_AgentPluginSettings(AgentPluginSetting entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_AgentPluginSettings(AgentPluginSetting entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Schedule added: notify, then set the back-reference to this agent.
		/// </summary>
		private void attach_JobSchedules(JobSchedule entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_JobSchedules(JobSchedule entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Group membership added: the join row's Agent becomes this agent.
		/// </summary>
		private void attach_AgentGroupAgents(AgentGroupAgent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_AgentGroupAgents(AgentGroupAgent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Environment added through the set: its Agent points here.
		/// </summary>
		private void attach_Environments(Environment entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_Environments(Environment entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Retention setting added: notify, then link it back to this agent.
		/// </summary>
		private void attach_AgentRetentionSettings(AgentRetentionSetting entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_AgentRetentionSettings(AgentRetentionSetting entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Custom command added: its Agent becomes this agent.
		/// </summary>
		private void attach_CustomCommands(CustomCommand entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_CustomCommands(CustomCommand entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Job added to Jobs: notify, then set Job.Agent to this agent.
		/// </summary>
		private void attach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		/// <summary>
		/// Job removed from Jobs: its Agent becomes null.
		/// </summary>
		private void detach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Upgrade event added: it is linked back to this agent.
		/// </summary>
		private void attach_AgentUpgradeEvents(AgentUpgradeEvent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_AgentUpgradeEvents(AgentUpgradeEvent entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Inventory object added: notify, then point it at this agent.
		/// </summary>
		private void attach_vCenterInventoryObjects(vCenterInventoryObject entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_vCenterInventoryObjects(vCenterInventoryObject entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Vault registration added: its Agent becomes this agent.
		/// </summary>
		private void attach_VaultRegistrations(VaultRegistration entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		private void detach_VaultRegistrations(VaultRegistration entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
		
		/// <summary>
		/// Verify settings added: notify, then set the child's Agent to this agent.
		/// </summary>
		private void attach_AgentBackupVerifySettings(AgentBackupVerifySettings entity)
		{
			this.SendPropertyChanging();
			entity.Agent = this;
		}
		
		/// <summary>
		/// Verify settings removed: the child's Agent becomes null.
		/// </summary>
		private void detach_AgentBackupVerifySettings(AgentBackupVerifySettings entity)
		{
			this.SendPropertyChanging();
			entity.Agent = null;
		}
	}
}
#pragma warning restore 1591
