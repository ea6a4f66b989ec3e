/*
 * Maps one row of dbo.JobVerificationEvent to an object that LINQ to SQL can track. The row is
 * keyed by the id of the job event it belongs to. Each setter acts only when the value really
 * differs: it raises PropertyChanging before the write and PropertyChanged after it, so the data
 * context's change tracking sees one notification pair per real edit. The JobEvent association
 * keeps both sides in step. Assigning it sets the job event's JobVerificationEvent back-reference
 * and copies the job event's Id into the key field, so the key and the reference never point at
 * different rows.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [Table(Name="dbo.JobVerificationEvent")]
    public class JobVerificationEvent : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// A single shared argument object with an empty property name is sent for every
        /// PropertyChanging, so no object is created per change. As a result, listeners cannot tell
        /// from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _JobEventId;
        
        private string _EventType;
        
        private System.DateTimeOffset _EventStartTime;
        
        private System.DateTimeOffset _EventLastUpdateTime;
        
        /// <summary>
        /// Holds the JobEvent once it is loaded or assigned. It starts empty, so
        /// HasLoadedOrAssignedValue stays false until the association is read from the database or
        /// set in code.
        /// </summary>
        private EntityRef<JobEvent> _JobEvent;

        public JobVerificationEvent()
        {
            this._JobEvent = default(EntityRef<JobEvent>);
        }
        
        /// <summary>
        /// This key is also the foreign key to JobEvent.Id. Because it is the whole primary key, a
        /// job event can have at most one verification event row.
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
                    // Once the JobEvent reference is loaded or assigned, the key must be changed
                    // through the JobEvent property instead. Changing the raw id here would leave
                    // the reference pointing at another row, so it throws.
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventStartTime", DbType="DateTimeOffset NOT NULL")]
        public System.DateTimeOffset EventStartTime
        {
            get
            {
                return this._EventStartTime;
            }
            set
            {
                if ((this._EventStartTime != value))
                {
                    this.SendPropertyChanging();
                    this._EventStartTime = value;
                    this.SendPropertyChanged("EventStartTime");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventLastUpdateTime", DbType="DateTimeOffset NOT NULL")]
        public System.DateTimeOffset EventLastUpdateTime
        {
            get
            {
                return this._EventLastUpdateTime;
            }
            set
            {
                if ((this._EventLastUpdateTime != value))
                {
                    this.SendPropertyChanging();
                    this._EventLastUpdateTime = value;
                    this.SendPropertyChanged("EventLastUpdateTime");
                }
            }
        }
        
        /// <summary>
        /// DeleteOnNull means that setting JobEvent to null makes the data context delete this row
        /// on submit rather than keep it without an owner. The database also cascades deletes down
        /// from the job event.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="JobEvent_JobVerificationEvent", Storage="_JobEvent", ThisKey="JobEventId", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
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
                // yet, so the first assignment always records the reference.
                if (((previousValue != value) 
                            || (this._JobEvent.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // This side is cleared before the old job event drops its back-reference,
                        // so during that step this instance already holds null.
                        this._JobEvent.Entity = null;
                        previousValue.JobVerificationEvent = null;
                    }
                    this._JobEvent.Entity = value;
                    if ((value != null))
                    {
                        value.JobVerificationEvent = this;
                        // The id field is written directly, not through JobEventId, because that
                        // setter's guard would throw now that the reference is assigned.
                        this._JobEventId = value.Id;
                    }
                    else
                    {
                        // With no job event, the key falls back to Guid.Empty. Because of
                        // DeleteOnNull, the row is deleted on submit rather than saved with that
                        // key.
                        this._JobEventId = default(System.Guid);
                    }
                    this.SendPropertyChanged("JobEvent");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called before each field write, so a listener can snapshot the entity's original values.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Called after each write with the property's name, so bound listeners can refresh that
        /// one value.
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
