/*
 * Maps one row of dbo.JobStatus: a job's result for a given status type on an agent. The row also
 * holds the time, original size, error and warning counts, log file name, deferred flag,
 * replication status and ransomware status id. JobId, AgentId and Type form the primary key, so a
 * job on an agent keeps one row per Type. As in the other two tables, every setter raises change
 * events only on a real difference. The Job reference supplies JobId and AgentId and blocks direct
 * writes to them once it is loaded or assigned.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobStatus")]
	public class JobStatus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared nameless args object, passed to every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _JobId;
		
		private System.Guid _AgentId;
		
		private string _Type;
		
		private string _Result;
		
		private System.DateTime _DateTime;
		
		private long _OriginalSize;
		
		private int _Errors;
		
		private int _Warnings;
		
		private string _LogFile;
		
		private bool _IsDeferred;
		
		private string _ReplicationStatus;
		
		private System.Nullable<System.Guid> _JobGuid;
		
		private int _RansomwareStatusId;
		
		private EntityRef<Job> _Job;
		
		public JobStatus()
		{
			this._Job = default(EntityRef<Job>);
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
					// While Job is loaded or assigned, a differing JobId throws: with Job set and
					// JobId "x", assigning "x" again does nothing, while "y" throws.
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
					// Same guard as JobId; change the Job reference to move this row to another
					// agent's job.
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
		
		/// <summary>
		/// A key part with no foreign key, so there is no guard; changing it on a row LINQ to SQL
		/// already tracks is rejected at submit, because identity members cannot change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Result", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Result
		{
			get
			{
				return this._Result;
			}
			set
			{
				if ((this._Result != value))
				{
					this.SendPropertyChanging();
					this._Result = value;
					this.SendPropertyChanged("Result");
				}
			}
		}
		
		/// <summary>
		/// A plain DateTime with no offset, unlike the DateTimeOffset times on JobEvent and
		/// JobCompletionStatus.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateTime", DbType="DateTime NOT NULL")]
		public System.DateTime DateTime
		{
			get
			{
				return this._DateTime;
			}
			set
			{
				if ((this._DateTime != value))
				{
					this.SendPropertyChanging();
					this._DateTime = value;
					this.SendPropertyChanged("DateTime");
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
		
		/// <summary>
		/// Int here, while JobEvent keeps these counts as BigInt, so copying one across needs an
		/// explicit narrowing conversion.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Errors", DbType="Int NOT NULL")]
		public int Errors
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Warnings", DbType="Int NOT NULL")]
		public int Warnings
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
		
		/// <summary>
		/// Only 16 characters wide in the database, against 256 for JobEvent's LogFile; this setter
		/// does not check length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogFile", DbType="NVarChar(16)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDeferred", DbType="Bit NOT NULL")]
		public bool IsDeferred
		{
			get
			{
				return this._IsDeferred;
			}
			set
			{
				if ((this._IsDeferred != value))
				{
					this.SendPropertyChanging();
					this._IsDeferred = value;
					this.SendPropertyChanged("IsDeferred");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReplicationStatus", DbType="VarChar(50)")]
		public string ReplicationStatus
		{
			get
			{
				return this._ReplicationStatus;
			}
			set
			{
				if ((this._ReplicationStatus != value))
				{
					this.SendPropertyChanging();
					this._ReplicationStatus = value;
					this.SendPropertyChanged("ReplicationStatus");
				}
			}
		}
		
		/// <summary>
		/// Filled by the database: LINQ to SQL does not write it and, with AutoSync.Always, reads
		/// it back after every insert and update, so a value set here is replaced on submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobGuid", AutoSync=AutoSync.Always, DbType="UniqueIdentifier", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.Guid> JobGuid
		{
			get
			{
				return this._JobGuid;
			}
			set
			{
				if ((this._JobGuid != value))
				{
					this.SendPropertyChanging();
					this._JobGuid = value;
					this.SendPropertyChanged("JobGuid");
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
		/// and submitting deletes the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobStatus", Storage="_Job", ThisKey="JobId,AgentId", OtherKey="JobId,AgentId", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Job Job
		{
			get
			{
				return this._Job.Entity;
			}
			set
			{
				Job previousValue = this._Job.Entity;
				// A first assignment goes through even when the old and new values are both null,
				// marking the reference as assigned.
				if (((previousValue != value) 
							|| (this._Job.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job.Entity = null;
						// The reference is emptied before the old job's JobStatus collection drops
						// this row, so the row never sits under two jobs.
						previousValue.JobStatus.Remove(this);
					}
					this._Job.Entity = value;
					if ((value != null))
					{
						value.JobStatus.Add(this);
						// The keys are copied into the fields directly, bypassing the guarded
						// setters; only the Job change is announced.
						this._JobId = value.JobId;
						this._AgentId = value.AgentId;
					}
					else
					{
						// Unlinking resets the keys to null and the empty Guid.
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
		/// Runs before every field write so original values can be captured; it is a no-op without
		/// subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// New args on each call carry the name, so listeners can tell which property changed.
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
