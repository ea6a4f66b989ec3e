/*
 * Maps one configuration entry owned by a company, together with who created it and who last
 * modified it. The entry is keyed by the company id plus the config key, so each company can hold
 * each key once. Setters compare, raise PropertyChanging, assign and raise PropertyChanged, in
 * that order. Each setter also calls a per-property Changing hook with the incoming value before
 * anything else happens, and a Changed hook after the new value is stored. The constructor calls
 * OnCreated.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "UserManagement.dbo.CompanyConfiguration")]
    public partial class CompanyConfiguration : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Together with _ConfigKey this forms the primary key. Changing either on a tracked entity
        /// makes SubmitChanges fail, so moving an entry to another key means deleting and
        /// inserting.
        /// </summary>
        private global::System.Guid _CompanyId;

        private string _ConfigKey;

        private string _ConfigValue;

        private global::System.Guid _CreatedBy;

        private global::System.Nullable<global::System.Guid> _LastModifiedBy;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        partial void OnCreated();
        partial void OnCompanyIdChanging(global::System.Guid value);
        partial void OnCompanyIdChanged();
        partial void OnConfigKeyChanging(string value);
        partial void OnConfigKeyChanged();
        partial void OnConfigValueChanging(string value);
        partial void OnConfigValueChanged();
        partial void OnCreatedByChanging(global::System.Guid value);
        partial void OnCreatedByChanged();
        partial void OnLastModifiedByChanging(global::System.Nullable<global::System.Guid> value);
        partial void OnLastModifiedByChanged();

        public CompanyConfiguration()
        {
            OnCreated();
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public global::System.Guid CompanyId
		{
			get
			{
				return this._CompanyId;
			}
			set
			{
				if ((this._CompanyId != value))
				{
					// The Changing hook runs before PropertyChanging and before the field is
					// written, so it still sees the old value in _CompanyId and receives the new
					// one as its argument.
					this.OnCompanyIdChanging(value);
					this.SendPropertyChanging();
					this._CompanyId = value;
					this.SendPropertyChanged("CompanyId");
					this.OnCompanyIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfigKey", DbType="VarChar(255) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ConfigKey
		{
			get
			{
				return this._ConfigKey;
			}
			set
			{
				if ((this._ConfigKey != value))
				{
					this.OnConfigKeyChanging(value);
					this.SendPropertyChanging();
					this._ConfigKey = value;
					this.SendPropertyChanged("ConfigKey");
					this.OnConfigKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ConfigValue", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string ConfigValue
		{
			get
			{
				return this._ConfigValue;
			}
			set
			{
				if ((this._ConfigValue != value))
				{
					this.OnConfigValueChanging(value);
					this.SendPropertyChanging();
					this._ConfigValue = value;
					this.SendPropertyChanged("ConfigValue");
					this.OnConfigValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy 
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
				}
			}
		}

		/// <summary>
		/// Nullable: null means no modifier is recorded. Going from null to a Guid, or back to
		/// null, counts as a change because lifted != treats null and a value as unequal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModifiedBy", DbType = "UniqueIdentifier")]
		public System.Guid? LastModifiedBy 
		{
			get
			{
				return this._LastModifiedBy;
			}
			set
			{
				if ((this._LastModifiedBy != value))
				{
					this.OnLastModifiedByChanging(value);
					this.SendPropertyChanging();
					this._LastModifiedBy = value;
					this.SendPropertyChanged("LastModifiedBy");
					this.OnLastModifiedByChanged();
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
