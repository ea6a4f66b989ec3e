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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobProcessingOptions")]
	public partial class JobProcessingOption : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _JobSurrogateId;
		
		private bool _BackupOpenFiles;
		
		private string _CompressionLevel;
		
		private bool _CreateLocalCatalog;
		
		private short _DeferAfter;
		
		private int _DeltaBlockSize;
		
		private bool _DeltaProcessing;
		
		private string _Destination;
		
		private bool _DisablePreScan;
		
		private string _NameEncoding;
		
		private bool _QuickFileScan;
		
		private int _AgentRetentionSettingsId;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private EntityRef<AgentRetentionSetting> _AgentRetentionSetting;
		
		private EntityRef<Job> _Job;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnJobSurrogateIdChanging(int value);
		partial void OnJobSurrogateIdChanged();
		partial void OnBackupOpenFilesChanging(bool value);
		partial void OnBackupOpenFilesChanged();
		partial void OnCompressionLevelChanging(string value);
		partial void OnCompressionLevelChanged();
		partial void OnCreateLocalCatalogChanging(bool value);
		partial void OnCreateLocalCatalogChanged();
		partial void OnDeferAfterChanging(short value);
		partial void OnDeferAfterChanged();
		partial void OnDeltaBlockSizeChanging(int value);
		partial void OnDeltaBlockSizeChanged();
		partial void OnDeltaProcessingChanging(bool value);
		partial void OnDeltaProcessingChanged();
		partial void OnDestinationChanging(string value);
		partial void OnDestinationChanged();
		partial void OnDisablePreScanChanging(bool value);
		partial void OnDisablePreScanChanged();
		partial void OnNameEncodingChanging(string value);
		partial void OnNameEncodingChanged();
		partial void OnQuickFileScanChanging(bool value);
		partial void OnQuickFileScanChanged();
		partial void OnAgentRetentionSettingsIdChanging(int value);
		partial void OnAgentRetentionSettingsIdChanged();
		partial void OnCreatedOnChanging(System.DateTime value);
		partial void OnCreatedOnChanged();
		partial void OnLastCacheUpdateChanging(System.DateTime value);
		partial void OnLastCacheUpdateChanged();
		#endregion	

		public JobProcessingOption()
		{
			this._AgentRetentionSetting = default(EntityRef<AgentRetentionSetting>);
			this._Job = default(EntityRef<Job>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobSurrogateId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int JobSurrogateId
		{
			get
			{
				return this._JobSurrogateId;
			}
			set
			{
				if ((this._JobSurrogateId != value))
				{
					if (this._Job.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnJobSurrogateIdChanging(value);
					this.SendPropertyChanging();
					this._JobSurrogateId = value;
					this.SendPropertyChanged("JobSurrogateId");
					this.OnJobSurrogateIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupOpenFiles", DbType="Bit NOT NULL")]
		public bool BackupOpenFiles
		{
			get
			{
				return this._BackupOpenFiles;
			}
			set
			{
				if ((this._BackupOpenFiles != value))
				{
					this.OnBackupOpenFilesChanging(value);
					this.SendPropertyChanging();
					this._BackupOpenFiles = value;
					this.SendPropertyChanged("BackupOpenFiles");
					this.OnBackupOpenFilesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompressionLevel", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string CompressionLevel
		{
			get
			{
				return this._CompressionLevel;
			}
			set
			{
				if ((this._CompressionLevel != value))
				{
					this.OnCompressionLevelChanging(value);
					this.SendPropertyChanging();
					this._CompressionLevel = value;
					this.SendPropertyChanged("CompressionLevel");
					this.OnCompressionLevelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateLocalCatalog", DbType="Bit NOT NULL")]
		public bool CreateLocalCatalog
		{
			get
			{
				return this._CreateLocalCatalog;
			}
			set
			{
				if ((this._CreateLocalCatalog != value))
				{
					this.OnCreateLocalCatalogChanging(value);
					this.SendPropertyChanging();
					this._CreateLocalCatalog = value;
					this.SendPropertyChanged("CreateLocalCatalog");
					this.OnCreateLocalCatalogChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeferAfter", DbType="SmallInt NOT NULL")]
		public short DeferAfter
		{
			get
			{
				return this._DeferAfter;
			}
			set
			{
				if ((this._DeferAfter != value))
				{
					this.OnDeferAfterChanging(value);
					this.SendPropertyChanging();
					this._DeferAfter = value;
					this.SendPropertyChanged("DeferAfter");
					this.OnDeferAfterChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeltaBlockSize", DbType="Int NOT NULL")]
		public int DeltaBlockSize
		{
			get
			{
				return this._DeltaBlockSize;
			}
			set
			{
				if ((this._DeltaBlockSize != value))
				{
					this.OnDeltaBlockSizeChanging(value);
					this.SendPropertyChanging();
					this._DeltaBlockSize = value;
					this.SendPropertyChanged("DeltaBlockSize");
					this.OnDeltaBlockSizeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeltaProcessing", DbType="Bit NOT NULL")]
		public bool DeltaProcessing
		{
			get
			{
				return this._DeltaProcessing;
			}
			set
			{
				if ((this._DeltaProcessing != value))
				{
					this.OnDeltaProcessingChanging(value);
					this.SendPropertyChanging();
					this._DeltaProcessing = value;
					this.SendPropertyChanged("DeltaProcessing");
					this.OnDeltaProcessingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Destination", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Destination
		{
			get
			{
				return this._Destination;
			}
			set
			{
				if ((this._Destination != value))
				{
					this.OnDestinationChanging(value);
					this.SendPropertyChanging();
					this._Destination = value;
					this.SendPropertyChanged("Destination");
					this.OnDestinationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisablePreScan", DbType="Bit NOT NULL")]
		public bool DisablePreScan
		{
			get
			{
				return this._DisablePreScan;
			}
			set
			{
				if ((this._DisablePreScan != value))
				{
					this.OnDisablePreScanChanging(value);
					this.SendPropertyChanging();
					this._DisablePreScan = value;
					this.SendPropertyChanged("DisablePreScan");
					this.OnDisablePreScanChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NameEncoding", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string NameEncoding
		{
			get
			{
				return this._NameEncoding;
			}
			set
			{
				if ((this._NameEncoding != value))
				{
					this.OnNameEncodingChanging(value);
					this.SendPropertyChanging();
					this._NameEncoding = value;
					this.SendPropertyChanged("NameEncoding");
					this.OnNameEncodingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QuickFileScan", DbType="Bit NOT NULL")]
		public bool QuickFileScan
		{
			get
			{
				return this._QuickFileScan;
			}
			set
			{
				if ((this._QuickFileScan != value))
				{
					this.OnQuickFileScanChanging(value);
					this.SendPropertyChanging();
					this._QuickFileScan = value;
					this.SendPropertyChanged("QuickFileScan");
					this.OnQuickFileScanChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentRetentionSettingsId", DbType="Int NOT NULL")]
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
					if (this._AgentRetentionSetting.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAgentRetentionSettingsIdChanging(value);
					this.SendPropertyChanging();
					this._AgentRetentionSettingsId = value;
					this.SendPropertyChanged("AgentRetentionSettingsId");
					this.OnAgentRetentionSettingsIdChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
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
					this.OnLastCacheUpdateChanging(value);
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
					this.OnLastCacheUpdateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentRetentionSetting_JobProcessingOption", Storage="_AgentRetentionSetting", ThisKey="AgentRetentionSettingsId", OtherKey="AgentRetentionSettingsId", IsForeignKey=true)]
		public AgentRetentionSetting AgentRetentionSetting
		{
			get
			{
				return this._AgentRetentionSetting.Entity;
			}
			set
			{
				AgentRetentionSetting previousValue = this._AgentRetentionSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentRetentionSetting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentRetentionSetting.Entity = null;
						previousValue.JobProcessingOptions.Remove(this);
					}
					this._AgentRetentionSetting.Entity = value;
					if ((value != null))
					{
						value.JobProcessingOptions.Add(this);
						this._AgentRetentionSettingsId = value.AgentRetentionSettingsId;
					}
					else
					{
						this._AgentRetentionSettingsId = default(int);
					}
					this.SendPropertyChanged("AgentRetentionSetting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobProcessingOption", Storage="_Job", ThisKey="JobSurrogateId", OtherKey="JobSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Job Job
		{
			get
			{
				return this._Job.Entity;
			}
			set
			{
				Job previousValue = this._Job.Entity;
				if (((previousValue != value) 
							|| (this._Job.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job.Entity = null;
						previousValue.JobProcessingOption = null;
					}
					this._Job.Entity = value;
					if ((value != null))
					{
						value.JobProcessingOption = this;
						this._JobSurrogateId = value.JobSurrogateID;
					}
					else
					{
						this._JobSurrogateId = default(int);
					}
					this.SendPropertyChanged("Job");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobSchedule")]
	public partial class JobSchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _JobScheduleId;
		
		private string _JobId;
		
		private System.Guid _AgentId;

		private bool _IsCustomJob;

		private string _ScheduleType;
		
		private string _DaysOfWeek;
		
		private string _DaysOfMonth;
		
		private bool _LastDayOfMonth;
		
		private string _Hour;
		
		private string _Minute;
		
		private string _Custom;
		
		private bool _Enabled;
		
		private string _Operation;
		
		private System.Nullable<int> _AgentRetentionSettingsId;

		private string _CompressionLevel;
		
		private System.Nullable<bool> _DeltaProcessing;
		
		private System.Nullable<bool> _QuickFileScan;
		
		private System.Nullable<short> _DeferAfter;
		
		private string _BackupType;
		
		private System.Nullable<bool> _IncludeTransactionLogs;
		
		private System.Nullable<bool> _DeleteDataSourceLogs;
		
		private System.Nullable<bool> _ValidateExchangeDB;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private string _Identifier;
		
		private System.Nullable<bool> _TruncateSqlLogs;
		
		private System.Nullable<int> _StartHour;
		
		private System.Nullable<int> _EndHour;
		
		private System.Nullable<int> _IntervalHour;
		
		private EntityRef<Agent> _Agent;
		
		private EntityRef<AgentRetentionSetting> _AgentRetentionSetting;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnJobScheduleIdChanging(int value);
		partial void OnJobScheduleIdChanged();
		partial void OnJobIdChanging(string value);
		partial void OnJobIdChanged();
		partial void OnAgentIdChanging(System.Guid value);
		partial void OnAgentIdChanged();
		partial void OnIsCustomJobChanging(bool value);
		partial void OnIsCustomJobChanged();
		partial void OnScheduleTypeChanging(string value);
		partial void OnScheduleTypeChanged();
		partial void OnDaysOfWeekChanging(string value);
		partial void OnDaysOfWeekChanged();
		partial void OnDaysOfMonthChanging(string value);
		partial void OnDaysOfMonthChanged();
		partial void OnLastDayOfMonthChanging(bool value);
		partial void OnLastDayOfMonthChanged();
		partial void OnHourChanging(string value);
		partial void OnHourChanged();
		partial void OnMinuteChanging(string value);
		partial void OnMinuteChanged();
		partial void OnCustomChanging(string value);
		partial void OnCustomChanged();
		partial void OnEnabledChanging(bool value);
		partial void OnEnabledChanged();
		partial void OnOperationChanging(string value);
		partial void OnOperationChanged();
		partial void OnAgentRetentionSettingsIdChanging(System.Nullable<int> value);
		partial void OnAgentRetentionSettingsIdChanged();
		partial void OnCompressionLevelChanging(string value);
		partial void OnCompressionLevelChanged();
		partial void OnDeltaProcessingChanging(System.Nullable<bool> value);
		partial void OnDeltaProcessingChanged();
		partial void OnQuickFileScanChanging(System.Nullable<bool> value);
		partial void OnQuickFileScanChanged();
		partial void OnDeferAfterChanging(System.Nullable<short> value);
		partial void OnDeferAfterChanged();
		partial void OnBackupTypeChanging(string value);
		partial void OnBackupTypeChanged();
		partial void OnIncludeTransactionLogsChanging(System.Nullable<bool> value);
		partial void OnIncludeTransactionLogsChanged();
		partial void OnDeleteDataSourceLogsChanging(System.Nullable<bool> value);
		partial void OnDeleteDataSourceLogsChanged();
		partial void OnValidateExchangeDBChanging(System.Nullable<bool> value);
		partial void OnValidateExchangeDBChanged();
		partial void OnCreatedOnChanging(System.DateTime value);
		partial void OnCreatedOnChanged();
		partial void OnLastCacheUpdateChanging(System.DateTime value);
		partial void OnLastCacheUpdateChanged();
		partial void OnIdentifierChanging(string value);
		partial void OnIdentifierChanged();
		partial void OnTruncateSqlLogsChanging(System.Nullable<bool> value);
		partial void OnTruncateSqlLogsChanged();
		partial void OnStartHourChanging(System.Nullable<int> value);
		partial void OnStartHourChanged();
		partial void OnEndHourChanging(System.Nullable<int> value);
		partial void OnEndHourChanged();
		partial void OnIntervalHourChanging(System.Nullable<int> value);
		partial void OnIntervalHourChanged();
		#endregion
		
		public JobSchedule()
		{
			this._Agent = default(EntityRef<Agent>);
			this._AgentRetentionSetting = default(EntityRef<AgentRetentionSetting>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobScheduleId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int JobScheduleId
		{
			get
			{
				return this._JobScheduleId;
			}
			set
			{
				if ((this._JobScheduleId != value))
				{
					this.OnJobScheduleIdChanging(value);
					this.SendPropertyChanging();
					this._JobScheduleId = value;
					this.SendPropertyChanged("JobScheduleId");
					this.OnJobScheduleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobId", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentId", DbType="UniqueIdentifier NOT NULL")]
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
					this.OnAgentIdChanging(value);
					this.SendPropertyChanging();
					this._AgentId = value;
					this.SendPropertyChanged("AgentId");
					this.OnAgentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsCustomJob", DbType="Bit NOT NULL")]
		public bool IsCustomJob
		{
			get
			{
				return this._IsCustomJob;
			}
			set
			{
				if ((this._IsCustomJob != value))
				{
					this.OnIsCustomJobChanging(value);
					this.SendPropertyChanging();
					this._IsCustomJob = value;
					this.SendPropertyChanged("IsCustomJob");
					this.OnIsCustomJobChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScheduleType", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string ScheduleType
		{
			get
			{
				return this._ScheduleType;
			}
			set
			{
				if ((this._ScheduleType != value))
				{
					this.OnScheduleTypeChanging(value);
					this.SendPropertyChanging();
					this._ScheduleType = value;
					this.SendPropertyChanged("ScheduleType");
					this.OnScheduleTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DaysOfWeek", DbType="Char(7)")]
		public string DaysOfWeek
		{
			get
			{
				return this._DaysOfWeek;
			}
			set
			{
				if ((this._DaysOfWeek != value))
				{
					this.OnDaysOfWeekChanging(value);
					this.SendPropertyChanging();
					this._DaysOfWeek = value;
					this.SendPropertyChanged("DaysOfWeek");
					this.OnDaysOfWeekChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DaysOfMonth", DbType="Char(31)")]
		public string DaysOfMonth
		{
			get
			{
				return this._DaysOfMonth;
			}
			set
			{
				if ((this._DaysOfMonth != value))
				{
					this.OnDaysOfMonthChanging(value);
					this.SendPropertyChanging();
					this._DaysOfMonth = value;
					this.SendPropertyChanged("DaysOfMonth");
					this.OnDaysOfMonthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastDayOfMonth", DbType="Bit NOT NULL")]
		public bool LastDayOfMonth
		{
			get
			{
				return this._LastDayOfMonth;
			}
			set
			{
				if ((this._LastDayOfMonth != value))
				{
					this.OnLastDayOfMonthChanging(value);
					this.SendPropertyChanging();
					this._LastDayOfMonth = value;
					this.SendPropertyChanged("LastDayOfMonth");
					this.OnLastDayOfMonthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hour", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Hour
		{
			get
			{
				return this._Hour;
			}
			set
			{
				if ((this._Hour != value))
				{
					this.OnHourChanging(value);
					this.SendPropertyChanging();
					this._Hour = value;
					this.SendPropertyChanged("Hour");
					this.OnHourChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Minute", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Minute
		{
			get
			{
				return this._Minute;
			}
			set
			{
				if ((this._Minute != value))
				{
					this.OnMinuteChanging(value);
					this.SendPropertyChanging();
					this._Minute = value;
					this.SendPropertyChanged("Minute");
					this.OnMinuteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Custom", DbType="VarChar(255)")]
		public string Custom
		{
			get
			{
				return this._Custom;
			}
			set
			{
				if ((this._Custom != value))
				{
					this.OnCustomChanging(value);
					this.SendPropertyChanging();
					this._Custom = value;
					this.SendPropertyChanged("Custom");
					this.OnCustomChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enabled", DbType="Bit NOT NULL")]
		public bool Enabled
		{
			get
			{
				return this._Enabled;
			}
			set
			{
				if ((this._Enabled != value))
				{
					this.OnEnabledChanging(value);
					this.SendPropertyChanging();
					this._Enabled = value;
					this.SendPropertyChanged("Enabled");
					this.OnEnabledChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Operation", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Operation
		{
			get
			{
				return this._Operation;
			}
			set
			{
				if ((this._Operation != value))
				{
					this.OnOperationChanging(value);
					this.SendPropertyChanging();
					this._Operation = value;
					this.SendPropertyChanged("Operation");
					this.OnOperationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentRetentionSettingsId", DbType="Int")]
		public System.Nullable<int> AgentRetentionSettingsId
		{
			get
			{
				return this._AgentRetentionSettingsId;
			}
			set
			{
				if ((this._AgentRetentionSettingsId != value))
				{
					if (this._AgentRetentionSetting.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAgentRetentionSettingsIdChanging(value);
					this.SendPropertyChanging();
					this._AgentRetentionSettingsId = value;
					this.SendPropertyChanged("AgentRetentionSettingsId");
					this.OnAgentRetentionSettingsIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompressionLevel", DbType="VarChar(10)")]
		public string CompressionLevel
		{
			get
			{
				return this._CompressionLevel;
			}
			set
			{
				if ((this._CompressionLevel != value))
				{
					this.OnCompressionLevelChanging(value);
					this.SendPropertyChanging();
					this._CompressionLevel = value;
					this.SendPropertyChanged("CompressionLevel");
					this.OnCompressionLevelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeltaProcessing", DbType="Bit")]
		public System.Nullable<bool> DeltaProcessing
		{
			get
			{
				return this._DeltaProcessing;
			}
			set
			{
				if ((this._DeltaProcessing != value))
				{
					this.OnDeltaProcessingChanging(value);
					this.SendPropertyChanging();
					this._DeltaProcessing = value;
					this.SendPropertyChanged("DeltaProcessing");
					this.OnDeltaProcessingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QuickFileScan", DbType="Bit")]
		public System.Nullable<bool> QuickFileScan
		{
			get
			{
				return this._QuickFileScan;
			}
			set
			{
				if ((this._QuickFileScan != value))
				{
					this.OnQuickFileScanChanging(value);
					this.SendPropertyChanging();
					this._QuickFileScan = value;
					this.SendPropertyChanged("QuickFileScan");
					this.OnQuickFileScanChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeferAfter", DbType="SmallInt")]
		public System.Nullable<short> DeferAfter
		{
			get
			{
				return this._DeferAfter;
			}
			set
			{
				if ((this._DeferAfter != value))
				{
					this.OnDeferAfterChanging(value);
					this.SendPropertyChanging();
					this._DeferAfter = value;
					this.SendPropertyChanged("DeferAfter");
					this.OnDeferAfterChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupType", DbType="VarChar(20)")]
		public string BackupType
		{
			get
			{
				return this._BackupType;
			}
			set
			{
				if ((this._BackupType != value))
				{
					this.OnBackupTypeChanging(value);
					this.SendPropertyChanging();
					this._BackupType = value;
					this.SendPropertyChanged("BackupType");
					this.OnBackupTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeTransactionLogs", DbType="Bit")]
		public System.Nullable<bool> IncludeTransactionLogs
		{
			get
			{
				return this._IncludeTransactionLogs;
			}
			set
			{
				if ((this._IncludeTransactionLogs != value))
				{
					this.OnIncludeTransactionLogsChanging(value);
					this.SendPropertyChanging();
					this._IncludeTransactionLogs = value;
					this.SendPropertyChanged("IncludeTransactionLogs");
					this.OnIncludeTransactionLogsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeleteDataSourceLogs", DbType="Bit")]
		public System.Nullable<bool> DeleteDataSourceLogs
		{
			get
			{
				return this._DeleteDataSourceLogs;
			}
			set
			{
				if ((this._DeleteDataSourceLogs != value))
				{
					this.OnDeleteDataSourceLogsChanging(value);
					this.SendPropertyChanging();
					this._DeleteDataSourceLogs = value;
					this.SendPropertyChanged("DeleteDataSourceLogs");
					this.OnDeleteDataSourceLogsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidateExchangeDB", DbType="Bit")]
		public System.Nullable<bool> ValidateExchangeDB
		{
			get
			{
				return this._ValidateExchangeDB;
			}
			set
			{
				if ((this._ValidateExchangeDB != value))
				{
					this.OnValidateExchangeDBChanging(value);
					this.SendPropertyChanging();
					this._ValidateExchangeDB = value;
					this.SendPropertyChanged("ValidateExchangeDB");
					this.OnValidateExchangeDBChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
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
					this.OnLastCacheUpdateChanging(value);
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
					this.OnLastCacheUpdateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identifier", DbType="NVarChar(80)")]
		public string Identifier
		{
			get
			{
				return this._Identifier;
			}
			set
			{
				if ((this._Identifier != value))
				{
					this.OnIdentifierChanging(value);
					this.SendPropertyChanging();
					this._Identifier = value;
					this.SendPropertyChanged("Identifier");
					this.OnIdentifierChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TruncateSqlLogs")]
		public System.Nullable<bool> TruncateSqlLogs
		{
			get
			{
				return this._TruncateSqlLogs;
			}
			set
			{
				if ((this._TruncateSqlLogs != value))
				{
					this.OnTruncateSqlLogsChanging(value);
					this.SendPropertyChanging();
					this._TruncateSqlLogs = value;
					this.SendPropertyChanged("TruncateSqlLogs");
					this.OnTruncateSqlLogsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartHour")]
		public System.Nullable<int> StartHour
		{
			get
			{
				return this._StartHour;
			}
			set
			{
				if ((this._StartHour != value))
				{
					this.OnStartHourChanging(value);
					this.SendPropertyChanging();
					this._StartHour = value;
					this.SendPropertyChanged("StartHour");
					this.OnStartHourChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndHour")]
		public System.Nullable<int> EndHour
		{
			get
			{
				return this._EndHour;
			}
			set
			{
				if ((this._EndHour != value))
				{
					this.OnEndHourChanging(value);
					this.SendPropertyChanging();
					this._EndHour = value;
					this.SendPropertyChanged("EndHour");
					this.OnEndHourChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IntervalHour")]
		public System.Nullable<int> IntervalHour
		{
			get
			{
				return this._IntervalHour;
			}
			set
			{
				if ((this._IntervalHour != value))
				{
					this.OnIntervalHourChanging(value);
					this.SendPropertyChanging();
					this._IntervalHour = value;
					this.SendPropertyChanged("IntervalHour");
					this.OnIntervalHourChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_JobSchedule", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.JobSchedules.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.JobSchedules.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentRetentionSetting_JobSchedule", Storage="_AgentRetentionSetting", ThisKey="AgentRetentionSettingsId", OtherKey="AgentRetentionSettingsId", IsForeignKey=true)]
		public AgentRetentionSetting AgentRetentionSetting
		{
			get
			{
				return this._AgentRetentionSetting.Entity;
			}
			set
			{
				AgentRetentionSetting previousValue = this._AgentRetentionSetting.Entity;
				if (((previousValue != value) 
							|| (this._AgentRetentionSetting.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentRetentionSetting.Entity = null;
						previousValue.JobSchedules.Remove(this);
					}
					this._AgentRetentionSetting.Entity = value;
					if ((value != null))
					{
						value.JobSchedules.Add(this);
						this._AgentRetentionSettingsId = value.AgentRetentionSettingsId;
					}
					else
					{
						this._AgentRetentionSettingsId = default(Nullable<int>);
					}
					this.SendPropertyChanged("AgentRetentionSetting");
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
