/*
 * Holds one row of dbo.AgentUpgradeAvailableNotification: a database-generated id, the
 * AgentUpgrade it refers to, an activation date and an optional sent time. AgentUpgradeId is the
 * foreign key. The AgentUpgrade property keeps the reference, the key and the upgrade's
 * AgentUpgradeAvailableNotifications collection in step. Setters raise PropertyChanging before
 * each real change and PropertyChanged after it, so a DataContext can track the change.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentUpgradeAvailableNotification")]
	public class AgentUpgradeAvailableNotification : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _AgentUpgradeAvailableNotificationId;

		private System.Guid _AgentUpgradeId;

		private System.DateTimeOffset _AgentUpgradeActivationDate;

		private System.Nullable<System.DateTime> _SentDate;

		private EntityRef<AgentUpgrade> _AgentUpgrade;

		public AgentUpgradeAvailableNotification()
		{
			this._AgentUpgrade = default(EntityRef<AgentUpgrade>);
		}

		/// <summary>
		/// Identity key that is left out of inserts and read back after SubmitChanges through
		/// AutoSync.OnInsert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentUpgradeAvailableNotificationId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AgentUpgradeAvailableNotificationId
		{
			get
			{
				return this._AgentUpgradeAvailableNotificationId;
			}
			set
			{
				if ((this._AgentUpgradeAvailableNotificationId != value))
				{
					this.SendPropertyChanging();
					this._AgentUpgradeAvailableNotificationId = value;
					this.SendPropertyChanged("AgentUpgradeAvailableNotificationId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentUpgradeId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AgentUpgradeId
		{
			get
			{
				return this._AgentUpgradeId;
			}
			set
			{
				if ((this._AgentUpgradeId != value))
				{
					// Once the AgentUpgrade reference is loaded or assigned, the key cannot be
					// changed on its own; assign a different AgentUpgrade instead.
					if (this._AgentUpgrade.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentUpgradeId = value;
					this.SendPropertyChanged("AgentUpgradeId");
				}
			}
		}

		/// <summary>
		/// A plain value held on this row; nothing here fills it from AgentUpgrade, so callers set
		/// it themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentUpgradeActivationDate", DbType="DateTimeOffset NOT NULL")]
		public System.DateTimeOffset AgentUpgradeActivationDate
		{
			get
			{
				return this._AgentUpgradeActivationDate;
			}
			set
			{
				if ((this._AgentUpgradeActivationDate != value))
				{
					this.SendPropertyChanging();
					this._AgentUpgradeActivationDate = value;
					this.SendPropertyChanged("AgentUpgradeActivationDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SentDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> SentDate
		{
			get
			{
				return this._SentDate;
			}
			set
			{
				if ((this._SentDate != value))
				{
					this.SendPropertyChanging();
					this._SentDate = value;
					this.SendPropertyChanged("SentDate");
				}
			}
		}

		/// <summary>
		/// With DeleteOnNull, setting AgentUpgrade to null and submitting deletes this notification
		/// row instead of writing an empty key. DeleteRule is used only when the schema is built
		/// from the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentUpgrade_AgentUpgradeAvailableNotification", Storage="_AgentUpgrade", ThisKey="AgentUpgradeId", OtherKey="AgentUpgradeId", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public AgentUpgrade AgentUpgrade
		{
			get
			{
				return this._AgentUpgrade.Entity;
			}
			set
			{
				AgentUpgrade previousValue = this._AgentUpgrade.Entity;
				// Runs when the reference changes or has never been loaded, so assigning the same
				// upgrade again does nothing once it is known.
				if (((previousValue != value) 
							|| (this._AgentUpgrade.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AgentUpgrade.Entity = null;
						previousValue.AgentUpgradeAvailableNotifications.Remove(this);
					}
					this._AgentUpgrade.Entity = value;
					if ((value != null))
					{
						// The upgrade's collection gains this record and the key takes the
						// upgrade's id in one step, so both sides agree before PropertyChanged
						// fires.
						value.AgentUpgradeAvailableNotifications.Add(this);
						this._AgentUpgradeId = value.AgentUpgradeId;
					}
					else
					{
						this._AgentUpgradeId = default(System.Guid);
					}
					this.SendPropertyChanged("AgentUpgrade");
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
