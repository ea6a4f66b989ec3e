/*
 * Maps one row of the dbo.CustomCommandSchedule table to a change-tracked object that LINQ to SQL
 * can load, insert and update. Each column setter compares the new value with the stored one,
 * raises PropertyChanging before writing and PropertyChanged after, so a listener sees the old
 * state before it is overwritten. The CustomCommand reference and the CustomCommandId key share
 * state. Assigning the reference copies the parent's key and moves this row between the parents'
 * schedule collections. The raw key can only be changed while no parent has been loaded or
 * assigned.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CustomCommandSchedule")]
	public class CustomCommandSchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging call,
		/// so listeners cannot learn from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _CustomCommandScheduleId;
		
		private System.Guid _CustomCommandId;
		
		private string _CycleType;
		
		private string _CycleDays;
		
		private int _Hour;
		
		private int _Minute;

		private bool _LastDayOfMonth;

		private bool _IsEnabled;

		private int _Priority;
		
		/// <summary>
		/// Stays unset until a query loads the parent or the CustomCommand setter assigns one, and
		/// CustomCommandId must match the key of whatever it holds.
		/// </summary>
		private EntityRef<CustomCommand> _CustomCommand;

		public CustomCommandSchedule()
		{
			this._CustomCommand = default(EntityRef<CustomCommand>);
		}
		
		/// <summary>
		/// The database generates the key and it is read back after insert, so a new row keeps 0
		/// until it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomCommandScheduleId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CustomCommandScheduleId
		{
			get
			{
				return this._CustomCommandScheduleId;
			}
			set
			{
				// Assigning the value already stored raises no events, so an unchanged assignment
				// does not mark the row as modified.
				if ((this._CustomCommandScheduleId != value))
				{
					this.SendPropertyChanging();
					this._CustomCommandScheduleId = value;
					this.SendPropertyChanged("CustomCommandScheduleId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomCommandId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CustomCommandId
		{
			get
			{
				return this._CustomCommandId;
			}
			set
			{
				if ((this._CustomCommandId != value))
				{
					// Once a parent is loaded or assigned, a directly changed key would disagree
					// with that reference, so this throws and callers must set CustomCommand
					// instead.
					if (this._CustomCommand.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CustomCommandId = value;
					this.SendPropertyChanged("CustomCommandId");
				}
			}
		}
		
		/// <summary>
		/// The column allows at most 16 characters and no null, but the setter checks neither
		/// limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CycleType", DbType="VarChar(16) NOT NULL", CanBeNull=false)]
		public string CycleType
		{
			get
			{
				return this._CycleType;
			}
			set
			{
				if ((this._CycleType != value))
				{
					this.SendPropertyChanging();
					this._CycleType = value;
					this.SendPropertyChanged("CycleType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CycleDays", DbType="VarChar(128) NOT NULL", CanBeNull=false)]
		public string CycleDays
		{
			get
			{
				return this._CycleDays;
			}
			set
			{
				if ((this._CycleDays != value))
				{
					this.SendPropertyChanging();
					this._CycleDays = value;
					this.SendPropertyChanged("CycleDays");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hour", DbType="Int NOT NULL")]
		public int Hour
		{
			get
			{
				return this._Hour;
			}
			set
			{
				if ((this._Hour != value))
				{
					this.SendPropertyChanging();
					this._Hour = value;
					this.SendPropertyChanged("Hour");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Minute", DbType="Int NOT NULL")]
		public int Minute
		{
			get
			{
				return this._Minute;
			}
			set
			{
				if ((this._Minute != value))
				{
					this.SendPropertyChanging();
					this._Minute = value;
					this.SendPropertyChanged("Minute");
				}
			}
		}

		[Column(Storage = "_LastDayOfMonth", DbType = "Bit NOT NULL")]
		public bool LastDayOfMonth
		{
			get
			{
				return this._LastDayOfMonth;
			}
			set
			{
				if ((this._LastDayOfMonth != value))
				{
					this.SendPropertyChanging();
					this._LastDayOfMonth = value;
					this.SendPropertyChanged("LastDayOfMonth");
				}
			}
		}

		[Column(Storage = "_IsEnabled", DbType = "Bit NOT NULL")]
		public bool IsEnabled
		{
			get
			{
				return this._IsEnabled;
			}
			set
			{
				if ((this._IsEnabled != value))
				{
					this.SendPropertyChanging();
					this._IsEnabled = value;
					this.SendPropertyChanged("IsEnabled");
				}
			}
		}

		[Column(Storage = "_Priority", DbType = "Int NOT NULL")]
		public int Priority
		{
			get
			{
				return this._Priority;
			}
			set
			{
				if ((this._Priority != value))
				{
					this.SendPropertyChanging();
					this._Priority = value;
					this.SendPropertyChanged("Priority");
				}
			}
		}
		
		/// <summary>
		/// With DeleteOnNull, setting CustomCommand to null marks this schedule for deletion on
		/// submit instead of leaving a row with no parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustomCommand_CustomCommandSchedule", Storage="_CustomCommand", ThisKey="CustomCommandId", OtherKey="CustomCommandId", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public CustomCommand CustomCommand
		{
			get
			{
				return this._CustomCommand.Entity;
			}
			set
			{
				CustomCommand previousValue = this._CustomCommand.Entity;
				// Also runs when the reference was never loaded or assigned, so even assigning
				// null to a new entity records an assigned value.
				if (((previousValue != value) 
							|| (this._CustomCommand.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before Remove, so if the parent's collection sets
					// this property to null during Remove, the setter finds nothing to change.
					if ((previousValue != null))
					{
						this._CustomCommand.Entity = null;
						previousValue.CustomCommandSchedules.Remove(this);
					}
					this._CustomCommand.Entity = value;
					if ((value != null))
					{
						// The field is written directly because the CustomCommandId setter would
						// throw now that a reference is assigned. For example, a parent whose
						// CustomCommandId is G leaves _CustomCommandId equal to G.
						value.CustomCommandSchedules.Add(this);
						this._CustomCommandId = value.CustomCommandId;
					}
					else
					{
						// With no parent, the key falls back to Guid.Empty.
						this._CustomCommandId = default(System.Guid);
					}
					this.SendPropertyChanged("CustomCommand");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Raised before the field changes, so a change tracker can still record the
				// original values.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, each call gets a new args object that names the
				// property that changed.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
