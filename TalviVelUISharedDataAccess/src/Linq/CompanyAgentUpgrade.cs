/*
 * Records which agent upgrade applies to a company, together with the operating system,
 * architecture, kit type and upgrade kind that the row targets. The two Guid columns together form
 * the primary key, so a company can hold many upgrades and an upgrade can serve many companies,
 * but each pair occurs once. Every property follows the same steps: compare, raise
 * PropertyChanging, write the field, then raise PropertyChanged with the property's name. A
 * DataContext uses these events to record modifications.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [Table(Name = "UserManagement.dbo.CompanyAgentUpgrade")]
    public class CompanyAgentUpgrade :  INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is reused for every changing
        /// notification, which avoids an allocation on each set.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private global::System.Guid _CompanyId;

        private global::System.Guid _AgentUpgradeId;

        private string _OperatingSystem;

        private string _Architecture;

        private string _AgentKitType;

        private string _UpgradeType;

        public CompanyAgentUpgrade()
        {
        }

        /// <summary>
        /// Part of the identity LINQ to SQL uses for this row. Changing it on an entity the
        /// DataContext already tracks makes SubmitChanges fail rather than move the row, so delete
        /// and insert instead.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CompanyId", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public global::System.Guid CompanyId
        {
            get
            {
                return _CompanyId;
            }
            set
            {
                // Guid equality compares values, so assigning an equal Guid raises no events and
                // marks nothing modified.
                if (_CompanyId != value)
                {
                    SendPropertyChanging();
                    _CompanyId = value;
                    SendPropertyChanged("CompanyId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AgentUpgradeId", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public global::System.Guid AgentUpgradeId
        {
            get
            {
                return _AgentUpgradeId;
            }
            set
            {
                if (_AgentUpgradeId != value)
                {
                    SendPropertyChanging();
                    _AgentUpgradeId = value;
                    SendPropertyChanged("AgentUpgradeId");
                }
            }
        }

        /// <summary>
        /// Storage names the backing field, so rows read from the database fill the field directly
        /// and raise no change events. Only later writes through the setter raise them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_OperatingSystem", DbType = "VarChar(250) NOT NULL", CanBeNull = false)]
        public string OperatingSystem
        {
            get
            {
                return this._OperatingSystem;
            }
            set
            {
                if ((this._OperatingSystem != value))
                {
                    this.SendPropertyChanging();
                    this._OperatingSystem = value;
                    this.SendPropertyChanged("OperatingSystem");
                }
            }
        }

        /// <summary>
        /// The column holds at most six characters. Length is not checked here, so a value must fit
        /// the column by the time it is submitted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Architecture", DbType = "VarChar(6) NOT NULL", CanBeNull = false)]
        public string Architecture
        {
            get
            {
                return this._Architecture;
            }
            set
            {
                if ((this._Architecture != value))
                {
                    this.SendPropertyChanging();
                    this._Architecture = value;
                    this.SendPropertyChanged("Architecture");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AgentKitType", DbType = "NVarChar(250) NOT NULL", CanBeNull = false)]
        public string AgentKitType
        {
            get
            {
                return this._AgentKitType;
            }
            set
            {
                if ((this._AgentKitType != value))
                {
                    this.SendPropertyChanging();
                    this._AgentKitType = value;
                    this.SendPropertyChanged("AgentKitType");
                }
            }
        }

        /// <summary>
        /// Sixteen characters at most. As with the other strings, the != test is an ordinal value
        /// comparison, so a value that differs only in letter case counts as a change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UpgradeType", DbType = "NVarChar(16) NOT NULL", CanBeNull = false)]
        public string UpgradeType
        {
            get
            {
                return this._UpgradeType;
            }
            set
            {
                if ((this._UpgradeType != value))
                {
                    this.SendPropertyChanging();
                    this._UpgradeType = value;
                    this.SendPropertyChanged("UpgradeType");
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
