/*
 * Maps one row of the site-wide configuration table to a key/value pair. ConfigKey is the primary
 * key, so each key occurs once. Each setter does nothing when the value is unchanged. Otherwise it
 * raises PropertyChanging, stores the value and raises PropertyChanged, and this is how a LINQ to
 * SQL DataContext learns which loaded entities to update.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    /// <summary>
    /// The three-part table name points at another database on the same server, so the connection
    /// in use must be able to reach that database.
    /// </summary>
    [Table(Name = "SiteManagement.dbo.SiteConfiguration")]
    public class SiteConfigurationForWebCC :  INotifyPropertyChanging, INotifyPropertyChanged
    {
		/// <summary>
		/// One shared instance with an empty property name serves every changing notification. This
		/// avoids an allocation per set, but listeners cannot tell which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _ConfigKey;
		
		private string _ConfigValue;
		
		public SiteConfigurationForWebCC()
		{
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
					this.SendPropertyChanging();
					this._ConfigKey = value;
					this.SendPropertyChanged("ConfigKey");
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
					this.SendPropertyChanging();
					this._ConfigValue = value;
					this.SendPropertyChanged("ConfigValue");
				}
			}
		}
		
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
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
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
