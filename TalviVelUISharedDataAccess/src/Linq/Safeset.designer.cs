#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class Safeset : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _VaultComputerId;
		
		private string _ComputerName;
		
		private System.Guid _TaskId;
		
		private string _TaskName;
		
		private long _SafesetNumber;
		
		private System.DateTime _BackupTimeUtc;
		
		private bool _IsActive;
		
		private bool _IsEncrypted;
		
		private bool _IsOnline;
		
		private bool _IsReplicated;
		
		private uint _ArchiveDaysRetention;
		
		private long _OnlineDaysRetention;
		
		private long _OnlineSafesetsRetention;
		
		private long _OriginalBytes;
		
		private long _TotalCompressedBytes;
		
		private long _DeltaCompressedBytes;
		
		private string _FileName;
		
		private bool _IsEmbeddedOptimizedIndex;
		
		private long _ParentSafesetNumber;
		
		private long _Peripheral;
		
		private long _RetentionGroup;
		
		private long _SerialNumber;
		
		private long _StorageBytes;

		private System.Guid _ApplianceId;

		public Safeset()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultComputerId", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComputerName", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._ComputerName = value;
					this.SendPropertyChanged("ComputerName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskId", IsPrimaryKey=true)]
		public System.Guid TaskId
		{
			get
			{
				return this._TaskId;
			}
			set
			{
				if ((this._TaskId != value))
				{
					this.SendPropertyChanging();
					this._TaskId = value;
					this.SendPropertyChanged("TaskId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaskName", CanBeNull=false)]
		public string TaskName
		{
			get
			{
				return this._TaskName;
			}
			set
			{
				if ((this._TaskName != value))
				{
					this.SendPropertyChanging();
					this._TaskName = value;
					this.SendPropertyChanged("TaskName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SafesetNumber")]
		public long SafesetNumber
		{
			get
			{
				return this._SafesetNumber;
			}
			set
			{
				if ((this._SafesetNumber != value))
				{
					this.SendPropertyChanging();
					this._SafesetNumber = value;
					this.SendPropertyChanged("SafesetNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupTimeUtc")]
		public System.DateTime BackupTimeUtc
		{
			get
			{
				return this._BackupTimeUtc;
			}
			set
			{
				if ((this._BackupTimeUtc != value))
				{
					this.SendPropertyChanging();
					this._BackupTimeUtc = value;
					this.SendPropertyChanged("BackupTimeUtc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsActive")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEncrypted")]
		public bool IsEncrypted
		{
			get
			{
				return this._IsEncrypted;
			}
			set
			{
				if ((this._IsEncrypted != value))
				{
					this.SendPropertyChanging();
					this._IsEncrypted = value;
					this.SendPropertyChanged("IsEncrypted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsOnline")]
		public bool IsOnline
		{
			get
			{
				return this._IsOnline;
			}
			set
			{
				if ((this._IsOnline != value))
				{
					this.SendPropertyChanging();
					this._IsOnline = value;
					this.SendPropertyChanged("IsOnline");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsReplicated")]
		public bool IsReplicated
		{
			get
			{
				return this._IsReplicated;
			}
			set
			{
				if ((this._IsReplicated != value))
				{
					this.SendPropertyChanging();
					this._IsReplicated = value;
					this.SendPropertyChanged("IsReplicated");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArchiveDaysRetention")]
		public uint ArchiveDaysRetention
		{
			get
			{
				return this._ArchiveDaysRetention;
			}
			set
			{
				if ((this._ArchiveDaysRetention != value))
				{
					this.SendPropertyChanging();
					this._ArchiveDaysRetention = value;
					this.SendPropertyChanged("ArchiveDaysRetention");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineDaysRetention")]
		public long OnlineDaysRetention
		{
			get
			{
				return this._OnlineDaysRetention;
			}
			set
			{
				if ((this._OnlineDaysRetention != value))
				{
					this.SendPropertyChanging();
					this._OnlineDaysRetention = value;
					this.SendPropertyChanged("OnlineDaysRetention");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineSafesetsRetention")]
		public long OnlineSafesetsRetention
		{
			get
			{
				return this._OnlineSafesetsRetention;
			}
			set
			{
				if ((this._OnlineSafesetsRetention != value))
				{
					this.SendPropertyChanging();
					this._OnlineSafesetsRetention = value;
					this.SendPropertyChanged("OnlineSafesetsRetention");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalBytes")]
		public long OriginalBytes
		{
			get
			{
				return this._OriginalBytes;
			}
			set
			{
				if ((this._OriginalBytes != value))
				{
					this.SendPropertyChanging();
					this._OriginalBytes = value;
					this.SendPropertyChanged("OriginalBytes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalCompressedBytes")]
		public long TotalCompressedBytes
		{
			get
			{
				return this._TotalCompressedBytes;
			}
			set
			{
				if ((this._TotalCompressedBytes != value))
				{
					this.SendPropertyChanging();
					this._TotalCompressedBytes = value;
					this.SendPropertyChanged("TotalCompressedBytes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeltaCompressedBytes")]
		public long DeltaCompressedBytes
		{
			get
			{
				return this._DeltaCompressedBytes;
			}
			set
			{
				if ((this._DeltaCompressedBytes != value))
				{
					this.SendPropertyChanging();
					this._DeltaCompressedBytes = value;
					this.SendPropertyChanged("DeltaCompressedBytes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileName", CanBeNull=false)]
		public string FileName
		{
			get
			{
				return this._FileName;
			}
			set
			{
				if ((this._FileName != value))
				{
					this.SendPropertyChanging();
					this._FileName = value;
					this.SendPropertyChanged("FileName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEmbeddedOptimizedIndex")]
		public bool IsEmbeddedOptimizedIndex
		{
			get
			{
				return this._IsEmbeddedOptimizedIndex;
			}
			set
			{
				if ((this._IsEmbeddedOptimizedIndex != value))
				{
					this.SendPropertyChanging();
					this._IsEmbeddedOptimizedIndex = value;
					this.SendPropertyChanged("IsEmbeddedOptimizedIndex");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSafesetNumber")]
		public long ParentSafesetNumber
		{
			get
			{
				return this._ParentSafesetNumber;
			}
			set
			{
				if ((this._ParentSafesetNumber != value))
				{
					this.SendPropertyChanging();
					this._ParentSafesetNumber = value;
					this.SendPropertyChanged("ParentSafesetNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peripheral")]
		public long Peripheral
		{
			get
			{
				return this._Peripheral;
			}
			set
			{
				if ((this._Peripheral != value))
				{
					this.SendPropertyChanging();
					this._Peripheral = value;
					this.SendPropertyChanged("Peripheral");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetentionGroup")]
		public long RetentionGroup
		{
			get
			{
				return this._RetentionGroup;
			}
			set
			{
				if ((this._RetentionGroup != value))
				{
					this.SendPropertyChanging();
					this._RetentionGroup = value;
					this.SendPropertyChanged("RetentionGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialNumber")]
		public long SerialNumber
		{
			get
			{
				return this._SerialNumber;
			}
			set
			{
				if ((this._SerialNumber != value))
				{
					this.SendPropertyChanging();
					this._SerialNumber = value;
					this.SendPropertyChanged("SerialNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StorageBytes")]
		public long StorageBytes
		{
			get
			{
				return this._StorageBytes;
			}
			set
			{
				if ((this._StorageBytes != value))
				{
					this.SendPropertyChanging();
					this._StorageBytes = value;
					this.SendPropertyChanged("StorageBytes");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplianceId", IsPrimaryKey=true)]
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
