/*
 * Holds one row of dbo.AgentUpgradeRebootNotification, keyed by the id of the AgentUpgradeEvent it
 * belongs to, plus an optional sent time. The key column is also the foreign key. The
 * AgentUpgradeEvent property keeps the object reference, the key value and the event's
 * AgentUpgradeRebootNotifications collection in step. Once the reference is loaded or assigned,
 * the key can only change through that property.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentUpgradeRebootNotification")]
	public class AgentUpgradeRebootNotification : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _AgentUpgradeEventId;

		private System.Nullable<System.DateTime> _SentDate;

		private EntityRef<AgentUpgradeEvent> _AgentUpgradeEvent;

		public AgentUpgradeRebootNotification()
		{
			// Starts the reference empty and unloaded, so the first assignment to
			// AgentUpgradeEvent always runs the setter body, even when the value assigned is null.
			this._AgentUpgradeEvent = default(EntityRef<AgentUpgradeEvent>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentUpgradeEventId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					// Changing the key directly after the related event is known would leave the
					// key and the reference pointing at different rows, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException instead.
					if (this._AgentUpgradeEvent.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgentUpgradeEventId = value;
					this.SendPropertyChanged("AgentUpgradeEventId");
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AgentUpgradeEvent_AgentUpgradeRebootNotification", Storage="_AgentUpgradeEvent", ThisKey="AgentUpgradeEventId", OtherKey="AgentUpgradeEventId", IsForeignKey=true)]
		public AgentUpgradeEvent AgentUpgradeEvent
		{
			get
			{
				return this._AgentUpgradeEvent.Entity;
			}
			set
			{
				AgentUpgradeEvent previousValue = this._AgentUpgradeEvent.Entity;
				if (((previousValue != value) 
							|| (this._AgentUpgradeEvent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The old reference is cleared before the record leaves the old event's
					// collection. The new event then adds the record, and its id is copied
					// straight into the key field, skipping the key setter's check.
					if ((previousValue != null))
					{
						this._AgentUpgradeEvent.Entity = null;
						previousValue.AgentUpgradeRebootNotifications.Remove(this);
					}
					this._AgentUpgradeEvent.Entity = value;
					if ((value != null))
					{
						value.AgentUpgradeRebootNotifications.Add(this);
						this._AgentUpgradeEventId = value.AgentUpgradeEventId;
					}
					else
					{
						// Removing the event resets the key to its default; only the
						// AgentUpgradeEvent name is reported, not AgentUpgradeEventId.
						this._AgentUpgradeEventId = default(System.Guid);
					}
					this.SendPropertyChanged("AgentUpgradeEvent");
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
