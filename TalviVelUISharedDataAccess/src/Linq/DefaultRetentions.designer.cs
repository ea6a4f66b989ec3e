#pragma warning disable 1591

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="")]
	public class DefaultRetentions : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DefaultRetentionId;
		
		private string _Name;
		
		private int _OnlineCopies;
		
		private int _OnlineDays;
		
		private int _ArchiveDays;
		
		private string _RetentionType;

		public DefaultRetentions()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultRetentionId", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DefaultRetentionId
		{
			get
			{
				return this._DefaultRetentionId;
			}
			set
			{
				if ((this._DefaultRetentionId != value))
				{
					this.SendPropertyChanging();
					this._DefaultRetentionId = value;
					this.SendPropertyChanged("DefaultRetentionId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineCopies")]
		public int OnlineCopies
		{
			get
			{
				return this._OnlineCopies;
			}
			set
			{
				if ((this._OnlineCopies != value))
				{
					this.SendPropertyChanging();
					this._OnlineCopies = value;
					this.SendPropertyChanged("OnlineCopies");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnlineDays")]
		public int OnlineDays
		{
			get
			{
				return this._OnlineDays;
			}
			set
			{
				if ((this._OnlineDays != value))
				{
					this.SendPropertyChanging();
					this._OnlineDays = value;
					this.SendPropertyChanged("OnlineDays");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ArchiveDays")]
		public int ArchiveDays
		{
			get
			{
				return this._ArchiveDays;
			}
			set
			{
				if ((this._ArchiveDays != value))
				{
					this.SendPropertyChanging();
					this._ArchiveDays = value;
					this.SendPropertyChanged("ArchiveDays");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetentionType", CanBeNull=false, IsDbGenerated=true)]
		public string RetentionType
		{
			get
			{
				return this._RetentionType;
			}
			set
			{
				if ((this._RetentionType != value))
				{
					this.SendPropertyChanging();
					this._RetentionType = value;
					this.SendPropertyChanged("RetentionType");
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
