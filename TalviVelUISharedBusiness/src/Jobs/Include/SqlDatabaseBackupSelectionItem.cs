/*
 * Describes one SQL database selection. It is non-recursive and never carries a container filter,
 * whichever constructor builds it.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	[Serializable]
	public class SqlDatabaseBackupSelectionItem : AbstractSqlBackupSelectionItem
	{
		internal SqlDatabaseBackupSelectionItem(string displayPath, string displayName, string internalPath, string internalName)
		{
			Type = BackupSelectionObjectType.SqlDatabase;
			SetDisplayContainer(displayPath);
			DisplayName = displayName;
			InternalName = internalName;
			ContainerFilter = string.Empty;
			StartLocation = internalPath;
			Recursive = false;
		}

		internal SqlDatabaseBackupSelectionItem(ObjectSelector objectSelector, JobSource source)
			: base(objectSelector, source)
		{
			Type = BackupSelectionObjectType.SqlDatabase;
			// The base fills the fields from the selector, and any container filter it set is
			// cleared because a single database cannot be filtered.
			ContainerFilter = string.Empty;
		}
	}
}
