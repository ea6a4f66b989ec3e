/*
 * Holds a user's restore job settings, checks them, and turns them into the agent's SOAP
 * RestoreOptions. The Safeset, SafesetId and Password setters keep the chosen safeset and its
 * password consistent. AddItem, RemoveItem and the IsMount setter maintain restoreSelectionItems,
 * which the subclasses create in their constructors. ToSoapObject fills the common fields and asks
 * ToSoapJobSources, and through it ToSoapDataSourceType, for the data sources. It then calls the
 * AddToSoapObject hook so subclasses can add their own fields once dataSources is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Mount;
using System.Diagnostics.CodeAnalysis;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

	[System.Serializable]
	public abstract class AbstractRestoreOptions : BusinessObject
	{
		/// <summary>
		/// A safeset is named either by this object or by safesetId alone. Each of the two setters
		/// clears the other, so at most one is in use.
		/// </summary>
		protected Safeset safeset;
		protected uint safesetId;
		protected SafesetLocation safesetLocation;
		protected string password;

		private MountOptions mountOptions=new MountOptions();
		public MountOptions MountOptions { get { return mountOptions;} }

		protected bool enableBandwidthThrottling;

		protected bool logToFile;
		protected TalviVel.UI.Shared.Business.Jobs.Log.LogDetailLevel logDetailLevel = TalviVel.UI.Shared.Business.Jobs.Log.LogDetailLevel.Summary;

		protected bool isMount;

		/// <summary>
		/// Each concrete subclass creates this with the data source type it restores. In this class
		/// only AddItem, RemoveItem and ClearAllItems change it.
		/// </summary>
		protected RestoreSelectionItemCollection restoreSelectionItems;

		public virtual bool IsMount
		{
			set
			{
				// Switching mode wipes the selection. Entering mount mode leaves exactly one
				// MountSelectionItem, and leaving it leaves the list empty, so items must be added
				// again afterwards. Setting the current value changes nothing.
				if (isMount != value)
				{
					isMount = value;

					ClearAllItems();

					if (isMount)
					{
						AddItem(new MountSelectionItem());
					}
				}
			}

			get
			{
				return isMount;
			}
		}

		internal virtual RestoreOptions ToSoapObject()
		{
			// If any rule fails, a RestoreOptionsBusinessException ends the call before a
			// RestoreOptions object is created.
			Validate();
			RestoreOptions options = new RestoreOptions();
			options.LogSettings = new JobLogSettings();
			// A full Safeset object wins over a bare id; the setters keep only one of them in use
			// anyway.
			if ( safeset != null )
			{
				options.SafesetId = safeset.Id;
			}
			else
			{
				options.SafesetId = safesetId;
			}
			options.LogSettings.createLog = logToFile;
			options.LogSettings.level = logDetailLevel.OriginalValue;
			options.Password = password;
			// A mount with no location passes Validate, so Source is left null in that case.
			options.Source = safesetLocation == null ? null : safesetLocation.InternalName;
			options.EnableBandwidthThrottling = enableBandwidthThrottling;
			options.dataSources = ToSoapJobSources().ToArray();
			// Runs after dataSources is filled because overrides such as LocalFileRestoreOptions
			// write into dataSources[0].
			AddToSoapObject(options);

			// MountTimeout is sent only for mount jobs.
			if (IsMount)
			{
				options.MountTimeout = MountOptions.MountTimeout;
			}
         return options;
		}

		/// <summary>
		/// Puts every selection item into one JobSource and sorts it by SelectionType. Example: A
		/// included and B excluded give include=[A], exclude=[B].
		/// </summary>
		internal virtual List<JobSource> ToSoapJobSources()
		{
			List<JobSource> dataSources = new List<JobSource>();
			JobSource dataSource = new JobSource();
			List<ObjectSelector> inc = new List<ObjectSelector>();
			List<ObjectSelector> exc = new List<ObjectSelector>();
			foreach (RestoreSelectionItem item in restoreSelectionItems)
			{
				if (item.SelectionType == SelectionItemType.Included)
				{
					inc.Add(item.ToSoapObject());
				}
				else
				{
					exc.Add(item.ToSoapObject());
				}
			}
			dataSource.include = inc.ToArray();
			dataSource.exclude = exc.ToArray();
			ToSoapDataSourceType(dataSource);
			dataSources.Add(dataSource);
			
			return dataSources;
		}
		
		internal virtual void ToSoapDataSourceType(JobSource jobSource)
		{
			// In mount mode the source is reported as Files, whatever type the selection
			// collection was created with.
			jobSource.dataSource = IsMount ? DataSourceType.Files.ToString() : restoreSelectionItems.DataSourceType.ToString();
		}

		/// <summary>
		/// Empty hook; overrides add subclass fields after the common ones and the data sources are
		/// set.
		/// </summary>
		internal virtual void AddToSoapObject(RestoreOptions restoreOptions)
		{}


		public virtual void Validate()
		{
            // Rules run in this order: a safeset must be chosen, an encrypted Safeset needs a
            // password, a source location is required unless mounting, and then ValidateSelections
            // runs. With only a SafesetId the encryption state is unknown here, so the password
            // check is skipped.
            if (safeset == null && safesetId == 0)
			{
				throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SafesetNotSelected);
			}
			
			if (safeset != null && safeset.IsEncrypted && string.IsNullOrEmpty(password))
			{
				throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.NoPasswordWhenEncryptionIsEnabled);
			}
			
			if ((null == safesetLocation || string.IsNullOrEmpty(safesetLocation.InternalName)) && !isMount)
			{
				throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SourceNotSet);
			}
            
			ValidateSelections();
		}


		public void ValidateSelections()
		{
			// The selection needs at least one Included item; a list made only of exclusions fails
			// with OnlyExcludes.
			if (restoreSelectionItems.Count == 0)
			{
				throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.NothingIncluded);
			}

			bool hasNonExcluded = false;
			foreach (RestoreSelectionItem item in restoreSelectionItems)
			{
				if (item.SelectionType == SelectionItemType.Included)
				{
					hasNonExcluded = true;
					break;
				}
			}

			if (!hasNonExcluded)
			{
				throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.OnlyExcludes);
			}

			// These system state rules apply only outside mount mode. SystemState_SystemFiles
			// needs SystemState as well, and SystemState cannot be combined with Rsm,
			// TerminalServices or EventLogs. Example: SystemState plus SystemState_EventLogs
			// throws, while SystemState_EventLogs alone passes.
			if (!IsMount)
			{
				var stateInc = restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState);

				if (restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState_SystemFiles) && !stateInc)
				{
					throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.CannotRestoreSystemFilesWithoutSystemState);
				}

				if (stateInc)
				{
					if (restoreSelectionItems.Any(n => n.NodeType.In(NodeType.SystemState_Rsm, NodeType.SystemState_TerminalServices, NodeType.SystemState_EventLogs)))
					{
						throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.CannotRestoreSystemStateTogetherWithRsmTerminalServicesOrEventLogs);
					}
				}
			}
		}


		public Safeset Safeset
		{
			set
			{
				if (null == value)
				{
					throw new ArgumentNullException("Safeset");
				}

				// Setting a safeset with the same Id keeps the old object and raises no change. A
				// different one drops safesetId and, when the new safeset is unencrypted, the
				// stored password.
				if (null == safeset || safeset.Id != value.Id)
				{
					safesetId = 0;
					safeset = value;
					if (!safeset.IsEncrypted)
					{
						password = null;
					}
					NotifyPropertyChanged("Safeset");
				}
			}
			get
			{
				return safeset;
			}
		}

		public uint SafesetId
		{
			set
			{
				// Choosing by id drops any Safeset and resets the password to an empty string, so
				// a previous password is not carried over.
				if( value == 0 )
					throw new ArgumentOutOfRangeException("SafesetId cannot be zero.");

				safeset = null;
				safesetId = value;
                password = string.Empty;
				NotifyPropertyChanged("SafesetId");
			}
			get
			{
				return safesetId;
			}
		}

		public SafesetLocation SafesetLocation
		{
			set
			{
                if (!ReferenceEquals(safesetLocation, value))
				{
					safesetLocation = value;
					NotifyPropertyChanged("SafesetLocation");
				}
			}
			get
			{
				return safesetLocation;
			}
		}

		public bool CanSetPassword
		{
			get
			{
				// With only an id the encryption state is not known, so a password is allowed.
				return (safeset != null && safeset.IsEncrypted) || safesetId != 0;
			}
		}
		
		public string Password
		{
			set
			{
				if (null == safeset && safesetId == 0)
				{
					throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SafesetNotSelected);
				}
				
				// For an id-only selection any value is stored, including null or empty. With a
				// Safeset the value must match its encryption: non-empty when encrypted, null or
				// empty otherwise.
				if( safesetId != 0 )
				{
					password = value;
				}
				else
				{
					if (!safeset.IsEncrypted && !String.IsNullOrEmpty(value))
					{
						throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.EncryptionIsNotEnabled);
					}
					
					if (safeset.IsEncrypted && String.IsNullOrEmpty(value))
					{
						throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.NoPasswordWhenEncryptionIsEnabled);
					}
					
					password = value;
				}
				NotifyPropertyChanged("Password");
			}
			get
			{
				return password;
			}
		}

		public bool EnableBandwidthThrottling
		{
			set
			{
				if (enableBandwidthThrottling != value)
				{
					enableBandwidthThrottling = value;
					NotifyPropertyChanged("EnableBandwidthThrottling");
				}
			}
			get
			{
				return enableBandwidthThrottling;
			}
		}

		public bool LogToFile
		{
			set
			{
				if (logToFile != value)
				{
					logToFile = value;
					NotifyPropertyChanged("LogToFile");
				}
			}
			get
			{
				return logToFile;
			}
		}

		public TalviVel.UI.Shared.Business.Jobs.Log.LogDetailLevel LogDetailLevel
		{
			set
			{
				if (null == value)
				{
					throw new ArgumentNullException("LogDetailLevel");
				}
				if (logDetailLevel != value)
				{
					logDetailLevel = value;
					NotifyPropertyChanged("LogDetailLevel");
				}
			}
			get
			{
				return logDetailLevel;
			}
		}

		public virtual IEnumerable<RestoreSelectionItem> SelectionItems
		{
         get
			{
				return restoreSelectionItems;
			}
		}

		public void AddItem(RestoreSelectionItem item)
		{
			if (null == item)
			{
				throw new ArgumentNullException("item");
			}

			// Adding an item already present does nothing. Otherwise a clone with the opposite
			// SelectionType is built and removed if present, so the new item replaces its opposite
			// and the same selection is not kept as both included and excluded.
			if (restoreSelectionItems.Contains(item))
			{
				return;
			}

			RestoreSelectionItem opposite = item.Clone();
			opposite.SelectionType = opposite.SelectionType == SelectionItemType.Included ? SelectionItemType.Excluded : SelectionItemType.Included;

			if (restoreSelectionItems.Contains(opposite))
			{
				restoreSelectionItems.Remove(opposite);
			}
			restoreSelectionItems.Add(item);
		}

		public void RemoveItem(RestoreSelectionItem item)
		{
			if (null == item)
			{
				throw new ArgumentNullException("item");
			}

			if (restoreSelectionItems.Contains(item))
			{
				restoreSelectionItems.Remove(item);
			}
		}

		public void ClearAllItems()
		{
			restoreSelectionItems.Clear();
		}
	}

}
