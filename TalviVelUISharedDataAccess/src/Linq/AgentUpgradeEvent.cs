/*
 * Maps one agent upgrade event: which agent it belongs to, what kind of event it is, when it
 * happened, the versions before and after, and a brand name. It holds a reference to its Agent and
 * a collection of reboot notifications. The Agent setter and the AgentId setter together keep the
 * foreign key column and the object reference consistent. The collection's callbacks set or clear
 * each notification's back-reference. Every scalar setter raises PropertyChanging before writing
 * and PropertyChanged after, and only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public partial class AgentUpgradeEvent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty name serves every PropertyChanging raise. Listeners
		/// learn only that this event is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentUpgradeEventId;
		
		private System.Guid _AgentId;
		
		private string _EventType;
		
		private System.DateTimeOffset _DateTime;
		
		private string _OldVersion;
		
		private string _NewVersion;
		
		private string _BrandName;
		
		private EntitySet<AgentUpgradeRebootNotification> _AgentUpgradeRebootNotifications;
		
		/// <summary>
		/// The reference starts empty and unloaded, so HasLoadedOrAssignedValue stays false until
		/// the Agent setter runs or the agent is loaded.
		/// </summary>
		private EntityRef<Agent> _Agent;

		#region wrapper properites
		/// <summary>
		/// IsDbGenerated means the database supplies this key on insert, and LINQ to SQL writes it
		/// back here after the submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentUpgradeEventId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=true)]
		public System.Guid AgentUpgradeEventId
		{
			get
			{
				return this._AgentUpgradeEventId;
			}
			set
			{
				if ((this._AgentUpgradeEventId != value))
				{
					this.OnAgentUpgradeEventIdChanging(value);
					this.SendPropertyChanging();
					this._AgentUpgradeEventId = value;
					this.SendPropertyChanged("AgentUpgradeEventId");
					this.OnAgentUpgradeEventIdChanged();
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
					// Once an Agent object is loaded or assigned, the key may change only through
					// the Agent property. Changing the raw key here would make the key disagree
					// with the reference, so the setter throws instead.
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
					this.OnEventTypeChanging(value);
					this.SendPropertyChanging();
					this._EventType = value;
					this.SendPropertyChanged("EventType");
					this.OnEventTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateTime", DbType="DateTimeOffset")]
		public System.DateTimeOffset DateTime
		{
			get
			{
				return this._DateTime;
			}
			set
			{
				// DateTimeOffset equality compares instants. Replacing 10:00+00:00 with
				// 12:00+02:00 therefore counts as unchanged: no event is raised and the new offset
				// is not stored.
				if ((this._DateTime != value))
				{
					this.OnDateTimeChanging(value);
					this.SendPropertyChanging();
					this._DateTime = value;
					this.SendPropertyChanged("DateTime");
					this.OnDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OldVersion", DbType="VarChar(32) NOT NULL", CanBeNull=false)]
		public string OldVersion
		{
			get
			{
				return this._OldVersion;
			}
			set
			{
				// The setters do not parse version strings or check their length against the
				// 32-character column.
				if ((this._OldVersion != value))
				{
					this.OnOldVersionChanging(value);
					this.SendPropertyChanging();
					this._OldVersion = value;
					this.SendPropertyChanged("OldVersion");
					this.OnOldVersionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NewVersion", DbType="VarChar(32) NOT NULL", CanBeNull=false)]
		public string NewVersion
		{
			get
			{
				return this._NewVersion;
			}
			set
			{
				if ((this._NewVersion != value))
				{
					this.OnNewVersionChanging(value);
					this.SendPropertyChanging();
					this._NewVersion = value;
					this.SendPropertyChanged("NewVersion");
					this.OnNewVersionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BrandName", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string BrandName
		{
			get
			{
				return this._BrandName;
			}
			set
			{
				if ((this._BrandName != value))
				{
					this.OnBrandNameChanging(value);
					this.SendPropertyChanging();
					this._BrandName = value;
					this.SendPropertyChanged("BrandName");
					this.OnBrandNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentUpgradeEvent_AgentUpgradeRebootNotification", Storage="_AgentUpgradeRebootNotifications", ThisKey="AgentUpgradeEventId", OtherKey="AgentUpgradeEventId")]
		public EntitySet<AgentUpgradeRebootNotification> AgentUpgradeRebootNotifications
		{
			get
			{
				return this._AgentUpgradeRebootNotifications;
			}
			set
			{
				this._AgentUpgradeRebootNotifications.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentUpgradeEvent", Storage="_Agent", ThisKey="AgentId", OtherKey="agentID", IsForeignKey=true)]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// The body runs on a real change. It also runs on the first assignment when the
				// value already matches, so assigning null to a fresh event still marks the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this event is removed from the old
						// agent's collection. If that removal calls back into this setter with
						// null, the check above finds no change and does nothing.
						this._Agent.Entity = null;
						previousValue.AgentUpgradeEvents.Remove(this);
					}
					// The reference is set before this event is added to the new agent's
					// collection, for the same reason: a call back with the same agent finds
					// nothing to change.
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentUpgradeEvents.Add(this);
						// The key field is written directly, bypassing the AgentId setter with its
						// exception and hooks, and only "Agent" is announced. Clearing the agent
						// resets the key to Guid.Empty.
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

		public AgentUpgradeEvent()
		{
			// The set's callbacks run when notifications are added or removed. The Agent reference
			// is left empty, so AgentId can be set freely until an agent is assigned.
			this._AgentUpgradeRebootNotifications = new EntitySet<AgentUpgradeRebootNotification>(new Action<AgentUpgradeRebootNotification>(this.attach_AgentUpgradeRebootNotifications), new Action<AgentUpgradeRebootNotification>(this.detach_AgentUpgradeRebootNotifications));
			this._Agent = default(EntityRef<Agent>);
			OnCreated();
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

    partial void OnAgentUpgradeEventIdChanging(System.Guid value);
    partial void OnAgentUpgradeEventIdChanged();
    partial void OnAgentIdChanging(System.Guid value);
    partial void OnAgentIdChanged();
    partial void OnEventTypeChanging(string value);
    partial void OnEventTypeChanged();
    partial void OnDateTimeChanging(System.DateTimeOffset value);
    partial void OnDateTimeChanged();
    partial void OnOldVersionChanging(string value);
    partial void OnOldVersionChanged();
    partial void OnNewVersionChanging(string value);
    partial void OnNewVersionChanged();
    partial void OnBrandNameChanging(string value);
    partial void OnBrandNameChanged();
    partial void OnCreated();
    
		/// <summary>
		/// Runs when a notification is added. PropertyChanging marks this event as modified before
		/// the notification's back-reference is pointed here.
		/// </summary>
		private void attach_AgentUpgradeRebootNotifications(AgentUpgradeRebootNotification entity)
		{
			this.SendPropertyChanging();
			entity.AgentUpgradeEvent = this;
		}

		/// <summary>
		/// Runs when a notification is removed and clears its AgentUpgradeEvent reference.
		/// </summary>
		private void detach_AgentUpgradeRebootNotifications(AgentUpgradeRebootNotification entity)
		{
			this.SendPropertyChanging();
			entity.AgentUpgradeEvent = null;
		}
	}
}
