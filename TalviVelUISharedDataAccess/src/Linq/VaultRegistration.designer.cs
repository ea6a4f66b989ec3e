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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.VaultRegistration")]
	public class VaultRegistration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _VaultRegistrationId;
		
		private int _AgentSurrogateID;
		
		private System.Guid _VaultComputerId;
		
		private System.Guid _VaultId;
		
		private string _AccountName;
		
		private string _ComputerName;
		
		private string _VaultName;
		
		private string _VaultAddresses;
		
		private string _UserName;
		
		private short _RetryDelay;
		
		private int _RetryPeriod;
		
		private string _Ports;
		
		private int _BufferSize;
		
		private bool _EncryptionEnabled;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private bool _ForceExpiry;
		
		private string _Signature;
		
		private System.Nullable<System.Guid> _VaultProfileId;

		private string _VaultType;
		
		private EntitySet<Job> _Jobs;
		
		private EntityRef<Agent> _Agent;

		public VaultRegistration()
		{
			this._Jobs = new EntitySet<Job>(new Action<Job>(this.attach_Jobs), new Action<Job>(this.detach_Jobs));
			this._Agent = default(EntityRef<Agent>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultRegistrationId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int VaultRegistrationId
		{
			get
			{
				return this._VaultRegistrationId;
			}
			set
			{
				if ((this._VaultRegistrationId != value))
				{
					this.SendPropertyChanging();
					this._VaultRegistrationId = value;
					this.SendPropertyChanged("VaultRegistrationId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="Int NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountName", DbType="NVarChar(40) NOT NULL", CanBeNull=false)]
		public string AccountName
		{
			get
			{
				return this._AccountName;
			}
			set
			{
				if ((this._AccountName != value))
				{
					this.SendPropertyChanging();
					this._AccountName = value;
					this.SendPropertyChanged("AccountName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ComputerName", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultAddresses", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string VaultAddresses
		{
			get
			{
				return this._VaultAddresses;
			}
			set
			{
				if ((this._VaultAddresses != value))
				{
					this.SendPropertyChanging();
					this._VaultAddresses = value;
					this.SendPropertyChanged("VaultAddresses");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(40) NOT NULL", CanBeNull=false)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if ((this._UserName != value))
				{
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetryDelay", DbType="SmallInt NOT NULL")]
		public short RetryDelay
		{
			get
			{
				return this._RetryDelay;
			}
			set
			{
				if ((this._RetryDelay != value))
				{
					this.SendPropertyChanging();
					this._RetryDelay = value;
					this.SendPropertyChanged("RetryDelay");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetryPeriod", DbType="Int NOT NULL")]
		public int RetryPeriod
		{
			get
			{
				return this._RetryPeriod;
			}
			set
			{
				if ((this._RetryPeriod != value))
				{
					this.SendPropertyChanging();
					this._RetryPeriod = value;
					this.SendPropertyChanged("RetryPeriod");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ports", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string Ports
		{
			get
			{
				return this._Ports;
			}
			set
			{
				if ((this._Ports != value))
				{
					this.SendPropertyChanging();
					this._Ports = value;
					this.SendPropertyChanged("Ports");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BufferSize", DbType="Int NOT NULL")]
		public int BufferSize
		{
			get
			{
				return this._BufferSize;
			}
			set
			{
				if ((this._BufferSize != value))
				{
					this.SendPropertyChanging();
					this._BufferSize = value;
					this.SendPropertyChanged("BufferSize");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EncryptionEnabled", DbType="Bit NOT NULL")]
		public bool EncryptionEnabled
		{
			get
			{
				return this._EncryptionEnabled;
			}
			set
			{
				if ((this._EncryptionEnabled != value))
				{
					this.SendPropertyChanging();
					this._EncryptionEnabled = value;
					this.SendPropertyChanged("EncryptionEnabled");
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
					this.SendPropertyChanging();
					this._CreatedOn = value;
					this.SendPropertyChanged("CreatedOn");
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
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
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
					this.SendPropertyChanging();
					this._ForceExpiry = value;
					this.SendPropertyChanged("ForceExpiry");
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
					this.SendPropertyChanging();
					this._Signature = value;
					this.SendPropertyChanged("Signature");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultProfileId", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> VaultProfileId
		{
			get
			{
				return this._VaultProfileId;
			}
			set
			{
				if ((this._VaultProfileId != value))
				{
					this.SendPropertyChanging();
					this._VaultProfileId = value;
					this.SendPropertyChanged("VaultProfileId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VaultType", DbType="NVarChar(50)")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VaultRegistration_Job", Storage="_Jobs", ThisKey="VaultRegistrationId", OtherKey="VaultRegistrationId")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_VaultRegistration", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.VaultRegistrations.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.VaultRegistrations.Add(this);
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
		
		private void attach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.VaultRegistration = this;
		}
		
		private void detach_Jobs(Job entity)
		{
			this.SendPropertyChanging();
			entity.VaultRegistration = null;
		}
	}
}
#pragma warning restore 1591
