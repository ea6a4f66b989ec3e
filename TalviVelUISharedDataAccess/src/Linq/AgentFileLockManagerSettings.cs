/*
 * Maps one row of dbo.AgentFileLockManagerSettings, the locked-file handling options for one
 * agent, keyed by that agent's own AgentSurrogateID. Column setters return early on an equal
 * value. Otherwise they run, in order, the Changing hook, PropertyChanging, the store,
 * PropertyChanged and the Changed hook. The Agent property keeps the one-to-one link consistent on
 * both sides and writes the key field itself. That is why AgentSurrogateID refuses direct edits
 * once an agent is loaded or assigned.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentFileLockManagerSettings")]
	public partial class AgentFileLockManagerSetting : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared arguments with an empty name: PropertyChanging tells listeners that an edit is
		/// coming without naming the column.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _AgentSurrogateID;

		/// <summary>
		/// Required: the column is VarChar(10) NOT NULL and CanBeNull is false, so submitting needs
		/// a non-null value of at most 10 characters.
		/// </summary>
		private string _Name;

		/// <summary>
		/// Optional VarChar(20) columns: null is stored as NULL, and values longer than 20
		/// characters do not fit.
		/// </summary>
		private string _AbortOptions;

		private string _CacheFileLocation;

		/// <summary>
		/// Nullable, so an unset value maps to NULL rather than 0.
		/// </summary>
		private System.Nullable<int> _CacheSize;

		private System.Nullable<int> _ActivityTimeout;

		private System.Nullable<int> _QuiescentWaitPeriod;

		private System.DateTime _CreatedOn;

		private System.DateTime _LastCacheUpdate;

		private EntityRef<Agent> _Agent;

		public AgentFileLockManagerSetting()
		{
			this._Agent = default(EntityRef<Agent>);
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
				if ((this._AgentSurrogateID != value))
				{
					// Guards against a key that would disagree with a loaded or assigned Agent;
					// set the Agent property instead.
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAgentSurrogateIDChanging(value);
					this.SendPropertyChanging();
					this._AgentSurrogateID = value;
					this.SendPropertyChanged("AgentSurrogateID");
					this.OnAgentSurrogateIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// String != compares contents, so assigning an equal string from another instance
				// raises no events.
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AbortOptions", DbType="VarChar(20)")]
		public string AbortOptions
		{
			get
			{
				return this._AbortOptions;
			}
			set
			{
				if ((this._AbortOptions != value))
				{
					this.OnAbortOptionsChanging(value);
					this.SendPropertyChanging();
					this._AbortOptions = value;
					this.SendPropertyChanged("AbortOptions");
					this.OnAbortOptionsChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CacheFileLocation", DbType="VarChar(20)")]
		public string CacheFileLocation
		{
			get
			{
				return this._CacheFileLocation;
			}
			set
			{
				if ((this._CacheFileLocation != value))
				{
					this.OnCacheFileLocationChanging(value);
					this.SendPropertyChanging();
					this._CacheFileLocation = value;
					this.SendPropertyChanged("CacheFileLocation");
					this.OnCacheFileLocationChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CacheSize", DbType="Int")]
		public System.Nullable<int> CacheSize
		{
			get
			{
				return this._CacheSize;
			}
			set
			{
				// Uses the lifted != on int?: null and 0 differ, so changing CacheSize from null
				// to 0 raises both events, while null to null raises none.
				if ((this._CacheSize != value))
				{
					this.OnCacheSizeChanging(value);
					this.SendPropertyChanging();
					this._CacheSize = value;
					this.SendPropertyChanged("CacheSize");
					this.OnCacheSizeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityTimeout", DbType="Int")]
		public System.Nullable<int> ActivityTimeout
		{
			get
			{
				return this._ActivityTimeout;
			}
			set
			{
				if ((this._ActivityTimeout != value))
				{
					this.OnActivityTimeoutChanging(value);
					this.SendPropertyChanging();
					this._ActivityTimeout = value;
					this.SendPropertyChanged("ActivityTimeout");
					this.OnActivityTimeoutChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QuiescentWaitPeriod", DbType="Int")]
		public System.Nullable<int> QuiescentWaitPeriod
		{
			get
			{
				return this._QuiescentWaitPeriod;
			}
			set
			{
				if ((this._QuiescentWaitPeriod != value))
				{
					this.OnQuiescentWaitPeriodChanging(value);
					this.SendPropertyChanging();
					this._QuiescentWaitPeriod = value;
					this.SendPropertyChanged("QuiescentWaitPeriod");
					this.OnQuiescentWaitPeriodChanged();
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentFileLockManagerSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Agent Agent
		{
			get
			{
				return this._Agent.Entity;
			}
			set
			{
				Agent previousValue = this._Agent.Entity;
				// Proceeds for a different agent, or for a first assignment even of the same
				// value, which marks the reference as assigned.
				if (((previousValue != value)
							|| (this._Agent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clears this side first and then the old agent's back reference,
						// detaching both ends before the new link is made.
						this._Agent.Entity = null;
						previousValue.AgentFileLockManagerSetting = null;
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentFileLockManagerSetting = this;
						// Bypasses the key property, which would throw at this point. Example: an
						// agent with key 12 sets this key to 12, and only the Agent notification
						// is raised.
						this._AgentSurrogateID = value.AgentSurrogateID;
					}
					else
					{
						// A null agent resets the key to 0, and DeleteOnNull makes LINQ to SQL
						// delete this row on submit.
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
			// With no subscriber nothing is raised, and the edit goes unseen by change tracking.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Optional partial hooks; without a body elsewhere in the class, they and their calls
		/// compile away.
		/// </summary>
		partial void OnCreated();
		partial void OnAgentSurrogateIDChanging(int value);
		partial void OnAgentSurrogateIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnAbortOptionsChanging(string value);
		partial void OnAbortOptionsChanged();
		partial void OnCacheFileLocationChanging(string value);
		partial void OnCacheFileLocationChanged();
		partial void OnCacheSizeChanging(System.Nullable<int> value);
		partial void OnCacheSizeChanged();
		partial void OnActivityTimeoutChanging(System.Nullable<int> value);
		partial void OnActivityTimeoutChanged();
		partial void OnQuiescentWaitPeriodChanging(System.Nullable<int> value);
		partial void OnQuiescentWaitPeriodChanged();
		partial void OnCreatedOnChanging(System.DateTime value);
		partial void OnCreatedOnChanged();
		partial void OnLastCacheUpdateChanging(System.DateTime value);
		partial void OnLastCacheUpdateChanged();
	}
}
