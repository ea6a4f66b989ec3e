/*
 * Four LINQ to SQL entity classes map the credential and per-agent settings tables. Credential is
 * the parent side: its integer identity key is referenced by notification settings, plugin
 * settings, job sources and environments, each held in an EntitySet. The three settings classes
 * hold foreign keys to an agent and, for two of them, a nullable key to a credential. Each
 * association property updates both ends of the link and copies the parent key into the child's
 * key field. Every column setter does nothing when the value is unchanged; otherwise it raises
 * PropertyChanging before the write and PropertyChanged after it. Once an association has been
 * loaded or assigned, its foreign-key column can no longer be set directly.
 */
namespace TalviVel.UI.Shared.DataAccess.Linq
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    /// <summary>
    /// Maps one row of dbo.Credentials. It is the "one" side of four one-to-many links, all joined
    /// on CredentialsId, and it keeps no foreign key of its own.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Credentials")]
    public class Credential : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance serves every change notification, because the changing event sent
        /// here never names the property. This avoids allocating new arguments on each write.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Holds the database identity value. It stays 0 on a new instance until an insert has been
        /// submitted and the generated value has been read back.
        /// </summary>
        private int _CredentialsId;
        
        private string _CredentialConsumer;
        
        private string _CredentialMethod;
        
        private string _Profile;
        
        private string _UserName;
        
        private string _Domain;
        
        private System.DateTime _CreatedOn;
        
        private System.DateTime _LastCacheUpdate;
        
        /// <summary>
        /// Child rows whose CredentialsId points at this credential. The constructor creates this
        /// set with attach and detach callbacks, and the public property exposes it.
        /// </summary>
        private EntitySet<AgentNotificationSetting> _AgentNotificationSettings;
        
        private EntitySet<AgentPluginSetting> _AgentPluginSettings;
        
        private EntitySet<JobSource> _JobSources;

        private EntitySet<Environment> _Environments;

        /// <summary>
        /// Each EntitySet gets a pair of callbacks. Adding a child to a set runs the attach
        /// callback, which points the child's Credential back at this object, and removing a child
        /// runs the detach callback, which clears it. Without them, changing a set would update
        /// only this side of the link.
        /// </summary>
        public Credential()
        {
            this._AgentNotificationSettings = new EntitySet<AgentNotificationSetting>(new Action<AgentNotificationSetting>(this.attach_AgentNotificationSettings), new Action<AgentNotificationSetting>(this.detach_AgentNotificationSettings));
            this._AgentPluginSettings = new EntitySet<AgentPluginSetting>(new Action<AgentPluginSetting>(this.attach_AgentPluginSettings), new Action<AgentPluginSetting>(this.detach_AgentPluginSettings));
            this._JobSources = new EntitySet<JobSource>(new Action<JobSource>(this.attach_JobSources), new Action<JobSource>(this.detach_JobSources));
            this._Environments = new EntitySet<Environment>(new Action<Environment>(this.attach_Environments), new Action<Environment>(this.detach_Environments));
        }
        
        /// <summary>
        /// IsDbGenerated means SQL Server supplies the value on insert, and AutoSync.OnInsert
        /// copies it back into _CredentialsId after SubmitChanges. Example: a new credential reads
        /// 0 here, and after its insert it reads the identity value that the database assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialsId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public int CredentialsId
        {
            get
            {
                return this._CredentialsId;
            }
            set
            {
                // Assigning the current value again raises no events, so the change tracker does
                // not mark the object as modified.
                if ((this._CredentialsId != value))
                {
                    // PropertyChanging has to fire before the field changes. LINQ to SQL change
                    // tracking uses this notification to capture the entity's original state
                    // before the first modification.
                    this.SendPropertyChanging();
                    this._CredentialsId = value;
                    this.SendPropertyChanged("CredentialsId");
                }
            }
        }
        
        /// <summary>
        /// VarChar(20) NOT NULL stores up to 20 non-Unicode characters, and the column refuses
        /// null, so this value must be set before the row is inserted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialConsumer", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string CredentialConsumer
        {
            get
            {
                return this._CredentialConsumer;
            }
            set
            {
                // String != compares values ordinally and is case-sensitive, so changing only the
                // casing, as in "Abc" to "abc", still counts as a change and raises both events.
                if ((this._CredentialConsumer != value))
                {
                    this.SendPropertyChanging();
                    this._CredentialConsumer = value;
                    this.SendPropertyChanged("CredentialConsumer");
                }
            }
        }
        
        /// <summary>
        /// Has the same limits as CredentialConsumer: a non-Unicode string of at most 20 characters
        /// that may not be null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialMethod", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
        public string CredentialMethod
        {
            get
            {
                return this._CredentialMethod;
            }
            set
            {
                if ((this._CredentialMethod != value))
                {
                    this.SendPropertyChanging();
                    this._CredentialMethod = value;
                    this.SendPropertyChanged("CredentialMethod");
                }
            }
        }
        
        /// <summary>
        /// The only string column of this class that accepts null. It holds up to 64 Unicode
        /// characters.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Profile", DbType="NVarChar(64)")]
        public string Profile
        {
            get
            {
                return this._Profile;
            }
            set
            {
                if ((this._Profile != value))
                {
                    this.SendPropertyChanging();
                    this._Profile = value;
                    this.SendPropertyChanged("Profile");
                }
            }
        }
        
        /// <summary>
        /// Stored as NVarChar(100) NOT NULL, so a value is required and is limited to 100 Unicode
        /// characters.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }
        
        /// <summary>
        /// Has the same Unicode, length and non-null limits as UserName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Domain", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string Domain
        {
            get
            {
                return this._Domain;
            }
            set
            {
                if ((this._Domain != value))
                {
                    this.SendPropertyChanging();
                    this._Domain = value;
                    this.SendPropertyChanged("Domain");
                }
            }
        }
        
        /// <summary>
        /// This DateTime column is NOT NULL. The default DateTime value lies below the range of the
        /// SQL datetime type, so the property must be given a real value before insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
        public System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedOn = value;
                    this.SendPropertyChanged("CreatedOn");
                }
            }
        }
        
        /// <summary>
        /// Has the same range requirement as CreatedOn. Nothing in this class sets it
        /// automatically; it changes only when a caller assigns it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
        public System.DateTime LastCacheUpdate
        {
            get
            {
                return this._LastCacheUpdate;
            }
            set
            {
                if ((this._LastCacheUpdate != value))
                {
                    this.SendPropertyChanging();
                    this._LastCacheUpdate = value;
                    this.SendPropertyChanged("LastCacheUpdate");
                }
            }
        }

        /// <summary>
        /// ThisKey and OtherKey pair this credential's CredentialsId with the child's
        /// CredentialsId. The set is filled from the DataContext the entity belongs to, and its
        /// contents change through the attach and detach callbacks.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_AgentNotificationSetting", Storage="_AgentNotificationSettings", ThisKey="CredentialsId", OtherKey="CredentialsId")]
        public EntitySet<AgentNotificationSetting> AgentNotificationSettings
        {
            get
            {
                return this._AgentNotificationSettings;
            }
            set
            {
                // Assign replaces the whole contents with the items of value. Each child that
                // leaves runs detach_AgentNotificationSettings and each child that joins runs
                // attach_AgentNotificationSettings, so the children's Credential references follow
                // the new contents.
                this._AgentNotificationSettings.Assign(value);
            }
        }

        /// <summary>
        /// Plugin settings that use this credential. The child side is
        /// AgentPluginSetting.Credential.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_AgentPluginSetting", Storage="_AgentPluginSettings", ThisKey="CredentialsId", OtherKey="CredentialsId")]
        public EntitySet<AgentPluginSetting> AgentPluginSettings
        {
            get
            {
                return this._AgentPluginSettings;
            }
            set
            {
                // Replaces the set's contents, and each added or removed child is handed to the
                // attach or detach callback below.
                this._AgentPluginSettings.Assign(value);
            }
        }

        /// <summary>
        /// Job sources whose CredentialsId equals this credential's key. Only their Credential
        /// property is used from here.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_JobSource", Storage="_JobSources", ThisKey="CredentialsId", OtherKey="CredentialsId")]
        public EntitySet<JobSource> JobSources
        {
            get
            {
                return this._JobSources;
            }
            set
            {
                this._JobSources.Assign(value);
            }
        }

        /// <summary>
        /// Environment entities linked by CredentialsId, kept in step through attach_Environments
        /// and detach_Environments.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_Environment", Storage="_Environments", ThisKey="CredentialsId", OtherKey="CredentialsId")]
        public EntitySet<Environment> Environments
        {
            get
            {
                return this._Environments;
            }
            set
            {
                this._Environments.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Listeners learn that some value of this object is about to change, but not which one,
        /// because the shared arguments carry an empty property name. Nothing is raised when there
        /// are no subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Builds fresh arguments on each call. The name passed must match the property's name
        /// exactly, or listeners bound to that property will miss the change.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a child joins the set. The changing event fires first because the contents of
        /// this credential are about to change; then the child's Credential setter links the child
        /// and copies this credential's key into the child.
        /// </summary>
        private void attach_AgentNotificationSettings(AgentNotificationSetting entity)
        {
            this.SendPropertyChanging();
            entity.Credential = this;
        }
        
        /// <summary>
        /// Runs when a child leaves the set. Clearing the child's Credential also resets the
        /// child's CredentialsId to null through that setter.
        /// </summary>
        private void detach_AgentNotificationSettings(AgentNotificationSetting entity)
        {
            this.SendPropertyChanging();
            entity.Credential = null;
        }
        
        /// <summary>
        /// Same linking step as for notification settings, here for plugin settings joining the
        /// set.
        /// </summary>
        private void attach_AgentPluginSettings(AgentPluginSetting entity)
        {
            this.SendPropertyChanging();
            entity.Credential = this;
        }
        
        /// <summary>
        /// Clearing the reference leaves the plugin setting with no credential and a null
        /// CredentialsId.
        /// </summary>
        private void detach_AgentPluginSettings(AgentPluginSetting entity)
        {
            this.SendPropertyChanging();
            entity.Credential = null;
        }

        /// <summary>
        /// Points the joining job source at this credential.
        /// </summary>
        private void attach_JobSources(JobSource entity)
        {
            this.SendPropertyChanging();
            entity.Credential = this;
        }
        
        /// <summary>
        /// Clears the departing job source's credential reference.
        /// </summary>
        private void detach_JobSources(JobSource entity)
        {
            this.SendPropertyChanging();
            entity.Credential = null;
        }

        /// <summary>
        /// Points the joining environment at this credential.
        /// </summary>
        private void attach_Environments(Environment entity)
        {
            this.SendPropertyChanging();
            entity.Credential = this;
        }

        /// <summary>
        /// Clears the departing environment's credential reference.
        /// </summary>
        private void detach_Environments(Environment entity)
        {
            this.SendPropertyChanging();
            entity.Credential = null;
        }
    }

    /// <summary>
    /// Maps dbo.AgentNotificationSettings. The primary key is AgentSurrogateID alone, so each agent
    /// has at most one row. The credential link is optional, and the agent link is required by the
    /// NOT NULL key.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentNotificationSettings")]
    public class AgentNotificationSetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// Serves as both the primary key and the foreign key to the agent row.
        /// </summary>
        private int _AgentSurrogateID;
        
        private string _FromAddress;
        
        private bool _MailOnError;
        
        private bool _MailOnFailure;
        
        private bool _MailOnSuccess;
        
        private string _MailServerAddress;
        
        private int _MailServerPort;
        
        private string _Recipients;
        
        /// <summary>
        /// Null means the row uses no stored credential. Otherwise the value equals the
        /// CredentialsId of a Credential row.
        /// </summary>
        private System.Nullable<int> _CredentialsId;
        
        private System.DateTime _CreatedOn;
        
        private System.DateTime _LastCacheUpdate;
        
        /// <summary>
        /// Starts empty, neither loaded nor assigned. HasLoadedOrAssignedValue stays false until
        /// the DataContext loads the reference or a caller sets Credential.
        /// </summary>
        private EntityRef<Credential> _Credential;

        private EntityRef<Agent> _Agent;

        public AgentNotificationSetting()
        {
            // Setting both references to their defaults leaves them unloaded, so the key setters
            // below accept values until an association is touched.
            this._Credential = default(EntityRef<Credential>);
            this._Agent = default(EntityRef<Agent>);
        }
        
        /// <summary>
        /// Because this primary key is also the agent foreign key, it can be set directly only
        /// while the Agent reference is still untouched.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int AgentSurrogateID
        {
            get
            {
                return this._AgentSurrogateID;
            }
            set
            {
                if ((this._AgentSurrogateID != value))
                {
                    // Once the Agent reference has been loaded or assigned, the key must change
                    // through the Agent property instead. Example: after Agent is set to an agent
                    // whose key is 4, setting AgentSurrogateID to 9 throws, while setting it to 4
                    // does nothing because the values are equal.
                    if (this._Agent.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AgentSurrogateID = value;
                    this.SendPropertyChanged("AgentSurrogateID");
                }
            }
        }
        
        /// <summary>
        /// A required Unicode string of up to 100 characters. This class does not check its format.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FromAddress", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string FromAddress
        {
            get
            {
                return this._FromAddress;
            }
            set
            {
                if ((this._FromAddress != value))
                {
                    this.SendPropertyChanging();
                    this._FromAddress = value;
                    this.SendPropertyChanged("FromAddress");
                }
            }
        }
        
        /// <summary>
        /// A required bit column. Like the other bool flags, a new instance starts at false until
        /// it is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailOnError", DbType="Bit NOT NULL")]
        public bool MailOnError
        {
            get
            {
                return this._MailOnError;
            }
            set
            {
                if ((this._MailOnError != value))
                {
                    this.SendPropertyChanging();
                    this._MailOnError = value;
                    this.SendPropertyChanged("MailOnError");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailOnFailure", DbType="Bit NOT NULL")]
        public bool MailOnFailure
        {
            get
            {
                return this._MailOnFailure;
            }
            set
            {
                if ((this._MailOnFailure != value))
                {
                    this.SendPropertyChanging();
                    this._MailOnFailure = value;
                    this.SendPropertyChanged("MailOnFailure");
                }
            }
        }
        
        /// <summary>
        /// Has the same non-null bit storage as the other two mail flags.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailOnSuccess", DbType="Bit NOT NULL")]
        public bool MailOnSuccess
        {
            get
            {
                return this._MailOnSuccess;
            }
            set
            {
                if ((this._MailOnSuccess != value))
                {
                    this.SendPropertyChanging();
                    this._MailOnSuccess = value;
                    this.SendPropertyChanged("MailOnSuccess");
                }
            }
        }
        
        /// <summary>
        /// A required Unicode string of up to 100 characters, stored as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailServerAddress", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string MailServerAddress
        {
            get
            {
                return this._MailServerAddress;
            }
            set
            {
                if ((this._MailServerAddress != value))
                {
                    this.SendPropertyChanging();
                    this._MailServerAddress = value;
                    this.SendPropertyChanged("MailServerAddress");
                }
            }
        }
        
        /// <summary>
        /// Any int is accepted here, including 0 and negative numbers. The database only requires
        /// that a value be present.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MailServerPort", DbType="Int NOT NULL")]
        public int MailServerPort
        {
            get
            {
                return this._MailServerPort;
            }
            set
            {
                if ((this._MailServerPort != value))
                {
                    this.SendPropertyChanging();
                    this._MailServerPort = value;
                    this.SendPropertyChanged("MailServerPort");
                }
            }
        }
        
        /// <summary>
        /// A nullable Unicode string of up to 500 characters. Nothing in this class splits or
        /// validates its contents.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Recipients", DbType="NVarChar(500)")]
        public string Recipients
        {
            get
            {
                return this._Recipients;
            }
            set
            {
                if ((this._Recipients != value))
                {
                    this.SendPropertyChanging();
                    this._Recipients = value;
                    this.SendPropertyChanged("Recipients");
                }
            }
        }
        
        /// <summary>
        /// Comparing Nullable&lt;int&gt; values with != treats two nulls as equal and null against
        /// 5 as different, so clearing an already null key raises no events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialsId", DbType="Int")]
        public System.Nullable<int> CredentialsId
        {
            get
            {
                return this._CredentialsId;
            }
            set
            {
                if ((this._CredentialsId != value))
                {
                    // Blocks a direct key change once the Credential reference has been loaded or
                    // assigned, so the key and the reference cannot disagree. Change the
                    // Credential property instead.
                    if (this._Credential.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CredentialsId = value;
                    this.SendPropertyChanged("CredentialsId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
        public System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedOn = value;
                    this.SendPropertyChanged("CreatedOn");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
        public System.DateTime LastCacheUpdate
        {
            get
            {
                return this._LastCacheUpdate;
            }
            set
            {
                if ((this._LastCacheUpdate != value))
                {
                    this.SendPropertyChanging();
                    this._LastCacheUpdate = value;
                    this.SendPropertyChanged("LastCacheUpdate");
                }
            }
        }
        
        /// <summary>
        /// IsForeignKey marks this side as the holder of the key. Setting this property is the
        /// supported way to change CredentialsId after the reference is in use.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_AgentNotificationSetting", Storage="_Credential", ThisKey="CredentialsId", OtherKey="CredentialsId", IsForeignKey=true)]
        public Credential Credential
        {
            get
            {
                return this._Credential.Entity;
            }
            set
            {
                Credential previousValue = this._Credential.Entity;
                // The second condition lets the first assignment run even when the value equals
                // the current empty reference. Setting null on a fresh object therefore still
                // marks the reference as assigned and clears the key.
                if (((previousValue != value) 
                            || (this._Credential.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is cleared before Remove. Remove runs the credential's
                        // detach callback, which sets this property to null again; because the
                        // Entity is already null and the reference counts as assigned, that nested
                        // call finds nothing to change and returns instead of recursing.
                        this._Credential.Entity = null;
                        previousValue.AgentNotificationSettings.Remove(this);
                    }
                    this._Credential.Entity = value;
                    if ((value != null))
                    {
                        // Add runs the credential's attach callback, which assigns this property
                        // again. The Entity already equals value at that point, so the nested call
                        // is a no-op.
                        value.AgentNotificationSettings.Add(this);
                        // Copies the parent's key at the moment of assignment by writing the field
                        // directly, which skips the key guard and the CredentialsId events.
                        // Example: a credential whose key is 12 gives 12 here, while one not yet
                        // inserted gives 0.
                        this._CredentialsId = value.CredentialsId;
                    }
                    else
                    {
                        // With no credential, the nullable key becomes null rather than 0.
                        this._CredentialsId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Credential");
                }
            }
        }
        
        /// <summary>
        /// DeleteOnNull makes LINQ to SQL delete this row at SubmitChanges when its Agent is set to
        /// null, instead of saving an orphan. DeleteRule records the CASCADE rule of the database
        /// constraint.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentNotificationSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
        public Agent Agent
        {
            get
            {
                return this._Agent.Entity;
            }
            set
            {
                Agent previousValue = this._Agent.Entity;
                // Follows the same change-or-first-assignment test as the Credential setter above.
                if (((previousValue != value) 
                            || (this._Agent.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The agent side is a single reference, not a set, which matches the
                        // one-row-per-agent key. The old agent's reference is cleared after this
                        // object's own reference has been emptied.
                        this._Agent.Entity = null;
                        previousValue.AgentNotificationSetting = null;
                    }
                    this._Agent.Entity = value;
                    if ((value != null))
                    {
                        // Hands this row to the new agent's single reference, then copies that
                        // agent's key into the primary key field.
                        value.AgentNotificationSetting = this;
                        this._AgentSurrogateID = value.AgentSurrogateID;
                    }
                    else
                    {
                        // Without an agent, the key falls back to 0. Combined with DeleteOnNull,
                        // such a row is removed on submit.
                        this._AgentSurrogateID = default(int);
                    }
                    this.SendPropertyChanged("Agent");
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
    /// Maps dbo.AgentPluginSettings. The primary key combines AgentSurrogateID and PluginName, so
    /// one agent can have several rows, one per plugin name, each optionally linked to a
    /// credential.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentPluginSettings")]
    public class AgentPluginSetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        /// <summary>
        /// This is the agent part of the composite key, and it is also the foreign key to the
        /// agent.
        /// </summary>
        private int _AgentSurrogateID;
        
        private string _PluginName;
        
        private string _AuthenticationServerAddress;
        
        private bool _EnableApplicationAwareness;
        
        private bool _EnableCBT;
        
        private int _RetryTimeout;
        
        private System.Nullable<int> _CredentialsId;
        
        private System.DateTime _CreatedOn;
        
        private System.DateTime _LastCacheUpdate;
        
        /// <summary>
        /// A required bit column stored like the other flags. Nothing in this class reads it.
        /// </summary>
        private bool _IsVCenterConnection;

        private EntityRef<Credential> _Credential;

        private EntityRef<Agent> _Agent;

        public AgentPluginSetting()
        {
            this._Credential = default(EntityRef<Credential>);
            this._Agent = default(EntityRef<Agent>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int AgentSurrogateID
        {
            get
            {
                return this._AgentSurrogateID;
            }
            set
            {
                // Same guard as in the other settings classes: once Agent has been loaded or
                // assigned, an attempt to set a different key throws
                // ForeignKeyReferenceAlreadyHasValueException.
                if ((this._AgentSurrogateID != value))
                {
                    if (this._Agent.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AgentSurrogateID = value;
                    this.SendPropertyChanged("AgentSurrogateID");
                }
            }
        }
        
        /// <summary>
        /// Second half of the primary key. It is not a foreign key, so no association guard
        /// applies, but it is part of the row's identity, and LINQ to SQL does not allow identity
        /// members of an attached entity to change.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PluginName", DbType="VarChar(20) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string PluginName
        {
            get
            {
                return this._PluginName;
            }
            set
            {
                if ((this._PluginName != value))
                {
                    this.SendPropertyChanging();
                    this._PluginName = value;
                    this.SendPropertyChanged("PluginName");
                }
            }
        }
        
        /// <summary>
        /// A required Unicode string of up to 100 characters, stored as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuthenticationServerAddress", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
        public string AuthenticationServerAddress
        {
            get
            {
                return this._AuthenticationServerAddress;
            }
            set
            {
                if ((this._AuthenticationServerAddress != value))
                {
                    this.SendPropertyChanging();
                    this._AuthenticationServerAddress = value;
                    this.SendPropertyChanged("AuthenticationServerAddress");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableApplicationAwareness", DbType="Bit NOT NULL")]
        public bool EnableApplicationAwareness
        {
            get
            {
                return this._EnableApplicationAwareness;
            }
            set
            {
                if ((this._EnableApplicationAwareness != value))
                {
                    this.SendPropertyChanging();
                    this._EnableApplicationAwareness = value;
                    this.SendPropertyChanged("EnableApplicationAwareness");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableCBT", DbType="Bit NOT NULL")]
        public bool EnableCBT
        {
            get
            {
                return this._EnableCBT;
            }
            set
            {
                if ((this._EnableCBT != value))
                {
                    this.SendPropertyChanging();
                    this._EnableCBT = value;
                    this.SendPropertyChanged("EnableCBT");
                }
            }
        }
        
        /// <summary>
        /// A required int that this class stores as given. It carries no unit and no range check
        /// here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RetryTimeout", DbType="Int NOT NULL")]
        public int RetryTimeout
        {
            get
            {
                return this._RetryTimeout;
            }
            set
            {
                if ((this._RetryTimeout != value))
                {
                    this.SendPropertyChanging();
                    this._RetryTimeout = value;
                    this.SendPropertyChanged("RetryTimeout");
                }
            }
        }
        
        /// <summary>
        /// A nullable key to Credential. Null means this plugin setting uses no stored credential.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialsId", DbType="Int")]
        public System.Nullable<int> CredentialsId
        {
            get
            {
                return this._CredentialsId;
            }
            set
            {
                if ((this._CredentialsId != value))
                {
                    if (this._Credential.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._CredentialsId = value;
                    this.SendPropertyChanged("CredentialsId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
        public System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedOn = value;
                    this.SendPropertyChanged("CreatedOn");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
        public System.DateTime LastCacheUpdate
        {
            get
            {
                return this._LastCacheUpdate;
            }
            set
            {
                if ((this._LastCacheUpdate != value))
                {
                    this.SendPropertyChanging();
                    this._LastCacheUpdate = value;
                    this.SendPropertyChanged("LastCacheUpdate");
                }
            }
        }
        
        /// <summary>
        /// A required bit column. A new instance starts at false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsVCenterConnection", DbType="Bit NOT NULL")]
        public bool IsVCenterConnection
        {
            get
            {
                return this._IsVCenterConnection;
            }
            set
            {
                if ((this._IsVCenterConnection != value))
                {
                    this.SendPropertyChanging();
                    this._IsVCenterConnection = value;
                    this.SendPropertyChanged("IsVCenterConnection");
                }
            }
        }
        
        /// <summary>
        /// Uses the same two-sided update as AgentNotificationSetting.Credential, but against the
        /// credential's AgentPluginSettings set.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_AgentPluginSetting", Storage="_Credential", ThisKey="CredentialsId", OtherKey="CredentialsId", IsForeignKey=true)]
        public Credential Credential
        {
            get
            {
                return this._Credential.Entity;
            }
            set
            {
                Credential previousValue = this._Credential.Entity;
                if (((previousValue != value) 
                            || (this._Credential.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Credential.Entity = null;
                        // The own reference is emptied first, so the detach callback that Remove
                        // triggers finds no change and returns.
                        previousValue.AgentPluginSettings.Remove(this);
                    }
                    this._Credential.Entity = value;
                    if ((value != null))
                    {
                        value.AgentPluginSettings.Add(this);
                        // Copies the credential's current key. For a credential not yet inserted,
                        // that key is still 0.
                        this._CredentialsId = value.CredentialsId;
                    }
                    else
                    {
                        this._CredentialsId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Credential");
                }
            }
        }
        
        /// <summary>
        /// Unlike the notification setting, the agent side here is a collection, because the
        /// composite key allows several rows per agent. DeleteOnNull still deletes a row whose
        /// Agent is set to null at submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentPluginSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
        public Agent Agent
        {
            get
            {
                return this._Agent.Entity;
            }
            set
            {
                Agent previousValue = this._Agent.Entity;
                if (((previousValue != value) 
                            || (this._Agent.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Agent.Entity = null;
                        // Removes this row from the old agent's collection after this object's own
                        // reference has been cleared.
                        previousValue.AgentPluginSettings.Remove(this);
                    }
                    this._Agent.Entity = value;
                    if ((value != null))
                    {
                        // Adds this row to the new agent's collection, then writes that agent's
                        // key into the first half of the primary key.
                        value.AgentPluginSettings.Add(this);
                        this._AgentSurrogateID = value.AgentSurrogateID;
                    }
                    else
                    {
                        // Resets only the agent part of the key. PluginName keeps its value.
                        this._AgentSurrogateID = default(int);
                    }
                    this.SendPropertyChanged("Agent");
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
    /// Maps dbo.AgentBandwidthThrottlingSettings. The primary key is AgentSurrogateID alone, so
    /// each agent has at most one row. The class has no credential link.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AgentBandwidthThrottlingSettings")]
    public class AgentBandwidthThrottlingSetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private int _AgentSurrogateID;
        
        /// <summary>
        /// A fixed seven-character column. The meaning of its characters is not defined here.
        /// </summary>
        private string _DaysOfWeek;
        
        private bool _Disabled;
        
        private string _StartTime;
        
        private string _EndTime;
        
        private System.Nullable<int> _MaxBandwidth;
        
        private System.DateTime _CreatedOn;
        
        private System.DateTime _LastCacheUpdate;
        
        private EntityRef<Agent> _Agent;

        /// <summary>
        /// The agent reference starts unloaded, so AgentSurrogateID can be set directly until Agent
        /// is touched.
        /// </summary>
        public AgentBandwidthThrottlingSetting()
        {
            this._Agent = default(EntityRef<Agent>);
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgentSurrogateID", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int AgentSurrogateID
        {
            get
            {
                return this._AgentSurrogateID;
            }
            set
            {
                // Setting the same value again is ignored. A different value throws once the Agent
                // reference has been loaded or assigned.
                if ((this._AgentSurrogateID != value))
                {
                    if (this._Agent.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AgentSurrogateID = value;
                    this.SendPropertyChanged("AgentSurrogateID");
                }
            }
        }
        
        /// <summary>
        /// Char(7) is fixed width, so SQL Server pads shorter values with trailing spaces. A value
        /// read back can then differ from the one written and compare unequal in the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DaysOfWeek", DbType="Char(7)")]
        public string DaysOfWeek
        {
            get
            {
                return this._DaysOfWeek;
            }
            set
            {
                if ((this._DaysOfWeek != value))
                {
                    this.SendPropertyChanging();
                    this._DaysOfWeek = value;
                    this.SendPropertyChanged("DaysOfWeek");
                }
            }
        }
        
        /// <summary>
        /// A required bit column. It starts at false on a new instance.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Disabled", DbType="Bit NOT NULL")]
        public bool Disabled
        {
            get
            {
                return this._Disabled;
            }
            set
            {
                if ((this._Disabled != value))
                {
                    this.SendPropertyChanging();
                    this._Disabled = value;
                    this.SendPropertyChanged("Disabled");
                }
            }
        }
        
        /// <summary>
        /// Stored as fixed-width Char(5) text and nullable. This class neither parses nor validates
        /// it, and shorter values come back padded with spaces.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartTime", DbType="Char(5)")]
        public string StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                if ((this._StartTime != value))
                {
                    this.SendPropertyChanging();
                    this._StartTime = value;
                    this.SendPropertyChanged("StartTime");
                }
            }
        }
        
        /// <summary>
        /// Has the same Char(5) storage as StartTime. Nothing here compares the two values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndTime", DbType="Char(5)")]
        public string EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                if ((this._EndTime != value))
                {
                    this.SendPropertyChanging();
                    this._EndTime = value;
                    this.SendPropertyChanged("EndTime");
                }
            }
        }
        
        /// <summary>
        /// Null is allowed and is kept distinct from 0 by the Nullable comparison in the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxBandwidth", DbType="Int")]
        public System.Nullable<int> MaxBandwidth
        {
            get
            {
                return this._MaxBandwidth;
            }
            set
            {
                if ((this._MaxBandwidth != value))
                {
                    this.SendPropertyChanging();
                    this._MaxBandwidth = value;
                    this.SendPropertyChanged("MaxBandwidth");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedOn", DbType="DateTime NOT NULL")]
        public System.DateTime CreatedOn
        {
            get
            {
                return this._CreatedOn;
            }
            set
            {
                if ((this._CreatedOn != value))
                {
                    this.SendPropertyChanging();
                    this._CreatedOn = value;
                    this.SendPropertyChanged("CreatedOn");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastCacheUpdate", DbType="DateTime NOT NULL")]
        public System.DateTime LastCacheUpdate
        {
            get
            {
                return this._LastCacheUpdate;
            }
            set
            {
                if ((this._LastCacheUpdate != value))
                {
                    this.SendPropertyChanging();
                    this._LastCacheUpdate = value;
                    this.SendPropertyChanged("LastCacheUpdate");
                }
            }
        }

        /// <summary>
        /// A one-to-one link to the agent. Setting it to null marks this row for deletion at submit
        /// because of DeleteOnNull.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Agent_AgentBandwidthThrottlingSetting", Storage="_Agent", ThisKey="AgentSurrogateID", OtherKey="AgentSurrogateID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
        public Agent Agent
        {
            get
            {
                return this._Agent.Entity;
            }
            set
            {
                Agent previousValue = this._Agent.Entity;
                // The body runs when the agent changes or when the reference has never been loaded
                // or assigned.
                if (((previousValue != value) 
                            || (this._Agent.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The own reference is emptied before the old agent's single reference is
                        // cleared.
                        this._Agent.Entity = null;
                        previousValue.AgentBandwidthThrottlingSetting = null;
                    }
                    this._Agent.Entity = value;
                    if ((value != null))
                    {
                        // Registers this row as the new agent's throttling setting, then copies
                        // that agent's key.
                        value.AgentBandwidthThrottlingSetting = this;
                        this._AgentSurrogateID = value.AgentSurrogateID;
                    }
                    else
                    {
                        // Without an agent, the key becomes 0.
                        this._AgentSurrogateID = default(int);
                    }
                    this.SendPropertyChanged("Agent");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Uses the same shared empty-name arguments as the other classes. Listeners are told only
        /// that this object is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// The property name passed here tells bound listeners which value has just changed.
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
