/*
 * Maps one row of dbo.JobCompletionStatus, which holds the agent and job names, the latest event
 * type and time, and the most recent committed safeset's id, time and original size. The primary
 * key combines AgentId, JobId and OperationType, so each job on an agent has at most one row per
 * operation type. Setters raise PropertyChanging and PropertyChanged only when a value actually
 * differs. As in the event table, the Job reference owns the JobId and AgentId fields.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobCompletionStatus")]
	public class JobCompletionStatus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared, nameless args object, passed to every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Stored with the row but not part of the key and not tied to the Job association.
		/// </summary>
		private System.Guid _CompanyId;
		
		private System.Guid _AgentId;
		
		private string _JobId;
		
		private string _OperationType;
		
		private string _AgentName;
		
		private string _JobName;
		
		private System.Nullable<System.DateTimeOffset> _MostRecentCommittedSafesetTime;
		
		private int _MostRecentCommittedSafesetId;
		
		private string _MostRecentEventType;
		
		private System.DateTimeOffset _MostRecentEventTime;
		
		private long _MostRecentCommittedSafesetOriginalSize;
		
		private int _RansomwareStatusId;
		
		private EntityRef<Job> _Job;
		
		public JobCompletionStatus()
		{
			this._Job = default(EntityRef<Job>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CompanyId
		{
			get
			{
				return this._CompanyId;
			}
			set
			{
				if ((this._CompanyId != value))
				{
					this.SendPropertyChanging();
					this._CompanyId = value;
					this.SendPropertyChanged("CompanyId");
				}
			}
		}
		
		/// <summary>
		/// This key part is also a foreign key: while Job is loaded or assigned, a differing value
		/// throws ForeignKeyReferenceAlreadyHasValueException, so change Job instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobId", DbType="VarChar(128) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		/// <summary>
		/// This third key part has no foreign-key link, so unlike JobId and AgentId it has no
		/// guard; LINQ to SQL rejects identity changes on a row it already tracks when changes are
		/// submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OperationType", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentName", DbType="NVarChar(70) NOT NULL", CanBeNull=false)]
		public string AgentName
		{
			get
			{
				return this._AgentName;
			}
			set
			{
				if ((this._AgentName != value))
				{
					this.SendPropertyChanging();
					this._AgentName = value;
					this.SendPropertyChanged("AgentName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobName", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
		public string JobName
		{
			get
			{
				return this._JobName;
			}
			set
			{
				if ((this._JobName != value))
				{
					this.SendPropertyChanging();
					this._JobName = value;
					this.SendPropertyChanged("JobName");
				}
			}
		}
		
		/// <summary>
		/// Nullable, while the id and original size beside it are not; null to null raises no
		/// events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostRecentCommittedSafesetTime", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> MostRecentCommittedSafesetTime
		{
			get
			{
				return this._MostRecentCommittedSafesetTime;
			}
			set
			{
				if ((this._MostRecentCommittedSafesetTime != value))
				{
					this.SendPropertyChanging();
					this._MostRecentCommittedSafesetTime = value;
					this.SendPropertyChanged("MostRecentCommittedSafesetTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostRecentCommittedSafesetId", DbType="Int NOT NULL")]
		public int MostRecentCommittedSafesetId
		{
			get
			{
				return this._MostRecentCommittedSafesetId;
			}
			set
			{
				if ((this._MostRecentCommittedSafesetId != value))
				{
					this.SendPropertyChanging();
					this._MostRecentCommittedSafesetId = value;
					this.SendPropertyChanged("MostRecentCommittedSafesetId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostRecentEventType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string MostRecentEventType
		{
			get
			{
				return this._MostRecentEventType;
			}
			set
			{
				if ((this._MostRecentEventType != value))
				{
					this.SendPropertyChanging();
					this._MostRecentEventType = value;
					this.SendPropertyChanged("MostRecentEventType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostRecentEventTime", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset MostRecentEventTime
		{
			get
			{
				return this._MostRecentEventTime;
			}
			set
			{
				if ((this._MostRecentEventTime != value))
				{
					this.SendPropertyChanging();
					this._MostRecentEventTime = value;
					this.SendPropertyChanged("MostRecentEventTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MostRecentCommittedSafesetOriginalSize", DbType="BigInt NOT NULL")]
		public long MostRecentCommittedSafesetOriginalSize
		{
			get
			{
				return this._MostRecentCommittedSafesetOriginalSize;
			}
			set
			{
				if ((this._MostRecentCommittedSafesetOriginalSize != value))
				{
					this.SendPropertyChanging();
					this._MostRecentCommittedSafesetOriginalSize = value;
					this.SendPropertyChanged("MostRecentCommittedSafesetOriginalSize");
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
		/// Joins to the parent job on JobId and AgentId; with DeleteOnNull, clearing this reference
		/// and submitting deletes this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobCompletionStatus", Storage="_Job", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Job Job
		{
			get
			{
				return this._Job.Entity;
			}
			set
			{
				Job previousValue = this._Job.Entity;
				// The HasLoadedOrAssignedValue test lets a first assignment through even when the
				// old and new values are both null.
				if (((previousValue != value) 
							|| (this._Job.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job.Entity = null;
						// The reference is emptied first, then the old job's JobCompletionStatus
						// collection drops this row before the new job gets it, so any call back
						// here finds nothing to remove.
						previousValue.JobCompletionStatus.Remove(this);
					}
					this._Job.Entity = value;
					if ((value != null))
					{
						value.JobCompletionStatus.Add(this);
						// The key fields are written directly, skipping their guarded setters and
						// raising no JobId or AgentId notifications; only Job is reported.
						this._JobId = value.JobId;
						this._AgentId = value.AgentId;
					}
					else
					{
						// Unlinking resets both keys to null and the empty Guid.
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
		/// Raised before every write so a tracker can snapshot original values; nothing happens
		/// when there are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// New args on each call carry the changed property's name.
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
