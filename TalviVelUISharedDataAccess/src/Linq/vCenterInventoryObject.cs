/*
 * Maps one virtual machine inventory object reported by an agent, keyed by the pair of AgentId and
 * ObjectId. It holds names, types, two parent ids with matching paths, sizes, a guest OS name,
 * flags, a creation time and an XML blob. A foreign key reference ties each object to its Agent.
 * Because of DeleteOnNull, detaching an object from its agent schedules it for deletion. Every
 * setter acts only on a real change and raises PropertyChanging before writing the field and
 * PropertyChanged after it. That order lets the data context capture the original values.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Linq;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.vCenterInventoryObject")]
	public partial class vCenterInventoryObject : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty name serves every PropertyChanging raise, so
		/// setters allocate nothing for it.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentId;
		
		private string _ObjectId;
		
		private string _ObjectName;
		
		private string _ObjectType;
		
		/// <summary>
		/// These two parent ids are independent and nullable, and no setter derives one from the
		/// other or from the matching path properties.
		/// </summary>
		private string _ParentIdForVMsAndTemplates;
		
		private string _ParentIdForHostsAndClusters;
		
		/// <summary>
		/// The sizes are nullable, so a NULL column reads as null rather than 0.
		/// </summary>
		private System.Nullable<long> _UsedSizeMB;
		
		private System.Nullable<long> _AllottedSizeMB;
		
		private string _GuestOSName;
		
		/// <summary>
		/// The flag has three states: true, false, and null for a NULL column.
		/// </summary>
		private System.Nullable<bool> _IsGranularRestoreSupported;
		
		private string _PathForVMsAndTemplates;
		
		private string _PathForHostsAndClusters;
		
		private bool _IsLive;
		
		private System.DateTimeOffset _CreatedOn;

		/// <summary>
		/// The XML column maps to an XElement held by reference.
		/// </summary>
		private System.Xml.Linq.XElement _CustomInfo;

		private EntityRef<Agent> _Agent;

		#region wrapper properites
		/// <summary>
		/// AgentId is both half of the primary key and the foreign key to Agent. Each ObjectId may
		/// therefore appear once per agent.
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
					// Once an Agent is loaded or assigned, the key may change only through the
					// Agent property. This keeps the key and the reference from disagreeing.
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
		
		/// <summary>
		/// This is the second half of the composite key. It is required and limited to 250
		/// characters in the column, although the setter does not check the length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectId", DbType="VarChar(250) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ObjectId
		{
			get
			{
				return this._ObjectId;
			}
			set
			{
				if ((this._ObjectId != value))
				{
					this.OnObjectIdChanging(value);
					this.SendPropertyChanging();
					this._ObjectId = value;
					this.SendPropertyChanged("ObjectId");
					this.OnObjectIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectName", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string ObjectName
		{
			get
			{
				return this._ObjectName;
			}
			set
			{
				// String != compares contents, so replacing a name with an equal string raises
				// nothing.
				if ((this._ObjectName != value))
				{
					this.OnObjectNameChanging(value);
					this.SendPropertyChanging();
					this._ObjectName = value;
					this.SendPropertyChanged("ObjectName");
					this.OnObjectNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ObjectType
		{
			get
			{
				return this._ObjectType;
			}
			set
			{
				if ((this._ObjectType != value))
				{
					this.OnObjectTypeChanging(value);
					this.SendPropertyChanging();
					this._ObjectType = value;
					this.SendPropertyChanged("ObjectType");
					this.OnObjectTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentIdForVMsAndTemplates", DbType="VarChar(250)")]
		public string ParentIdForVMsAndTemplates
		{
			get
			{
				return this._ParentIdForVMsAndTemplates;
			}
			set
			{
				if ((this._ParentIdForVMsAndTemplates != value))
				{
					this.OnParentIdForVMsAndTemplatesChanging(value);
					this.SendPropertyChanging();
					this._ParentIdForVMsAndTemplates = value;
					this.SendPropertyChanged("ParentIdForVMsAndTemplates");
					this.OnParentIdForVMsAndTemplatesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentIdForHostsAndClusters", DbType="VarChar(250)")]
		public string ParentIdForHostsAndClusters
		{
			get
			{
				return this._ParentIdForHostsAndClusters;
			}
			set
			{
				if ((this._ParentIdForHostsAndClusters != value))
				{
					this.OnParentIdForHostsAndClustersChanging(value);
					this.SendPropertyChanging();
					this._ParentIdForHostsAndClusters = value;
					this.SendPropertyChanged("ParentIdForHostsAndClusters");
					this.OnParentIdForHostsAndClustersChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsedSizeMB", DbType="BigInt")]
		public System.Nullable<long> UsedSizeMB
		{
			get
			{
				return this._UsedSizeMB;
			}
			set
			{
				// Nullable comparison treats null as a distinct value. null to 0 counts as a
				// change, 0 to 0 does not, and null to null does not.
				if ((this._UsedSizeMB != value))
				{
					this.OnUsedSizeMBChanging(value);
					this.SendPropertyChanging();
					this._UsedSizeMB = value;
					this.SendPropertyChanged("UsedSizeMB");
					this.OnUsedSizeMBChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AllottedSizeMB", DbType="BigInt")]
		public System.Nullable<long> AllottedSizeMB
		{
			get
			{
				return this._AllottedSizeMB;
			}
			set
			{
				if ((this._AllottedSizeMB != value))
				{
					this.OnAllottedSizeMBChanging(value);
					this.SendPropertyChanging();
					this._AllottedSizeMB = value;
					this.SendPropertyChanged("AllottedSizeMB");
					this.OnAllottedSizeMBChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuestOSName", DbType="NVarChar(250)")]
		public string GuestOSName
		{
			get
			{
				return this._GuestOSName;
			}
			set
			{
				if ((this._GuestOSName != value))
				{
					this.OnGuestOSNameChanging(value);
					this.SendPropertyChanging();
					this._GuestOSName = value;
					this.SendPropertyChanged("GuestOSName");
					this.OnGuestOSNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsGranularRestoreSupported", DbType="Bit")]
		public System.Nullable<bool> IsGranularRestoreSupported
		{
			get
			{
				return this._IsGranularRestoreSupported;
			}
			set
			{
				// As with the sizes, null to false counts as a change and raises both events.
				if ((this._IsGranularRestoreSupported != value))
				{
					this.OnIsGranularRestoreSupportedChanging(value);
					this.SendPropertyChanging();
					this._IsGranularRestoreSupported = value;
					this.SendPropertyChanged("IsGranularRestoreSupported");
					this.OnIsGranularRestoreSupportedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PathForVMsAndTemplates", DbType="VarChar(MAX)")]
		public string PathForVMsAndTemplates
		{
			get
			{
				return this._PathForVMsAndTemplates;
			}
			set
			{
				// The path columns are VarChar(MAX), so their length is not bounded by the column.
				if ((this._PathForVMsAndTemplates != value))
				{
					this.OnPathForVMsAndTemplatesChanging(value);
					this.SendPropertyChanging();
					this._PathForVMsAndTemplates = value;
					this.SendPropertyChanged("PathForVMsAndTemplates");
					this.OnPathForVMsAndTemplatesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PathForHostsAndClusters", DbType="VarChar(MAX)")]
		public string PathForHostsAndClusters
		{
			get
			{
				return this._PathForHostsAndClusters;
			}
			set
			{
				if ((this._PathForHostsAndClusters != value))
				{
					this.OnPathForHostsAndClustersChanging(value);
					this.SendPropertyChanging();
					this._PathForHostsAndClusters = value;
					this.SendPropertyChanged("PathForHostsAndClusters");
					this.OnPathForHostsAndClustersChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsLive", DbType="Bit NOT NULL")]
		public bool IsLive
		{
			get
			{
				return this._IsLive;
			}
			set
			{
				// A bool compares by value, so setting IsLive to its current value raises no
				// events.
				if ((this._IsLive != value))
				{
					this.OnIsLiveChanging(value);
					this.SendPropertyChanging();
					this._IsLive = value;
					this.SendPropertyChanged("IsLive");
					this.OnIsLiveChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset CreatedOn
		{
			get
			{
				return this._CreatedOn;
			}
			set
			{
				// DateTimeOffset equality compares instants. 10:00+00:00 replaced by 12:00+02:00
				// is treated as unchanged, and the new offset is not stored.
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
		/// UpdateCheck.Never leaves this column out of the optimistic concurrency check on update,
		/// because SQL Server cannot compare xml values for equality.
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
				// XElement has no equality operator, so this compares references. A different
				// element with identical content still counts as a change, and the same instance
				// reassigned does not.
				if ((_CustomInfo != value))
				{
					this.OnCustomInfoChanging(value);
					this.SendPropertyChanging();
					this._CustomInfo = value;
					this.SendPropertyChanged("CustomInfo");
					this.OnCustomInfoChanged();
				}
			}
		}

		/// <summary>
		/// DeleteOnNull makes setting Agent to null delete this object on submit, since its key
		/// cannot exist without an agent. DeleteRule records the database's cascade rule.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_vCenterInventoryObject", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// The body also runs on the first assignment even when the value matches, so that
				// a fresh object's reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal from the old agent's collection.
						// If that removal sets Agent to null again, the check above sees no change
						// and returns.
						this._Agent.Entity = null;
						previousValue.vCenterInventoryObjects.Remove(this);
					}
					// The reference is set before joining the new agent's collection, so a call
					// back with the same agent finds nothing to do.
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.vCenterInventoryObjects.Add(this);
						// The key field is written directly, skipping the AgentId setter, its
						// exception and its hooks, and only "Agent" is announced. Clearing the
						// agent resets the key to Guid.Empty.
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
		#endregion

		public vCenterInventoryObject()
		{
			// The Agent reference starts empty and unloaded, so AgentId can be assigned before any
			// agent is set. OnCreated runs after this.
			this._Agent = default(EntityRef<Agent>);
			OnCreated();
		}

    public event PropertyChangingEventHandler PropertyChanging;
    
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
      // With no subscriber, as for an object not yet attached to a data context, the raise is
      // skipped.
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
    /// These are optional hooks. A partial method with no implementing declaration is removed with
    /// all its calls, so each setter pays only for the hooks that are implemented.
    /// </summary>
    partial void OnAgentIdChanging(System.Guid value);
    partial void OnAgentIdChanged();
    partial void OnObjectIdChanging(string value);
    partial void OnObjectIdChanged();
    partial void OnObjectNameChanging(string value);
    partial void OnObjectNameChanged();
    partial void OnObjectTypeChanging(string value);
    partial void OnObjectTypeChanged();
    partial void OnParentIdForVMsAndTemplatesChanging(string value);
    partial void OnParentIdForVMsAndTemplatesChanged();
    partial void OnParentIdForHostsAndClustersChanging(string value);
    partial void OnParentIdForHostsAndClustersChanged();
    partial void OnUsedSizeMBChanging(System.Nullable<long> value);
    partial void OnUsedSizeMBChanged();
    partial void OnAllottedSizeMBChanging(System.Nullable<long> value);
    partial void OnAllottedSizeMBChanged();
    partial void OnGuestOSNameChanging(string value);
    partial void OnGuestOSNameChanged();
    partial void OnIsGranularRestoreSupportedChanging(System.Nullable<bool> value);
    partial void OnIsGranularRestoreSupportedChanged();
    partial void OnPathForVMsAndTemplatesChanging(string value);
    partial void OnPathForVMsAndTemplatesChanged();
    partial void OnPathForHostsAndClustersChanging(string value);
    partial void OnPathForHostsAndClustersChanged();
    partial void OnIsLiveChanging(bool value);
    partial void OnIsLiveChanged();
    partial void OnCreatedOnChanging(System.DateTimeOffset value);
    partial void OnCreatedOnChanged();
    partial void OnCustomInfoChanging(System.Xml.Linq.XElement value);
    partial void OnCustomInfoChanged();
    partial void OnCreated();
	}
}
