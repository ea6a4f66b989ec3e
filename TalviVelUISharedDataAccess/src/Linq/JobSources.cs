/*
 * Maps one row of dbo.JobSource. The row describes a data source a job backs up: its include and
 * exclude selections, parameters, top-level container and app-aware settings held as XML, plus
 * locked-file and two directory flags. The database assigns the row's own key, while two foreign
 * keys link it to a Job, which owns it and deletes it when cleared, and optionally to a
 * Credential. Column setters skip equal values and otherwise run the Changing hook,
 * PropertyChanging, the store, PropertyChanged and the Changed hook. The Job and Credential
 * setters move this source between the other side's JobSources collections and copy that side's
 * key into the matching field.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Linq;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobSource")]
	public partial class JobSource : INotifyPropertyChanging, INotifyPropertyChanged
	{	
		/// <summary>
		/// A single empty-named argument object is reused for every PropertyChanging raise, so the
		/// event never says which column is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Identity key: 0 until the row is inserted, then filled in from the database because
		/// AutoSync is OnInsert.
		/// </summary>
		private int _JobSourceId;
		
		/// <summary>
		/// Foreign key to Job; it is locked against direct edits once Job is loaded or assigned.
		/// </summary>
		private int _JobSurrogateId;
		
		/// <summary>
		/// Nullable foreign key: null means no Credential is linked.
		/// </summary>
		private int? _CredentialsId;
		
		private string _DataSource;
		
		private bool _ReplaceLockedFiles;
		
		/// <summary>
		/// XML columns held as XElement; the setters compare them by reference, as described at
		/// IncludeSelectionItems.
		/// </summary>
		private XElement _IncludeSelectionItems;
		
		private XElement _ExcludeSelectionItems;
		
		private XElement _Parameters;
		
		private XElement _TopLevelContainer;
		
		private bool _UseOriginalDirectories;
		
		private bool _CreateSubDirectories;
		
		private System.DateTime _CreatedOn;
		
		private System.DateTime _LastCacheUpdate;
		
		private XElement _AppAwareSettings;
		
		private EntityRef<Credential> _Credential;
		
		private EntityRef<Job> _Job;
		
		public JobSource()
		{
			this._Credential = default(EntityRef<Credential>);
			// Both references start unloaded, so the first assignment to Job or Credential always
			// runs.
			this._Job = default(EntityRef<Job>);
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated leaves this column to the database on insert. Unlike the foreign keys, its
		/// setter has no guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobSourceId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int JobSourceId
		{
			get
			{
				return this._JobSourceId;
			}
			set
			{
				if ((this._JobSourceId != value))
				{
					this.OnJobSourceIdChanging(value);
					this.SendPropertyChanging();
					this._JobSourceId = value;
					this.SendPropertyChanged("JobSourceId");
					this.OnJobSourceIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JobSurrogateId", DbType="Int NOT NULL")]
		public int JobSurrogateId
		{
			get
			{
				return this._JobSurrogateId;
			}
			set
			{
				if ((this._JobSurrogateId != value))
				{
					if (this._Job.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnJobSurrogateIdChanging(value);
					this.SendPropertyChanging();
					this._JobSurrogateId = value;
					this.SendPropertyChanged("JobSurrogateId");
					this.OnJobSurrogateIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CredentialsId", DbType="Int")]
		public int? CredentialsId
		{
			get
			{
				return this._CredentialsId;
			}
			set
			{
				// Lifted comparison: null to 5 or 5 to null counts as a change, but null to null
				// does not.
				if ((this._CredentialsId != value))
				{
					// Same guard as JobSurrogateId: with a Credential loaded or assigned, a direct
					// key edit would disagree with it, so it throws.
					if (this._Credential.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCredentialsIdChanging(value);
					this.SendPropertyChanging();
					this._CredentialsId = value;
					this.SendPropertyChanged("CredentialsId");
					this.OnCredentialsIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Required: VarChar(40) NOT NULL with CanBeNull false, so a non-null value of at most 40
		/// characters must be set before submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataSource", DbType="VarChar(40) NOT NULL", CanBeNull=false)]
		public string DataSource
		{
			get
			{
				return this._DataSource;
			}
			set
			{
				if ((this._DataSource != value))
				{
					this.OnDataSourceChanging(value);
					this.SendPropertyChanging();
					this._DataSource = value;
					this.SendPropertyChanged("DataSource");
					this.OnDataSourceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReplaceLockedFiles", DbType="Bit NOT NULL")]
		public bool ReplaceLockedFiles
		{
			get
			{
				return this._ReplaceLockedFiles;
			}
			set
			{
				if ((this._ReplaceLockedFiles != value))
				{
					this.OnReplaceLockedFilesChanging(value);
					this.SendPropertyChanging();
					this._ReplaceLockedFiles = value;
					this.SendPropertyChanged("ReplaceLockedFiles");
					this.OnReplaceLockedFilesChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this XML column out of the optimistic concurrency check on
		/// update, since SQL Server cannot compare xml values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncludeSelectionItems", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement IncludeSelectionItems
		{
			get
			{
				return this._IncludeSelectionItems;
			}
			set
			{
				// XElement != compares references. A new element with identical content still
				// raises both events, while editing the held element in place goes through no
				// setter and raises nothing.
				if ((this._IncludeSelectionItems != value))
				{
					this.OnIncludeSelectionItemsChanging(value);
					this.SendPropertyChanging();
					this._IncludeSelectionItems = value;
					this.SendPropertyChanged("IncludeSelectionItems");
					this.OnIncludeSelectionItemsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExcludeSelectionItems", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement ExcludeSelectionItems
		{
			get
			{
				return this._ExcludeSelectionItems;
			}
			set
			{
				if ((this._ExcludeSelectionItems != value))
				{
					this.OnExcludeSelectionItemsChanging(value);
					this.SendPropertyChanging();
					this._ExcludeSelectionItems = value;
					this.SendPropertyChanged("ExcludeSelectionItems");
					this.OnExcludeSelectionItemsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Parameters", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement Parameters
		{
			get
			{
				return this._Parameters;
			}
			set
			{
				if ((this._Parameters != value))
				{
					this.OnParametersChanging(value);
					this.SendPropertyChanging();
					this._Parameters = value;
					this.SendPropertyChanged("Parameters");
					this.OnParametersChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TopLevelContainer", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement TopLevelContainer
		{
			get
			{
				return this._TopLevelContainer;
			}
			set
			{
				if ((this._TopLevelContainer != value))
				{
					this.OnTopLevelContainerChanging(value);
					this.SendPropertyChanging();
					this._TopLevelContainer = value;
					this.SendPropertyChanged("TopLevelContainer");
					this.OnTopLevelContainerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UseOriginalDirectories", DbType="Bit NOT NULL")]
		public bool UseOriginalDirectories
		{
			get
			{
				return this._UseOriginalDirectories;
			}
			set
			{
				if ((this._UseOriginalDirectories != value))
				{
					this.OnUseOriginalDirectoriesChanging(value);
					this.SendPropertyChanging();
					this._UseOriginalDirectories = value;
					this.SendPropertyChanged("UseOriginalDirectories");
					this.OnUseOriginalDirectoriesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateSubDirectories", DbType="Bit NOT NULL")]
		public bool CreateSubDirectories
		{
			get
			{
				return this._CreateSubDirectories;
			}
			set
			{
				if ((this._CreateSubDirectories != value))
				{
					this.OnCreateSubDirectoriesChanging(value);
					this.SendPropertyChanging();
					this._CreateSubDirectories = value;
					this.SendPropertyChanged("CreateSubDirectories");
					this.OnCreateSubDirectoriesChanged();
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
					this.OnCreatedOnChanging(value);
					this.SendPropertyChanging();
					this._CreatedOn = value;
					this.SendPropertyChanged("CreatedOn");
					this.OnCreatedOnChanged();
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
					this.OnLastCacheUpdateChanging(value);
					this.SendPropertyChanging();
					this._LastCacheUpdate = value;
					this.SendPropertyChanged("LastCacheUpdate");
					this.OnLastCacheUpdateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppAwareSettings", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement AppAwareSettings
		{
			get
			{
				return this._AppAwareSettings;
			}
			set
			{
				if ((this._AppAwareSettings != value))
				{
					this.OnAppAwareSettingsChanging(value);
					this.SendPropertyChanging();
					this._AppAwareSettings = value;
					this.SendPropertyChanged("AppAwareSettings");
					this.OnAppAwareSettingsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Credential_JobSource", Storage="_Credential", ThisKey="CredentialsId", OtherKey="CredentialsId", IsForeignKey=true)]
		public Credential Credential
		{
			get
			{
				return this._Credential.Entity;
			}
			set
			{
				Credential previousValue = this._Credential.Entity;
				// Runs for a different credential or for a first assignment, even of null, so the
				// reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Credential.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Credential.Entity = null;
						// Takes this source out of the old credential's JobSources before adding
						// it to the new one, so it sits in one credential's collection at a time.
						previousValue.JobSources.Remove(this);
					}
					this._Credential.Entity = value;
					if ((value != null))
					{
						value.JobSources.Add(this);
						// Copies the key into the field directly, because the CredentialsId setter
						// would throw now that _Credential holds a value.
						this._CredentialsId = value.CredentialsId;
					}
					else
					{
						// Clearing the credential sets CredentialsId to null. This association has
						// no DeleteOnNull, so the source stays and is saved without credentials.
						this._CredentialsId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Credential");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Job_JobSource", Storage="_Job", ThisKey="JobSurrogateId", OtherKey="JobSurrogateID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Job Job
		{
			get
			{
				return this._Job.Entity;
			}
			set
			{
				Job previousValue = this._Job.Entity;
				// Proceeds for a different job, or on first use even with the same value, which
				// marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Job.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Job.Entity = null;
						// Takes this source out of the previous job's JobSources. The keys differ
						// in case: JobSurrogateId here, JobSurrogateID on Job.
						previousValue.JobSources.Remove(this);
					}
					this._Job.Entity = value;
					if ((value != null))
					{
						value.JobSources.Add(this);
						// Example: assigning a job whose JobSurrogateID is 42 sets this key to 42
						// and adds the source to that job's JobSources, raising only the Job
						// notification. The field is written directly because the key setter would
						// throw.
						this._JobSurrogateId = value.JobSurrogateID;
					}
					else
					{
						// A null job resets the key to 0, and DeleteOnNull makes LINQ to SQL
						// delete this source on submit rather than keep it without a job.
						this._JobSurrogateId = default(int);
					}
					this.SendPropertyChanged("Job");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber nothing is raised, and change tracking does not see the edit.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Each raise allocates new arguments carrying the column name, or "Job" or
				// "Credential" for the references.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Partial hooks called by the constructor and setters; any hook given no body in the class
		/// compiles away along with its calls.
		/// </summary>
		partial void OnCreated();
		partial void OnJobSourceIdChanging(int value);
		partial void OnJobSourceIdChanged();
		partial void OnJobSurrogateIdChanging(int value);
		partial void OnJobSurrogateIdChanged();
		partial void OnCredentialsIdChanging(int? value);
		partial void OnCredentialsIdChanged();
		partial void OnDataSourceChanging(string value);
		partial void OnDataSourceChanged();
		partial void OnReplaceLockedFilesChanging(bool value);
		partial void OnReplaceLockedFilesChanged();
		partial void OnIncludeSelectionItemsChanging(System.Xml.Linq.XElement value);
		partial void OnIncludeSelectionItemsChanged();
		partial void OnExcludeSelectionItemsChanging(System.Xml.Linq.XElement value);
		partial void OnExcludeSelectionItemsChanged();
		partial void OnParametersChanging(System.Xml.Linq.XElement value);
		partial void OnParametersChanged();
		partial void OnTopLevelContainerChanging(System.Xml.Linq.XElement value);
		partial void OnTopLevelContainerChanged();
		partial void OnUseOriginalDirectoriesChanging(bool value);
		partial void OnUseOriginalDirectoriesChanged();
		partial void OnCreateSubDirectoriesChanging(bool value);
		partial void OnCreateSubDirectoriesChanged();
		partial void OnCreatedOnChanging(System.DateTime value);
		partial void OnCreatedOnChanged();
		partial void OnLastCacheUpdateChanging(System.DateTime value);
		partial void OnLastCacheUpdateChanged();
		partial void OnAppAwareSettingsChanging(System.Xml.Linq.XElement value);
		partial void OnAppAwareSettingsChanged();
	}
}
