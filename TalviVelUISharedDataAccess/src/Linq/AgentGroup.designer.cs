#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentGroup")]
	public class AgentGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AgentGroupID;
		
		private string _Name;
		
		private string _Description;
		
		private System.Nullable<System.Guid> _ParentGroupID;
		
		private string _AgentGroupSQLString;
		
		private string _AgentListSQLString;
		
		private string _SearchGroupFilterXML;
		
		private int _NumberOfAgentsInGroup;
		
		private int _NumberOfFailedAgentsInGroup;
		
		private System.DateTime _LastUpdatedOn;
		
		private System.Nullable<System.Guid> _OwnerID;
		
		private string _AgentGroupLevel;
		
		private System.Nullable<int> _AgentGroupTypeID;
		
		private EntitySet<AgentGroupAgent> _AgentGroupAgents;

		public AgentGroup()
		{
			this._AgentGroupAgents = new EntitySet<AgentGroupAgent>(new Action<AgentGroupAgent>(this.attach_AgentGroupAgents), new Action<AgentGroupAgent>(this.detach_AgentGroupAgents));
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
					this.SendPropertyChanging();
					this._AgentGroupID = value;
					this.SendPropertyChanged("AgentGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(255)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentGroupID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentGroupID
		{
			get
			{
				return this._ParentGroupID;
			}
			set
			{
				if ((this._ParentGroupID != value))
				{
					this.SendPropertyChanging();
					this._ParentGroupID = value;
					this.SendPropertyChanged("ParentGroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentGroupSQLString", DbType="NVarChar(4000)")]
		public string AgentGroupSQLString
		{
			get
			{
				return this._AgentGroupSQLString;
			}
			set
			{
				if ((this._AgentGroupSQLString != value))
				{
					this.SendPropertyChanging();
					this._AgentGroupSQLString = value;
					this.SendPropertyChanged("AgentGroupSQLString");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentListSQLString", DbType="NVarChar(4000)")]
		public string AgentListSQLString
		{
			get
			{
				return this._AgentListSQLString;
			}
			set
			{
				if ((this._AgentListSQLString != value))
				{
					this.SendPropertyChanging();
					this._AgentListSQLString = value;
					this.SendPropertyChanged("AgentListSQLString");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SearchGroupFilterXML", DbType="NVarChar(4000)")]
		public string SearchGroupFilterXML
		{
			get
			{
				return this._SearchGroupFilterXML;
			}
			set
			{
				if ((this._SearchGroupFilterXML != value))
				{
					this.SendPropertyChanging();
					this._SearchGroupFilterXML = value;
					this.SendPropertyChanged("SearchGroupFilterXML");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfAgentsInGroup", DbType="Int NOT NULL")]
		public int NumberOfAgentsInGroup
		{
			get
			{
				return this._NumberOfAgentsInGroup;
			}
			set
			{
				if ((this._NumberOfAgentsInGroup != value))
				{
					this.SendPropertyChanging();
					this._NumberOfAgentsInGroup = value;
					this.SendPropertyChanged("NumberOfAgentsInGroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumberOfFailedAgentsInGroup", DbType="Int NOT NULL")]
		public int NumberOfFailedAgentsInGroup
		{
			get
			{
				return this._NumberOfFailedAgentsInGroup;
			}
			set
			{
				if ((this._NumberOfFailedAgentsInGroup != value))
				{
					this.SendPropertyChanging();
					this._NumberOfFailedAgentsInGroup = value;
					this.SendPropertyChanged("NumberOfFailedAgentsInGroup");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OwnerID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OwnerID
		{
			get
			{
				return this._OwnerID;
			}
			set
			{
				if ((this._OwnerID != value))
				{
					this.SendPropertyChanging();
					this._OwnerID = value;
					this.SendPropertyChanged("OwnerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentGroupLevel", DbType="VarChar(50)")]
		public string AgentGroupLevel
		{
			get
			{
				return this._AgentGroupLevel;
			}
			set
			{
				if ((this._AgentGroupLevel != value))
				{
					this.SendPropertyChanging();
					this._AgentGroupLevel = value;
					this.SendPropertyChanged("AgentGroupLevel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentGroupTypeID", DbType="Int")]
		public System.Nullable<int> AgentGroupTypeID
		{
			get
			{
				return this._AgentGroupTypeID;
			}
			set
			{
				if ((this._AgentGroupTypeID != value))
				{
					this.SendPropertyChanging();
					this._AgentGroupTypeID = value;
					this.SendPropertyChanged("AgentGroupTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentGroup_AgentGroupAgent", Storage="_AgentGroupAgents", ThisKey="AgentGroupID", OtherKey="AgentGroupID")]
		public EntitySet<AgentGroupAgent> AgentGroupAgents
		{
			get
			{
				return this._AgentGroupAgents;
			}
			set
			{
				this._AgentGroupAgents.Assign(value);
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

		private void attach_AgentGroupAgents(AgentGroupAgent entity)
		{
			this.SendPropertyChanging();
			entity.AgentGroup = this;
		}
		
		private void detach_AgentGroupAgents(AgentGroupAgent entity)
		{
			this.SendPropertyChanging();
			entity.AgentGroup = null;
		}
	}
}
#pragma warning restore 1591
