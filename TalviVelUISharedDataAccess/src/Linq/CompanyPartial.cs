/*
 * Maps a company row and links it to its users through CompanyID. The table name is qualified with
 * a database name, so the row lives in the UserManagement database. Scalar setters raise change
 * events only when the value differs. The user collection keeps each user's back-reference in step
 * through attach and detach callbacks, and those callbacks also raise PropertyChanging so the
 * company counts as modified.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="UserManagement.dbo.Company")]
	public partial class CompanyPartial : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CompanyID;
		
		private string _CompanyName;
		
		/// <summary>
		/// This set is created once in the constructor and never replaced. The setter below only
		/// changes its contents.
		/// </summary>
		private EntitySet<UserForWebCC> _Users;

		#region wrapper properites
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CompanyID
		{
			get
			{
				return this._CompanyID;
			}
			set
			{
				// Guid != compares the value, so assigning an equal Guid raises nothing.
				if ((this._CompanyID != value))
				{
					this.OnCompanyIDChanging(value);
					this.SendPropertyChanging();
					this._CompanyID = value;
					this.SendPropertyChanged("CompanyID");
					this.OnCompanyIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyName", DbType="NVARCHAR(MAX) NOT NULL", CanBeNull=false)]
		public string CompanyName
		{
			get
			{
				return this._CompanyName;
			}
			set
			{
				if ((this._CompanyName != value))
				{
					this.OnCompanyNameChanging(value);
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
					this.OnCompanyNameChanged();
				}
			}
		}

		/// <summary>
		/// This is a one-to-many link: it holds the users whose CompanyID equals this company's
		/// CompanyID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CompanyPartial_UserForWebCC", Storage="_Users", ThisKey="CompanyID", OtherKey="CompanyID")]
		public EntitySet<UserForWebCC> UserForWebCCs
		{
			get
			{
				return this._Users;
			}
			set
			{
				// Assign replaces the set's contents rather than the set itself, so the attach and
				// detach callbacks stay wired to this instance.
				this._Users.Assign(value);
			}
		}
		#endregion

		public CompanyPartial()
		{
			// The callbacks run whenever a user is added to or removed from the set. OnCreated
			// runs last so a hook implementation sees the set ready.
			this._Users = new EntitySet<UserForWebCC>(new Action<UserForWebCC>(this.attach_Users), new Action<UserForWebCC>(this.detach_Users));
			OnCreated();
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

    partial void OnCompanyIDChanging(System.Guid value);
    partial void OnCompanyIDChanged();
    partial void OnCompanyNameChanging(string value);
    partial void OnCompanyNameChanged();
    partial void OnCreated();
    
		/// <summary>
		/// Runs when a user is added and points that user's CompanyPartial reference at this
		/// company.
		/// </summary>
		private void attach_Users(UserForWebCC entity)
		{
			this.SendPropertyChanging();
			entity.CompanyPartial = this;
		}

		/// <summary>
		/// Runs when a user is removed and clears that user's back-reference, leaving the user with
		/// no company.
		/// </summary>
		private void detach_Users(UserForWebCC entity)
		{
			this.SendPropertyChanging();
			entity.CompanyPartial = null;
		}
	}
}
