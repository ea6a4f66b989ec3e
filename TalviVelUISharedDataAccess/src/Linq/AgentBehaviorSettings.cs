/*
 * Maps one row of dbo.AgentBehaviorSettings onto an entity that shares its primary key with the
 * Agent it belongs to; the row holds a set of per-agent switches, a network detection interval and
 * two timestamps. Every column setter returns early on an equal value. Otherwise it runs its
 * partial Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged with
 * the column name and runs its Changed hook. The Agent reference and AgentSurrogateID hold the
 * same link. Once the reference is loaded or assigned, the key can only move through the Agent
 * property, which copies the agent's key and points the agent's back reference here.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentBehaviorSettings")]
	public partial class AgentBehaviorSetting : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument object with an empty property name serves every PropertyChanging
		/// raise, so no edit allocates. Listeners learn only that this entity is about to change,
		/// not which column.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key and also the foreign key to Agent, which makes the link one-to-one: this
		/// row's key is the agent's key.
		/// </summary>
		private int _AgentSurrogateID;
		
		/// <summary>
		/// Mapped to a SmallInt column, so the value range is that of short, -32768 to 32767.
		/// </summary>
		private short _NetworkDetectionInterval;
		
		private bool _PreventShutdown;
		
		private bool _PromptPreventShutdown;
		
		private bool _PromptForBackupOnShutdown;
		
		private bool _PreventSleep;
		
		private bool _RestartFailedJobs;
		
		private bool _PromptRestartFailedJobs;
		
		private bool _RestartMissedJobs;
		
		private bool _PromptRestartMissedJobs;
		
		private bool _UseBackupController;
		
		/// <summary>
		/// CreatedOn and LastCacheUpdate start at default(DateTime), which is below the smallest
		/// value SQL Server's datetime type can hold. Both need a value inside that range when the
		/// row is submitted.
		/// </summary>
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		/// <summary>
		/// Holds the owning Agent and can defer loading it. HasLoadedOrAssignedValue turns true
		/// once the agent is loaded or assigned, and from then on it blocks direct edits of
		/// AgentSurrogateID.
		/// </summary>
		private EntityRef<Agent> _Agent;
		
		public AgentBehaviorSetting()
		{
			// Starts unloaded, so the first Agent assignment always goes through, even one that
			// assigns null.
			this._Agent = default(EntityRef<Agent>);
			// Runs after the fields hold their defaults, so a hook body can set initial values.
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int AgentSurrogateID
		{
			get
			{
				return this._AgentSurrogateID;
			}
			set
			{
				// An equal key returns at once, raising no events and skipping the foreign key
				// guard below.
				if ((this._AgentSurrogateID != value))
				{
					// With an Agent loaded or assigned, a directly edited key would disagree with
					// the reference, so the setter throws. Change the Agent property instead.
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAgentSurrogateIDChanging(value);
					// PropertyChanging is raised before the store so the LINQ to SQL change
					// tracker can still read the original value.
					this.SendPropertyChanging();
					this._AgentSurrogateID = value;
					this.SendPropertyChanged("AgentSurrogateID");
					this.OnAgentSurrogateIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NetworkDetectionInterval", DbType="SmallInt NOT NULL")]
		public short NetworkDetectionInterval
		{
			get
			{
				return this._NetworkDetectionInterval;
			}
			set
			{
				if ((this._NetworkDetectionInterval != value))
				{
					this.OnNetworkDetectionIntervalChanging(value);
					this.SendPropertyChanging();
					this._NetworkDetectionInterval = value;
					this.SendPropertyChanged("NetworkDetectionInterval");
					this.OnNetworkDetectionIntervalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PreventShutdown", DbType="Bit NOT NULL")]
		public bool PreventShutdown
		{
			get
			{
				return this._PreventShutdown;
			}
			set
			{
				if ((this._PreventShutdown != value))
				{
					this.OnPreventShutdownChanging(value);
					this.SendPropertyChanging();
					this._PreventShutdown = value;
					this.SendPropertyChanged("PreventShutdown");
					this.OnPreventShutdownChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromptPreventShutdown", DbType="Bit NOT NULL")]
		public bool PromptPreventShutdown
		{
			get
			{
				return this._PromptPreventShutdown;
			}
			set
			{
				if ((this._PromptPreventShutdown != value))
				{
					this.OnPromptPreventShutdownChanging(value);
					this.SendPropertyChanging();
					this._PromptPreventShutdown = value;
					this.SendPropertyChanged("PromptPreventShutdown");
					this.OnPromptPreventShutdownChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromptForBackupOnShutdown", DbType="Bit NOT NULL")]
		public bool PromptForBackupOnShutdown
		{
			get
			{
				return this._PromptForBackupOnShutdown;
			}
			set
			{
				if ((this._PromptForBackupOnShutdown != value))
				{
					this.OnPromptForBackupOnShutdownChanging(value);
					this.SendPropertyChanging();
					this._PromptForBackupOnShutdown = value;
					this.SendPropertyChanged("PromptForBackupOnShutdown");
					this.OnPromptForBackupOnShutdownChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PreventSleep", DbType="Bit NOT NULL")]
		public bool PreventSleep
		{
			get
			{
				return this._PreventSleep;
			}
			set
			{
				if ((this._PreventSleep != value))
				{
					this.OnPreventSleepChanging(value);
					this.SendPropertyChanging();
					this._PreventSleep = value;
					this.SendPropertyChanged("PreventSleep");
					this.OnPreventSleepChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RestartFailedJobs", DbType="Bit NOT NULL")]
		public bool RestartFailedJobs
		{
			get
			{
				return this._RestartFailedJobs;
			}
			set
			{
				if ((this._RestartFailedJobs != value))
				{
					this.OnRestartFailedJobsChanging(value);
					this.SendPropertyChanging();
					this._RestartFailedJobs = value;
					this.SendPropertyChanged("RestartFailedJobs");
					this.OnRestartFailedJobsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromptRestartFailedJobs", DbType="Bit NOT NULL")]
		public bool PromptRestartFailedJobs
		{
			get
			{
				return this._PromptRestartFailedJobs;
			}
			set
			{
				if ((this._PromptRestartFailedJobs != value))
				{
					this.OnPromptRestartFailedJobsChanging(value);
					this.SendPropertyChanging();
					this._PromptRestartFailedJobs = value;
					this.SendPropertyChanged("PromptRestartFailedJobs");
					this.OnPromptRestartFailedJobsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RestartMissedJobs", DbType="Bit NOT NULL")]
		public bool RestartMissedJobs
		{
			get
			{
				return this._RestartMissedJobs;
			}
			set
			{
				if ((this._RestartMissedJobs != value))
				{
					this.OnRestartMissedJobsChanging(value);
					this.SendPropertyChanging();
					this._RestartMissedJobs = value;
					this.SendPropertyChanged("RestartMissedJobs");
					this.OnRestartMissedJobsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PromptRestartMissedJobs", DbType="Bit NOT NULL")]
		public bool PromptRestartMissedJobs
		{
			get
			{
				return this._PromptRestartMissedJobs;
			}
			set
			{
				if ((this._PromptRestartMissedJobs != value))
				{
					this.OnPromptRestartMissedJobsChanging(value);
					this.SendPropertyChanging();
					this._PromptRestartMissedJobs = value;
					this.SendPropertyChanged("PromptRestartMissedJobs");
					this.OnPromptRestartMissedJobsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseBackupController", DbType="Bit NOT NULL")]
		public bool UseBackupController
		{
			get
			{
				return this._UseBackupController;
			}
			set
			{
				if ((this._UseBackupController != value))
				{
					this.OnUseBackupControllerChanging(value);
					this.SendPropertyChanging();
					this._UseBackupController = value;
					this.SendPropertyChanged("UseBackupController");
					this.OnUseBackupControllerChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBehaviorSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// Runs when a different agent is given. It also runs on first use even when the
				// value is the same, for example null over an unloaded reference, so that the
				// reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// Detaches the previous agent on both sides before the new one is attached, so
					// the old agent no longer points at this settings row.
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						previousValue.AgentBehaviorSetting = null;
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentBehaviorSetting = this;
						// The key is written to the field, not the property, because the property
						// would throw now that _Agent holds a value. Example: assigning an agent
						// whose AgentSurrogateID is 7 sets this key to 7 and raises only the Agent
						// notification, never AgentSurrogateID's.
						this._AgentSurrogateID = value.AgentSurrogateID;
					}
					else
					{
						// Clearing the agent resets the key to 0. Because DeleteOnNull is set on
						// the association, LINQ to SQL deletes this row on submit instead of
						// saving it without an agent.
						this._AgentSurrogateID = default(int);
					}
					this.SendPropertyChanged("Agent");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber the raise is skipped; the edit still applies but change tracking
			// does not see it.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, each raise allocates new arguments that carry the
				// column name, or "Agent" for the reference.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Partial hooks called by the constructor and the setters. A hook that gets no body
		/// anywhere in the class compiles away together with its calls.
		/// </summary>
		partial void OnCreated();
		partial void OnAgentSurrogateIDChanging(int value);
		partial void OnAgentSurrogateIDChanged();
		partial void OnNetworkDetectionIntervalChanging(short value);
		partial void OnNetworkDetectionIntervalChanged();
		partial void OnPreventShutdownChanging(bool value);
		partial void OnPreventShutdownChanged();
		partial void OnPromptPreventShutdownChanging(bool value);
		partial void OnPromptPreventShutdownChanged();
		partial void OnPromptForBackupOnShutdownChanging(bool value);
		partial void OnPromptForBackupOnShutdownChanged();
		partial void OnPreventSleepChanging(bool value);
		partial void OnPreventSleepChanged();
		partial void OnRestartFailedJobsChanging(bool value);
		partial void OnRestartFailedJobsChanged();
		partial void OnPromptRestartFailedJobsChanging(bool value);
		partial void OnPromptRestartFailedJobsChanged();
		partial void OnRestartMissedJobsChanging(bool value);
		partial void OnRestartMissedJobsChanged();
		partial void OnPromptRestartMissedJobsChanging(bool value);
		partial void OnPromptRestartMissedJobsChanged();
		partial void OnUseBackupControllerChanging(bool value);
		partial void OnUseBackupControllerChanged();
		partial void OnCreatedOnChanging(System.DateTime value);
		partial void OnCreatedOnChanged();
		partial void OnLastCacheUpdateChanging(System.DateTime value);
		partial void OnLastCacheUpdateChanged();
	}
}
