#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Job")]
	public partial class Job : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance shared by every SendPropertyChanging call, so raising the changing event
		/// allocates nothing; its property name is the same whichever member is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Identity value that the database assigns. It is not part of the primary key, but
		/// JobEncryption, JobSources, JobProcessingOption and the child Jobs all match on it.
		/// </summary>
		private int _JobSurrogateID;
		
		/// <summary>
		/// First half of the composite primary key. The rows reached through JobLastBackup,
		/// JobEvents, JobCompletionStatus and JobStatus match on this together with _AgentId.
		/// </summary>
		private string _JobId;
		
		/// <summary>
		/// Second half of the primary key and also the foreign key to the agent. The Agent setter
		/// writes it directly, without going through the AgentId setter or raising change events
		/// for AgentId.
		/// </summary>
		private System.Guid _AgentId;
		
		private string _ComputerName;
		
		private string _Description;
		
		private string _Name;
		
		private bool _NativeJob;
		
		private string _Type;
		
		private System.Nullable<System.Guid> _VaultComputerId;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastUpdatedOn;
		
		private System.Nullable<System.DateTime> _LastBackupStatus;
		
		/// <summary>
		/// Holds the XML column as a live XElement, so edits made inside the element raise no
		/// change events from this class.
		/// </summary>
		private System.Xml.Linq.XElement _CustomInfo;
		
		private System.Nullable<bool> _Applicationawareness;
		
		private System.Nullable<bool> _BypassSatellite;
		
		/// <summary>
		/// Foreign key copy that the VaultRegistration setter keeps in step with
		/// _VaultRegistration.
		/// </summary>
		private System.Nullable<int> _VaultRegistrationId;
		
		private System.Nullable<bool> _LogCreateLog;
		
		private string _LogFormat;
		
		private string _LogLevel;
		
		private System.Nullable<short> _LogMaxCopies;
		
		private System.Nullable<bool> _LogPurgeExpiredOnly;
		
		/// <summary>
		/// Foreign key to the parent job's JobSurrogateID, kept in step with _Job1 by the Job1
		/// setter.
		/// </summary>
		private System.Nullable<int> _ParentJobSurrogateId;
		
		private bool _IsDeleted;
		
		private System.Nullable<System.DateTime> _DeletionDate;
		
		private System.Nullable<System.DateTime> _LastCacheUpdate;
		
		private bool _ForceExpiry;
		
		private string _Signature;
		
		private string _SqlVolumes;
		
		private System.Nullable<bool> _EnableSqlApplicationAwareness;
		
		private bool _DeleteOracleArchiveLogs;
		
		/// <summary>
		/// These non-nullable ints start at 0 on a new Job, and that 0 is what gets inserted unless
		/// a caller sets a value first.
		/// </summary>
		private int _NumberOfDaysToKeepArchivedOracleLogs;
		
		private int _NumberOfRetries;
		
		private int _DelayBeforeRetry;

		private System.Nullable<System.Guid> _DeletedByUserId;

		private System.Nullable<bool> _EnableVMApplicationAwareness;

		private bool _EnableRansomwareDetection;

		private bool _IsEntireServerIncluded;

		private bool _EnableBackupVerification;

		/// <summary>
		/// Single-object references. Each starts empty and unloaded; while it stays unloaded and
		/// unassigned, the matching foreign key setter is still allowed to change the key.
		/// </summary>
		private EntityRef<JobLastBackup> _JobLastBackup;
		
		private EntityRef<JobEncryption> _JobEncryption;
		
		/// <summary>
		/// Collections of related rows, built in the constructor with callbacks that run whenever
		/// an item is added or removed.
		/// </summary>
		private EntitySet<JobSource> _JobSources;
		
		private EntityRef<JobProcessingOption> _JobProcessingOption;
		
		private EntitySet<Job> _Jobs;
		
		private EntitySet<JobEvent> _JobEvents;
		
		private EntitySet<JobCompletionStatus> _JobCompletionStatus;
		
		private EntitySet<JobStatus> _JobStatus;
		
		private EntityRef<Agent> _Agent;
		
		/// <summary>
		/// Parent job. It is the opposite end of the Job_Job self-association whose children sit in
		/// _Jobs.
		/// </summary>
		private EntityRef<Job> _Job1;

		private EntityRef<VaultRegistration> _VaultRegistration;

    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks called around each column change. A call to a partial method with no
    /// implementing declaration is removed, so these cost nothing unless another part of this
    /// partial class defines them.
    /// </summary>
    partial void OnJobSurrogateIDChanging(int value);
    partial void OnJobSurrogateIDChanged();
    partial void OnJobIdChanging(string value);
    partial void OnJobIdChanged();
    partial void OnAgentIdChanging(System.Guid value);
    partial void OnAgentIdChanged();
    partial void OnComputerNameChanging(string value);
    partial void OnComputerNameChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnNativeJobChanging(bool value);
    partial void OnNativeJobChanged();
    partial void OnTypeChanging(string value);
    partial void OnTypeChanged();
    partial void OnVaultComputerIdChanging(System.Nullable<System.Guid> value);
    partial void OnVaultComputerIdChanged();
    partial void OnCreatedOnChanging(System.DateTime value);
    partial void OnCreatedOnChanged();
    partial void OnLastUpdatedOnChanging(System.DateTime value);
    partial void OnLastUpdatedOnChanged();
    partial void OnLastBackupStatusChanging(System.Nullable<System.DateTime> value);
    partial void OnLastBackupStatusChanged();
    partial void OnCustomInfoChanging(System.Xml.Linq.XElement value);
    partial void OnCustomInfoChanged();
    partial void OnApplicationawarenessChanging(System.Nullable<bool> value);
    partial void OnApplicationawarenessChanged();
    partial void OnBypassSatelliteChanging(System.Nullable<bool> value);
    partial void OnBypassSatelliteChanged();
    partial void OnVaultRegistrationIdChanging(System.Nullable<int> value);
    partial void OnVaultRegistrationIdChanged();
    partial void OnLogCreateLogChanging(System.Nullable<bool> value);
    partial void OnLogCreateLogChanged();
    partial void OnLogFormatChanging(string value);
    partial void OnLogFormatChanged();
    partial void OnLogLevelChanging(string value);
    partial void OnLogLevelChanged();
    partial void OnLogMaxCopiesChanging(System.Nullable<short> value);
    partial void OnLogMaxCopiesChanged();
    partial void OnLogPurgeExpiredOnlyChanging(System.Nullable<bool> value);
    partial void OnLogPurgeExpiredOnlyChanged();
    partial void OnParentJobSurrogateIdChanging(System.Nullable<int> value);
    partial void OnParentJobSurrogateIdChanged();
    partial void OnIsDeletedChanging(bool value);
    partial void OnIsDeletedChanged();
    partial void OnDeletionDateChanging(System.Nullable<System.DateTime> value);
    partial void OnDeletionDateChanged();
    partial void OnLastCacheUpdateChanging(System.Nullable<System.DateTime> value);
    partial void OnLastCacheUpdateChanged();
    partial void OnForceExpiryChanging(bool value);
    partial void OnForceExpiryChanged();
    partial void OnSignatureChanging(string value);
    partial void OnSignatureChanged();
    partial void OnSqlVolumesChanging(string value);
    partial void OnSqlVolumesChanged();
    partial void OnEnableSqlApplicationAwarenessChanging(System.Nullable<bool> value);
    partial void OnEnableSqlApplicationAwarenessChanged();
    partial void OnDeleteOracleArchiveLogsChanging(bool value);
    partial void OnDeleteOracleArchiveLogsChanged();
    partial void OnNumberOfDaysToKeepArchivedOracleLogsChanging(int value);
    partial void OnNumberOfDaysToKeepArchivedOracleLogsChanged();
    partial void OnNumberOfRetriesChanging(int value);
    partial void OnNumberOfRetriesChanged();
    partial void OnDelayBeforeRetryChanging(int value);
    partial void OnDelayBeforeRetryChanged();
    partial void OnDeletedByUserIdChanging(System.Nullable<System.Guid> value);
    partial void OnDeletedByUserIdChanged();
    partial void OnEnableVMApplicationAwarenessChanging(System.Nullable<bool> value);
    partial void OnEnableVMApplicationAwarenessChanged();
    partial void OnEnableRansomwareDetectionChanging(bool value);
    partial void OnEnableRansomwareDetectionChanged();
    partial void OnIsEntireServerIncludedChanging(bool value);
    partial void OnIsEntireServerIncludedChanged();
    partial void OnEnableBackupVerificationChanging(bool value);
    partial void OnEnableBackupVerificationChanged();
    #endregion

		/// <summary>
		/// Prepares the association holders. Scalar fields keep their type defaults (0, false,
		/// null, default DateTime) until set.
		/// </summary>
		public Job()
		{
			// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
			// which keeps the AgentId, VaultRegistrationId and ParentJobSurrogateId setters open.
			this._JobLastBackup = default(EntityRef<JobLastBackup>);
			this._JobEncryption = default(EntityRef<JobEncryption>);
			// The attach and detach callbacks make adding a JobSource to this set point that
			// source's Job at this job, and removing it clear that link.
			this._JobSources = new EntitySet<JobSource>(new Action<JobSource>(this.attach_JobSources), new Action<JobSource>(this.detach_JobSources));
			this._JobProcessingOption = default(EntityRef<JobProcessingOption>);
			// Adding a Job to this set runs attach_Jobs, which sets the added job's Job1 to this
			// job and so makes it a child of this one.
			this._Jobs = new EntitySet<Job>(new Action<Job>(this.attach_Jobs), new Action<Job>(this.detach_Jobs));
			this._JobEvents = new EntitySet<JobEvent>(new Action<JobEvent>(this.attach_JobEvents), new Action<JobEvent>(this.detach_JobEvents));
			this._JobCompletionStatus = new EntitySet<JobCompletionStatus>(new Action<JobCompletionStatus>(this.attach_JobCompletionStatus), new Action<JobCompletionStatus>(this.detach_JobCompletionStatus));
			this._JobStatus = new EntitySet<JobStatus>(new Action<JobStatus>(this.attach_JobStatus), new Action<JobStatus>(this.detach_JobStatus));
			this._Agent = default(EntityRef<Agent>);
			this._Job1 = default(EntityRef<Job>);
			this._VaultRegistration = default(EntityRef<VaultRegistration>);
		}
		
		/// <summary>
		/// AutoSync.Always reads the database value back into the object after insert and update,
		/// so a new Job holds 0 here until it has been submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobSurrogateID", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int JobSurrogateID
		{
			get
			{
				return this._JobSurrogateID;
			}
			set
			{
				// Assigning 5 when the field already holds 5 does nothing: no hooks run, no events
				// fire, and the entity is not marked as changed.
				if ((this._JobSurrogateID != value))
				{
					// The Changing hook runs before the field is written, so it can still read the
					// old value in the field and compare it with the incoming one.
					this.OnJobSurrogateIDChanging(value);
					// PropertyChanging must fire before the write so that a tracking DataContext
					// can record the original value; writing first would lose it.
					this.SendPropertyChanging();
					this._JobSurrogateID = value;
					// Fires only after the field holds the new value, so handlers that read the
					// property see the update.
					this.SendPropertyChanged("JobSurrogateID");
					this.OnJobSurrogateIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Part of the composite key with AgentId. The setter does not enforce the 128-character
		/// limit or reject null; only the database enforces those.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobId", DbType="VarChar(128) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				// String != compares contents, so replacing "abc" with a different string instance
				// that also holds "abc" counts as no change.
				if ((this._JobId != value))
				{
					this.OnJobIdChanging(value);
					this.SendPropertyChanging();
					this._JobId = value;
					this.SendPropertyChanged("JobId");
					this.OnJobIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Key column that is also the foreign key to Agent. Once the Agent reference is loaded or
		/// assigned, the way to change it is to assign Agent.
		/// </summary>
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
					// Throws when the Agent reference is loaded or assigned, so that the key and
					// the referenced Agent can never disagree. Assigning Agent instead updates
					// both.
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAgentIdChanging(value);
					this.SendPropertyChanging();
					this._AgentId = value;
					this.SendPropertyChanged("AgentId");
					this.OnAgentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComputerName", DbType="NVarChar(256)")]
		public string ComputerName
		{
			get
			{
				return this._ComputerName;
			}
			set
			{
				if ((this._ComputerName != value))
				{
					this.OnComputerNameChanging(value);
					this.SendPropertyChanging();
					this._ComputerName = value;
					this.SendPropertyChanged("ComputerName");
					this.OnComputerNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(256)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Declared NOT NULL, but the setter accepts null; a null Name fails only when written to
		/// the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(80) NOT NULL", CanBeNull=false)]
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NativeJob", DbType="Bit NOT NULL")]
		public bool NativeJob
		{
			get
			{
				return this._NativeJob;
			}
			set
			{
				if ((this._NativeJob != value))
				{
					this.OnNativeJobChanging(value);
					this.SendPropertyChanging();
					this._NativeJob = value;
					this.SendPropertyChanged("NativeJob");
					this.OnNativeJobChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="NVarChar(80) NOT NULL", CanBeNull=false)]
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
					this.OnTypeChanging(value);
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
					this.OnTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Plain nullable GUID column with no association, so unlike VaultRegistrationId its setter
		/// has no reference guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultComputerId", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> VaultComputerId
		{
			get
			{
				return this._VaultComputerId;
			}
			set
			{
				// Lifted comparison on Nullable: null to null is no change, null to a value is a
				// change, and two equal GUIDs are no change.
				if ((this._VaultComputerId != value))
				{
					this.OnVaultComputerIdChanging(value);
					this.SendPropertyChanging();
					this._VaultComputerId = value;
					this.SendPropertyChanged("VaultComputerId");
					this.OnVaultComputerIdChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL column. A new Job's default DateTime lies below the range of the SQL DateTime
		/// type, so this must be set before insert.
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
					this.OnCreatedOnChanging(value);
					this.SendPropertyChanging();
					this._CreatedOn = value;
					this.SendPropertyChanged("CreatedOn");
					this.OnCreatedOnChanged();
				}
			}
		}
		
		/// <summary>
		/// No setter in this class touches this value when other properties change; callers must
		/// set it themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdatedOn", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdatedOn
		{
			get
			{
				return this._LastUpdatedOn;
			}
			set
			{
				if ((this._LastUpdatedOn != value))
				{
					this.OnLastUpdatedOnChanging(value);
					this.SendPropertyChanging();
					this._LastUpdatedOn = value;
					this.SendPropertyChanged("LastUpdatedOn");
					this.OnLastUpdatedOnChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable DateTime column; assigning null stores NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastBackupStatus", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastBackupStatus
		{
			get
			{
				return this._LastBackupStatus;
			}
			set
			{
				if ((this._LastBackupStatus != value))
				{
					this.OnLastBackupStatusChanging(value);
					this.SendPropertyChanging();
					this._LastBackupStatus = value;
					this.SendPropertyChanged("LastBackupStatus");
					this.OnLastBackupStatusChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this XML column out of the optimistic concurrency comparison on
		/// update and delete, because SQL Server cannot compare xml values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomInfo", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement CustomInfo
		{
			get
			{
				return this._CustomInfo;
			}
			set
			{
				// XElement has no overloaded !=, so this is a reference comparison: a new element
				// with identical content counts as a change, while editing the current element in
				// place does not.
				if ((this._CustomInfo != value))
				{
					this.OnCustomInfoChanging(value);
					this.SendPropertyChanging();
					this._CustomInfo = value;
					this.SendPropertyChanged("CustomInfo");
					this.OnCustomInfoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Applicationawareness", DbType="Bit")]
		public System.Nullable<bool> Applicationawareness
		{
			get
			{
				return this._Applicationawareness;
			}
			set
			{
				if ((this._Applicationawareness != value))
				{
					this.OnApplicationawarenessChanging(value);
					this.SendPropertyChanging();
					this._Applicationawareness = value;
					this.SendPropertyChanged("Applicationawareness");
					this.OnApplicationawarenessChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BypassSatellite", DbType="Bit")]
		public System.Nullable<bool> BypassSatellite
		{
			get
			{
				return this._BypassSatellite;
			}
			set
			{
				if ((this._BypassSatellite != value))
				{
					this.OnBypassSatelliteChanging(value);
					this.SendPropertyChanging();
					this._BypassSatellite = value;
					this.SendPropertyChanged("BypassSatellite");
					this.OnBypassSatelliteChanged();
				}
			}
		}
		
		/// <summary>
		/// Foreign key to VaultRegistration. It is written either here, while the reference is
		/// unloaded, or by the VaultRegistration setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultRegistrationId", DbType="Int")]
		public System.Nullable<int> VaultRegistrationId
		{
			get
			{
				return this._VaultRegistrationId;
			}
			set
			{
				if ((this._VaultRegistrationId != value))
				{
					// Refuses a direct key change once the VaultRegistration reference is loaded
					// or assigned, so the two cannot point at different rows.
					if (this._VaultRegistration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnVaultRegistrationIdChanging(value);
					this.SendPropertyChanging();
					this._VaultRegistrationId = value;
					this.SendPropertyChanged("VaultRegistrationId");
					this.OnVaultRegistrationIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogCreateLog", DbType="Bit")]
		public System.Nullable<bool> LogCreateLog
		{
			get
			{
				return this._LogCreateLog;
			}
			set
			{
				if ((this._LogCreateLog != value))
				{
					this.OnLogCreateLogChanging(value);
					this.SendPropertyChanging();
					this._LogCreateLog = value;
					this.SendPropertyChanged("LogCreateLog");
					this.OnLogCreateLogChanged();
				}
			}
		}
		
		/// <summary>
		/// VarChar(20), like LogLevel below. The length limit is not checked by the setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogFormat", DbType="VarChar(20)")]
		public string LogFormat
		{
			get
			{
				return this._LogFormat;
			}
			set
			{
				if ((this._LogFormat != value))
				{
					this.OnLogFormatChanging(value);
					this.SendPropertyChanging();
					this._LogFormat = value;
					this.SendPropertyChanged("LogFormat");
					this.OnLogFormatChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogLevel", DbType="VarChar(20)")]
		public string LogLevel
		{
			get
			{
				return this._LogLevel;
			}
			set
			{
				if ((this._LogLevel != value))
				{
					this.OnLogLevelChanging(value);
					this.SendPropertyChanging();
					this._LogLevel = value;
					this.SendPropertyChanged("LogLevel");
					this.OnLogLevelChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps to SmallInt, so values range from -32768 to 32767; null stores NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogMaxCopies", DbType="SmallInt")]
		public System.Nullable<short> LogMaxCopies
		{
			get
			{
				return this._LogMaxCopies;
			}
			set
			{
				if ((this._LogMaxCopies != value))
				{
					this.OnLogMaxCopiesChanging(value);
					this.SendPropertyChanging();
					this._LogMaxCopies = value;
					this.SendPropertyChanged("LogMaxCopies");
					this.OnLogMaxCopiesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogPurgeExpiredOnly", DbType="Bit")]
		public System.Nullable<bool> LogPurgeExpiredOnly
		{
			get
			{
				return this._LogPurgeExpiredOnly;
			}
			set
			{
				if ((this._LogPurgeExpiredOnly != value))
				{
					this.OnLogPurgeExpiredOnlyChanging(value);
					this.SendPropertyChanging();
					this._LogPurgeExpiredOnly = value;
					this.SendPropertyChanged("LogPurgeExpiredOnly");
					this.OnLogPurgeExpiredOnlyChanged();
				}
			}
		}
		
		/// <summary>
		/// Key of the parent job. It stays null for a job with no parent and is set here only while
		/// Job1 is unloaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentJobSurrogateId", DbType="Int")]
		public System.Nullable<int> ParentJobSurrogateId
		{
			get
			{
				return this._ParentJobSurrogateId;
			}
			set
			{
				if ((this._ParentJobSurrogateId != value))
				{
					// Once Job1 is loaded or assigned, the parent can be changed only by assigning
					// Job1, which rewrites this key itself.
					if (this._Job1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentJobSurrogateIdChanging(value);
					this.SendPropertyChanging();
					this._ParentJobSurrogateId = value;
					this.SendPropertyChanged("ParentJobSurrogateId");
					this.OnParentJobSurrogateIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Setting this flag leaves DeletionDate and DeletedByUserId untouched; nothing in this
		/// class keeps the three in step.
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
					this.OnIsDeletedChanging(value);
					this.SendPropertyChanging();
					this._IsDeleted = value;
					this.SendPropertyChanged("IsDeleted");
					this.OnIsDeletedChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable and independent of IsDeleted; it may hold a date while IsDeleted is false, and
		/// the reverse.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletionDate", DbType="DateTime")]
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
					this.OnDeletionDateChanging(value);
					this.SendPropertyChanging();
					this._DeletionDate = value;
					this.SendPropertyChanged("DeletionDate");
					this.OnDeletionDateChanged();
				}
			}
		}
		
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
					this.OnLastCacheUpdateChanging(value);
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
					this.OnLastCacheUpdateChanged();
				}
			}
		}
		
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
					this.OnForceExpiryChanging(value);
					this.SendPropertyChanging();
					this._ForceExpiry = value;
					this.SendPropertyChanged("ForceExpiry");
					this.OnForceExpiryChanged();
				}
			}
		}
		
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
					this.OnSignatureChanging(value);
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
					this.OnSignatureChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SqlVolumes", DbType="NVarChar(256)")]
		public string SqlVolumes
		{
			get
			{
				return this._SqlVolumes;
			}
			set
			{
				if ((this._SqlVolumes != value))
				{
					this.OnSqlVolumesChanging(value);
					this.SendPropertyChanging();
					this._SqlVolumes = value;
					this.SendPropertyChanged("SqlVolumes");
					this.OnSqlVolumesChanged();
				}
			}
		}
		
		/// <summary>
		/// Three states are possible, including null, which maps to NULL in the Bit column; readers
		/// must decide how to treat null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableSqlApplicationAwareness", DbType="Bit")]
		public System.Nullable<bool> EnableSqlApplicationAwareness
		{
			get
			{
				return this._EnableSqlApplicationAwareness;
			}
			set
			{
				if ((this._EnableSqlApplicationAwareness != value))
				{
					this.OnEnableSqlApplicationAwarenessChanging(value);
					this.SendPropertyChanging();
					this._EnableSqlApplicationAwareness = value;
					this.SendPropertyChanged("EnableSqlApplicationAwareness");
					this.OnEnableSqlApplicationAwarenessChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeleteOracleArchiveLogs", DbType="BIT NOT NULL")]
		public bool DeleteOracleArchiveLogs
		{
			get
			{
				return this._DeleteOracleArchiveLogs;
			}
			set
			{
				if ((this._DeleteOracleArchiveLogs != value))
				{
					this.OnDeleteOracleArchiveLogsChanging(value);
					this.SendPropertyChanging();
					this._DeleteOracleArchiveLogs = value;
					this.SendPropertyChanged("DeleteOracleArchiveLogs");
					this.OnDeleteOracleArchiveLogsChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter accepts any int, including 0 and negatives; no range is enforced here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfDaysToKeepArchivedOracleLogs", DbType="INT NOT NULL")]
		public int NumberOfDaysToKeepArchivedOracleLogs
		{
			get
			{
				return this._NumberOfDaysToKeepArchivedOracleLogs;
			}
			set
			{
				if ((this._NumberOfDaysToKeepArchivedOracleLogs != value))
				{
					this.OnNumberOfDaysToKeepArchivedOracleLogsChanging(value);
					this.SendPropertyChanging();
					this._NumberOfDaysToKeepArchivedOracleLogs = value;
					this.SendPropertyChanged("NumberOfDaysToKeepArchivedOracleLogs");
					this.OnNumberOfDaysToKeepArchivedOracleLogsChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int with no range check; a new Job holds 0 until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfRetries", DbType="INT NOT NULL")]
		public int NumberOfRetries
		{
			get
			{
				return this._NumberOfRetries;
			}
			set
			{
				if ((this._NumberOfRetries != value))
				{
					this.OnNumberOfRetriesChanging(value);
					this.SendPropertyChanging();
					this._NumberOfRetries = value;
					this.SendPropertyChanged("NumberOfRetries");
					this.OnNumberOfRetriesChanged();
				}
			}
		}
		
		/// <summary>
		/// The unit of this delay is not stated here; the setter accepts any int value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DelayBeforeRetry", DbType="INT NOT NULL")]
		public int DelayBeforeRetry
		{
			get
			{
				return this._DelayBeforeRetry;
			}
			set
			{
				if ((this._DelayBeforeRetry != value))
				{
					this.OnDelayBeforeRetryChanging(value);
					this.SendPropertyChanging();
					this._DelayBeforeRetry = value;
					this.SendPropertyChanged("DelayBeforeRetry");
					this.OnDelayBeforeRetryChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable GUID, set separately from IsDeleted and DeletionDate.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletedByUserId", DbType="uniqueidentifier")]
		public System.Nullable<System.Guid> DeletedByUserId
		{
			get
			{
				return this._DeletedByUserId;
			}
			set
			{
				if ((this._DeletedByUserId != value))
				{
					this.OnDeletedByUserIdChanging(value);
					this.SendPropertyChanging();
					this._DeletedByUserId = value;
					this.SendPropertyChanged("DeletedByUserId");
					this.OnDeletedByUserIdChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableVMApplicationAwareness", DbType="Bit")]
		public System.Nullable<bool> EnableVMApplicationAwareness
		{
			get
			{
				return this._EnableVMApplicationAwareness;
			}
			set
			{
				if ((this._EnableVMApplicationAwareness != value))
				{
					this.OnEnableVMApplicationAwarenessChanging(value);
					this.SendPropertyChanging();
					this._EnableVMApplicationAwareness = value;
					this.SendPropertyChanged("EnableVMApplicationAwareness");
					this.OnEnableVMApplicationAwarenessChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableRansomwareDetection", DbType="Bit NOT NULL")]
		public bool EnableRansomwareDetection
		{
			get
			{
				return this._EnableRansomwareDetection;
			}
			set
			{
				if ((this._EnableRansomwareDetection != value))
				{
					this.OnEnableRansomwareDetectionChanging(value);
					this.SendPropertyChanging();
					this._EnableRansomwareDetection = value;
					this.SendPropertyChanged("EnableRansomwareDetection");
					this.OnEnableRansomwareDetectionChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEntireServerIncluded", DbType="Bit NOT NULL")]
		public bool IsEntireServerIncluded
		{
			get
			{
				return this._IsEntireServerIncluded;
			}
			set
			{
				if ((this._IsEntireServerIncluded != value))
				{
					this.OnIsEntireServerIncludedChanging(value);
					this.SendPropertyChanging();
					this._IsEntireServerIncluded = value;
					this.SendPropertyChanged("IsEntireServerIncluded");
					this.OnIsEntireServerIncludedChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableBackupVerification", DbType="Bit NOT NULL")]
		public bool EnableBackupVerification
		{
			get
			{
				return this._EnableBackupVerification;
			}
			set
			{
				if ((this._EnableBackupVerification != value))
				{
					this.OnEnableBackupVerificationChanging(value);
					this.SendPropertyChanging();
					this._EnableBackupVerification = value;
					this.SendPropertyChanged("EnableBackupVerification");
					this.OnEnableBackupVerificationChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-one link matched on the composite key JobId plus AgentId. IsForeignKey=false
		/// means the key columns sit on the JobLastBackup side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobLastBackup", Storage="_JobLastBackup", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId", IsUnique=true, IsForeignKey=false)]
		public JobLastBackup JobLastBackup
		{
			get
			{
				return this._JobLastBackup.Entity;
			}
			set
			{
				JobLastBackup previousValue = this._JobLastBackup.Entity;
				// The second test lets the first assignment go through even when it equals the
				// current value (for example null on a fresh Job), which marks the reference as
				// assigned.
				if (((previousValue != value) 
							|| (this._JobLastBackup.HasLoadedOrAssignedValue == false)))
				{
					// Raises only the shared PropertyChanging event; association setters have no
					// partial hooks.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// This side is cleared before the old object is unlinked, so any call back
						// into this setter during the unlink finds nothing left to unlink.
						this._JobLastBackup.Entity = null;
						previousValue.Job = null;
					}
					this._JobLastBackup.Entity = value;
					if ((value != null))
					{
						// Gives the new object its back reference to this job, so both ends agree.
						value.Job = this;
					}
					// The PropertyChanged event names the association, not a column.
					this.SendPropertyChanged("JobLastBackup");
				}
			}
		}
		
		/// <summary>
		/// One-to-one link matched on JobSurrogateID; for an unsubmitted Job that surrogate is
		/// still 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobEncryption", Storage="_JobEncryption", ThisKey="JobSurrogateID", OtherKey="JobSurrogateId", IsUnique=true, IsForeignKey=false)]
		public JobEncryption JobEncryption
		{
			get
			{
				return this._JobEncryption.Entity;
			}
			set
			{
				JobEncryption previousValue = this._JobEncryption.Entity;
				if (((previousValue != value) 
							|| (this._JobEncryption.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._JobEncryption.Entity = null;
						previousValue.Job = null;
					}
					this._JobEncryption.Entity = value;
					if ((value != null))
					{
						value.Job = this;
					}
					this.SendPropertyChanged("JobEncryption");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link from this job's JobSurrogateID to the JobSurrogateId of each JobSource.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobSource", Storage="_JobSources", ThisKey="JobSurrogateID", OtherKey="JobSurrogateId")]
		public EntitySet<JobSource> JobSources
		{
			get
			{
				return this._JobSources;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object, so
				// the detach and attach callbacks run for the items that leave and join.
				this._JobSources.Assign(value);
			}
		}
		
		/// <summary>
		/// One-to-one processing-option link keyed on JobSurrogateID; it follows the same
		/// unlink-then-link order as JobLastBackup.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobProcessingOption", Storage="_JobProcessingOption", ThisKey="JobSurrogateID", OtherKey="JobSurrogateId", IsUnique=true, IsForeignKey=false)]
		public JobProcessingOption JobProcessingOption
		{
			get
			{
				return this._JobProcessingOption.Entity;
			}
			set
			{
				JobProcessingOption previousValue = this._JobProcessingOption.Entity;
				if (((previousValue != value) 
							|| (this._JobProcessingOption.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._JobProcessingOption.Entity = null;
						previousValue.Job = null;
					}
					this._JobProcessingOption.Entity = value;
					if ((value != null))
					{
						value.Job = this;
					}
					this.SendPropertyChanged("JobProcessingOption");
				}
			}
		}
		
		/// <summary>
		/// Child jobs whose ParentJobSurrogateId equals this job's JobSurrogateID; Job1 is the same
		/// association seen from the child.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_Job", Storage="_Jobs", ThisKey="JobSurrogateID", OtherKey="ParentJobSurrogateId")]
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
		
		/// <summary>
		/// Events matched on JobId and AgentId together, so changing either key column changes
		/// which rows belong here.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobEvent", Storage="_JobEvents", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId")]
		public EntitySet<JobEvent> JobEvents
		{
			get
			{
				return this._JobEvents;
			}
			set
			{
				this._JobEvents.Assign(value);
			}
		}
		
		/// <summary>
		/// Completion statuses are matched on the same composite key as JobEvents.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobCompletionStatus", Storage="_JobCompletionStatus", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId")]
		public EntitySet<JobCompletionStatus> JobCompletionStatus
		{
			get
			{
				return this._JobCompletionStatus;
			}
			set
			{
				this._JobCompletionStatus.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobStatus", Storage="_JobStatus", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId")]
		public EntitySet<JobStatus> JobStatus
		{
			get
			{
				return this._JobStatus;
			}
			set
			{
				this._JobStatus.Assign(value);
			}
		}
		
		/// <summary>
		/// DeleteOnNull=true means that setting Agent to null and submitting deletes this job
		/// instead of leaving it without an agent. DeleteRule records the database's cascade rule.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_Job", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// As in the other reference setters, the first assignment always goes through,
				// even when it equals the current value.
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						// Removes this job from the old agent's Jobs after clearing this side, so
						// a call back into this setter made by that removal finds no agent to
						// unlink.
						previousValue.Jobs.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						// Adds this job to the new agent's collection, then copies the agent's
						// agentID into the key field directly, which bypasses the AgentId setter
						// and its guard.
						value.Jobs.Add(this);
						this._AgentId = value.agentID;
					}
					else
					{
						// With no agent, the key is reset to default(Guid) rather than left
						// holding the old agent's ID.
						this._AgentId = default(System.Guid);
					}
					// Only "Agent" is announced; no PropertyChanged is raised for AgentId even
					// though its field has changed.
					this.SendPropertyChanged("Agent");
				}
			}
		}
		
		/// <summary>
		/// Parent job of this job. This side holds the foreign key, and it has no DeleteOnNull, so
		/// clearing the parent only nulls ParentJobSurrogateId.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_Job", Storage="_Job1", ThisKey="ParentJobSurrogateId", OtherKey="JobSurrogateID", IsForeignKey=true)]
		public Job Job1
		{
			get
			{
				return this._Job1.Entity;
			}
			set
			{
				Job previousValue = this._Job1.Entity;
				if (((previousValue != value) 
							|| (this._Job1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job1.Entity = null;
						previousValue.Jobs.Remove(this);
					}
					this._Job1.Entity = value;
					if ((value != null))
					{
						value.Jobs.Add(this);
						// Copies the parent's current JobSurrogateID; for a parent that has not
						// yet been inserted, that is its present value, for example 0.
						this._ParentJobSurrogateId = value.JobSurrogateID;
					}
					else
					{
						// Clearing the parent sets the key to null, which marks this as a
						// top-level job.
						this._ParentJobSurrogateId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Job1");
				}
			}
		}

		/// <summary>
		/// Link to the vault registration through VaultRegistrationId. This side holds the key, and
		/// clearing the link stores null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultRegistration_Job", Storage="_VaultRegistration", ThisKey="VaultRegistrationId", OtherKey="VaultRegistrationId", IsForeignKey=true)]
		public VaultRegistration VaultRegistration
		{
			get
			{
				return this._VaultRegistration.Entity;
			}
			set
			{
				VaultRegistration previousValue = this._VaultRegistration.Entity;
				if (((previousValue != value) 
							|| (this._VaultRegistration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._VaultRegistration.Entity = null;
						previousValue.Jobs.Remove(this);
					}
					this._VaultRegistration.Entity = value;
					if ((value != null))
					{
						value.Jobs.Add(this);
						// Writes the field directly, so the VaultRegistrationId setter's guard,
						// hooks and events do not run for this change.
						this._VaultRegistrationId = value.VaultRegistrationId;
					}
					else
					{
						this._VaultRegistrationId = default(Nullable<int>);
					}
					this.SendPropertyChanged("VaultRegistration");
				}
			}
		}

		/// <summary>
		/// LINQ to SQL listens to PropertyChanging to learn that an entity is about to change; UI
		/// bindings typically use PropertyChanged.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so that a subclass can intercept notifications. With no subscribers it does
		/// nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call allocates new arguments carrying the member name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a JobSource is added to JobSources. It signals the change on this job, then
		/// points the source's Job at this job.
		/// </summary>
		private void attach_JobSources(JobSource entity)
		{
			this.SendPropertyChanging();
			entity.Job = this;
		}
		
		/// <summary>
		/// Runs when a JobSource leaves the set, clearing its Job reference; the JobSource object
		/// itself is not deleted here.
		/// </summary>
		private void detach_JobSources(JobSource entity)
		{
			this.SendPropertyChanging();
			entity.Job = null;
		}
		
		/// <summary>
		/// Setting Job1 on the added job also copies this job's JobSurrogateID into its
		/// ParentJobSurrogateId, through the Job1 setter.
		/// </summary>
		private void attach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.Job1 = this;
		}
		
		/// <summary>
		/// Clears the child's parent; through the Job1 setter this sets its ParentJobSurrogateId to
		/// null, and the child is not deleted.
		/// </summary>
		private void detach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.Job1 = null;
		}
		
		/// <summary>
		/// Points an added JobEvent at this job so that its key side matches the set it joined.
		/// </summary>
		private void attach_JobEvents(JobEvent entity)
		{
			this.SendPropertyChanging();
			entity.Job = this;
		}
		
		private void detach_JobEvents(JobEvent entity)
		{
			this.SendPropertyChanging();
			entity.Job = null;
		}
		
		/// <summary>
		/// Same attach pattern, applied to completion statuses.
		/// </summary>
		private void attach_JobCompletionStatus(JobCompletionStatus entity)
		{
			this.SendPropertyChanging();
			entity.Job = this;
		}
		
		private void detach_JobCompletionStatus(JobCompletionStatus entity)
		{
			this.SendPropertyChanging();
			entity.Job = null;
		}
		
		/// <summary>
		/// Same attach pattern for JobStatus; detach_JobStatus below clears the reference again.
		/// </summary>
		private void attach_JobStatus(JobStatus entity)
		{
			this.SendPropertyChanging();
			entity.Job = this;
		}
		
		private void detach_JobStatus(JobStatus entity)
		{
			this.SendPropertyChanging();
			entity.Job = null;
		}
	}
}
#pragma warning restore 1591
