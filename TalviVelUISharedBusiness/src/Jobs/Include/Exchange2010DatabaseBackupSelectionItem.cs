/*
 * Represents one Exchange 2010 database selection. It reuses the generic Exchange item's field
 * filling and then replaces the parts that differ: a non-recursive selection named by the database
 * itself, typed Exchange2010Database.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a single exchange database.
	/// </summary>
	[Serializable]
	public class Exchange2010DatabaseBackupSelectionItem : ExchangeBackupSelectionItem
	{
		public Exchange2010DatabaseBackupSelectionItem(string displayName, string internalPath, string internalName)
			: base(displayName, internalPath, internalName)
		{
			// The base constructor set DisplayName to "*.*" and Recursive to true, so both are
			// overwritten here.
			DisplayName = displayName;
			Recursive = false;
			Type = BackupSelectionObjectType.Exchange2010Database;
		}

		internal Exchange2010DatabaseBackupSelectionItem(ObjectSelector objectSelector)
			: base(objectSelector)
		{
			// This replaces the base's choice, the last display location's name, with the
			// database's own display name.
			DisplayContainer = objectSelector.specs[0].displayName;
			Type = BackupSelectionObjectType.Exchange2010Database;
		}
		
	}
}
