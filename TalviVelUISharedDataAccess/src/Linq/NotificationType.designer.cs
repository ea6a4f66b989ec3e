#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.NotificationType")]
	public class NotificationType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _NotificationType1;
		
		private string _DeliverySettings;
		
		private EntitySet<Notification> _Notifications;

		public NotificationType()
		{
			this._Notifications = new EntitySet<Notification>(new Action<Notification>(this.attach_Notifications), new Action<Notification>(this.detach_Notifications));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="NotificationType", Storage="_NotificationType1", DbType="NVarChar(256) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string NotificationType1
		{
			get
			{
				return this._NotificationType1;
			}
			set
			{
				if ((this._NotificationType1 != value))
				{
					this.SendPropertyChanging();
					this._NotificationType1 = value;
					this.SendPropertyChanged("NotificationType1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeliverySettings", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DeliverySettings
		{
			get
			{
				return this._DeliverySettings;
			}
			set
			{
				if ((this._DeliverySettings != value))
				{
					this.SendPropertyChanging();
					this._DeliverySettings = value;
					this.SendPropertyChanged("DeliverySettings");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="NotificationType_Notification", Storage="_Notifications", ThisKey="NotificationType1", OtherKey="NotificationType")]
		public EntitySet<Notification> Notifications
		{
			get
			{
				return this._Notifications;
			}
			set
			{
				this._Notifications.Assign(value);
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
		
		private void attach_Notifications(Notification entity)
		{
			this.SendPropertyChanging();
			entity.NotificationType1 = this;
		}
		
		private void detach_Notifications(Notification entity)
		{
			this.SendPropertyChanging();
			entity.NotificationType1 = null;
		}
	}
}
#pragma warning restore 1591
