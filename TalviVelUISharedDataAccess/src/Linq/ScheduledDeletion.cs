/*
 * Holds one row of dbo.ScheduledDeletion: ids and names for the job, agent, company, vault and the
 * requesting or cancelling user, the DeletionType, the SafesetIds text, and a set of nullable
 * timestamps. Every setter works the same way. It returns early when the new value equals the
 * stored one. Otherwise it raises PropertyChanging, stores the value, and raises PropertyChanged
 * with the property's name. A LINQ to SQL DataContext listens to PropertyChanging to copy the
 * original values before the first change, so SubmitChanges can write only the changed columns. No
 * association is mapped, so every related id here is a plain value.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	/// <summary>
	/// Names and job details are stored next to the ids in the same row, so a record can be read
	/// without joining other tables.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ScheduledDeletion")]
	public class ScheduledDeletion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Every PropertyChanging call passes this one shared instance, whose property name is
		/// empty. A setter therefore allocates nothing for that event, and listeners learn that a
		/// change is coming but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Identity value that is zero on a new instance until the database assigns it on insert.
		/// </summary>
		private int _Id;

		private System.Nullable<int> _JobSurrogateId;

		private string _JobId;

		private string _JobName;

		private System.Guid _AgentId;

		private int _AgentSurrogateId;

		private string _AgentName;

		private System.Guid _CompanyId;

		private string _CompanyName;

		private System.Guid _VaultId;

		private string _VaultName;

		private System.Guid _VaultComputerId;

		private System.Guid _DeletionRequestedByUserId;

		private System.Nullable<System.DateTimeOffset> _TimeDeletedFromJobTable;

		private System.Nullable<System.DateTimeOffset> _ScheduledDeletionTime;

		private System.Nullable<System.DateTimeOffset> _TimeDeletedFromAgent;

		private System.Nullable<System.DateTimeOffset> _TimeVaultDeletionRequestSent;

		private System.Nullable<System.DateTimeOffset> _TimeCancelled;

		private System.Nullable<System.Guid> _CancelledByUserId;

		private string _DeletionType;

		private string _SafesetIds;

		private System.Nullable<System.Guid> _VaultDeletionRequestId;

		private System.Nullable<System.DateTimeOffset> _TimeDeletedFromAgentTable;

		private bool _DeletedFromVault;

		private System.Nullable<int> _ParentScheduledDeletionId;

		private System.Nullable<System.DateTimeOffset> _DeletionRequestDate;

		private string _VaultAddress;

		private string _VaultComputerName;

		private string _DeletionRequestedByUserName;

		private string _CancelledByUserName;

		/// <summary>
		/// Leaves every field at its type default; the string columns marked NOT NULL stay null
		/// until they are assigned.
		/// </summary>
		public ScheduledDeletion()
		{
		}

		/// <summary>
		/// Because the column is database generated, LINQ to SQL leaves it out of the INSERT. With
		/// AutoSync.OnInsert it reads the new identity back into Id after SubmitChanges inserts the
		/// row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// An equal value returns without raising either event, so reassigning the same id
				// does not mark the record as modified.
				if ((this._Id != value))
				{
					// PropertyChanging must come before the field is written, because the change
					// tracker copies the current values in that handler; raising it after the
					// write would record the new value as the original.
					this.SendPropertyChanging();
					this._Id = value;
					// Raised only after the new value is stored, so handlers that read Id see the
					// updated value.
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobSurrogateId", DbType="Int")]
		public System.Nullable<int> JobSurrogateId
		{
			get
			{
				return this._JobSurrogateId;
			}
			set
			{
				// The comparison on int? is lifted: null against null counts as equal and raises
				// nothing, while null against 5, or 5 against null, counts as a change.
				if ((this._JobSurrogateId != value))
				{
					this.SendPropertyChanging();
					this._JobSurrogateId = value;
					this.SendPropertyChanged("JobSurrogateId");
				}
			}
		}

		/// <summary>
		/// The setter does not check the length against VarChar(128); the width only matters when
		/// the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobId", DbType="VarChar(128)")]
		public string JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				// String != compares text, not references, so assigning a different string object
				// with the same characters raises no events.
				if ((this._JobId != value))
				{
					this.SendPropertyChanging();
					this._JobId = value;
					this.SendPropertyChanged("JobId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobName", DbType="NVarChar(80)")]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AgentId
		{
			get
			{
				return this._AgentId;
			}
			set
			{
				// Guids compare by value, so assigning an equal Guid obtained elsewhere raises no
				// events.
				if ((this._AgentId != value))
				{
					this.SendPropertyChanging();
					this._AgentId = value;
					this.SendPropertyChanged("AgentId");
				}
			}
		}

		/// <summary>
		/// Int NOT NULL with no association here, so a new instance holds zero until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateId", DbType="Int NOT NULL")]
		public int AgentSurrogateId
		{
			get
			{
				return this._AgentSurrogateId;
			}
			set
			{
				if ((this._AgentSurrogateId != value))
				{
					this.SendPropertyChanging();
					this._AgentSurrogateId = value;
					this.SendPropertyChanged("AgentSurrogateId");
				}
			}
		}

		/// <summary>
		/// CanBeNull=false tells the mapping that the column holds no nulls, but the setter itself
		/// accepts null.
		/// </summary>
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string CompanyName
		{
			get
			{
				return this._CompanyName;
			}
			set
			{
				if ((this._CompanyName != value))
				{
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid VaultId
		{
			get
			{
				return this._VaultId;
			}
			set
			{
				if ((this._VaultId != value))
				{
					this.SendPropertyChanging();
					this._VaultId = value;
					this.SendPropertyChanged("VaultId");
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultComputerId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid VaultComputerId
		{
			get
			{
				return this._VaultComputerId;
			}
			set
			{
				if ((this._VaultComputerId != value))
				{
					this.SendPropertyChanging();
					this._VaultComputerId = value;
					this.SendPropertyChanged("VaultComputerId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletionRequestedByUserId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid DeletionRequestedByUserId
		{
			get
			{
				return this._DeletionRequestedByUserId;
			}
			set
			{
				if ((this._DeletionRequestedByUserId != value))
				{
					this.SendPropertyChanging();
					this._DeletionRequestedByUserId = value;
					this.SendPropertyChanged("DeletionRequestedByUserId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeDeletedFromJobTable", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> TimeDeletedFromJobTable
		{
			get
			{
				return this._TimeDeletedFromJobTable;
			}
			set
			{
				// DateTimeOffset equality compares instants. Assigning the same moment with a
				// different offset therefore counts as no change, and the stored offset stays as
				// it was.
				if ((this._TimeDeletedFromJobTable != value))
				{
					this.SendPropertyChanging();
					this._TimeDeletedFromJobTable = value;
					this.SendPropertyChanged("TimeDeletedFromJobTable");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScheduledDeletionTime", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> ScheduledDeletionTime
		{
			get
			{
				return this._ScheduledDeletionTime;
			}
			set
			{
				if ((this._ScheduledDeletionTime != value))
				{
					this.SendPropertyChanging();
					this._ScheduledDeletionTime = value;
					this.SendPropertyChanged("ScheduledDeletionTime");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeDeletedFromAgent", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> TimeDeletedFromAgent
		{
			get
			{
				return this._TimeDeletedFromAgent;
			}
			set
			{
				if ((this._TimeDeletedFromAgent != value))
				{
					this.SendPropertyChanging();
					this._TimeDeletedFromAgent = value;
					this.SendPropertyChanged("TimeDeletedFromAgent");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeVaultDeletionRequestSent", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> TimeVaultDeletionRequestSent
		{
			get
			{
				return this._TimeVaultDeletionRequestSent;
			}
			set
			{
				if ((this._TimeVaultDeletionRequestSent != value))
				{
					this.SendPropertyChanging();
					this._TimeVaultDeletionRequestSent = value;
					this.SendPropertyChanged("TimeVaultDeletionRequestSent");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeCancelled", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> TimeCancelled
		{
			get
			{
				return this._TimeCancelled;
			}
			set
			{
				if ((this._TimeCancelled != value))
				{
					this.SendPropertyChanging();
					this._TimeCancelled = value;
					this.SendPropertyChanged("TimeCancelled");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CancelledByUserId", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> CancelledByUserId
		{
			get
			{
				return this._CancelledByUserId;
			}
			set
			{
				if ((this._CancelledByUserId != value))
				{
					this.SendPropertyChanging();
					this._CancelledByUserId = value;
					this.SendPropertyChanged("CancelledByUserId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletionType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string DeletionType
		{
			get
			{
				return this._DeletionType;
			}
			set
			{
				if ((this._DeletionType != value))
				{
					this.SendPropertyChanging();
					this._DeletionType = value;
					this.SendPropertyChanged("DeletionType");
				}
			}
		}

		/// <summary>
		/// A single VarChar(1024) text value that the class stores exactly as given and never
		/// parses.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SafesetIds", DbType="VarChar(1024)")]
		public string SafesetIds
		{
			get
			{
				return this._SafesetIds;
			}
			set
			{
				if ((this._SafesetIds != value))
				{
					this.SendPropertyChanging();
					this._SafesetIds = value;
					this.SendPropertyChanged("SafesetIds");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultDeletionRequestId", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> VaultDeletionRequestId
		{
			get
			{
				return this._VaultDeletionRequestId;
			}
			set
			{
				if ((this._VaultDeletionRequestId != value))
				{
					this.SendPropertyChanging();
					this._VaultDeletionRequestId = value;
					this.SendPropertyChanged("VaultDeletionRequestId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeDeletedFromAgentTable", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> TimeDeletedFromAgentTable
		{
			get
			{
				return this._TimeDeletedFromAgentTable;
			}
			set
			{
				if ((this._TimeDeletedFromAgentTable != value))
				{
					this.SendPropertyChanging();
					this._TimeDeletedFromAgentTable = value;
					this.SendPropertyChanged("TimeDeletedFromAgentTable");
				}
			}
		}

		/// <summary>
		/// A non-nullable bit that starts false on a new instance; false is written on insert
		/// unless the value is changed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletedFromVault", DbType="Bit NOT NULL")]
		public bool DeletedFromVault
		{
			get
			{
				return this._DeletedFromVault;
			}
			set
			{
				if ((this._DeletedFromVault != value))
				{
					this.SendPropertyChanging();
					this._DeletedFromVault = value;
					this.SendPropertyChanged("DeletedFromVault");
				}
			}
		}

		/// <summary>
		/// A plain nullable int with no association mapped, so setting it neither loads nor checks
		/// another ScheduledDeletion row; null is stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentScheduledDeletionId", DbType="Int")]
		public System.Nullable<int> ParentScheduledDeletionId
		{
			get
			{
				return this._ParentScheduledDeletionId;
			}
			set
			{
				if ((this._ParentScheduledDeletionId != value))
				{
					this.SendPropertyChanging();
					this._ParentScheduledDeletionId = value;
					this.SendPropertyChanged("ParentScheduledDeletionId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletionRequestDate", DbType="DateTimeOffset")]
		public System.Nullable<System.DateTimeOffset> DeletionRequestDate
		{
			get
			{
				return this._DeletionRequestDate;
			}
			set
			{
				if ((this._DeletionRequestDate != value))
				{
					this.SendPropertyChanging();
					this._DeletionRequestDate = value;
					this.SendPropertyChanged("DeletionRequestDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultAddress", DbType="NVarChar(255)")]
		public string VaultAddress
		{
			get
			{
				return this._VaultAddress;
			}
			set
			{
				if ((this._VaultAddress != value))
				{
					this.SendPropertyChanging();
					this._VaultAddress = value;
					this.SendPropertyChanged("VaultAddress");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultComputerName", DbType="NVarChar(64)")]
		public string VaultComputerName
		{
			get
			{
				return this._VaultComputerName;
			}
			set
			{
				if ((this._VaultComputerName != value))
				{
					this.SendPropertyChanging();
					this._VaultComputerName = value;
					this.SendPropertyChanged("VaultComputerName");
				}
			}
		}

		/// <summary>
		/// Marked non-null in the mapping, the same as AgentName; the setter does not enforce it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeletionRequestedByUserName", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string DeletionRequestedByUserName
		{
			get
			{
				return this._DeletionRequestedByUserName;
			}
			set
			{
				if ((this._DeletionRequestedByUserName != value))
				{
					this.SendPropertyChanging();
					this._DeletionRequestedByUserName = value;
					this.SendPropertyChanged("DeletionRequestedByUserName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CancelledByUserName", DbType="NVarChar(255) NOT NULL")]
		public string CancelledByUserName
		{
			get
			{
				return this._CancelledByUserName;
			}
			set
			{
				if ((this._CancelledByUserName != value))
				{
					this.SendPropertyChanging();
					this._CancelledByUserName = value;
					this.SendPropertyChanged("CancelledByUserName");
				}
			}
		}

		/// <summary>
		/// The DataContext subscribes to these events on the entities it tracks; with no
		/// subscribers, both Send methods do nothing.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a subclass can change how change notices go out; every setter calls it
		/// before writing its field.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Allocates new event args on each call because each one carries the changed property's
		/// name, unlike the shared empty args used for PropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Handlers run synchronously before the setter returns.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
