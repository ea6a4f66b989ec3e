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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Notification")]
	public class Notification : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _NotificationId;
		
		private System.Guid _CompanyId;
		
		private string _NotificationType;
		
		private string _NotificationData;
		
		private EntityRef<NotificationType> _NotificationType1;

		public Notification()
		{
			this._NotificationType1 = default(EntityRef<NotificationType>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int NotificationId
		{
			get
			{
				return this._NotificationId;
			}
			set
			{
				if ((this._NotificationId != value))
				{
					this.SendPropertyChanging();
					this._NotificationId = value;
					this.SendPropertyChanged("NotificationId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CompanyId
		{
			get
			{
				return this._CompanyId;
			}
			set
			{
				if ((this._CompanyId != value))
				{
					this.SendPropertyChanging();
					this._CompanyId = value;
					this.SendPropertyChanged("CompanyId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationType", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string NotificationType
		{
			get
			{
				return this._NotificationType;
			}
			set
			{
				if ((this._NotificationType != value))
				{
					if (this._NotificationType1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._NotificationType = value;
					this.SendPropertyChanged("NotificationType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationData", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string NotificationData
		{
			get
			{
				return this._NotificationData;
			}
			set
			{
				if ((this._NotificationData != value))
				{
					this.SendPropertyChanging();
					this._NotificationData = value;
					this.SendPropertyChanged("NotificationData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="NotificationType_Notification", Storage="_NotificationType1", ThisKey="NotificationType", OtherKey="NotificationType1", IsForeignKey=true)]
		public NotificationType NotificationType1
		{
			get
			{
				return this._NotificationType1.Entity;
			}
			set
			{
				NotificationType previousValue = this._NotificationType1.Entity;
				if (((previousValue != value) 
							|| (this._NotificationType1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._NotificationType1.Entity = null;
						previousValue.Notifications.Remove(this);
					}
					this._NotificationType1.Entity = value;
					if ((value != null))
					{
						value.Notifications.Add(this);
						this._NotificationType = value.NotificationType1;
					}
					else
					{
						this._NotificationType = default(string);
					}
					this.SendPropertyChanged("NotificationType1");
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
