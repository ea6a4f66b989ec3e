/*
 * Builds restores of files, folders and devices together with related system state data, and is
 * the base for the UNC and NFS variants. ToSoapJobSources splits the selection into one JobSource
 * for device, folder and file items, plus separate sources for system state, Rsm, event logs and
 * terminal services, in that order. AddToSoapObject then writes the collision action, locked-file,
 * directory and destination settings onto the first data source. Validate adds system state rules
 * on top of the base checks. Subclasses change the expected data source through the DataSourceType
 * property and the collection they create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

	public class LocalFileRestoreOptions : AbstractRestoreOptions
	{
		private RestoreCollisionAction renameOverwrite;
		public RestoreCollisionAction RenameOverwrite
		{
			set
			{
				if (renameOverwrite != value)
				{
					renameOverwrite = value;
					NotifyPropertyChanged("RenameOverwrite");
				}
			}
			get
			{
				return renameOverwrite;
			}
		}

		private bool restoreToOriginalLocation;
		public bool RestoreToOriginalLocation
		{
			set
			{
				if (restoreToOriginalLocation != value)
				{
					restoreToOriginalLocation = value;
					NotifyPropertyChanged("RestoreToOriginalLocation");
				}
			}
			get
			{
				return restoreToOriginalLocation;
			}
		}

		private bool replaceLocked;
		public bool ReplaceLocked
		{
			set
			{
				if (replaceLocked != value)
				{
					replaceLocked = value;
					NotifyPropertyChanged("ReplaceLocked");
				}
			}
			get
			{
				return replaceLocked;
			}
		}

		private AlternateLocationOptions alternateLocationOptions;
		public AlternateLocationOptions AlternateLocationOptions
		{
			set
			{
				if (null == value)
				{
					throw new ArgumentNullException("AlternateLocationOptions");
				}

				if (alternateLocationOptions != value)
				{
					alternateLocationOptions = value;
					NotifyPropertyChanged("AlternateLocationOptions");
				}
			}
			get
			{
				return alternateLocationOptions;
			}
		}

		private bool ignoreSecurity;
		public bool IgnoreSecurity
		{
			set
			{
				if (ignoreSecurity != value)
				{
					ignoreSecurity = value;
					NotifyPropertyChanged("IgnoreSecurity");
				}
			}
			get
			{
				return ignoreSecurity;
			}
		}

		/// <summary>
		/// Sent as the SysVol restore type parameter of the system state data source.
		/// </summary>
		public ActiveDirectoryRestoreType ActiveDirectorySysVolRestoreType { get; set; }
		public List<ActiveDirectoryRestoreType> AvailableActiveDirectorySysVolRestoreTypes { get; set; }

		/// <summary>
		/// Sent only when non-empty, and Validate rejects it when the SysVol restore type is
		/// NONAUTH.
		/// </summary>
		public string ActiveDirectorySysVolAlternateLocation { get; set; }

		/// <summary>
		/// Sent on the system state source as the quorum-only parameter.
		/// </summary>
		public bool RestoreClusterQuorumOnly { get; set; }

		public LocalFileRestoreOptions()
		{
			// Original location is the default; AlternateLocationOptions is only applied once this
			// is turned off.
			restoreToOriginalLocation = true;
			restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.Files);
		}

		internal override List<JobSource> ToSoapJobSources()
		{
			List<JobSource> dataSources = new List<JobSource>();
			
			// Throws when the collection was created for another source type. UNC overrides
			// DataSourceType and creates a UNC collection, so the two match there.
			if (restoreSelectionItems.DataSourceType != DataSourceType)
			{
				throw new ArgumentOutOfRangeException(string.Format("LocalFileRestoreOptions supports only {0} data source", DataSourceType));
			}

			// Only these node types go into the ordinary file source; system state nodes become
			// their own sources below.
			IEnumerable<RestoreSelectionItem> fileItems = restoreSelectionItems.Where(n => n.NodeType.In(NodeType.Device, NodeType.Folder, NodeType.File));

			// normal files
			if (fileItems.Count() > 0)
			{
				JobSource dataSource = new JobSource();
				dataSource.DataSource = this.DataSourceType;
				
				List<ObjectSelector> inc = new List<ObjectSelector>();
				List<ObjectSelector> exc = new List<ObjectSelector>();
				foreach (RestoreSelectionItem item in fileItems)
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
				
				dataSources.Add(dataSource);
			}

			// system state
			if (restoreSelectionItems.Any(n => n.NodeType.In(NodeType.SystemState, NodeType.SystemState_SystemFiles)))
			{
				JobSource dataSourceSystemFiles = new JobSource();
				dataSourceSystemFiles.DataSource = TalviVel.Shared.Constants.DataSourceType.SystemState;
				dataSources.Add(dataSourceSystemFiles);

				bool restoreSystemFiles = restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState_SystemFiles);
				dataSourceSystemFiles.parameters = SoapHelper.SetParameter(dataSourceSystemFiles.parameters, FieldNames.RestoreSystemFiles, restoreSystemFiles);
				dataSourceSystemFiles.parameters = SoapHelper.SetParameter(dataSourceSystemFiles.parameters, FieldNames.ActiveDirectoryType, ActiveDirectoryRestoreType.NONAUTH.ToString());
				dataSourceSystemFiles.parameters = SoapHelper.SetParameter(dataSourceSystemFiles.parameters, FieldNames.ActiveDirectorySysVolType, ActiveDirectorySysVolRestoreType.ToString());
				if (!string.IsNullOrEmpty(ActiveDirectorySysVolAlternateLocation))
				{
					dataSourceSystemFiles.parameters = SoapHelper.SetParameter(dataSourceSystemFiles.parameters, FieldNames.ActiveDirectorySysVolAlternateLocation, ActiveDirectorySysVolAlternateLocation);
				}
				dataSourceSystemFiles.parameters = SoapHelper.SetParameter(dataSourceSystemFiles.parameters, FieldNames.ActiveDirectorySysVolQuorumOnly, RestoreClusterQuorumOnly);
			}

			// Rsm, event logs and terminal services each become a source with no include or
			// exclude lists. Outside mount mode, ValidateSelections keeps them apart from
			// SystemState.
			if (restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState_Rsm))
			{
				JobSource dataSourceRsm = new JobSource();
				dataSourceRsm.DataSource = DataSourceType.Rsm;
				dataSources.Add(dataSourceRsm);
			}

			if (restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState_EventLogs))
			{
				JobSource dataSourceRsm = new JobSource();
				dataSourceRsm.DataSource = DataSourceType.EventLogs;
				dataSources.Add(dataSourceRsm);
			}

			if (restoreSelectionItems.Any(n => n.NodeType == NodeType.SystemState_TerminalServices))
			{
				JobSource dataSourceTermServ = new JobSource();
				dataSourceTermServ.DataSource = DataSourceType.TerminalServices;
				dataSources.Add(dataSourceTermServ);
			}

         return dataSources;
		}

		/// <summary>
		/// Lets subclasses fall back to the base grouping of all items into one source, skipping
		/// the file and system state split.
		/// </summary>
		protected List<JobSource> GetBaseSoapJobSources()
		{
			return base.ToSoapJobSources();
		}

		internal override void AddToSoapObject(RestoreOptions restoreOptions)
		{
			// dataSources[0] is the file source when any device, folder or file items are
			// selected; otherwise it is the first system-state-related source added above.
			restoreOptions.ExistingFileAction = this.renameOverwrite.ToString();
			restoreOptions.dataSources[0].ReplaceLockedFiles = replaceLocked;
			restoreOptions.dataSources[0].UseOriginalDirectories = restoreToOriginalLocation;

			// The alternate destination and subdirectory flag are sent only when original location
			// is off and alternate options have been set.
			if (!restoreToOriginalLocation && null != alternateLocationOptions)
			{
				restoreOptions.dataSources[0].CreateSubDirectories = alternateLocationOptions.CreateSubdirectories;
				restoreOptions.destination = alternateLocationOptions.Location.Value;
			}
			// Merges IgnoreSecurity into whatever parameters the first source already has.
			restoreOptions.dataSources[0].parameters = SetParameters(restoreOptions.dataSources[0]);
		}
		
		public override void Validate()
		{
			base.Validate();
			
			// Any system-state-related item forces original location and OVERWRITE_EXISTING. An
			// alternate SysVol location is allowed only with a SysVol type other than NONAUTH.
			if (restoreSelectionItems.Any(n => n.NodeType.In(NodeType.SystemState_Rsm, NodeType.SystemState_TerminalServices, NodeType.SystemState_EventLogs, NodeType.SystemState, NodeType.SystemState_SystemFiles)))
			{
				if (!RestoreToOriginalLocation)
				{
					throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.CannotRestoreSystemStateToAlternateLocation);
				}

				if (RenameOverwrite != RestoreCollisionAction.OVERWRITE_EXISTING)
				{
					throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SystemStateCanBeRestoredWithOverwriteCollisionActionOnly);
				}
				if (!string.IsNullOrEmpty(ActiveDirectorySysVolAlternateLocation) && ActiveDirectorySysVolRestoreType == ActiveDirectoryRestoreType.NONAUTH)
				{
					throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.RestoreActiveDirectorySysVolToAlternateLocationAllowedOnlyForAuthoritativeRestoreType);
				}
			}
		}

		private Pair[] SetParameters(JobSource jobSource)
		{
			// Starts from the source's existing pairs, if any, and sets the IgnoreSecurity entry
			// to the text "True" or "False".
			PairList pairs = new PairList();
			if ( jobSource.parameters != null )
			    pairs.entries = jobSource.parameters;
			pairs[FieldNames.IgnoreSecurity.ToString()] = this.IgnoreSecurity.ToString();
			return pairs.entries;
		}
		
		/// <summary>
		/// The expected data source type. ToSoapJobSources throws unless the selection collection
		/// has this type, and uses it for the file source.
		/// </summary>
		public virtual DataSourceType DataSourceType { get { return DataSourceType.Files; } }
	}
}
