/*
 * Maps five database tables to LINQ to SQL entity classes: a name/value setting, an environment,
 * an agent retention rule, an AmpServer row and a custom command. Every mapped setter compares the
 * new value with the stored one. Only when they differ does it raise PropertyChanging, write the
 * field, then raise PropertyChanged, so a tracking DataContext learns of the change before it
 * happens. Foreign-key setters refuse to change once their linked entity has been loaded or
 * assigned. Association setters keep both sides in step: they move this object between the
 * parents' collections and copy the parent's key into the local field. Child collections are
 * EntitySets whose attach and detach callbacks set or clear each child's back-reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace TalviVel.UI.Shared.DataAccess.Linq
{
	/// <summary>
	/// Keyed by SettingName alone, so two rows cannot share a name. Both columns are NOT NULL in
	/// the database, but the setters themselves accept null without checking.
	/// </summary>
	[Table(Name="dbo.Settings")]
	public class Setting : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// notification. Listeners learn that something is about to change but not which property,
		/// and no event args are allocated per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _SettingName;
		
		private string _SettingValue;
		
		public Setting()
		{
		}
		
		/// <summary>
		/// As the only primary-key column, this value is the row's identity; VarChar(50) bounds its
		/// stored length.
		/// </summary>
		[Column(Storage="_SettingName", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string SettingName
		{
			get
			{
				return this._SettingName;
			}
			set
			{
				// String != compares by value, so reassigning an equal string raises no events and
				// is not seen as a change.
				if ((this._SettingName != value))
				{
					this.SendPropertyChanging();
					this._SettingName = value;
					this.SendPropertyChanged("SettingName");
				}
			}
		}
		
		[Column(Storage="_SettingValue", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string SettingValue
		{
			get
			{
				return this._SettingValue;
			}
			set
			{
				if ((this._SettingValue != value))
				{
					this.SendPropertyChanging();
					this._SettingValue = value;
					this.SendPropertyChanged("SettingValue");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached; otherwise passes the shared empty-name args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this creates fresh args carrying the property name. For
		/// example, setting SettingValue from "5" to "10" raises PropertyChanging with an empty
		/// name, then PropertyChanged with "SettingValue".
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// The composite primary key is EnvironmentId plus AgentSurrogateID, so the same environment
	/// GUID can exist once per agent. Each row points to one Agent and one Credential; only the
	/// Agent link is declared with a cascade delete.
	/// </summary>
	[Table(Name="dbo.Environment")]
	public class Environment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _EnvironmentId;
		
		private int _AgentSurrogateID;
		
		private string _Name;
		
		private int _CredentialsId;
		
		private bool _IsCluster;
		
		private short _OsMajorVersion;
		
		private short _OsMinorVersion;
		
		private string _OsType;
		
		private string _OsVersion;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private string _FQDN;
		
		/// <summary>
		/// Both EntityRefs start empty; HasLoadedOrAssignedValue stays false until the association
		/// is loaded or its setter runs.
		/// </summary>
		private EntityRef<Agent> _Agent;
		
		private EntityRef<Credential> _Credential;
		
		public Environment()
		{
			// Starting from default references is what lets the foreign-key setters accept raw ids
			// until an association is used.
			this._Agent = default(EntityRef<Agent>);
			this._Credential = default(EntityRef<Credential>);
		}
		
		[Column(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				if ((this._EnvironmentId != value))
				{
					this.SendPropertyChanging();
					this._EnvironmentId = value;
					this.SendPropertyChanged("EnvironmentId");
				}
			}
		}
		
		/// <summary>
		/// Part of the primary key and also the foreign key to Agent, so it is written both here
		/// and by the Agent setter.
		/// </summary>
		[Column(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Once an Agent object is loaded or assigned, the id must follow that object.
					// Changing the raw id would leave the two out of step, so the setter throws
					// instead; to move the environment to another agent, assign Agent.
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentSurrogateID = value;
					this.SendPropertyChanged("AgentSurrogateID");
				}
			}
		}
		
		[Column(Storage="_Name", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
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
		
		[Column(Storage="_CredentialsId", DbType="Int NOT NULL")]
		public int CredentialsId
		{
			get
			{
				return this._CredentialsId;
			}
			set
			{
				if ((this._CredentialsId != value))
				{
					// Same rule as AgentSurrogateID: after Credential is loaded or assigned,
					// change the link through Credential, not through this id.
					if (this._Credential.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CredentialsId = value;
					this.SendPropertyChanged("CredentialsId");
				}
			}
		}
		
		[Column(Storage="_IsCluster", DbType="Bit NOT NULL")]
		public bool IsCluster
		{
			get
			{
				return this._IsCluster;
			}
			set
			{
				if ((this._IsCluster != value))
				{
					this.SendPropertyChanging();
					this._IsCluster = value;
					this.SendPropertyChanged("IsCluster");
				}
			}
		}
		
		[Column(Storage="_OsMajorVersion", DbType="SmallInt NOT NULL")]
		public short OsMajorVersion
		{
			get
			{
				return this._OsMajorVersion;
			}
			set
			{
				if ((this._OsMajorVersion != value))
				{
					this.SendPropertyChanging();
					this._OsMajorVersion = value;
					this.SendPropertyChanged("OsMajorVersion");
				}
			}
		}
		
		[Column(Storage="_OsMinorVersion", DbType="SmallInt NOT NULL")]
		public short OsMinorVersion
		{
			get
			{
				return this._OsMinorVersion;
			}
			set
			{
				if ((this._OsMinorVersion != value))
				{
					this.SendPropertyChanging();
					this._OsMinorVersion = value;
					this.SendPropertyChanged("OsMinorVersion");
				}
			}
		}
		
		[Column(Storage="_OsType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string OsType
		{
			get
			{
				return this._OsType;
			}
			set
			{
				if ((this._OsType != value))
				{
					this.SendPropertyChanging();
					this._OsType = value;
					this.SendPropertyChanged("OsType");
				}
			}
		}
		
		[Column(Storage="_OsVersion", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string OsVersion
		{
			get
			{
				return this._OsVersion;
			}
			set
			{
				if ((this._OsVersion != value))
				{
					this.SendPropertyChanging();
					this._OsVersion = value;
					this.SendPropertyChanged("OsVersion");
				}
			}
		}
		
		[Column(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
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
		
		[Column(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
		public System.DateTime LastCacheUpdate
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
		/// The only nullable column in this class; every other column is NOT NULL.
		/// </summary>
		[Column(Storage="_FQDN", DbType="VarChar(255) NULL")]
		public string FQDN
		{
			get
			{
				return this._FQDN;
			}
			set
			{
				if ((this._FQDN != value))
				{
					this.SendPropertyChanging();
					this._FQDN = value;
					this.SendPropertyChanged("FQDN");
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull=true means setting Agent to null marks this environment for deletion on
		/// submit, in line with the CASCADE delete rule declared on the association.
		/// </summary>
		[Association(Name="Agent_Environment", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// The second condition lets the first assignment through even when the value
				// equals the still-empty Entity. For example, assigning null before anything was
				// loaded still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If the agent's collection calls
						// back into this setter on removal, as the detach handlers in this file do
						// for their children, the guard then sees null equal to null on an
						// assigned reference and skips, so the call does not recurse.
						this._Agent.Entity = null;
						previousValue.Environments.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.Environments.Add(this);
						// Writes the field directly, because the AgentSurrogateID setter would
						// throw now that the reference has a value. Assigning an agent whose
						// AgentSurrogateID is 7 sets this row's AgentSurrogateID to 7.
						this._AgentSurrogateID = value.AgentSurrogateID;
					}
					else
					{
						// With no agent, the key falls back to 0; because of DeleteOnNull, the row
						// is deleted on submit.
						this._AgentSurrogateID = default(int);
					}
					this.SendPropertyChanged("Agent");
				}
			}
		}
		
		/// <summary>
		/// Unlike Agent, this link has no DeleteOnNull or cascade rule. Setting Credential to null
		/// keeps the environment and resets CredentialsId to 0.
		/// </summary>
		[Association(Name="Credential_Environment", Storage="_Credential", ThisKey="CredentialsId", OtherKey="CredentialsId", IsForeignKey=true)]
		public Credential Credential
		{
			get
			{
				return this._Credential.Entity;
			}
			set
			{
				Credential previousValue = this._Credential.Entity;
				if (((previousValue != value) 
							|| (this._Credential.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Credential.Entity = null;
						previousValue.Environments.Remove(this);
					}
					this._Credential.Entity = value;
					if ((value != null))
					{
						value.Environments.Add(this);
						// Writes the field directly for the same reason as the Agent setter: the
						// CredentialsId setter would throw once the reference is assigned.
						this._CredentialsId = value.CredentialsId;
					}
					else
					{
						this._CredentialsId = default(int);
					}
					this.SendPropertyChanged("Credential");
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
	/// The primary key is AgentSurrogateID plus Name, so each agent holds at most one rule per
	/// name. AgentRetentionSettingsId is a database identity, and it is the key that job processing
	/// options and job schedules point at.
	/// </summary>
	[Table(Name="dbo.AgentRetentionSettings")]
	public class AgentRetentionSetting : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AgentRetentionSettingsId;
		
		private int _AgentSurrogateID;
		
		private string _Name;
		
		private short _OnlineCopies;
		
		private short _OnlineDays;
		
		private short _ArchiveDays;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private bool _IsDeleted;
		
		/// <summary>
		/// Nullable, unlike the other dates in this class, so a row can have no deletion date.
		/// </summary>
		private System.Nullable<System.DateTime> _DeletionDate;
		
		private System.Guid _PolicyId;
		
		private string _AgentRetentionId;
		
		private string _RetentionType;
		
		private EntitySet<JobProcessingOption> _JobProcessingOptions;
		
		private EntitySet<JobSchedule> _JobSchedules;
		
		private EntityRef<Agent> _Agent;
		
		public AgentRetentionSetting()
		{
			// Each EntitySet gets attach and detach callbacks. Adding a child to the collection
			// then sets the child's AgentRetentionSetting to this row, and removing it clears that
			// reference.
			this._JobProcessingOptions = new EntitySet<JobProcessingOption>(new Action<JobProcessingOption>(this.attach_JobProcessingOptions), new Action<JobProcessingOption>(this.detach_JobProcessingOptions));
			this._JobSchedules = new EntitySet<JobSchedule>(new Action<JobSchedule>(this.attach_JobSchedules), new Action<JobSchedule>(this.detach_JobSchedules));
			this._Agent = default(EntityRef<Agent>);
		}
		
		/// <summary>
		/// With IsDbGenerated and AutoSync.Always, the database assigns this identity on insert and
		/// LINQ to SQL reads it back after inserts and updates. Any value set here before insert is
		/// replaced.
		/// </summary>
		[Column(Storage="_AgentRetentionSettingsId", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int AgentRetentionSettingsId
		{
			get
			{
				return this._AgentRetentionSettingsId;
			}
			set
			{
				if ((this._AgentRetentionSettingsId != value))
				{
					this.SendPropertyChanging();
					this._AgentRetentionSettingsId = value;
					this.SendPropertyChanged("AgentRetentionSettingsId");
				}
			}
		}
		
		/// <summary>
		/// Part of the primary key and the foreign key to Agent. As in Environment, raw changes
		/// throw once Agent is loaded or assigned.
		/// </summary>
		[Column(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentSurrogateID = value;
					this.SendPropertyChanged("AgentSurrogateID");
				}
			}
		}
		
		/// <summary>
		/// The second half of the primary key; NVarChar(32) limits stored names to 32 characters.
		/// </summary>
		[Column(Storage="_Name", DbType="NVarChar(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		/// OnlineCopies, OnlineDays and ArchiveDays are SmallInt columns held as short, so each is
		/// capped at 32767. No setter checks for negative values.
		/// </summary>
		[Column(Storage="_OnlineCopies", DbType="SmallInt NOT NULL")]
		public short OnlineCopies
		{
			get
			{
				return this._OnlineCopies;
			}
			set
			{
				if ((this._OnlineCopies != value))
				{
					this.SendPropertyChanging();
					this._OnlineCopies = value;
					this.SendPropertyChanged("OnlineCopies");
				}
			}
		}
		
		[Column(Storage="_OnlineDays", DbType="SmallInt NOT NULL")]
		public short OnlineDays
		{
			get
			{
				return this._OnlineDays;
			}
			set
			{
				if ((this._OnlineDays != value))
				{
					this.SendPropertyChanging();
					this._OnlineDays = value;
					this.SendPropertyChanged("OnlineDays");
				}
			}
		}
		
		[Column(Storage="_ArchiveDays", DbType="SmallInt NOT NULL")]
		public short ArchiveDays
		{
			get
			{
				return this._ArchiveDays;
			}
			set
			{
				if ((this._ArchiveDays != value))
				{
					this.SendPropertyChanging();
					this._ArchiveDays = value;
					this.SendPropertyChanged("ArchiveDays");
				}
			}
		}
		
		[Column(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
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
		
		[Column(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
		public System.DateTime LastCacheUpdate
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
		
		[Column(Storage="_IsDeleted", DbType="Bit NOT NULL")]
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
		
		[Column(Storage="_DeletionDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> DeletionDate
		{
			get
			{
				return this._DeletionDate;
			}
			set
			{
				if ((this._DeletionDate != value))
				{
					this.SendPropertyChanging();
					this._DeletionDate = value;
					this.SendPropertyChanged("DeletionDate");
				}
			}
		}
		
		[Column(Storage="_PolicyId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PolicyId
		{
			get
			{
				return this._PolicyId;
			}
			set
			{
				if ((this._PolicyId != value))
				{
					this.SendPropertyChanging();
					this._PolicyId = value;
					this.SendPropertyChanged("PolicyId");
				}
			}
		}
		
		[Column(Storage="_AgentRetentionId", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string AgentRetentionId
		{
			get
			{
				return this._AgentRetentionId;
			}
			set
			{
				if ((this._AgentRetentionId != value))
				{
					this.SendPropertyChanging();
					this._AgentRetentionId = value;
					this.SendPropertyChanged("AgentRetentionId");
				}
			}
		}
		
		/// <summary>
		/// Marked IsDbGenerated with no DbType, so LINQ to SQL leaves this column out of inserts
		/// and takes its value from the database.
		/// </summary>
		[Column(Storage="_RetentionType", CanBeNull=false, IsDbGenerated=true)]
		public string RetentionType
		{
			get
			{
				return this._RetentionType;
			}
			set
			{
				if ((this._RetentionType != value))
				{
					this.SendPropertyChanging();
					this._RetentionType = value;
					this.SendPropertyChanged("RetentionType");
				}
			}
		}
		
		/// <summary>
		/// One-to-many, matching this row's AgentRetentionSettingsId to the child's. The setter
		/// keeps the same EntitySet instance and copies the given items in through Assign, so the
		/// callbacks registered in the constructor stay in force.
		/// </summary>
		[Association(Name="AgentRetentionSetting_JobProcessingOption", Storage="_JobProcessingOptions", ThisKey="AgentRetentionSettingsId", OtherKey="AgentRetentionSettingsId")]
		public EntitySet<JobProcessingOption> JobProcessingOptions
		{
			get
			{
				return this._JobProcessingOptions;
			}
			set
			{
				this._JobProcessingOptions.Assign(value);
			}
		}
		
		[Association(Name="AgentRetentionSetting_JobSchedule", Storage="_JobSchedules", ThisKey="AgentRetentionSettingsId", OtherKey="AgentRetentionSettingsId")]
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
		
		/// <summary>
		/// Same pattern as Environment.Agent, but kept in step through the agent's
		/// AgentRetentionSettings collection. Clearing it marks this rule for deletion on submit.
		/// </summary>
		[Association(Name="Agent_AgentRetentionSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						// Clearing the reference before Remove keeps a possible callback into this
						// setter from looping, as in Environment.Agent.
						previousValue.AgentRetentionSettings.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentRetentionSettings.Add(this);
						// Direct field write, since the AgentSurrogateID setter would throw once
						// the reference is assigned.
						this._AgentSurrogateID = value.AgentSurrogateID;
					}
					else
					{
						this._AgentSurrogateID = default(int);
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
		
		/// <summary>
		/// Called by the EntitySet when a child is added. PropertyChanging marks this parent as
		/// being modified, then the child's AgentRetentionSetting is pointed at this row.
		/// </summary>
		private void attach_JobProcessingOptions(JobProcessingOption entity)
		{
			this.SendPropertyChanging();
			entity.AgentRetentionSetting = this;
		}
		
		/// <summary>
		/// Called when a child is removed from JobProcessingOptions; clearing the child's
		/// back-reference is what unlinks it.
		/// </summary>
		private void detach_JobProcessingOptions(JobProcessingOption entity)
		{
			this.SendPropertyChanging();
			entity.AgentRetentionSetting = null;
		}
		
		/// <summary>
		/// Same as attach_JobProcessingOptions, for rows added to JobSchedules.
		/// </summary>
		private void attach_JobSchedules(JobSchedule entity)
		{
			this.SendPropertyChanging();
			entity.AgentRetentionSetting = this;
		}
		
		/// <summary>
		/// Same as detach_JobProcessingOptions, for rows removed from JobSchedules.
		/// </summary>
		private void detach_JobSchedules(JobSchedule entity)
		{
			this.SendPropertyChanging();
			entity.AgentRetentionSetting = null;
		}
	}
	
	/// <summary>
	/// A standalone table with no associations. It is keyed by the AmpID GUID, which is not marked
	/// IsDbGenerated, so the key comes from this object.
	/// </summary>
	[Table(Name="dbo.AmpServer")]
	public class AmpServer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AmpID;
		
		private string _Name;
		
		private string _ExternalHostName;
		
		private string _ExternalIpAddress;
		
		private int _ExternalPort;
		
		private bool _IsActive;
		
		private string _Type;
		
		private int _ConnectionCount;
		
		private System.DateTime _LastUpdate;
		
		private string _InternalAddress;
		
		public AmpServer()
		{
		}
		
		[Column(Storage="_AmpID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AmpID
		{
			get
			{
				return this._AmpID;
			}
			set
			{
				if ((this._AmpID != value))
				{
					this.SendPropertyChanging();
					this._AmpID = value;
					this.SendPropertyChanged("AmpID");
				}
			}
		}
		
		/// <summary>
		/// Nullable, unlike ExternalHostName and ExternalIpAddress, which are NOT NULL.
		/// </summary>
		[Column(Storage="_Name", DbType="NVarChar(80)")]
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
		
		[Column(Storage="_ExternalHostName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string ExternalHostName
		{
			get
			{
				return this._ExternalHostName;
			}
			set
			{
				if ((this._ExternalHostName != value))
				{
					this.SendPropertyChanging();
					this._ExternalHostName = value;
					this.SendPropertyChanged("ExternalHostName");
				}
			}
		}
		
		[Column(Storage="_ExternalIpAddress", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ExternalIpAddress
		{
			get
			{
				return this._ExternalIpAddress;
			}
			set
			{
				if ((this._ExternalIpAddress != value))
				{
					this.SendPropertyChanging();
					this._ExternalIpAddress = value;
					this.SendPropertyChanged("ExternalIpAddress");
				}
			}
		}
		
		/// <summary>
		/// Stored as a plain Int; the setter applies no port range check.
		/// </summary>
		[Column(Storage="_ExternalPort", DbType="Int NOT NULL")]
		public int ExternalPort
		{
			get
			{
				return this._ExternalPort;
			}
			set
			{
				if ((this._ExternalPort != value))
				{
					this.SendPropertyChanging();
					this._ExternalPort = value;
					this.SendPropertyChanged("ExternalPort");
				}
			}
		}
		
		[Column(Storage="_IsActive", DbType="Bit NOT NULL")]
		public bool IsActive
		{
			get
			{
				return this._IsActive;
			}
			set
			{
				if ((this._IsActive != value))
				{
					this.SendPropertyChanging();
					this._IsActive = value;
					this.SendPropertyChanged("IsActive");
				}
			}
		}
		
		[Column(Storage="_Type", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		/// <summary>
		/// Written like any other column: a new count replaces the old, and equal values raise no
		/// events.
		/// </summary>
		[Column(Storage="_ConnectionCount", DbType="Int NOT NULL")]
		public int ConnectionCount
		{
			get
			{
				return this._ConnectionCount;
			}
			set
			{
				if ((this._ConnectionCount != value))
				{
					this.SendPropertyChanging();
					this._ConnectionCount = value;
					this.SendPropertyChanged("ConnectionCount");
				}
			}
		}
		
		[Column(Storage="_LastUpdate", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdate
		{
			get
			{
				return this._LastUpdate;
			}
			set
			{
				if ((this._LastUpdate != value))
				{
					this.SendPropertyChanging();
					this._LastUpdate = value;
					this.SendPropertyChanged("LastUpdate");
				}
			}
		}
		
		/// <summary>
		/// Optional, while the external address is required.
		/// </summary>
		[Column(Storage="_InternalAddress", DbType="VarChar(50)")]
		public string InternalAddress
		{
			get
			{
				return this._InternalAddress;
			}
			set
			{
				if ((this._InternalAddress != value))
				{
					this.SendPropertyChanging();
					this._InternalAddress = value;
					this.SendPropertyChanged("InternalAddress");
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
	/// Linked to Agent through a GUID AgentId that matches the agent's agentID, not through
	/// AgentSurrogateID. It owns CustomCommandSchedule rows through CustomCommandId.
	/// </summary>
	[Table(Name="dbo.CustomCommand")]
	public class CustomCommand : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CustomCommandId;
		
		private System.Guid _AgentId;
		
		private string _FileToExecute;
		
		private string _Signature;
		
		private System.Nullable<System.DateTime> _LastCacheUpdate;
		
		private EntitySet<CustomCommandSchedule> _CustomCommandSchedules;
		
		private EntityRef<Agent> _Agent;
		
		public CustomCommand()
		{
			this._CustomCommandSchedules = new EntitySet<CustomCommandSchedule>(new Action<CustomCommandSchedule>(this.attach_CustomCommandSchedules), new Action<CustomCommandSchedule>(this.detach_CustomCommandSchedules));
			this._Agent = default(EntityRef<Agent>);
		}
		
		[Column(Storage="_CustomCommandId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CustomCommandId
		{
			get
			{
				return this._CustomCommandId;
			}
			set
			{
				if ((this._CustomCommandId != value))
				{
					this.SendPropertyChanging();
					this._CustomCommandId = value;
					this.SendPropertyChanged("CustomCommandId");
				}
			}
		}
		
		/// <summary>
		/// Foreign key to the agent's agentID. Like the other foreign keys, it throws once Agent is
		/// loaded or assigned.
		/// </summary>
		[Column(Storage="_AgentId", DbType="UniqueIdentifier NOT NULL")]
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
		
		[Column(Storage="_FileToExecute", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string FileToExecute
		{
			get
			{
				return this._FileToExecute;
			}
			set
			{
				if ((this._FileToExecute != value))
				{
					this.SendPropertyChanging();
					this._FileToExecute = value;
					this.SendPropertyChanged("FileToExecute");
				}
			}
		}
		
		/// <summary>
		/// Nullable and limited to 120 characters; nothing here checks its content.
		/// </summary>
		[Column(Storage="_Signature", DbType="VarChar(120)")]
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
		/// Nullable here, unlike the NOT NULL LastCacheUpdate in Environment and
		/// AgentRetentionSetting.
		/// </summary>
		[Column(Storage="_LastCacheUpdate", DbType="DateTime")]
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
		/// One-to-many from CustomCommandId to the schedules' CustomCommandId. Assign keeps the
		/// same EntitySet, so the attach and detach callbacks still run.
		/// </summary>
		[Association(Name="CustomCommand_CustomCommandSchedule", Storage="_CustomCommandSchedules", ThisKey="CustomCommandId", OtherKey="CustomCommandId")]
		public EntitySet<CustomCommandSchedule> CustomCommandSchedules
		{
			get
			{
				return this._CustomCommandSchedules;
			}
			set
			{
				this._CustomCommandSchedules.Assign(value);
			}
		}
		
		/// <summary>
		/// OtherKey is the agent's agentID, and the setter copies that value. There is no
		/// DeleteOnNull, so clearing Agent keeps the command and resets AgentId to default(Guid).
		/// </summary>
		[Association(Name="Agent_CustomCommand", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true)]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so a callback from the agent's CustomCommands
						// collection finds nothing to change.
						this._Agent.Entity = null;
						previousValue.CustomCommands.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.CustomCommands.Add(this);
						// The key comes from agentID, matching ThisKey and OtherKey, not
						// AgentSurrogateID as in the other classes.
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
		
		/// <summary>
		/// Called when a schedule is added to CustomCommandSchedules; it points the schedule's
		/// CustomCommand at this command.
		/// </summary>
		private void attach_CustomCommandSchedules(CustomCommandSchedule entity)
		{
			this.SendPropertyChanging();
			entity.CustomCommand = this;
		}
		
		/// <summary>
		/// Called when a schedule is removed; clearing its CustomCommand reference unlinks it from
		/// this command.
		/// </summary>
		private void detach_CustomCommandSchedules(CustomCommandSchedule entity)
		{
			this.SendPropertyChanging();
			entity.CustomCommand = null;
		}
	}
}
