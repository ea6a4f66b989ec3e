/*
 * Maps one row of dbo.JobEvent, a record of a job run's event, to an object that LINQ to SQL can
 * load, track and save. The row carries error and warning counts, byte counters, start and
 * last-update times, and XML snapshots of the schedule entry and backup options. Every column
 * setter compares the new value with the stored one and, only when it differs, raises
 * PropertyChanging before the write and PropertyChanged after it, which is how a tracking
 * DataContext notices edits. The Job reference supplies the JobId and AgentId foreign key fields,
 * so those two may be set directly only while no Job is loaded or assigned. Verification events
 * hang off this row by its Id: at most one JobVerificationEvent and any number of
 * BackupVerificationEvents, with attach and detach callbacks keeping each child's back reference
 * in step.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobEvent")]
	public class JobEvent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance and passed by SendPropertyChanging; its empty name means
		/// PropertyChanging listeners learn that something is about to change but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private System.Guid _AgentId;
		
		private string _JobId;
		
		private string _EventType;
		
		private string _JobTrigger;
		
		private string _LogFile;
		
		private System.Nullable<System.DateTimeOffset> _MissedSinceTime;
		
		private System.Xml.Linq.XElement _ScheduleEntry;
		
		private long _Errors;
		
		private long _Warnings;
		
		private string _OperationType;
		
		private System.DateTimeOffset _EventStartTime;
		
		private System.DateTimeOffset _EventLastUpdateTime;
		
		private int _SafesetId;
		
		private int _ProcessId;
		
		private long _OriginalSize;
		
		private long _DeltizedBytesProcessed;
		
		private long _CompressedBytesProcessed;
		
		private long _ApproximateBytesDeferred;
		
		private string _JobType;
		
		private System.Xml.Linq.XElement _BackupOptions;
		
		private int _RansomwareStatusId;
		
		/// <summary>
		/// The key linking this one-to-one reference lives on the verification event's JobEventId,
		/// not on any column of this row.
		/// </summary>
		private EntityRef<JobVerificationEvent> _JobVerificationEvent;
		
		/// <summary>
		/// Children whose JobEventId matches this Id; the constructor gives the set callbacks so
		/// that adding or removing an item rewires that item's JobEvent.
		/// </summary>
		private EntitySet<BackupVerificationEvent> _BackupVerificationEvents;
		
		/// <summary>
		/// Parent job matched on the composite JobId plus AgentId; whether this reference is loaded
		/// or assigned decides whether those two key properties may still be set.
		/// </summary>
		private EntityRef<Job> _Job;
		
		public JobEvent()
		{
			// Both EntityRef fields start in their default, unloaded state, so
			// HasLoadedOrAssignedValue stays false until a value is loaded or assigned.
			this._JobVerificationEvent = default(EntityRef<JobVerificationEvent>);
			this._BackupVerificationEvents = new EntitySet<BackupVerificationEvent>(new Action<BackupVerificationEvent>(this.attach_BackupVerificationEvents), new Action<BackupVerificationEvent>(this.detach_BackupVerificationEvents));
			this._Job = default(EntityRef<Job>);
		}
		
		/// <summary>
		/// The sole primary key of this table, unlike the other two tables, which key on job and
		/// agent; both verification associations join their JobEventId to it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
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
					// Once Job is loaded or assigned, the key fields follow it and a direct write
					// would contradict the reference, so change Job instead; because the
					// comparison runs first, reassigning the same value never throws.
					if (this._Job.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentId = value;
					this.SendPropertyChanged("AgentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobId", DbType="VarChar(128) NOT NULL", CanBeNull=false)]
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
					// Same guard as AgentId: with Job loaded and JobId "a", setting "a" again does
					// nothing, while setting "b" throws.
					if (this._Job.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._JobId = value;
					this.SendPropertyChanged("JobId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string EventType
		{
			get
			{
				return this._EventType;
			}
			set
			{
				if ((this._EventType != value))
				{
					this.SendPropertyChanging();
					this._EventType = value;
					this.SendPropertyChanged("EventType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobTrigger", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string JobTrigger
		{
			get
			{
				return this._JobTrigger;
			}
			set
			{
				if ((this._JobTrigger != value))
				{
					this.SendPropertyChanging();
					this._JobTrigger = value;
					this.SendPropertyChanged("JobTrigger");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogFile", DbType="NVarChar(256)")]
		public string LogFile
		{
			get
			{
				return this._LogFile;
			}
			set
			{
				if ((this._LogFile != value))
				{
					this.SendPropertyChanging();
					this._LogFile = value;
					this.SendPropertyChanged("LogFile");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MissedSinceTime", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> MissedSinceTime
		{
			get
			{
				return this._MissedSinceTime;
			}
			set
			{
				// The Nullable comparison is lifted, so null to null raises no events, while null
				// to a value does.
				if ((this._MissedSinceTime != value))
				{
					this.SendPropertyChanging();
					this._MissedSinceTime = value;
					this.SendPropertyChanged("MissedSinceTime");
				}
			}
		}
		
		/// <summary>
		/// An XML column; UpdateCheck.Never keeps it out of the optimistic concurrency check on
		/// update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScheduleEntry", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement ScheduleEntry
		{
			get
			{
				return this._ScheduleEntry;
			}
			set
			{
				// XElement is compared by reference, so an in-place edit of the same element
				// raises no events and goes unseen by the tracker, while assigning an equal but
				// new element always raises them.
				if ((this._ScheduleEntry != value))
				{
					this.SendPropertyChanging();
					this._ScheduleEntry = value;
					this.SendPropertyChanged("ScheduleEntry");
				}
			}
		}
		
		/// <summary>
		/// Stored as BigInt here, whereas JobStatus keeps Errors and Warnings as Int.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Errors", DbType="BigInt NOT NULL")]
		public long Errors
		{
			get
			{
				return this._Errors;
			}
			set
			{
				if ((this._Errors != value))
				{
					this.SendPropertyChanging();
					this._Errors = value;
					this.SendPropertyChanged("Errors");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Warnings", DbType="BigInt NOT NULL")]
		public long Warnings
		{
			get
			{
				return this._Warnings;
			}
			set
			{
				if ((this._Warnings != value))
				{
					this.SendPropertyChanging();
					this._Warnings = value;
					this.SendPropertyChanged("Warnings");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OperationType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string OperationType
		{
			get
			{
				return this._OperationType;
			}
			set
			{
				if ((this._OperationType != value))
				{
					this.SendPropertyChanging();
					this._OperationType = value;
					this.SendPropertyChanged("OperationType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventStartTime", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset EventStartTime
		{
			get
			{
				return this._EventStartTime;
			}
			set
			{
				if ((this._EventStartTime != value))
				{
					this.SendPropertyChanging();
					this._EventStartTime = value;
					this.SendPropertyChanged("EventStartTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventLastUpdateTime", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset EventLastUpdateTime
		{
			get
			{
				return this._EventLastUpdateTime;
			}
			set
			{
				if ((this._EventLastUpdateTime != value))
				{
					this.SendPropertyChanging();
					this._EventLastUpdateTime = value;
					this.SendPropertyChanged("EventLastUpdateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SafesetId", DbType="Int NOT NULL")]
		public int SafesetId
		{
			get
			{
				return this._SafesetId;
			}
			set
			{
				if ((this._SafesetId != value))
				{
					this.SendPropertyChanging();
					this._SafesetId = value;
					this.SendPropertyChanged("SafesetId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessId", DbType="Int NOT NULL")]
		public int ProcessId
		{
			get
			{
				return this._ProcessId;
			}
			set
			{
				if ((this._ProcessId != value))
				{
					this.SendPropertyChanging();
					this._ProcessId = value;
					this.SendPropertyChanged("ProcessId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalSize", DbType="BigInt NOT NULL")]
		public long OriginalSize
		{
			get
			{
				return this._OriginalSize;
			}
			set
			{
				if ((this._OriginalSize != value))
				{
					this.SendPropertyChanging();
					this._OriginalSize = value;
					this.SendPropertyChanged("OriginalSize");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeltizedBytesProcessed", DbType="BigInt NOT NULL")]
		public long DeltizedBytesProcessed
		{
			get
			{
				return this._DeltizedBytesProcessed;
			}
			set
			{
				if ((this._DeltizedBytesProcessed != value))
				{
					this.SendPropertyChanging();
					this._DeltizedBytesProcessed = value;
					this.SendPropertyChanged("DeltizedBytesProcessed");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompressedBytesProcessed", DbType="BigInt NOT NULL")]
		public long CompressedBytesProcessed
		{
			get
			{
				return this._CompressedBytesProcessed;
			}
			set
			{
				if ((this._CompressedBytesProcessed != value))
				{
					this.SendPropertyChanging();
					this._CompressedBytesProcessed = value;
					this.SendPropertyChanged("CompressedBytesProcessed");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApproximateBytesDeferred", DbType="BigInt NOT NULL")]
		public long ApproximateBytesDeferred
		{
			get
			{
				return this._ApproximateBytesDeferred;
			}
			set
			{
				if ((this._ApproximateBytesDeferred != value))
				{
					this.SendPropertyChanging();
					this._ApproximateBytesDeferred = value;
					this.SendPropertyChanged("ApproximateBytesDeferred");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobType", DbType="NVarChar(80) NOT NULL", CanBeNull=false)]
		public string JobType
		{
			get
			{
				return this._JobType;
			}
			set
			{
				if ((this._JobType != value))
				{
					this.SendPropertyChanging();
					this._JobType = value;
					this.SendPropertyChanged("JobType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupOptions", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement BackupOptions
		{
			get
			{
				return this._BackupOptions;
			}
			set
			{
				// Same handling as ScheduleEntry: excluded from concurrency checks, and only a
				// different XElement reference raises events.
				if ((this._BackupOptions != value))
				{
					this.SendPropertyChanging();
					this._BackupOptions = value;
					this.SendPropertyChanged("BackupOptions");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RansomwareStatusId", DbType="Int NOT NULL")]
		public int RansomwareStatusId
		{
			get
			{
				return this._RansomwareStatusId;
			}
			set
			{
				if ((this._RansomwareStatusId != value))
				{
					this.SendPropertyChanging();
					this._RansomwareStatusId = value;
					this.SendPropertyChanged("RansomwareStatusId");
				}
			}
		}
		
		/// <summary>
		/// One-to-one, and this side is not the foreign key: the verification event holds
		/// JobEventId pointing at this Id, so assigning here never alters this row's columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="JobEvent_JobVerificationEvent", Storage="_JobVerificationEvent", ThisKey="Id", OtherKey="JobEventId", IsUnique=true, IsForeignKey=false)]
		public JobVerificationEvent JobVerificationEvent
		{
			get
			{
				return this._JobVerificationEvent.Entity;
			}
			set
			{
				JobVerificationEvent previousValue = this._JobVerificationEvent.Entity;
				// The second test lets the first assignment run even when both the old and new
				// values are null, which marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._JobVerificationEvent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the old child drops its JobEvent, so any call from that
						// child back into this setter finds no previous value to unlink again.
						this._JobVerificationEvent.Entity = null;
						previousValue.JobEvent = null;
					}
					this._JobVerificationEvent.Entity = value;
					if ((value != null))
					{
						// Sets the back reference on the new child so both ends agree.
						value.JobEvent = this;
					}
					this.SendPropertyChanged("JobVerificationEvent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="JobEvent_BackupVerificationEvent", Storage="_BackupVerificationEvents", ThisKey="Id", OtherKey="JobEventId")]
		public EntitySet<BackupVerificationEvent> BackupVerificationEvents
		{
			get
			{
				return this._BackupVerificationEvents;
			}
			set
			{
				// Assign replaces the set's contents with the given items; each removal and
				// addition runs the detach and attach callbacks, updating every child's JobEvent.
				this._BackupVerificationEvents.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key side on JobId plus AgentId; DeleteOnNull means that setting this to null and
		/// submitting deletes the row instead of saving an orphan.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobEvent", Storage="_Job", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Job Job
		{
			get
			{
				return this._Job.Entity;
			}
			set
			{
				Job previousValue = this._Job.Entity;
				// As with JobVerificationEvent, a first assignment runs even when old and new are
				// both null.
				if (((previousValue != value) 
							|| (this._Job.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job.Entity = null;
						// Leaves the old job's JobEvents before joining the new one, so the row is
						// never listed under two jobs.
						previousValue.JobEvents.Remove(this);
					}
					this._Job.Entity = value;
					if ((value != null))
					{
						value.JobEvents.Add(this);
						// Copies the keys straight into the fields, bypassing the guarded setters,
						// which would throw now that the reference is assigned; no JobId or
						// AgentId notifications are raised, only Job.
						this._JobId = value.JobId;
						this._AgentId = value.AgentId;
					}
					else
					{
						// Detaching resets the keys to null and the empty Guid; with DeleteOnNull,
						// the row is then deleted on submit.
						this._JobId = default(string);
						this._AgentId = default(System.Guid);
					}
					this.SendPropertyChanged("Job");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field write so a listener can capture the old values first; it does
		/// nothing when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new event args on each call carrying the property's name, unlike the shared
		/// nameless instance used before the change.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Run by the EntitySet when an item is added: raises PropertyChanging on this parent, then
		/// points the child's JobEvent here.
		/// </summary>
		private void attach_BackupVerificationEvents(BackupVerificationEvent entity)
		{
			this.SendPropertyChanging();
			entity.JobEvent = this;
		}
		
		/// <summary>
		/// Run when an item is removed from the set; raises PropertyChanging, then clears the
		/// child's JobEvent.
		/// </summary>
		private void detach_BackupVerificationEvents(BackupVerificationEvent entity)
		{
			this.SendPropertyChanging();
			entity.JobEvent = null;
		}
	}
}
