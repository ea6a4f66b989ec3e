/*
 * Maps the SiteManagement database for LINQ to SQL: a data context exposing quick links, their
 * per-culture texts, cultures and site settings, plus the attribute-mapped entity classes behind
 * them. QuickLink and QuickLinkText form a one-to-many pair joined by QuickLink.ID and
 * QuickLinkText.ID. On each side, setters and collection callbacks keep the other side in step
 * when a text is added, moved or removed. The notifying entity classes raise PropertyChanging
 * before each field changes and PropertyChanged after, which is how the context records what to
 * write on SubmitChanges.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using TalviVel.UI.Shared.DataAccess.Properties;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "SiteManagement")]
    public class SiteManagementDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// Shared by every context instance that does not pass its own source, so the mapping
        /// attributes are read once rather than per instance.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Takes the connection string from the SiteManagementConnectionString setting; the string
        /// overload below is the one DataContextAccess selects through reflection.
        /// </summary>
        public SiteManagementDataContext()
            : base(Settings.Default.SiteManagementConnectionString, mappingSource)
        {}

        public SiteManagementDataContext(string connection)
            : base(connection, mappingSource)
        {}

        public SiteManagementDataContext(System.Data.IDbConnection connection)
            : base(connection, mappingSource)
        {}

        /// <summary>
        /// The mappingSource parameter hides the static field, so the caller's source is the one
        /// used.
        /// </summary>
        public SiteManagementDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource)
            : base(connection, mappingSource)
        {}

        public SiteManagementDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource)
            : base(connection, mappingSource)
        {}

        /// <summary>
        /// Each property calls GetTable, which returns the context's one table for that type, so
        /// every access shares the same change tracking.
        /// </summary>
        public Table<QuickLink> QuickLinks
        {
            get
            {
                return GetTable<QuickLink>();
            }
        }
        
        public Table<QuickLinkText> QuickLinkTexts
        {
            get
            {
                return GetTable<QuickLinkText>();
            }
        }

        public Table<Culture> Cultures
        {
            get
            {
                return GetTable<Culture>();
            }
        }

        public Table<SiteConfiguration> SiteConfigurations
        {
            get
            {
                return GetTable<SiteConfiguration>();
            }
        }
    }

    /// <summary>
    /// Top-level quick link row; its ID is the key that QuickLinkText rows reference.
    /// </summary>
    [Table(Name = "dbo.QuickLinks")]
    public class QuickLink : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging never says which
        /// property changes and no arguments are allocated per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        private string _Url;
        private int? _Order;

        /// <summary>
        /// Child texts; the set runs attach and detach as entries are added or removed, so each
        /// text's QuickLink reference follows.
        /// </summary>
        private EntitySet<QuickLinkText> _QuickLinkTexts;

        public QuickLink()
        {
            this._QuickLinkTexts = new EntitySet<QuickLinkText>(new Action<QuickLinkText>(this.attach_QuickLinkTexts), new Action<QuickLinkText>(this.detach_QuickLinkTexts));
        }

        /// <summary>
        /// The database assigns the identity, and AutoSync OnInsert copies it back into ID after
        /// insert, so a new link reads 0 until SubmitChanges.
        /// </summary>
        [Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // Setting an equal value raises no events.
                if ((this._ID != value))
                {
                    // PropertyChanging must come before the field write, because the context uses
                    // it to keep the original values; a write without it is not seen as a change.
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [Column(Storage="_Url", DbType="NVarChar(500) NOT NULL", CanBeNull=false)]
        public string Url
        {
            get
            {
                return this._Url;
            }
            set
            {
                if ((this._Url != value))
                {
                    this.SendPropertyChanging();
                    this._Url = value;
                    this.SendPropertyChanged("Url");
                }
            }
        }

        /// <summary>
        /// Order is a SQL keyword, so the column name is bracketed.
        /// </summary>
        [Column(Name="[Order]", Storage="_Order", DbType="Int NOT NULL")]
        public int? Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.SendPropertyChanging();
                    this._Order = value;
                    this.SendPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// One-to-many link matching this ID against each QuickLinkText's ID.
        /// </summary>
        [Association(Name="QuickLink_QuickLinkText", Storage="_QuickLinkTexts", ThisKey="ID", OtherKey="ID")]
        public EntitySet<QuickLinkText> QuickLinkTexts
        {
            get
            {
                return this._QuickLinkTexts;
            }
            set
            {
                // Replaces the contents of the existing set rather than the set object, so the
                // attach and detach callbacks stay wired.
                this._QuickLinkTexts.Assign(value);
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

        /// <summary>
        /// Raises PropertyChanging on this link, then points the text back at it; going through the
        /// QuickLink setter also copies this link's ID into the text's foreign key.
        /// </summary>
        private void attach_QuickLinkTexts(QuickLinkText entity)
        {
            this.SendPropertyChanging();
            entity.QuickLink = this;
        }

        /// <summary>
        /// Clearing the back-reference sets the text's foreign key to 0. Because the association
        /// has DeleteOnNull, the text is deleted on SubmitChanges rather than kept without a
        /// parent.
        /// </summary>
        private void detach_QuickLinkTexts(QuickLinkText entity)
        {
            this.SendPropertyChanging();
            entity.QuickLink = null;
        }
    }

    /// <summary>
    /// One display text for a quick link in one culture; many rows can share one QuickLink through
    /// the ID foreign key.
    /// </summary>
    [Table(Name = "dbo.QuickLinkText")]
    public class QuickLinkText : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _ID;
        private string _Text;
        private string _Culture;
        /// <summary>
        /// The row's own identity key, separate from ID, which holds the parent link's key.
        /// </summary>
        private int _QuickLinkTextID;
        private string _Description;
        
        private EntityRef<QuickLink> _QuickLink;

        public QuickLinkText()
        {
            this._QuickLink = default(EntityRef<QuickLink>);
        }
        
        /// <summary>
        /// ID is the foreign key to QuickLink.ID, not this row's key.
        /// </summary>
        [Column(Storage="_ID", DbType="Int NOT NULL")]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                if ((this._ID != value))
                {
                    // Once the QuickLink reference is loaded or set, the key may only change
                    // through the QuickLink property, so the two never disagree; setting ID
                    // directly then throws.
                    if (this._QuickLink.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }
        
        [Column(Storage="_Text", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                if ((this._Text != value))
                {
                    this.SendPropertyChanging();
                    this._Text = value;
                    this.SendPropertyChanged("Text");
                }
            }
        }
        
        /// <summary>
        /// Holds a culture value of at most five characters; it is a plain column with no
        /// association to Culture.
        /// </summary>
        [Column(Storage="_Culture", DbType="NVarChar(5) NOT NULL", CanBeNull=false)]
        public string Culture
        {
            get
            {
                return this._Culture;
            }
            set
            {
                if ((this._Culture != value))
                {
                    this.SendPropertyChanging();
                    this._Culture = value;
                    this.SendPropertyChanged("Culture");
                }
            }
        }
        
        [Column(Storage="_QuickLinkTextID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int QuickLinkTextID
        {
            get
            {
                return this._QuickLinkTextID;
            }
            set
            {
                if ((this._QuickLinkTextID != value))
                {
                    this.SendPropertyChanging();
                    this._QuickLinkTextID = value;
                    this.SendPropertyChanged("QuickLinkTextID");
                }
            }
        }
        
        /// <summary>
        /// Nullable, unlike Text and Culture.
        /// </summary>
        [Column(Storage="_Description", DbType="NVarChar(256)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// IsForeignKey marks this as the child side of the pair; DeleteRule records the database's
        /// cascade rule for removing texts with their link.
        /// </summary>
        [Association(Name="QuickLink_QuickLinkText", Storage="_QuickLink", ThisKey="ID", OtherKey="ID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
        public QuickLink QuickLink
        {
            get
            {
                return this._QuickLink.Entity;
            }
            set
            {
                QuickLink previousValue = this._QuickLink.Entity;
                // Also runs when the reference has not yet been loaded, even if both values are
                // null, so the first assignment is always recorded.
                if (((previousValue != value) 
                            || (this._QuickLink.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove, so the detach callback's
                        // QuickLink = null call finds null already set and returns without doing
                        // anything.
                        this._QuickLink.Entity = null;
                        previousValue.QuickLinkTexts.Remove(this);
                    }
                    this._QuickLink.Entity = value;
                    if ((value != null))
                    {
                        // Add runs the new link's attach callback, which sets QuickLink to this
                        // same link; that reentrant call sees an equal, assigned value and does
                        // nothing.
                        value.QuickLinkTexts.Add(this);
                        // Writes the field directly because the ID setter would throw now that the
                        // reference is assigned; for a link not yet inserted this copies 0.
                        this._ID = value.ID;
                    }
                    else
                    {
                        // A null parent leaves the foreign key at 0, and with DeleteOnNull the
                        // text is deleted on submit.
                        this._ID = default(int);
                    }
                    this.SendPropertyChanged("QuickLink");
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

    /// <summary>
    /// A culture row keyed by its string identifier, with an optional language name.
    /// </summary>
    [Table(Name = "dbo.Cultures")]
    public class Culture : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private string _CultureId;
        private string _Language;

        public Culture()
        {
        }
        
        /// <summary>
        /// The property is CultureId, but the column is named Culture; it is the primary key.
        /// </summary>
        [Column(Name="Culture", Storage="_CultureId", DbType="NVarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string CultureId
        {
            get
            {
                return this._CultureId;
            }
            set
            {
                if ((this._CultureId != value))
                {
                    this.SendPropertyChanging();
                    this._CultureId = value;
                    this.SendPropertyChanged("CultureId");
                }
            }
        }
        
        [Column(Storage="_Language", DbType="NVarChar(50)")]
        public string Language
        {
            get
            {
                return this._Language;
            }
            set
            {
                if ((this._Language != value))
                {
                    this.SendPropertyChanging();
                    this._Language = value;
                    this.SendPropertyChanged("Language");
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

    /// <summary>
    /// No column is marked as primary key, so LINQ to SQL can read these rows but will not insert,
    /// update or delete them through the context.
    /// </summary>
    [Table(Name = "dbo.SiteConfiguration")]
    public class SiteConfiguration
    {
        private string _ConfigKey;
        private string _ConfigValue;

        public SiteConfiguration()
        {
        }
        
        [Column(Storage="_ConfigKey", CanBeNull = false)]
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
                    this._ConfigKey = value;
                }
            }
        }
        
        [Column(Storage="_ConfigValue", CanBeNull = false)]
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
                    this._ConfigValue = value;
                }
            }
        }
    }
}
