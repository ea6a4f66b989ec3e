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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentGroupAgent")]
	public class AgentGroupAgent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentID;
		
		private System.Guid _AgentGroupID;
		
		private System.DateTime _LastUpdatedOn;
		
		private EntityRef<AgentGroup> _AgentGroup;
		
		private EntityRef<Agent> _Agent;

		public AgentGroupAgent()
		{
			this._AgentGroup = default(EntityRef<AgentGroup>);
			this._Agent = default(EntityRef<Agent>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AgentID
		{
			get
			{
				return this._AgentID;
			}
			set
			{
				if ((this._AgentID != value))
				{
					if (this._Agent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentID = value;
					this.SendPropertyChanged("AgentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentGroupID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AgentGroupID
		{
			get
			{
				return this._AgentGroupID;
			}
			set
			{
				if ((this._AgentGroupID != value))
				{
					if (this._AgentGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentGroupID = value;
					this.SendPropertyChanged("AgentGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdatedOn", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdatedOn
		{
			get
			{
				return this._LastUpdatedOn;
			}
			set
			{
				if ((this._LastUpdatedOn != value))
				{
					this.SendPropertyChanging();
					this._LastUpdatedOn = value;
					this.SendPropertyChanged("LastUpdatedOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentGroup_AgentGroupAgent", Storage="_AgentGroup", ThisKey="AgentGroupID", OtherKey="AgentGroupID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public AgentGroup AgentGroup
		{
			get
			{
				return this._AgentGroup.Entity;
			}
			set
			{
				AgentGroup previousValue = this._AgentGroup.Entity;
				if (((previousValue != value) 
							|| (this._AgentGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentGroup.Entity = null;
						previousValue.AgentGroupAgents.Remove(this);
					}
					this._AgentGroup.Entity = value;
					if ((value != null))
					{
						value.AgentGroupAgents.Add(this);
						this._AgentGroupID = value.AgentGroupID;
					}
					else
					{
						this._AgentGroupID = default(System.Guid);
					}
					this.SendPropertyChanged("AgentGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentGroupAgent", Storage="_Agent", ThisKey="AgentID", OtherKey="agentID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.AgentGroupAgents.Remove(this);
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentGroupAgents.Add(this);
						this._AgentID = value.agentID;
					}
					else
					{
						this._AgentID = default(System.Guid);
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
#pragma warning restore 1591
