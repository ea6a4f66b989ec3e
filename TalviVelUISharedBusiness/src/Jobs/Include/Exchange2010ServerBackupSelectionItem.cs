/*
 * Represents an Exchange 2010 server selection. It keeps all fields and the container-filter check
 * from the generic Exchange item and only retags Type as Exchange2010Server.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	[Serializable]
	public class Exchange2010ServerBackupSelectionItem : ExchangeBackupSelectionItem
	{
		internal Exchange2010ServerBackupSelectionItem(string containerFilter, string displayName, string internalPath, string internalName)
			: base(containerFilter, displayName, internalPath, internalName)
		{
			Type = BackupSelectionObjectType.Exchange2010Server;
		}

		internal Exchange2010ServerBackupSelectionItem(ObjectSelector objectSelector)
			: base(objectSelector)
		{
			Type = BackupSelectionObjectType.Exchange2010Server;
		}
	}
}
