/*
 * Represents the Removable Storage Manager part of system state, with its internal name taken from
 * the matching data-source constant. The base class rejects Excluded and sets the location and
 * display container.
 */
using System;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that represents the removable storage manager.
	/// </summary>
	[Serializable]
	public class SystemStateRemovableStorageManagerBackupSelectionItem : AbstractSystemStateBackupSelectionItem
	{
		internal SystemStateRemovableStorageManagerBackupSelectionItem(SelectionItemType selectionItemType)
			: base(selectionItemType, NodeType.SystemState_Rsm)
		{
			InternalName = TalviVel.Shared.Constants.DataSourceType.SYSTEMSTATE_RSM_ODBC.ToString();
		}
	}
}
