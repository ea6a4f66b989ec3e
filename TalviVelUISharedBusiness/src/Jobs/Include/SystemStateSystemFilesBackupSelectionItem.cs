using System;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that represents the system files of the system state.
	/// </summary>
	[Serializable]
	public class SystemStateSystemFilesBackupSelectionItem : AbstractSystemStateBackupSelectionItem
	{
		internal SystemStateSystemFilesBackupSelectionItem(SelectionItemType selectionItemType)
			: base(selectionItemType, NodeType.SystemState_SystemFiles)
		{
			// Uses the system state type name, not a data source, since the factory builds this
			// item without a data source.
			InternalName = SystemStateType.SYSTEM_FILES.ToString();
		}
	}
}
