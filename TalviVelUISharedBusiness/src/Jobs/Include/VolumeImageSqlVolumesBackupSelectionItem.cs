/*
 * Describes the selection of volumes holding SQL files, rooted at the application-awareness browse
 * tree. The private constructor sets the fixed fields: root location, no filter, non-recursive and
 * SqlVolumes type. Each public constructor chains to it before setting the shown container and
 * name. The agent and data-source constructors refuse Excluded selections, and the agent
 * constructor also requires SQL Server awareness support.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// Represents the volumes containing sql files.
	/// </summary>
	public class VolumeImageSqlVolumesBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// Private so that every instance passes through one of the public constructors below.
		/// </summary>
		private VolumeImageSqlVolumesBackupSelectionItem()
		{
			StartLocation = ApplicationAwarenessBrowseTree.RootId;
			ContainerFilter = string.Empty;
			Recursive = false;
			Type = BackupSelectionObjectType.SqlVolumes;
		}

		/// <summary>
		/// The exclusion test comes first, so an Excluded selection throws before the agent is
		/// touched. Because both fields are set by the chained constructor, a failure here leaves
		/// no usable object.
		/// </summary>
		public VolumeImageSqlVolumesBackupSelectionItem(IAgent agent, string displayName, string internalPath, SelectionItemType selectionItemType) : this(displayName, internalPath)
		{
			if(selectionItemType == SelectionItemType.Excluded)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.CannotExcludeSqlVolumes);
			}
			else if(!agent.AgentFeatures.SupportsSQLServerAwareness)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.AgentDoesNotSupportSQLApplicationAwareness);
			}
		}

		/// <summary>
		/// internalPath is only shown, as DisplayContainer; it is not stored as a location.
		/// </summary>
		public VolumeImageSqlVolumesBackupSelectionItem(string displayName, string internalPath) : this()
		{
			DisplayContainer = internalPath;
			DisplayName = displayName;
		}

		public VolumeImageSqlVolumesBackupSelectionItem(SelectionItemType selectionItemType, string volumes)
			: this()
		{
			if(selectionItemType == SelectionItemType.Excluded)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.CannotExcludeSqlVolumes);
			}

			DisplayContainer = volumes;
			// The volume list appears raw as the container and inside the label. For example,
			// volumes "C:, D:" produce the SQL node-type label followed by " (C:, D:)".
			DisplayName = String.Format("{0} ({1})", Enumerators.ApplicationAwarenessNodeType_SQL, volumes);
		}
	}
}
