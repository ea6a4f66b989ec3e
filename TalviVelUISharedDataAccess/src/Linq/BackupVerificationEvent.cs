/*
 * Maps rows of dbo.BackupVerificationEvent. Each row records one event for one backup object
 * inside a job event and is keyed on the pair JobEventId and BackupObjectId. Setters follow the
 * same change-notification pattern: PropertyChanging before a write and PropertyChanged after it,
 * and only when the value differs. Unlike the job verification event, a job event can own many of
 * these rows. The JobEvent setter therefore adds this instance to, or removes it from, the job
 * event's BackupVerificationEvents collection, and copies the job event's Id into the key.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [Table(Name="dbo.BackupVerificationEvent")]
    public class BackupVerificationEvent : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// One shared argument object with an empty property name serves every PropertyChanging, so
        /// listeners learn that something will change but not what.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _JobEventId;
        
        private System.Guid _BackupObjectId;

        private string _BackupObjectName;
        
        private string _EventType;
        
        private System.DateTimeOffset _EventTime;
        
        private string _Screenshot;

        private string _ReasonCode;

        /// <summary>
        /// Empty until the association is loaded or assigned. While it is empty, JobEventId may be
        /// set freely.
        /// </summary>
        private EntityRef<JobEvent> _JobEvent;

        public BackupVerificationEvent()
        {  
            this._JobEvent = default(EntityRef<JobEvent>);
        }

        /// <summary>
        /// First half of the composite key and the foreign key to JobEvent.Id. Together with
        /// BackupObjectId, it lets one job event hold one row per backup object.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobEventId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid JobEventId
        {
            get
            {
                return this._JobEventId;
            }
            set
            {
                if ((this._JobEventId != value))
                {
                    // Once the JobEvent reference is loaded or assigned, the id must change
                    // through JobEvent. Otherwise the key and the reference would name different
                    // job events, so this throws.
                    if (this._JobEvent.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._JobEventId = value;
                    this.SendPropertyChanged("JobEventId");
                }
            }
        }

        /// <summary>
        /// Second half of the composite key. It is not tied to any association here, so it can
        /// change at any time without the guard that JobEventId has.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupObjectId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid BackupObjectId
        {
            get
            {
                return this._BackupObjectId;
            }
            set
            {
                if ((this._BackupObjectId != value))
                {
                    this.SendPropertyChanging();
                    this._BackupObjectId = value;
                    this.SendPropertyChanged("BackupObjectId");
                }
            }
        }

        /// <summary>
        /// Declared NOT NULL with CanBeNull=false, so a null name fails when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackupObjectName", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
        public string BackupObjectName
        {
            get
            {
                return this._BackupObjectName;
            }
            set
            {
                if ((this._BackupObjectName != value))
                {
                    this.SendPropertyChanging();
                    this._BackupObjectName = value;
                    this.SendPropertyChanged("BackupObjectName");
                }
            }
        }

        /// <summary>
        /// Limited to 50 characters by the column type and required on insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string EventType
        {
            get
            {
                return this._EventType;
            }
            set
            {
                if ((this._EventType != value))
                {
                    this.SendPropertyChanging();
                    this._EventType = value;
                    this.SendPropertyChanged("EventType");
                }
            }
        }

        /// <summary>
        /// Stored with its offset, so the time is kept together with its original time zone offset.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventTime", DbType="DateTimeOffset NOT NULL")]
        public System.DateTimeOffset EventTime
        {
            get
            {
                return this._EventTime;
            }
            set
            {
                if ((this._EventTime != value))
                {
                    this.SendPropertyChanging();
                    this._EventTime = value;
                    this.SendPropertyChanged("EventTime");
                }
            }
        }

        /// <summary>
        /// The only nullable column in this table. The other string columns are NOT NULL, so a null
        /// in any of them fails when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Screenshot", DbType="VarChar(MAX)")]
        public string Screenshot
        {
            get
            {
                return this._Screenshot;
            }
            set
            {
                if ((this._Screenshot != value))
                {
                    this.SendPropertyChanging();
                    this._Screenshot = value;
                    this.SendPropertyChanged("Screenshot");
                }
            }
        }

        /// <summary>
        /// Required and limited to 50 characters, the same as EventType.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReasonCode", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string ReasonCode
        {
            get
            {
                return this._ReasonCode;
            }
            set
            {
                if ((this._ReasonCode != value))
                {
                    this.SendPropertyChanging();
                    this._ReasonCode = value;
                    this.SendPropertyChanged("ReasonCode");
                }
            }
        }

        /// <summary>
        /// DeleteOnNull means that setting JobEvent to null deletes this row on submit. The
        /// database also removes these rows when their job event is deleted.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="JobEvent_BackupVerificationEvent", Storage="_JobEvent", ThisKey="JobEventId", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
        public JobEvent JobEvent
        {
            get
            {
                return this._JobEvent.Entity;
            }
            set
            {
                JobEvent previousValue = this._JobEvent.Entity;
                // The body also runs for the same value when nothing has been loaded or assigned
                // yet, so a first assignment is always recorded.
                if (((previousValue != value) 
                            || (this._JobEvent.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // This side is cleared first, so while the old job event's collection
                        // drops this instance, the reference here already reads null.
                        this._JobEvent.Entity = null;
                        previousValue.BackupVerificationEvents.Remove(this);
                    }
                    this._JobEvent.Entity = value;
                    if ((value != null))
                    {
                        // Adding to the new job event's collection keeps its list in step. The id
                        // is then copied into the field directly, because the JobEventId setter
                        // would throw now that a reference is set.
                        value.BackupVerificationEvents.Add(this);
                        this._JobEventId = value.Id;
                    }
                    else
                    {
                        // With no job event the key becomes Guid.Empty. Because of DeleteOnNull,
                        // the row is deleted on submit rather than saved with that key.
                        this._JobEventId = default(System.Guid);
                    }
                    this.SendPropertyChanged("JobEvent");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raised before every field write so the data context can record original values.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Raised after every write, naming the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
