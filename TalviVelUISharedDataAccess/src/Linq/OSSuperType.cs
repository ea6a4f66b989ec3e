/*
 * Maps one row of the operating system category table, whose primary key is the pair of
 * OSSuperType and OSType columns. Each setter acts only when the value really changes. It then
 * runs the optional Changing hook, raises PropertyChanging, writes the field, raises
 * PropertyChanged and runs the Changed hook, in that order. The data context can therefore record
 * the old value before it is overwritten.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.OSSuperType")]
	public partial class OSSuperType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging raise,
		/// so no allocation is made per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _OSSuperType1;

		private string _OSType;

		#region wrapper properites
		/// <summary>
		/// The property is called OSSuperType1 because a C# member may not share the name of its
		/// enclosing class. Name maps it back to the OSSuperType column, which is one half of the
		/// two-column key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="OSSuperType", Storage="_OSSuperType1", DbType="NVarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string OSSuperType1
		{
			get
			{
				return this._OSSuperType1;
			}
			set
			{
				// String != compares contents, so assigning an equal string raises no events,
				// while "Linux" replaced by "linux" does.
				if ((this._OSSuperType1 != value))
				{
					this.OnOSSuperType1Changing(value);
					this.SendPropertyChanging();
					this._OSSuperType1 = value;
					this.SendPropertyChanged("OSSuperType1");
					this.OnOSSuperType1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OSType", DbType="NVarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string OSType
		{
			get
			{
				return this._OSType;
			}
			set
			{
				if ((this._OSType != value))
				{
					this.OnOSTypeChanging(value);
					this.SendPropertyChanging();
					this._OSType = value;
					this.SendPropertyChanged("OSType");
					this.OnOSTypeChanged();
				}
			}
		}
		#endregion

		public OSSuperType()
		{
			OnCreated();
		}

    public event PropertyChangingEventHandler PropertyChanging;
    
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
      // With no subscriber, as for an object not yet attached to a data context, the raise is
      // skipped.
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

    /// <summary>
    /// These are optional hooks. A partial method with no implementing declaration is removed
    /// together with every call to it, so unused hooks cost nothing.
    /// </summary>
    partial void OnOSSuperType1Changing(string value);
    partial void OnOSSuperType1Changed();
    partial void OnOSTypeChanging(string value);
    partial void OnOSTypeChanged();
    partial void OnCreated();
    
	}
}
