/*
 * Maps a named feature switch with its current and default on/off state. ToggleId is assigned by
 * the database. The other properties report edits through a changing/changed event pair so a
 * DataContext can track them.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [Table(Name = "UserManagement.dbo.Toggle")]
    public class Toggle : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging raise. Its empty property name tells listeners only
        /// that some property of this toggle is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _ToggleId;
        private string _ToggleName;
        private bool _IsEnabled;
        private bool _DefaultState;

        public Toggle()
        {
        }

        /// <summary>
        /// With IsDbGenerated, LINQ to SQL leaves this column out of the insert and reads the new
        /// identity back after SubmitChanges. Any value set on a new Toggle is therefore replaced,
        /// and on a tracked one the key must not be altered.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToggleId", DbType="int", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ToggleId
        {
            get
            {
                return this._ToggleId;
            }
            set
            {
                if ((this._ToggleId != value))
                {
                    this.SendPropertyChanging();
                    this._ToggleId = value;
                    this.SendPropertyChanged("ToggleId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToggleName", DbType="varchar(256)", CanBeNull=false)]
        public string ToggleName
        {
            get
            {
                return this._ToggleName;
            }
            set
            {
                // String != compares contents ordinally, so reassigning an equal name, even as a
                // different instance, raises nothing.
                if ((this._ToggleName != value))
                {
                    this.SendPropertyChanging();
                    this._ToggleName = value;
                    this.SendPropertyChanged("ToggleName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEnabled", DbType="bit")]
        public bool IsEnabled
        {
            get
            {
                return this._IsEnabled;
            }
            set
            {
                // Events fire only on a real flip. For example, setting true on a toggle that is
                // already enabled leaves it unmodified and produces no UPDATE.
                if ((this._IsEnabled != value))
                {
                    this.SendPropertyChanging();
                    this._IsEnabled = value;
                    this.SendPropertyChanged("IsEnabled");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultState", DbType="bit")]
        public bool DefaultState
        {
            get
            {
                return this._DefaultState;
            }
            set
            {
                if ((this._DefaultState != value))
                {
                    this.SendPropertyChanging();
                    this._DefaultState = value;
                    this.SendPropertyChanged("DefaultState");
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
