#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentPrivateData")]
	public class AgentPrivateData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AgentSurrogateID;
		
		private string _privateData;
		
		private EntityRef<Agent> _Agent;

		public AgentPrivateData()
		{
			this._Agent = default(EntityRef<Agent>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_privateData", DbType="NVarChar(MAX)")]
		public string privateData
		{
			get
			{
				return this._privateData;
			}
			set
			{
				if ((this._privateData != value))
				{
					this.SendPropertyChanging();
					this._privateData = value;
					this.SendPropertyChanged("privateData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPrivateData", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
						previousValue.AgentPrivateData = null;
					}
					this._Agent.Entity = value;
					if ((value != null))
					{
						value.AgentPrivateData = this;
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
	}
}
#pragma warning restore 1591
