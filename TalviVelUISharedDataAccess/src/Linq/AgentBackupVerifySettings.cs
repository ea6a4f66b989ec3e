/*
 * Holds one agent's backup verification settings: whether verification is enabled, a host value, a
 * data store value and a creation time, keyed by the agent's surrogate id. That key is also the
 * foreign key to Agent. The Agent property keeps the reference, the key and the agent's
 * AgentBackupVerifySettings collection in step. Setters raise change events around each real
 * change so a DataContext can track and save it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class AgentBackupVerifySettings : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _AgentSurrogateID;

		private System.Nullable<bool> _Enabled;

		private string _HostForBackupVerification;

		private string _DataStoreForBackupVerification;

		private System.DateTime _CreatedOn;

		private EntityRef<Agent> _Agent;

		public AgentBackupVerifySettings()
		{
			this._Agent = default(EntityRef<Agent>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="int", IsPrimaryKey=true)]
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
					// After the Agent reference is loaded or assigned, changing the key on its own
					// throws, so the key and the reference cannot name different agents.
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

		/// <summary>
		/// Has three states: null, false and true. Going from null to false counts as a change and
		/// raises both events, while false to false raises nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enabled", DbType="bit")]
		public System.Nullable<bool> Enabled
		{
			get
			{
				return this._Enabled;
			}
			set
			{
				if ((this._Enabled != value))
				{
					this.SendPropertyChanging();
					this._Enabled = value;
					this.SendPropertyChanged("Enabled");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HostForBackupVerification", DbType="nvarchar(256)")]
		public string HostForBackupVerification
		{
			get
			{
				return this._HostForBackupVerification;
			}
			set
			{
				if ((this._HostForBackupVerification != value))
				{
					this.SendPropertyChanging();
					this._HostForBackupVerification = value;
					this.SendPropertyChanged("HostForBackupVerification");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataStoreForBackupVerification", DbType="nvarchar(256)")]
		public string DataStoreForBackupVerification
		{
			get
			{
				return this._DataStoreForBackupVerification;
			}
			set
			{
				if ((this._DataStoreForBackupVerification != value))
				{
					this.SendPropertyChanging();
					this._DataStoreForBackupVerification = value;
					this.SendPropertyChanged("DataStoreForBackupVerification");
				}
			}
		}

		/// <summary>
		/// A non-nullable DateTime starts at DateTime.MinValue, in year 1. That is below the
		/// earliest value a SQL datetime column holds, so a new record needs CreatedOn set before
		/// it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="datetime")]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBackupVerifySettings", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true)]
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
					// The old agent is detached first: the reference is cleared and the record
					// leaves that agent's collection. The new agent's collection then gains this
					// record.
					if ((previousValue != null))
					{
						this._Agent.Entity = null;
						previousValue.AgentBackupVerifySettings.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentBackupVerifySettings.Add(this);
						// Copied straight into the field, skipping the key setter and its
						// exception.
						this._AgentSurrogateID = value.AgentSurrogateID;
					}
					else
					{
						// With no agent, the key falls back to default(int), and only the Agent
						// property name is reported.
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
	}
}
