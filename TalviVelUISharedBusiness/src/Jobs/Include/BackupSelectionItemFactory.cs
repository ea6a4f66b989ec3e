/*
 * Builds the concrete NormalBackupSelectionItem subclass for a backup selection from one of four
 * inputs: a browse-tree node type picked in the UI, an agent ObjectSelector paired with its
 * JobSource, a JobSource data source alone, or a BackupSelectionObjectType with raw field values.
 * Each overload runs a switch or if-chain that picks a subclass and passes it the matching subset
 * of its arguments. The subclass constructors fill the fields and do the validation, throwing
 * BackupSelectionItemBusinessException for cases such as excluding system state. The two static
 * strings let the ObjectSelector overload recognise whole-machine selections.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	public class BackupSelectionItemFactory
	{
		/// <summary>
		/// Built from the drive-letter prefix wrapped in dollar signs and followed by ":\*". In the
		/// volume image branch it is compared for an exact match against the first spec's name.
		/// </summary>
		private static string volumeImageName = String.Format("${0}$:\\*", BackupEntireMachineSelectionPrefix.DriveLetterPrefix);
		/// <summary>
		/// Built like volumeImageName but from the file-system prefix and without the trailing
		/// wildcard. It is compared against ObjectSelector.startLocation in the default branch.
		/// </summary>
		private static string filesystemStartLocation = String.Format("${0}$:\\", BackupEntireMachineSelectionPrefix.FileSystemPrefix);

		/// <summary>
		/// Create a specific instance of <see cref="NormalBackupSelectionItem"/> based on parameters.
		/// </summary>
		/// <param name="agent"></param>
		/// <param name="selectionItemType">Specific include or exclude selection type.</param>
		/// <param name="type">Type of node that is being selected for backup.</param>
		/// <param name="containerFilter">Wild-card filter for the container.</param>
		/// <param name="itemFilter">Wild-card filter for the item.</param>
		/// <param name="recursive">Should the item selection be recursive or not.</param>
		/// <param name="displayPath">Used display path portion of the item selection.</param>
		/// <param name="displayName">User display name of the item selection.</param>
		/// <param name="internalPath">Internal (OBS) path of the item selection.</param>
		/// <param name="internalName">Internal (OBS) name of the item selection.</param>
		/// <returns>The backup selection item being selected or excluded.</returns>
		public static NormalBackupSelectionItem CreateBackupSelectionItem(IAgent agent, SelectionItemType selectionItemType, NodeType type, string containerFilter, string itemFilter, bool recursive, string displayPath, string displayName, string internalPath, string internalName)
		{
			// Only the Folder/Device, SqlInstance and VolumeImageSqlVolumes cases use agent, so a
			// null agent only fails in those cases. Only the system-state, BMR, SQL-volumes and
			// entire-machine cases use selectionItemType; their constructors reject Excluded where
			// they enforce it, and every other case ignores it.
			NormalBackupSelectionItem backupSelectionItem;

			switch (type)
			{
				// Device and Folder share one constructor because both are treated as a folder
				// with filters. When itemFilter is empty, the agent's default file filter is used.
				case NodeType.Device:
				case NodeType.Folder:
					backupSelectionItem = new FolderBackupSelectionItem(agent, containerFilter, itemFilter, recursive, displayPath, internalPath);
					break;
				case NodeType.File:
					backupSelectionItem = new FileBackupSelectionItem(containerFilter, displayPath, displayName, internalPath, internalName);
					break;
				case NodeType.SqlInstance:
					backupSelectionItem = new SqlInstanceBackupSelectionItem(agent, containerFilter, displayName, internalPath, internalName);
					break;
				case NodeType.SqlDatabase:
					backupSelectionItem = new SqlDatabaseBackupSelectionItem(displayPath, displayName, internalPath, internalName);
					break;
				case NodeType.VM:
					backupSelectionItem = new VirtualMachineBackupSelectionItem(displayName, internalPath, internalName);
					break;
				case NodeType.VMServer:
					backupSelectionItem = new VirtualMachineServerBackupSelectionItem(containerFilter, displayName, internalPath, internalName);
					break;
				case NodeType.VMTemplate:
					backupSelectionItem = new VirtualMachineTemplateBackupSelectionItem(displayName, internalPath, internalName);
					break;
				// Every system-state variant takes only the selection type. Its location and
				// display container come from its base class, not from the path arguments.
				case NodeType.SystemState:
					backupSelectionItem = new SystemStateBackupSelectionItem(selectionItemType);
					break;
				case NodeType.SystemState_SystemFiles:
					backupSelectionItem = new SystemStateSystemFilesBackupSelectionItem(selectionItemType);
					break;
				case NodeType.SystemState_Rsm:
					backupSelectionItem = new SystemStateRemovableStorageManagerBackupSelectionItem(selectionItemType);
					break;
				case NodeType.SystemState_EventLogs:
					backupSelectionItem = new SystemStateEventLogsBackupSelectionItem(selectionItemType);
					break;
				case NodeType.SystemState_TerminalServices:
					backupSelectionItem = new SystemStateTerminalServicesBackupSelectionItem(selectionItemType);
					break;
				case NodeType.BMR:
					backupSelectionItem = new BareMetalRestoreBackupSelectionItem(selectionItemType);
					break;
				case NodeType.LinuxBMR:
					backupSelectionItem = new LinuxBareMetalRestoreBackupSelectionItem(selectionItemType);
					break;
				case NodeType.Exchange2003:
				case NodeType.Exchange2003MSInfoStore:
				case NodeType.Exchange2003StorageGroup:
				case NodeType.Exchange2003MailBoxFolder:
				case NodeType.Exchange2007Server:
				case NodeType.Exchange2007StorageGroup:
				case NodeType.Exchange2007Database:
					backupSelectionItem = new ExchangeBackupSelectionItem(containerFilter, displayName, internalPath, internalName);
					break;
				case NodeType.Exchange2010Database:
					backupSelectionItem = new Exchange2010DatabaseBackupSelectionItem(displayName, internalPath, internalName);
					break;
				case NodeType.Exchange2010Server:
					backupSelectionItem = new Exchange2010ServerBackupSelectionItem(containerFilter, displayName, internalPath, internalName);
					break;
				case NodeType.VolumeImage:
					backupSelectionItem = new VolumeImageBackupSelectionItem(displayName, internalPath);
					break;
				case NodeType.VolumeImageSqlVolumes:
					// Note the argument order: displayPath goes into the constructor's
					// internalPath parameter, which becomes DisplayContainer.
					backupSelectionItem = new VolumeImageSqlVolumesBackupSelectionItem(agent, displayName, displayPath, selectionItemType);
					break;
				case NodeType.BackupEntireMachine:
					backupSelectionItem = new BackupEntireMachineBackupSelectionItem(selectionItemType, internalPath);
					break;
				// An unknown node type does not throw. It yields an empty
				// NormalBackupSelectionItem with no fields set.
				default:
					backupSelectionItem = new NormalBackupSelectionItem();
					break;
			}
			return backupSelectionItem;
		}

		/// <summary>
		/// Rebuilds a selection item from an agent-side ObjectSelector, choosing the subclass from
		/// the job source's data source and, within it, from the first spec. Later code reads
		/// specs[0] without further checks, so that is why empty specs are rejected here.
		/// </summary>
		internal static NormalBackupSelectionItem CreateBackupSelectionItem(ObjectSelector objectSelector, JobSource source)
		{
			if (objectSelector == null)
			{
				throw new ArgumentNullException("objectSelector");
			}
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (objectSelector.specs == null || objectSelector.specs.Length == 0)
			{
				throw new ArgumentException("specs field cannot be empty or null");
			}

			NormalBackupSelectionItem normalBackupSelectionItem = null;
			switch (source.DataSource)
			{
				case TalviVel.Shared.Constants.DataSourceType.MICROSOFT_SQL_SERVER_2005_2008_ODBC:
				case TalviVel.Shared.Constants.DataSourceType.MICROSOFT_SQL_SERVER_2012_ODBC:
					// Only the first spec's display name decides the subclass. For example,
					// "Sales*" or "Db?" contains a wildcard and becomes an instance item, while
					// "Sales" becomes a database item.
					if(SqlInstanceBackupSelectionItem.StringContainsWildcardCharacters(objectSelector.specs[0].displayName))
					{
						normalBackupSelectionItem = new SqlInstanceBackupSelectionItem(objectSelector, source);
					}
					else
					{
						normalBackupSelectionItem = new SqlDatabaseBackupSelectionItem(objectSelector, source);
					}
					break;
					
				case TalviVel.Shared.Constants.DataSourceType.MICROSOFT_EXCHANGE_SERVER_2003_ODBC:
				case TalviVel.Shared.Constants.DataSourceType.MICROSOFT_EXHCANGE_SERVER_2007_ODBC:
				case TalviVel.Shared.Constants.DataSourceType.MICROSOFT_EXCHANGE_SERVER_2010_ODBC:	
					// All three Exchange data sources are separated by the first spec's object
					// type. The 2010 server and UTF-16 database types get their own subclasses,
					// and every other type falls back to the generic Exchange item.
					if (objectSelector.specs[0].Type == ObjectType.MicrosoftExchange2010Server)
					{
						normalBackupSelectionItem = new Exchange2010ServerBackupSelectionItem(objectSelector);
					}
					else if (objectSelector.specs[0].Type == ObjectType.MicrosoftExchange2010DatabaseUTF16)
					{
						normalBackupSelectionItem = new Exchange2010DatabaseBackupSelectionItem(objectSelector);
					}
					else
					{
						normalBackupSelectionItem = new ExchangeBackupSelectionItem(objectSelector);
					}
					
					break;
				// In vCenter data, a first spec of type VM_SERVER is a server-wide selection. Any
				// other type becomes a vSphere item that keeps the spec's own object type.
				case TalviVel.Shared.Constants.DataSourceType.VMWARE_VCENTER_ODBC:
					if(objectSelector.specs[0].Type == ObjectType.VM_SERVER)
					{
						normalBackupSelectionItem = new VirtualMachineServerBackupSelectionItem(objectSelector);
					}
					else
					{
						normalBackupSelectionItem = new VSphereBackupSelectionItem(objectSelector);
					}

				break;
				case TalviVel.Shared.Constants.DataSourceType.BACKUPPLAN_ODBC:
				case TalviVel.Shared.Constants.DataSourceType.ONBOX_BACKUPPLAN_ODBC:
					normalBackupSelectionItem = new BackupPlanBackupSelectionItem(objectSelector);
					break;

				case TalviVel.Shared.Constants.DataSourceType.VOLUME_IMAGE_ODBC:
					// A first spec named exactly volumeImageName marks the whole machine. Any
					// other name is a single volume.
					if (objectSelector.specs[0].name == volumeImageName)
					{
						normalBackupSelectionItem = new BackupEntireMachineBackupSelectionItem(objectSelector); 
					}
					else
					{
						normalBackupSelectionItem = new VolumeImageBackupSelectionItem(objectSelector);
					}
					break;
				default:
					// For every other data source, a start location equal to
					// filesystemStartLocation marks a whole-machine selection. Anything else
					// becomes a plain item built from the selector.
					if (objectSelector.startLocation == filesystemStartLocation)
					{
						normalBackupSelectionItem = new BackupEntireMachineBackupSelectionItem(objectSelector);
					}
					else
					{
						normalBackupSelectionItem = new NormalBackupSelectionItem(objectSelector);
					}
					break;
			}

			return normalBackupSelectionItem;
		}

		/// <summary>
		/// Handles data sources whose selection has no path, so each case builds an Included item
		/// from constants. Any data source not listed returns null rather than throwing, so callers
		/// must check the result. details is used only for the SQL volumes case, where it becomes
		/// the volume list.
		/// </summary>
		internal static NormalBackupSelectionItem CreateBackupSelectionItem(JobSource source, string details = null)
		{
			NormalBackupSelectionItem normalBackupSelectionItem = null;
			switch (source.DataSource)
			{
				case TalviVel.Shared.Constants.DataSourceType.BMR_SYSTEMSTATE_ODBC:
					normalBackupSelectionItem = new BareMetalRestoreBackupSelectionItem(SelectionItemType.Included);
					break;
				case TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_ODBC:
					normalBackupSelectionItem = new SystemStateBackupSelectionItem(SelectionItemType.Included);
					break;
				case TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_RSM_ODBC:
					normalBackupSelectionItem = new SystemStateRemovableStorageManagerBackupSelectionItem(SelectionItemType.Included);
					break;
				case TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_TERMINALSERVER_ODBC:
					normalBackupSelectionItem = new SystemStateTerminalServicesBackupSelectionItem(SelectionItemType.Included);
					break;
				case TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_EVENTLOGS_ODBC:
					normalBackupSelectionItem = new SystemStateEventLogsBackupSelectionItem(SelectionItemType.Included);
					break;
				case TalviVel.Shared.Constants.DataSourceType.VOLUME_IMAGE_SELECTED_SQL_VOLUMES_ODBC:
					normalBackupSelectionItem = new VolumeImageSqlVolumesBackupSelectionItem(SelectionItemType.Included, details);
					break;
				default:
					normalBackupSelectionItem = null;
					break;
			}
			return normalBackupSelectionItem;
		}

		/// <summary>
		/// System files and Linux BMR have no data-source case in the overload above, so they get
		/// their own helpers, always as Included.
		/// </summary>
		internal static NormalBackupSelectionItem CreateSystemFilesBackupSelectionItem()
		{
			return new SystemStateSystemFilesBackupSelectionItem(SelectionItemType.Included);
		}

		internal static NormalBackupSelectionItem CreateLinuxBmrBackupSelectionItem()
		{
			return new LinuxBareMetalRestoreBackupSelectionItem(SelectionItemType.Included);
		}

		/// <summary>
		/// Builds an item from stored field values. SqlInstance passes startLocation as the
		/// internal path, so a non-empty containerFilter is encoded into InternalName. SqlVolumes
		/// keeps only displayName and displayContainer. The SqlInstance and SqlVolumes branches
		/// ignore recursive.
		/// </summary>
		public static BackupSelectionItem CreateBackupSelectionItem(
			BackupSelectionObjectType selectionObjectType, string containerFilter, bool recursive,
			string displayName, string internalName,
			string displayContainer, string startLocation)
		{
			BackupSelectionItem item;

			if (selectionObjectType.Equals(BackupSelectionObjectType.SqlInstance))
			{
				item = new SqlInstanceBackupSelectionItem(containerFilter, displayName, startLocation, internalName);
			}
			else if (selectionObjectType.Equals(BackupSelectionObjectType.SqlVolumes))
			{
				item = new VolumeImageSqlVolumesBackupSelectionItem(displayName, displayContainer);
			}
			else
			{
				// The fallback copies every argument straight onto a plain item, including the
				// requested object type.
				item = new NormalBackupSelectionItem
					{
						DisplayContainer = displayContainer,
						DisplayName = displayName,
						StartLocation = startLocation,
						ContainerFilter = containerFilter,
						InternalName = internalName,
						Recursive = recursive,
						Type = selectionObjectType
					};
			}

			return item;
		} 
	}
}
